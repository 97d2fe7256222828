/*
 * A scroll view that also unloads unused assets each time it is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ScrollView_Trophies: UI_ScrollView, IBeginDragHandler, IEndDragHandler
{
	protected override void OnDisable()
	{
		base.OnDisable();

		Resources.UnloadUnusedAssets();
	}
}
