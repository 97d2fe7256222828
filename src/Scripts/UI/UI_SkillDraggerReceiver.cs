/*
 * One slot that a dragged skill can be dropped on. While the shared dragger is active, pointer
 * enter and exit record whether this slot is under the pointer, and DraggingStopped uses that as
 * the drop target. SkillCanBeReceived tints the slot to show whether it accepts a drop.
 * ReceiveSkillMedium and ClearSkillMediumImages control which medium icon is shown.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_SkillDraggerReceiver : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{
	private bool _skillCanBeReceived;
	/// <summary>
	/// Colours are written as 0 to 255 channel values divided by 255; the background colour is
	/// slightly transparent.
	/// </summary>
	private Color _unavailableColour = new Color(77f / 255f, 77f / 255f, 77f / 255f, 1);
	private Color _unavailableBackground = new Color(32f / 255f, 32f / 255f, 32f / 255f, 234f / 255f);

	public UI_Element_Skill currentSkillElement;
	public Image backGroundImage;
	public Image outlineImage;
	public Image dragReceiverImage;
	public Image skillHolderMeleeImage;
	public Image skillHolderProjectileImage;
	public Image skillHolderAOEImage;
	public Image skillHolderShieldImage;
	public Image skillHolderWallImage;
	public Image skillHolderEvadeImage;
	public Image skillHolderBuffImage;
	public Image skillHolderDebuffImage;

	public UI_SkillDragger skillDragger;

	public bool SkillCanBeReceived
	{
		get { return _skillCanBeReceived; }
		set 
		{ 
			_skillCanBeReceived = value;
			// The background is only retinted while the slot is empty, so a filled slot keeps its
			// look when blocked.
			if(_skillCanBeReceived)
			{
				dragReceiverImage.color = Color.white;
				if (currentSkillElement == null)
				{
					backGroundImage.color = Color.white;
				}
			}
			else
			{
				dragReceiverImage.color = _unavailableColour;
				if (currentSkillElement == null)
				{
					backGroundImage.color = _unavailableBackground;
				}
			}
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (skillDragger.draggerActive)
		{
			skillDragger.currentSkillReceiver = this;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (skillDragger.draggerActive)
		{
			// Leaving a slot sets the target to null, so releasing over no slot takes the
			// no-receiver path in DraggingStopped.
			skillDragger.currentSkillReceiver = null;
		}
	}



	public void ClearSkillDraggerReceiver()
	{
		// currentSkillElement is cleared before the SkillCanBeReceived setter runs, so that the
		// setter also resets the background to white.
		currentSkillElement = null;
		outlineImage.color = Color.white;
		dragReceiverImage.enabled = false;
		ClearSkillMediumImages();
		SkillCanBeReceived = true;
	}

	public void ReceiveSkillMedium(SkillMedium medium)
	{
		// Clears every icon first, so at most one shows; a medium not listed below leaves all of
		// them hidden.
		ClearSkillMediumImages();

		switch (medium)
		{
			case SkillMedium.Melee:
				skillHolderMeleeImage.enabled = true;
				break;
			case SkillMedium.Projectile:
				skillHolderProjectileImage.enabled = true;
				break;
			case SkillMedium.Evade:
				skillHolderEvadeImage.enabled = true;
				break;
			case SkillMedium.Wall:
				skillHolderWallImage.enabled = true;
				break;
			case SkillMedium.AreaOfEffect:
				skillHolderAOEImage.enabled = true;
				break;
			case SkillMedium.Shield:
				skillHolderShieldImage.enabled = true;
				break;
			case SkillMedium.Buff:
				skillHolderBuffImage.enabled = true;
				break;
			case SkillMedium.Debuff:
				skillHolderDebuffImage.enabled = true;
				break;
			default:
				break;
		}
	}

	public void ClearSkillMediumImages()
	{
		skillHolderMeleeImage.enabled = false;
		skillHolderProjectileImage.enabled = false;
		skillHolderAOEImage.enabled = false;
		skillHolderShieldImage.enabled = false;
		skillHolderWallImage.enabled = false;
		skillHolderEvadeImage.enabled = false;
		skillHolderBuffImage.enabled = false;
		skillHolderDebuffImage.enabled = false;
	}
}
