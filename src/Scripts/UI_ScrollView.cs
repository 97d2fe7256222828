/*
 * Drives a horizontal ScrollRect whose elements sit evenly spaced across normalized positions 0 to
 * 1, and marks the element nearest the scroll position as highlighted. OnEnable computes the
 * spacing, optionally tweens to an initial element or jumps to one queued by ChangeElement, then
 * starts a Job that rounds the position to an index every frame. Highlights are rewritten only
 * when that index changes. A drag cancels any running tween, and a short delay after it ends the
 * view tweens to centre the highlighted element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ScrollView : MonoBehaviour, IBeginDragHandler, IEndDragHandler 
{

	protected ScrollRect _scrollRect;

	public List<UI_Element> elements;

	public bool useInitialSelectedElement;
	public bool useInitialElementEveryTime;
	protected bool _initialElementUsed;
	public int initialSelectedElement;
	protected float _elementGapDistance;
	protected int _tweenID;

	public float dragDelayOverride;
	protected float _dragDelay;

	public int highlightedElement;
	protected int _lastHighlightedElement;
	public bool changeHighlightedElement;	
	public int newHighlightedElement;

	public bool beingDragged;

	protected Job _inputJob;
	protected Coroutine _endDragDelay;

	public CBLManager cblManager;

	protected virtual void Awake () 
	{
		_scrollRect = GetComponent<ScrollRect>();
		cblManager = FindObjectOfType<CBLManager>();

		// An override left at 0 falls back to a quarter-second wait after a drag before snapping.
		if (dragDelayOverride == 0f)
		{
			_dragDelay = 0.25f;
		}
		else 
		{
			_dragDelay = dragDelayOverride;
		}
	}

	protected virtual void OnEnable()
	{
		// With five elements the gap is 1/4 = 0.25; a single element divides by zero and gives
		// float infinity.
		_elementGapDistance = 1f / (elements.Count - 1);
		// -1 matches no valid index, so the first check after enabling always refreshes every
		// element's highlight.
		_lastHighlightedElement = -1;

		if (useInitialSelectedElement && !changeHighlightedElement)
		{	
			if (useInitialElementEveryTime) SetElementHighlighted(initialSelectedElement);
			else if (!_initialElementUsed) 
			{
				_initialElementUsed = true;
				SetElementHighlighted(initialSelectedElement);
			}
		}

		if (changeHighlightedElement)
		{
			highlightedElement = newHighlightedElement;
			_scrollRect.horizontalNormalizedPosition = newHighlightedElement * _elementGapDistance;
			changeHighlightedElement = false;
		}

		_inputJob = new Job(HandleInput(), true);
	}

	protected virtual IEnumerator HandleInput() 
	{

		yield return new WaitForSeconds(0.2f);
		while(true)
		{   

			// Example: position 0.6 with five elements gives round(2.4) = 2. The clamp covers
			// elastic overscroll below 0 or above 1.
			highlightedElement = Mathf.RoundToInt(_scrollRect.horizontalNormalizedPosition * (elements.Count - 1));
			highlightedElement = Mathf.Clamp(highlightedElement, 0, elements.Count - 1);

			CheckElementHasChanged(highlightedElement);

			yield return null;
		}
	}

	public void CheckElementHasChanged(int latestElement)
	{

		if (latestElement != _lastHighlightedElement)
		{
			_lastHighlightedElement = latestElement;

			for (int i = 0; i < elements.Count; i++)
			{
				if (i == latestElement)
				{
					elements[i].Highlighted = true;
				}
				else
				{
					elements[i].Highlighted = false;
				}
			}
		}
	}

	public virtual void SetElementHighlighted(int elementToHighlight)
	{
		//Fix for BattleOverview bug where SetElementHighlighted is always called before OnEnable
		if (_scrollRect == null)
		{
			Awake();	
		}

		
		// Cancelling first stops an earlier tween from still writing the position.
		LeanTween.cancel(gameObject);

		var newScrollPosition = elementToHighlight * _elementGapDistance;
		var scrollDistance = Mathf.Abs(_scrollRect.horizontalNormalizedPosition - newScrollPosition);
		var elementGapDistance = scrollDistance * (elements.Count - 1);
		// A quarter second per element crossed, clamped to 0.25 to 1 s: going from 0 to 0.75 with
		// five elements crosses 3 gaps and takes 0.75 s.
		var duration = elementGapDistance * 0.25f;
		duration = Mathf.Clamp(duration, 0.25f, 1f);
		_tweenID = LeanTween.value(gameObject, TweenScrollView, _scrollRect.horizontalNormalizedPosition, newScrollPosition, duration).setEase(LeanTweenType.easeInOutQuad).id;
	}

	public virtual void ChangeElement(int newElement)
	{
		changeHighlightedElement = true;
		newHighlightedElement = newElement;
	}

	protected void TweenScrollView(float val)
	{
		_scrollRect.horizontalNormalizedPosition = val;
	}

	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		beingDragged = true;

		LeanTween.cancel(gameObject);
		if (_endDragDelay != null) StopCoroutine(_endDragDelay);
	}

	public virtual void OnEndDrag(PointerEventData eventData)
	{
		_endDragDelay = StartCoroutine(EndDragDelay());
	}

	protected virtual IEnumerator EndDragDelay()
	{
		yield return new WaitForSeconds(_dragDelay);
		beingDragged = false;

		SetElementHighlighted(highlightedElement);
	}

	protected virtual void OnDisable()
	{
		if (_inputJob != null) _inputJob.kill();
	}
}
