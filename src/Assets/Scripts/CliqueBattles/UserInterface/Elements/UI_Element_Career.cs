/*
 * Shows its linked window while this element is highlighted and hides it again when the highlight
 * moves elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Element_Career : UI_Element
{
	public UI_Window window;

	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void HighlightActive ()
	{
		base.HighlightActive ();

		window.IsEnabled = true;
	}

	protected override void HighlightNonActive ()
	{
		base.HighlightNonActive ();

		window.IsEnabled = false;
	}
}
