/*
 * Behaves as the base scroll view, but also unloads unused assets whenever it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ScrollView_Shop : UI_ScrollView, IBeginDragHandler, IEndDragHandler 
{

	protected override void OnDisable()
	{
		base.OnDisable();
		Resources.UnloadUnusedAssets();
	}
}
