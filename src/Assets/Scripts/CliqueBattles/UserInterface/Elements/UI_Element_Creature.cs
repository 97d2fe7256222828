/*
 * Creature card in a scroll view that fills its widgets from the player's creature whose list
 * index equals its scrollViewNumber, and opens the edit screen when chosen. LoadCreatureInfo fills
 * the image, name, skills, health and level, skipping any widget left unassigned. Highlighting
 * shows the level and skill icons and notifies the scroll view customiser. Selecting hands control
 * either to the tutorial or to the edit-creature panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Element_Creature : UI_Element
{
	public UI_Panel onSelectedPanel;
	
	// For Updating Info With UI//
	public MainLabController_v2 mainLabController;
	public UI_ScrollView_Customiser scrollViewCustomiser;
	public Image creatureImage;
	public Text creatureNameText;
	public Text creatureLevelText;
	
	public Slider creatureHealthSlider;
	public bool creatureEnabled = false;
	
	public CreatureSelectType creatureSelectType;

	public Image[] skillIcons = new Image[4];	//Image References//
	
	public void LoadCreatureInfo()
	{
		if(creatureImage != null)
		{
			creatureImage.sprite = Sprite.Create(mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].GetNewIcon(), new Rect(0,0,mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].icon.width, mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].icon.height), new Vector2(0.5f,0.5f));
		}
		
		if(creatureNameText != null)
		{
			creatureNameText.text = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].creatureName;
		}

		// Icon i shows skillIndices[i+1], so the creature's entry 0 is never displayed here, and
		// with four icons skillIndices needs at least five entries. The null test on the first
		// icon gates the whole loop.
		if(skillIcons[0] != null)
		{
			int skillIndex = 0;
			for(int i = 0; i < skillIcons.Length; i++)
			{
				skillIndex = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].skillIndices[i+1];
				skillIcons[i].sprite = mainLabController.cblManager.skillDatabase.skillContainers[skillIndex].GetComponent<Skill>().skillSprite;
			}
		}

		if(creatureHealthSlider != null)
		{
			// The maximum is careerEnergyMax only in Career matches and energy otherwise. For
			// Default cards the value is energy only in Battle matches and careerEnergy for every
			// other match type. SpliceOmatic cards always use energy, and any other select type
			// keeps the slider's previous value.
			if(mainLabController.cblManager.matchInfo.matchType != MatchType.Career)
			{
				creatureHealthSlider.maxValue = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].stats.energy;
			}
			else
			{
				creatureHealthSlider.maxValue = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].stats.careerEnergyMax;
			}


			if(creatureSelectType == CreatureSelectType.Default)
			{
				if(mainLabController.cblManager.matchInfo.matchType == MatchType.Battle)
				{
					creatureHealthSlider.value = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].stats.energy;
				}
				else
				{
					creatureHealthSlider.value = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].stats.careerEnergy;
				}
			}
			
			if(creatureSelectType == CreatureSelectType.SpliceOmatic)
			{
				creatureHealthSlider.value = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].stats.energy;
			}
		}

		if(creatureLevelText != null)
		{
			creatureLevelText.text = mainLabController.cblManager.playerInfo.playerCreatures[scrollViewNumber].stats.level.ToString();
		}
	}

	/// <summary>
	/// Unlike LoadCreatureInfo, this method needs creatureLevelText and every skillIcons entry to
	/// be assigned.
	/// </summary>
	protected override void HighlightActive ()
	{
		base.HighlightActive ();

		creatureLevelText.enabled = true;
		for(int i = 0; i < skillIcons.Length; i++)
		{
			skillIcons[i].enabled = true;
		}

		scrollViewCustomiser.ElementChanged();
	}

	protected override void HighlightNonActive ()
	{
		base.HighlightNonActive ();

		creatureLevelText.enabled = false;
		for(int i = 0; i < skillIcons.Length; i++)
		{
			skillIcons[i].enabled = false;
		}
	}

	protected override void Selected ()
	{
		base.Selected ();
		mainLabController.editCreaturePanel.AlignRotationCamera = true;
		mainLabController.ReceiveNextCamera("EditCreature");

		// During the preset-creature customisation tutorial, the tutorial takes over instead of
		// the edit panel opening. The camera request above happens in both cases.
		if(mainLabController.customisationTutorial.tutorialInProgress && mainLabController.customisationTutorial.tutorialType == CustomisationTutorial.TutorialType.PresetCreature)
		{
			mainLabController.DisableCurrentPanel();
			mainLabController.customisationTutorial.OnClickCreatureProfile();
		}
		else
		{
			mainLabController.ReceiveNextPanel(mainLabController.editCreaturePanel);
		}
	}
}
