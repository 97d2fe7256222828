/*
 * Lays out a given set of skill element objects in a horizontal scroll rect. ReceiveSkillsToShow
 * is a coroutine that behaves in one of two ways. When skillPanelActive is false, it takes the
 * array as the current elements, widens the content to fit them, activates and reorders them, and
 * scrolls back to the start. When the flag is true, it only clears the flag. DisableAllElements
 * hides whichever array was last received.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class UI_ScrollView_Skills : UI_ScrollView

{
	#region MEMBERS

	public bool skillPanelActive { get; set; }
	private RectTransform _contentScrollRect;
	private GameObject[] _skillElements;
	public int elementSize;

	#endregion

	#region SCROLL RECT FUNCTIONALITY

	protected override void Awake()
	{
		_scrollRect = GetComponent<ScrollRect>();
		_contentScrollRect = _scrollRect.GetComponent<ScrollRect>().content.GetComponent<RectTransform>();
		// Starts empty so that DisableAllElements does nothing before any skills have been
		// received.
		_skillElements = new GameObject[0];
	}

	public IEnumerator ReceiveSkillsToShow(GameObject[] skillElementsToEnable)
	{
		if (!skillPanelActive)
		{
			_skillElements = skillElementsToEnable;

			// Width grows with the element count plus a fixed 336, and height stays at 600. With
			// elementSize 200 and three elements, the content is 936 by 600.
			int contentSize = elementSize * _skillElements.Length;
			contentSize += 336;
			_contentScrollRect.sizeDelta = new Vector2(contentSize, 600);


			// sibling index has an effeect on the order of elements inside the scroll rect content
			for (int i = 0; i < _skillElements.Length; i++)
			{
				_skillElements[i].SetActive(true);
				_skillElements[i].transform.SetAsLastSibling();
			}

			_scrollRect.horizontalNormalizedPosition = 0;
		}

		else
		{
			skillPanelActive = false;
		}

		yield return null;

	}

	public void DisableAllElements()
	{
		for (int i = 0; i < _skillElements.Length; i++)
		{
			_skillElements[i].SetActive(false);
		}
	}

	/// <summary>
	/// Left empty so that no drag handling of the base class runs for this view.
	/// </summary>
	public override void OnBeginDrag(PointerEventData eventData)
	{

	}

	public override void OnEndDrag(PointerEventData eventData)
	{

	}
	#endregion
}
