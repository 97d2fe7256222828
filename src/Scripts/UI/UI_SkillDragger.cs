/*
 * Holds the state of one skill drag: the dragged element, the slot the drag started from (null
 * when dragged from the list), and the slot under the pointer, which the slots set themselves.
 * DraggingStopped resolves the drop by swapping or placing elements between slots. It then sets
 * the audio channel volumes from saved options, posts the drop sound and clears all drag state.
 * BlockOffSkillReceiversOfSameType and UnBlockSkillReceivers toggle which slots accept a drop, and
 * both skip the receiver at index 0.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class UI_SkillDragger : MonoBehaviour
{
	public UI_Panel_Skills skillPanel;
	public RectTransform rectTransform;
	public Image skillDraggerImage;
	public bool draggerActive;
	public UI_Element_Skill skillElement;
	public UI_SkillDraggerReceiver initialSkillReceiver;
	public UI_SkillDraggerReceiver currentSkillReceiver;

	public void DraggingStopped()
	{
		if (currentSkillReceiver != null)
		{
			if (currentSkillReceiver.currentSkillElement != null)
			{
				// Dropped from the list onto a filled slot: the element that slot held is marked
				// available again, but only if the slot accepts drops.
				if (initialSkillReceiver == null)
				{
					if (currentSkillReceiver.SkillCanBeReceived)
					{
						currentSkillReceiver.currentSkillElement.SetElementAvailable();
					}
				}
				else
				{
					// Dropped from one slot onto another filled slot: the origin slot takes the
					// target's element, outline colour, sprite and medium icon, so the two swap.
					initialSkillReceiver.currentSkillElement = currentSkillReceiver.currentSkillElement;
					initialSkillReceiver.outlineImage.color = currentSkillReceiver.currentSkillElement.skillOutlineImage.color;
					initialSkillReceiver.dragReceiverImage.sprite = currentSkillReceiver.currentSkillElement.skill.skillSprite;
					initialSkillReceiver.dragReceiverImage.enabled = true;
					initialSkillReceiver.ReceiveSkillMedium(currentSkillReceiver.currentSkillElement.skill.medium);
				}
			}

			else if (initialSkillReceiver != null)
			{
				// Dropped from a slot onto an empty slot: the origin slot is emptied.
				initialSkillReceiver.ClearSkillDraggerReceiver();
				initialSkillReceiver = null;
			}

			// Whichever case ran above, an accepting target then takes the dragged element and
			// shows it.
			if (currentSkillReceiver.SkillCanBeReceived)
			{
				currentSkillReceiver.currentSkillElement = skillElement;
				currentSkillReceiver.currentSkillElement.SetElementInUse();
				currentSkillReceiver.outlineImage.color = skillElement.skillOutlineImage.color;
				currentSkillReceiver.dragReceiverImage.sprite = skillElement.skill.skillSprite;
				currentSkillReceiver.dragReceiverImage.enabled = true;
				currentSkillReceiver.ReceiveSkillMedium(skillElement.skill.medium);
			}

			skillElement = null;
		}

		else if (initialSkillReceiver != null)
		{
			// Dropped outside any slot after starting from one: the skill returns to the list and
			// the slot is emptied.
			initialSkillReceiver.currentSkillElement.SetElementAvailable();
			initialSkillReceiver.ClearSkillDraggerReceiver();
		}

		Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = skillPanel.mainLabController.cblManager.playerInfo.optionsData.musicVolume;
		Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = skillPanel.mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
		Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = skillPanel.mainLabController.cblManager.playerInfo.optionsData.sfxVolume;

		Fabric.EventManager.Instance.PostEvent(
			"TileDrop", Fabric.EventAction.PlaySound, skillPanel.mainLabController.cblManager.audioManager);
		Fabric.EventManager.Instance.PostEvent(
			"TileDrop", Fabric.EventAction.SetParameter, skillPanel.mainLabController.cblManager.audioManager);

		skillDraggerImage.enabled = false;
		skillDraggerImage.sprite = null;
		// draggerActive is cleared last, so pointer enter and exit on slots stop changing
		// currentSkillReceiver until the next drag starts.
		initialSkillReceiver = null;
		currentSkillReceiver = null;

		UnBlockSkillReceivers();

		draggerActive = false;
	}

	public void BlockOffSkillReceiversOfSameType()
	{
		// If any slot from index 1 onward already holds a skill of the dragged medium, only those
		// slots stay accepting; empty slots and slots holding another medium are blocked. If no
		// such slot is found, nothing changes. For example, with slots 1 to 3 holding Melee,
		// nothing and Buff, dragging a Melee skill leaves only slot 1 accepting. Requires
		// skillElement to be set.
		bool foundDuplicateSkills = false;
		for (int i = 1; i < skillPanel.skillDraggerReceivers.Length; i++)
		{
			if (skillPanel.skillDraggerReceivers[i].currentSkillElement != null)
			{
				if (skillPanel.skillDraggerReceivers[i].currentSkillElement.skill.medium == skillElement.skill.medium)
				{	
					foundDuplicateSkills = true;
				}
			}
		}

		if (foundDuplicateSkills)
		{
			for (int i = 1; i < skillPanel.skillDraggerReceivers.Length; i++)
			{
				if (skillPanel.skillDraggerReceivers[i].currentSkillElement != null)
				{
					if(skillPanel.skillDraggerReceivers[i].currentSkillElement.skill.medium == skillElement.skill.medium)
					{
						skillPanel.skillDraggerReceivers[i].SkillCanBeReceived = true;
					}
					else
					{
						skillPanel.skillDraggerReceivers[i].SkillCanBeReceived = false;
					}
				}
				else
				{
					skillPanel.skillDraggerReceivers[i].SkillCanBeReceived = false;
				}
			}
		}
	}

	public void UnBlockSkillReceivers()
	{
		for (int i = 1; i < skillPanel.skillDraggerReceivers.Length; i++)
		{
			skillPanel.skillDraggerReceivers[i].SkillCanBeReceived = true;
		}
	}
}
