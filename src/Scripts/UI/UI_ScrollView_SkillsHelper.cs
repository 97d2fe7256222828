/*
 * Decides at the start of each drag on a skill whether the movement is horizontal and, if so,
 * scrolls the linked ScrollRect by hand. OnBeginDrag records the start point and starts a Job that
 * waits 0.02 seconds, reads eventData.position again and compares horizontal with vertical
 * distance. OnDrag then applies the x movement scaled by sensitivity. OnEndDrag stops a running
 * check and clears the flag.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ScrollView_SkillsHelper : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public Image skillImage;
	public ScrollRect skillScrollRect;

	private Vector2 _initialPosition;
	private Vector2 _dragPosition;
	public float sensitivity;
	private bool _scrolling;
	private Job _detectingJob;

	private Vector3 _globalInputPos;

	public void OnBeginDrag(PointerEventData eventData)
	{
		_initialPosition = eventData.position;
		_scrolling = false;
		_detectingJob = new Job(DetectingDragType(eventData), true);
	}

	private IEnumerator DetectingDragType(PointerEventData eventData)
	{
		yield return new WaitForSeconds(0.02f);

		_dragPosition = eventData.position;

		// Ties count as vertical, so only a movement strictly wider than it is tall turns
		// scrolling on.
		if (Mathf.Abs(_initialPosition.x - _dragPosition.x) > Mathf.Abs(_initialPosition.y - _dragPosition.y))
		{
			_scrolling = true;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (_scrolling)
		{
			Vector2 difference = (eventData.position - _dragPosition);
			// A 10 pixel move with sensitivity 0.001 shifts the position by 0.01. The limits below
			// allow 0.05 of overscroll on each side.
			skillScrollRect.horizontalNormalizedPosition += difference.x * sensitivity;
			// Stored so that the next event measures only the movement since this one.
			_dragPosition = eventData.position;

			if (skillScrollRect.horizontalNormalizedPosition > 1.05f)
			{
				skillScrollRect.horizontalNormalizedPosition = 1.05f;
			}
			if (skillScrollRect.horizontalNormalizedPosition < -0.05f)
			{
				skillScrollRect.horizontalNormalizedPosition = -0.05f;
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (_detectingJob != null && _detectingJob.running)
		{
			_detectingJob.kill();
		}
		_scrolling = false;
	}
}
