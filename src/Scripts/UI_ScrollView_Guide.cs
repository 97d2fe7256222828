using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ScrollView_Guide : UI_ScrollView, IBeginDragHandler, IEndDragHandler 
{
	private Coroutine endDragDelayRoutine;



	public override void OnBeginDrag(PointerEventData eventData)
	{
		beingDragged = true;

		LeanTween.cancel(gameObject);
		if (endDragDelayRoutine != null) StopCoroutine(endDragDelayRoutine);
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		endDragDelayRoutine = StartCoroutine(EndDragDelay());
	}


	protected override void OnDisable()
	{
		base.OnDisable();
		Resources.UnloadUnusedAssets();
	}

}
