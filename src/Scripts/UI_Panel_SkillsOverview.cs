/*
 * Fills a summary panel for the player's current creature each time the panel is enabled: the
 * image is copied from the matching element of the creature overview panel's first scroll view,
 * and the name, the unlocked-skill count (as text and as slider value) and the skill icon tints
 * come from the player data and the skills panel. On disable, each icon whose skill element exists
 * is tinted with the locked colour again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Panel_SkillsOverview : UI_Panel {

	public UI_Panel creatureOverviewPanel;


	public Image creatureImage;
	public Text creatureNameText;
	public Text acquiredSkillNumberText;
	public Slider skillSlider;

	public Image[] skillIcons;
	public Color skillLockedColour;

	public override bool IsEnabled 
	{ 
		get 
		{
			return base.IsEnabled;	
		}
		
		set 
		{
			base.IsEnabled = value;
			if (_isEnabled) 
			{

				creatureImage.sprite = creatureOverviewPanel.scrollViews[0].elements[mainLabController.cblManager.playerInfo.currentCreatureID].GetComponent<UI_Element_Creature>().creatureImage.sprite;
				creatureNameText.text = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].creatureName;
				CheckSkillIconsToEnable();
				acquiredSkillNumberText.text = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Count.ToString();
				skillSlider.value = (float)mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Count;

			}
			else
			{
				for (int i = 0; i < mainLabController.skillsPanel.skillElements.Length; i++)
					{
						if (mainLabController.skillsPanel.skillElements[i] != null)
							{
								skillIcons[i].color = skillLockedColour;
							}
							

					}

			}

		} 
	}
	
	private void CheckSkillIconsToEnable() 
	{

		// skillIcons is indexed in step with skillElements, so it must be at least as long; a null
		// skill element leaves its icon's colour unchanged.
		for (int i = 0; i < mainLabController.skillsPanel.skillElements.Length; i++)
			{
				if (mainLabController.skillsPanel.skillElements[i] != null)
				{

					if (!mainLabController.skillsPanel.skillElements[i].locked)
					{
						skillIcons[i].color = Color.white;

					}
					else
					{
						skillIcons[i].color = skillLockedColour;
					}
					
				}
				

			}

	}

}
