/*
 * When this element becomes highlighted, asks the trophy manager to show the trophy at this
 * element's scroll view position.
 */
using UnityEngine;

public class UI_Element_Trophies : UI_Element
{
	public TrophiesManager trophyManager;
	
	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void HighlightActive()
	{
		base.HighlightActive ();

		// show trophy
		trophyManager.ShowTrophy (scrollViewNumber);
	}

	protected override void HighlightNonActive()
	{
		base.HighlightNonActive ();
	}
}
