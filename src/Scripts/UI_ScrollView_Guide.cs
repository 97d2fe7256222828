/*
 * Scroll view whose drag handlers repeat the base ones, and which also unloads unused assets after
 * the base disable stops its input job.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ScrollView_Guide : UI_ScrollView, IBeginDragHandler, IEndDragHandler 
{



	public override void OnBeginDrag(PointerEventData eventData)
	{
		beingDragged = true;

		LeanTween.cancel(gameObject);
		if (_endDragDelay != null) StopCoroutine(_endDragDelay);
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		_endDragDelay = StartCoroutine(EndDragDelay());
	}


	protected override void OnDisable()
	{
		base.OnDisable();
		Resources.UnloadUnusedAssets();
	}

}
