/*
 * A second scroll rect laid over the main menu that forwards its drags to it. On drag start it
 * sets the main menu's beingHelped flag, which pauses that view's own frame loop. On each drag
 * frame it copies its position over and updates the highlight and camera rotation. After the drag
 * ends it keeps doing this while its horizontal speed is above 500, then clears the flag and
 * passes the end of the drag on, so the main menu snaps only once the fling slows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ScrollView_MainMenuHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

	public UI_ScrollView_MainMenu _mainMenuScrollView;
	LabCameraController _labCameraController;

    private ScrollRect _scrollRect;
    private ScrollRect _mainMenuScrollRect;

    float _animationTarget;

	protected void Awake () 
	{
		_scrollRect = GetComponent<ScrollRect>();
		_mainMenuScrollRect = _mainMenuScrollView.GetComponent<ScrollRect>();
		// Reaches the camera controller through the object tagged MainLabController and its camera
		// animator's game object.
		_labCameraController = GameObject.FindWithTag("MainLabController").GetComponent<MainLabController_v2>().labCameraAnimator.gameObject.GetComponent<LabCameraController>();
	}
	
	public void OnBeginDrag (PointerEventData eventData) 
	{
		_mainMenuScrollView.beingHelped = true;
		_mainMenuScrollRect.horizontalNormalizedPosition = _scrollRect.horizontalNormalizedPosition;
		_mainMenuScrollView.OnBeginDrag(eventData);
	}

	public void OnDrag(PointerEventData eventData) 
	{
		_mainMenuScrollRect.horizontalNormalizedPosition = _scrollRect.horizontalNormalizedPosition;

		// Example: position 0.5 with seven elements gives round(3.0) = 3, the middle element.
		_mainMenuScrollView.highlightedElement = Mathf.RoundToInt(_scrollRect.horizontalNormalizedPosition * (_mainMenuScrollView.elements.Count - 1));
		_mainMenuScrollView.highlightedElement = Mathf.Clamp(_mainMenuScrollView.highlightedElement, 0, _mainMenuScrollView.elements.Count - 1);

		_mainMenuScrollView.CheckElementHasChanged(_mainMenuScrollView.highlightedElement);

		_animationTarget = Mathf.Clamp(_scrollRect.horizontalNormalizedPosition, 0f, 1f);
		_labCameraController.RotateMainMenuAnimation(_animationTarget);
	}

	public void OnEndDrag(PointerEventData eventData) 
	{
		StartCoroutine(WaitForScrollRectStop(eventData));
	}

	public IEnumerator WaitForScrollRectStop(PointerEventData eventData)
	{

		while(Mathf.Abs(_scrollRect.velocity.x) > 500f)
		{
			_mainMenuScrollRect.horizontalNormalizedPosition = _scrollRect.horizontalNormalizedPosition;

			_mainMenuScrollView.highlightedElement = Mathf.RoundToInt(_scrollRect.horizontalNormalizedPosition * (_mainMenuScrollView.elements.Count - 1));
			_mainMenuScrollView.highlightedElement = Mathf.Clamp(_mainMenuScrollView.highlightedElement, 0, _mainMenuScrollView.elements.Count - 1);

			_mainMenuScrollView.CheckElementHasChanged(_mainMenuScrollView.highlightedElement);

			_animationTarget = Mathf.Clamp(_scrollRect.horizontalNormalizedPosition, 0f, 1f);
			_labCameraController.RotateMainMenuAnimation(_animationTarget);

			yield return null;
		}
		_mainMenuScrollView.beingHelped = false;
		_mainMenuScrollView.OnEndDrag(eventData);
	}

	/// <summary>
	/// Called by the main menu every frame while not helped, so both rects stay aligned.
	/// </summary>
	public void SetHorizontalPosition(float pos)
	{
		_scrollRect.horizontalNormalizedPosition = pos;
	}

	private void OnDisable()
	{
		StopCoroutine("WaitForScrollRectStop");
	}

}
