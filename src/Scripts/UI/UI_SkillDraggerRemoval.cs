/*
 * Lets the player drag a skill back out of a filled slot, or tap it to see a description.
 * OnBeginDrag moves the shared dragger onto the slot and stores the offset from the pointer so the
 * icon does not jump. It then loads the dragger with the slot's element, marks this slot as the
 * origin and hides the slot's own icons. OnDrag keeps the dragger under the pointer, and OnEndDrag
 * hands the drop to DraggingStopped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_SkillDraggerRemoval : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
	public UI_SkillDraggerReceiver skillDragReceiver;
	public UI_SkillDragger skillDragger;

	private Vector3 _globalInputPos;
	private Vector3 _iconOffset = Vector3.zero;

	public void OnBeginDrag(PointerEventData eventData)
	{
		skillDragger.rectTransform.position = this.transform.position;
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(skillDragger.rectTransform, eventData.position, eventData.pressEventCamera, out _globalInputPos))
		{
			// If the screen point cannot be mapped, the previous offset is kept.
			_iconOffset = skillDragger.rectTransform.position - _globalInputPos;
		}

		skillDragger.draggerActive = true;

		skillDragger.skillElement = skillDragReceiver.currentSkillElement;
		skillDragger.initialSkillReceiver = skillDragReceiver;
		skillDragger.skillDraggerImage.sprite = skillDragger.skillElement.skill.skillSprite;
		skillDragger.skillDraggerImage.enabled = true;

		// While the skill is out of the slot, its image in the list switches to its being-dragged
		// sprite.
		skillDragReceiver.currentSkillElement.skillImage.sprite = skillDragReceiver.currentSkillElement.beingDraggedSprite;

		skillDragReceiver.dragReceiverImage.enabled = false;
		skillDragReceiver.ClearSkillMediumImages();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(skillDragger.rectTransform, eventData.position, eventData.pressEventCamera, out _globalInputPos))
		{
			skillDragger.rectTransform.position = _globalInputPos + _iconOffset;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (skillDragger.draggerActive)
		{
			skillDragger.DraggingStopped();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		skillDragger.skillPanel.ShowSkillDescription(skillDragReceiver.currentSkillElement.skill, 0, false);
	}
}
