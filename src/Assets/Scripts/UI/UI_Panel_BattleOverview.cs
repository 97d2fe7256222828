/*
 * Shows both teams before a match. Every time IsEnabled is set, it sizes the two team windows and
 * sets how many preview slots per side to fill, based on the match's creature count (1, 2 or 3).
 * Enabling then fills each player and opponent preview with icon, name, skill icons, energy bar
 * and level from battleController.matchInfo. Disabling hides three slots per side. The battle
 * button passes the match info on, closes the panel and enters the arena.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_BattleOverview : UI_Panel
{
    public BattleController battleController;

    public UI_Window opponentTeamWindow;
    public UI_Window playerTeamWindow;

    /// <summary>
    /// Indexed in step with matchInfo.playerCreatures and matchInfo.opponentCreatures;
    /// DisableCreaturePreviews touches indices 0 to 2, so each array needs at least three entries.
    /// </summary>
    public UI_Element_Creature_CreatureSelect[] creaturePlayerPreviews;
    public UI_Element_Creature_CreatureSelect[] opponentPlayerPreviews;

    /// <summary>
    /// Number of slots per side to fill, set by the IsEnabled setter; it stays 0 at first, and
    /// keeps its previous value if the count is not one of the three cases.
    /// </summary>
    private int _playerCount;

    public override bool IsEnabled
    {
        get { return base.IsEnabled; }
        set
        {
            // This runs on both enable and disable, before the base setter. Window width grows
            // with team size (460, 730, 1018 for 1, 2, 3 creatures) while the height stays 455.
            switch (battleController.matchInfo.matchCreatureCount)
            {
                case MatchCreatureCount.Single:
                    _playerCount = 1;
                    opponentTeamWindow.rectTransform.sizeDelta = new Vector2(460, 455);
                    playerTeamWindow.rectTransform.sizeDelta = new Vector2(460, 455);
                    break;
                case MatchCreatureCount.Double:
                    _playerCount = 2;
                    opponentTeamWindow.rectTransform.sizeDelta = new Vector2(730, 455);
                    playerTeamWindow.rectTransform.sizeDelta = new Vector2(730, 455);
                    break;
                case MatchCreatureCount.Team:
                    _playerCount = 3;
                    opponentTeamWindow.rectTransform.sizeDelta = new Vector2(1018, 455);
                    playerTeamWindow.rectTransform.sizeDelta = new Vector2(1018, 455);
                    break;
            }
            // The base state is applied first, then the previews are filled or hidden to match.
            base.IsEnabled = value;
            if (value)
            {
                EnableCreaturePreviews();
            }
            else
            {
                DisableCreaturePreviews();
            }
        }
    }

    /// <summary>
    /// Fills slots 0 to _playerCount - 1 on both sides and relies on the IsEnabled setter having
    /// set _playerCount. Each UI part is null-checked, so a preview without a given part just skips
    /// it.
    /// </summary>
    public void EnableCreaturePreviews()
    {
        for (int i = 0; i < _playerCount; i++)
        {
            if (creaturePlayerPreviews[i].creatureImage != null)
            {
                // Creates a new sprite from GetNewIcon, using a rect sized from the creature's
                // icon width and height and a centred pivot.
                creaturePlayerPreviews[i].creatureImage.sprite = Sprite.Create(battleController.matchInfo.playerCreatures[i].GetNewIcon(), new Rect(0, 0, battleController.matchInfo.playerCreatures[i].icon.width, battleController.matchInfo.playerCreatures[i].icon.height), new Vector2(0.5f, 0.5f));
            }

            if (opponentPlayerPreviews[i].creatureImage != null)
            {
                opponentPlayerPreviews[i].creatureImage.sprite = Sprite.Create(battleController.matchInfo.opponentCreatures[i].GetNewIcon(), new Rect(0, 0, battleController.matchInfo.opponentCreatures[i].icon.width, battleController.matchInfo.opponentCreatures[i].icon.height), new Vector2(0.5f, 0.5f));
            }

            if (creaturePlayerPreviews[i].creatureNameText != null)
            {
                creaturePlayerPreviews[i].creatureNameText.text = battleController.matchInfo.playerCreatures[i].creatureName;
            }
            if (opponentPlayerPreviews[i].creatureNameText != null)
            {
                opponentPlayerPreviews[i].creatureNameText.text = battleController.matchInfo.opponentCreatures[i].creatureName;
            }

            // Only the first skill icon is null-checked; after that, every icon is filled. Icon j
            // shows skillIndices[j + 1], so three icons use indices 1, 2 and 3, and
            // skillIndices[0] is never shown here.
            if (creaturePlayerPreviews[i].skillIcons[0] != null)
            {
                int x = 0;
                for (int j = 0; j < creaturePlayerPreviews[i].skillIcons.Length; j++)
                {
                    x = battleController.matchInfo.playerCreatures[i].skillIndices[j + 1];
                    // The skill index picks a container in the skill database, and that
                    // container's Skill component supplies the sprite.
                    creaturePlayerPreviews[i].skillIcons[j].sprite = mainLabController.cblManager.skillDatabase.skillContainers[x].GetComponent<Skill>().skillSprite;
                }
            }
            if (opponentPlayerPreviews[i].skillIcons[0] != null)
            {
                int x = 0;
                for (int j = 0; j < opponentPlayerPreviews[i].skillIcons.Length; j++)
                {
                    x = battleController.matchInfo.opponentCreatures[i].skillIndices[j + 1];
                    opponentPlayerPreviews[i].skillIcons[j].sprite = mainLabController.cblManager.skillDatabase.skillContainers[x].GetComponent<Skill>().skillSprite;
                }
            }

            // In a Battle match the bar starts full at energy. In other match types the maximum is
            // energy but the value is careerEnergy; for example, energy 100 and careerEnergy 60
            // show the bar 60% full.
            if (creaturePlayerPreviews[i].creatureHealthSlider != null)
            {
                if (battleController.matchInfo.matchType == MatchType.Battle)
                {
                    creaturePlayerPreviews[i].creatureHealthSlider.maxValue = battleController.matchInfo.playerCreatures[i].stats.energy;
                    creaturePlayerPreviews[i].creatureHealthSlider.value = battleController.matchInfo.playerCreatures[i].stats.energy;
                }
                else
                {
                    creaturePlayerPreviews[i].creatureHealthSlider.maxValue = battleController.matchInfo.playerCreatures[i].stats.energy;
                    creaturePlayerPreviews[i].creatureHealthSlider.value = battleController.matchInfo.playerCreatures[i].stats.careerEnergy;
                }
            }

            if (opponentPlayerPreviews[i].creatureHealthSlider != null)
            {
                if (battleController.matchInfo.matchType == MatchType.Battle)
                {
                    opponentPlayerPreviews[i].creatureHealthSlider.maxValue = battleController.matchInfo.opponentCreatures[i].stats.energy;
                    opponentPlayerPreviews[i].creatureHealthSlider.value = battleController.matchInfo.opponentCreatures[i].stats.energy;
                }
                else
                {
                    opponentPlayerPreviews[i].creatureHealthSlider.maxValue = battleController.matchInfo.opponentCreatures[i].stats.energy;
                    opponentPlayerPreviews[i].creatureHealthSlider.value = battleController.matchInfo.opponentCreatures[i].stats.careerEnergy;
                }
            }

            if(creaturePlayerPreviews[i].creatureLevelText != null)
            {
                creaturePlayerPreviews[i].creatureLevelText.text = battleController.matchInfo.playerCreatures[i].stats.level.ToString();
            }
            if (opponentPlayerPreviews[i].creatureLevelText != null)
            {
                opponentPlayerPreviews[i].creatureLevelText.text = battleController.matchInfo.opponentCreatures[i].stats.level.ToString();
            }
     

            // Slots are made visible only after they have been filled.
            creaturePlayerPreviews[i].gameObject.SetActive(true);
            opponentPlayerPreviews[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Always hides three slots per side whatever the team size, so slots left over from a larger
    /// previous match are hidden too.
    /// </summary>
    public void DisableCreaturePreviews()
    {
        for (int i = 0; i < 3; i++)
        {
            creaturePlayerPreviews[i].gameObject.SetActive(false);
            opponentPlayerPreviews[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the sound, passes the match info on, closes this panel (which hides the previews),
    /// enters the arena, and then ends the randomisation tutorial if it is running.
    /// </summary>
    public void OnClickBattleButton()
    {
        mainLabController.cblManager.audioController.PlayButtonDoublePositive();
        battleController.PassMatchInfoToCBLmanager();
        IsEnabled = false;
        mainLabController.EnterTheArena();

        if(mainLabController.randomisationTutorial.tutorialInProgress)
        {
           mainLabController.randomisationTutorial.EndRandomistationTutorial();
        }
    }


}
