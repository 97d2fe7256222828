/*
 * Skills editor for the current creature: skill elements are locked or unlocked from the
 * creature's saved data, equipped skills sit in drag receivers from index 1 upward, and every exit
 * button saves those slots back to the creature before navigating. Enabling the panel reloads the
 * equipped slots from saved data only while ClearAndFillEquippedSkills is true.
 * ShowSkillDescription clears that flag, so coming back from the description popup keeps the slots
 * as they were. Skill IDs double as indices into skillElements, and each equipped skill makes
 * every element of the same medium unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_Skills : UI_Panel
{
    public UI_Element_Skill[] skillElements;
    public UI_SkillDraggerReceiver[] skillDraggerReceivers;
    public SkillCustomiser skillCustomiser;
    public UI_ScrollView_Skills scrollViewSkills;
    public UI_ScrollView_Customiser scrollViewCustomiser;
    public UI_Panel_SkillDescription skillDescriptionPanel;
    public UI_Panel_SkillsOverview skillOverviewPanel;
    public UI_Panel creatureOverviewPanel;
    public Text acquiredSkillNumberText;
    public UI_Panel quickMenuPanel;
    public UI_Panel shopMenuPanel;
    public UI_Window_PurchaseInfo purchaseInfo;
    public Sprite[] skillTypeSprites;

    /// <summary>
    /// When true, the next enable rebuilds the equipped slots from the creature's saved skill
    /// indices; ShowSkillDescription sets it to false.
    /// </summary>
    public bool ClearAndFillEquippedSkills { get; set; }

    public int testSkill;

    Skill _currentSkill;

    public override bool IsEnabled
    {
        get { return base.IsEnabled; }
        set
        {
            base.IsEnabled = value;
            if (_isEnabled && ClearAndFillEquippedSkills)
            {
                ClearAndRefillEquippedSkills();

            }
            if (value)
            {
                PopulateStarterSkillsPanel();
                for (int i = 0; i < skillElements.Length; i++)
                {
                    if (skillElements[i] != null)
                    {
                        // An element is unlocked only if its skill ID appears in the current
                        // creature's unlocked skills; null entries in skillElements are skipped.
                        if (mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Contains(skillElements[i].skill.skillID))
                        {
                            skillElements[i].UnlockElement();
                        }
                        else
                        {
                            skillElements[i].LockElement();
                        }
                    }
                }
                // The count shown is one less than the number of unlocked skills; for example, 5
                // unlocked skills display as 4.
                int skillNumber = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Count - 1;
                acquiredSkillNumberText.text = skillNumber.ToString();
                purchaseInfo.noXDnaPanel.cancelPanel = this;
            }
        }
    }

    /// <summary>
    /// Fills the first element of the first scroll view, a skill type group, with the skill element
    /// objects at the current creature's starterSkillIndices. starterSkillIndices therefore needs
    /// at least as many entries as skillTypeSkills.
    /// </summary>
    private void PopulateStarterSkillsPanel()
    {
        UI_Element_SkillType starterSkillElement = scrollViews[0].elements[0].GetComponent<UI_Element_SkillType>();
        for (int i = 0; i < starterSkillElement.skillTypeSkills.Length; i++)
        {
            starterSkillElement.skillTypeSkills[i] = skillElements[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[i]].gameObject;
        }
    }

    /// <summary>
    /// The panel is cleared first. The creature's saved data is then loaded into skillCustomiser,
    /// and each slot from index 1 upward is rebuilt from its stored skill index.
    /// </summary>
    private void ClearAndRefillEquippedSkills()
    {
        ClearAndFillEquippedSkills = true;
        ClearSkillsPanel();
        skillCustomiser.Load(mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID]);
        for (int i = 1; i < skillDraggerReceivers.Length; i++)
        {
            int currentSkilldrer = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].skillIndices[i];
            // A stored index of 0 means the slot is empty and stays cleared; any other value is
            // used directly as an index into skillElements.
            if (currentSkilldrer != 0)
            {
                skillDraggerReceivers[i].currentSkillElement = skillElements[currentSkilldrer];
                // Every element that shares the equipped skill's medium is marked unavailable,
                // including the equipped one. SetElementInUse must run after this loop so the
                // equipped element ends up marked in use rather than unavailable.
                for (int j = 0; j < skillElements.Length; j++)
                {
                    if (skillElements[j] != null && skillElements[j].skill.medium == skillDraggerReceivers[i].currentSkillElement.skill.medium)
                    {
                        skillElements[j].SetElementUnavailable();
                    }
                }
                skillDraggerReceivers[i].currentSkillElement.SetElementInUse();
                // The receiver copies the skill's sprite, shows its image, takes the medium and
                // matches the element's outline colour.
                skillDraggerReceivers[i].dragReceiverImage.sprite = skillDraggerReceivers[i].currentSkillElement.skill.skillSprite;
                skillDraggerReceivers[i].dragReceiverImage.enabled = true;
                skillDraggerReceivers[i].ReceiveSkillMedium(skillDraggerReceivers[i].currentSkillElement.skill.medium);
                skillDraggerReceivers[i].outlineImage.color = skillDraggerReceivers[i].currentSkillElement.skillOutlineImage.color;
            }
        }
    }

    /// <summary>
    /// Saves first. The customisation tutorial then takes precedence over the randomisation
    /// tutorial, and outside both the edit creature panel follows.
    /// </summary>
    public void OnClickBackSkillsPanel()
    {
        SaveSkillsAndPreparePanel();
        if (mainLabController.customisationTutorial.tutorialInProgress)
        {
            mainLabController.customisationTutorial.GoToNextPanel();
        }
        else if (mainLabController.randomisationTutorial.tutorialInProgress)
        {
            mainLabController.randomisationTutorial.NextPanel(0);
        }
        else
        {
            mainLabController.ReceiveNextPanel(mainLabController.editCreaturePanel);
        }
    }

    public void OnClickQuickMenuButton()
    {
        mainLabController.cblManager.audioController.PlayButtonPositive();
        SaveSkillsAndPreparePanel();
        mainLabController.ReceiveNextPanel(quickMenuPanel);
    }

    /// <summary>
    /// Besides saving, the shop exit closes the splice-o-matic and cross-fades the camera before
    /// switching panels.
    /// </summary>
    public void OnClickShopButton()
    {
        mainLabController.cblManager.audioController.PlayButtonPositive();
        SaveSkillsAndPreparePanel();
        scrollViewCustomiser.CloseSpliceOmatic();
        mainLabController.CameraCrossFade("Shop");
        mainLabController.ReceiveNextPanel(shopMenuPanel);
    }

    public void OnClickSkillsOverviewButton()
    {
        scrollViewSkills.skillPanelActive = true;
        SaveSkillsAndPreparePanel();
        mainLabController.ReceiveNextPanel(skillOverviewPanel);
    }

    /// <summary>
    /// The skill to try is written to every player creature, not only the current one.
    /// </summary>
    public void SetSkillToTry(Skill skill)
    {
        for (int i = 0; i < mainLabController.cblManager.playerInfo.playerCreatures.Count; i++)
        {
            mainLabController.cblManager.playerInfo.playerCreatures[i].skillToTry = skill.skillID;
        }
    }

    /// <summary>
    /// Returns false as soon as any slot from index 1 upward has no element. Slot 0 is never
    /// checked, so with a single receiver the result is always true.
    /// </summary>
    public bool CheckCreatureHasSkills()
    {
        for (int i = 1; i < skillDraggerReceivers.Length; i++)
        {
            if (skillDraggerReceivers[i].currentSkillElement == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Elements from index 10 onward are reset to available, while elements below that keep their
    /// state; every receiver from index 1 is cleared.
    /// </summary>
    public void ClearSkillsPanel()
    {
        for (int i = 10; i < skillElements.Length; i++)
        {
            skillElements[i].SetElementAvailable();
        }
        for (int i = 1; i < skillDraggerReceivers.Length; i++)
        {
            skillDraggerReceivers[i].ClearSkillDraggerReceiver();
        }
    }

    public void SaveSkillsAndPreparePanel()
    {
        // Only filled slots write their skill ID; an empty slot keeps the value already in
        // skillCustomiser.skillIndices.
        for (int i = 1; i < skillDraggerReceivers.Length; i++)
        {
            if (skillDraggerReceivers[i].currentSkillElement != null)
            {
                skillCustomiser.skillIndices[i] = skillDraggerReceivers[i].currentSkillElement.skill.skillID;
            }
        }
        // Once the indices are copied, the skill elements are disabled and the customiser is saved
        // into the current creature. The creature skills are then persisted, and the creature
        // scroll view is rebuilt and moved to the current creature.
        scrollViewSkills.DisableAllElements();
        skillCustomiser.Save(mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID]);
        mainLabController.SaveCreatureSkills();
        scrollViewCustomiser.PrepareRebuildElements();
        scrollViewCustomiser.ChangeElement(mainLabController.cblManager.playerInfo.currentCreatureID);
    }

    /// <summary>
    /// Both windows are hidden first, and exactly one is reopened from lockStatus: true gives
    /// try-or-buy, false gives try-if-unlocked. The call also clears ClearAndFillEquippedSkills and
    /// marks the skill as the one to try on every creature.
    /// </summary>
    public void ShowSkillDescription(Skill skill, int skillCost, bool lockStatus)
    {
        _currentSkill = skill;
        skillDescriptionPanel.tryOrBuyWindow.SetActive(false);
        skillDescriptionPanel.tryIfUnlockedWindow.SetActive(false);
        ClearAndFillEquippedSkills = false;
        SetSkillToTry(_currentSkill);
        skillDescriptionPanel.skillIconImage.sprite = _currentSkill.skillSprite;
        scrollViewSkills.skillPanelActive = true;
        // Skill types map to skillTypeSprites indices 0 to 7 in the order below; any other type
        // leaves the previous sprite in place.
        switch (_currentSkill.skillType)
        {
            case SkillEffectType.Animal:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[0];
                break;
            case SkillEffectType.Avian:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[1];
                break;
            case SkillEffectType.Botanical:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[2];
                break;
            case SkillEffectType.Electro:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[3];
                break;
            case SkillEffectType.Hydro:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[4];
                break;
            case SkillEffectType.Ice:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[5];
                break;
            case SkillEffectType.Magma:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[6];
                break;
            case SkillEffectType.Rock:
                skillDescriptionPanel.skillTypeImage.sprite = skillTypeSprites[7];
                break;
            default:
                break;
        }
        // All medium icons are switched off before one is switched on, so at most one shows; Dash
        // and unlisted media leave all of them off.
        skillDescriptionPanel.meleeImage.enabled = false;
        skillDescriptionPanel.projectileImage.enabled = false;
        skillDescriptionPanel.AOEImage.enabled = false;
        skillDescriptionPanel.shieldImage.enabled = false;
        skillDescriptionPanel.wallImage.enabled = false;
        skillDescriptionPanel.evadeImage.enabled = false;
        skillDescriptionPanel.buffImage.enabled = false; 
        skillDescriptionPanel.debuffImage.enabled = false; 
        switch (_currentSkill.medium)
        {
            case SkillMedium.Dash:
                Debug.Log("No dash skills to buy yet");
                break;
            case SkillMedium.Melee:
                skillDescriptionPanel.meleeImage.enabled = true;
                break;
            case SkillMedium.Projectile:
                skillDescriptionPanel.projectileImage.enabled = true;
                break;
            case SkillMedium.Evade:
                skillDescriptionPanel.evadeImage.enabled = true;
                break;
            case SkillMedium.Wall:
                skillDescriptionPanel.wallImage.enabled = true;
                break;
            case SkillMedium.AreaOfEffect:
                skillDescriptionPanel.AOEImage.enabled = true;
                break;
            case SkillMedium.Shield:
                skillDescriptionPanel.shieldImage.enabled = true;
                break; 
            case SkillMedium.Buff:
                skillDescriptionPanel.buffImage.enabled = true;
                break;
            case SkillMedium.Debuff:
                skillDescriptionPanel.debuffImage.enabled = true;
                break;
            default:
                break;
        }
        skillDescriptionPanel.skillNameText.text = _currentSkill.skillName;
        // Affordability compares xDNA with skillCost. With 500 xDNA and a cost of 300, the prompt
        // is the translated row text, a space, the skill name and "?", with confirm and cancel
        // shown. With 200 xDNA, only the name shows, the buttons are hidden and the need-more-DNA
        // texts appear.
        if (purchaseInfo.mainLabController.cblManager.playerInfo.xDNA >= skillCost)
        {
            skillDescriptionPanel.unlockSkillNameText.text = mainLabController.cblManager.transMainUI.GetRow(skillDescriptionPanel.unlockSkillNameText.GetComponent<UI_Translator>().stringID).GetStringData(mainLabController.cblManager.playerInfo.language.ToString()) + " " + skill.skillName + "?";
            skillDescriptionPanel.youNeedMoreDNAtext.enabled = false;
            skillDescriptionPanel.earnMoreDNAtext.enabled = false;
            skillDescriptionPanel.unlockConfirmButton.SetActive(true);
            skillDescriptionPanel.unlockCancelButton.SetActive(true);
        }
        else
        {
            skillDescriptionPanel.unlockSkillNameText.text = skill.skillName;
            skillDescriptionPanel.unlockConfirmButton.SetActive(false);
            skillDescriptionPanel.unlockCancelButton.SetActive(false);
            skillDescriptionPanel.youNeedMoreDNAtext.enabled = true;
            skillDescriptionPanel.earnMoreDNAtext.enabled = true;
        }
        // The description comes from the skills translation table, looked up by the skill's
        // translation ID and the name of the player's language.
        skillDescriptionPanel.skillDescriptionText.text = mainLabController.cblManager.transSkills.GetRow(skill.skillDescriptionTranslationID).GetStringData(mainLabController.cblManager.playerInfo.language.ToString());
        skillDescriptionPanel.skillPrice.text = skillCost.ToString();
        if (lockStatus)
        {
            skillDescriptionPanel.tryOrBuyWindow.SetActive(true);
        }
        else
        {
            skillDescriptionPanel.tryIfUnlockedWindow.SetActive(true);
        }
        skillDescriptionPanel.mainLabController.ReceiveNextPanel(skillDescriptionPanel);
    }
}
