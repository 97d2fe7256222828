/*
 * Shows the current creature's four stat levels as coloured segment bars, with the Z DNA price of
 * each stat's next level, and starts the confirm-purchase flow for a chosen stat. Enabling the
 * panel fills in the skill count, the skill slider and the Z DNA balance, then calls
 * RefreshLevelNuggets. RefreshLevelNuggets rebuilds every bar, button and price from the player
 * data. Each stat click handler checks the balance again against the same upgrade table entry,
 * tags the shared creatureUpgradeElement with the stat and passes it to purchaseInfo for
 * confirmation. If the balance is short, it shows purchaseInfo's not-enough panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_LevelUp : UI_Panel
{

    /// <summary>
    /// Confirmation window that receives the tagged upgrade element and the matching upgrade entry
    /// from the stat click handlers.
    /// </summary>
    public UI_Window_PurchaseInfo purchaseInfo;
    /// <summary>
    /// One element is reused for all four stats. Each click handler overwrites its upgradeType
    /// before passing it on, so only the stat of the last click is pending.
    /// </summary>
    public UI_Element_CreatureUpgrade creatureUpgradeElement;
    public Text acquiredSkillNumberText;
    public Slider skillSlider;
    /// <summary>
    /// Segment bars with one image per level. A level of n colours entries 0 to n-1, so each array
    /// needs an entry for every level up to the cap of 10 used in RefreshLevelNuggets.
    /// </summary>
    public Image[] healthSegments;
    public Image[] attackSegments;
    public Image[] defenceSegments;
    public Image[] speedSegments;
    /// <summary>
    /// Colour for reached levels; unreached segments are reset to white on every refresh.
    /// </summary>
    public Color levelUpColour;

    /// <summary>
    /// These buttons are shown and hidden by toggling their parent GameObject, not the button
    /// itself, while interactable is set separately from the Z DNA balance.
    /// </summary>
    public Button healthLevelUpButton;
    public Button attackLevelUpButton;
    public Button defenceLevelUpButton;
    public Button speedLevelUpButton;
    public Button skillsLevelUpButton;

    /// <summary>
    /// Price labels show the next level's cost followed by " Z DNA" and are disabled while a stat
    /// is at its cap.
    /// </summary>
    public Text zDNAamountText;
    public Text nextHeatlhAmountText;
    public Text nextAttackAmountText;
    public Text nextDefenceAmountText;
    public Text nextSpeedAmountText;

    public override bool IsEnabled
    {
        get
        {
            return base.IsEnabled;
        }

        set
        {
            // The base setter runs first, and the refresh only happens while this component is
            // enabled. Each opening re-reads the current creature's data instead of keeping values
            // from the last visit.
            base.IsEnabled = value;
            if (this.enabled == true)
            {
                // The label shows one less than the unlocked skill count, while the slider on the
                // next line takes the full count. With 5 unlocked skills the label reads 4 and the
                // slider value is 5.
                int skillsAmount = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Count - 1;
                acquiredSkillNumberText.text = skillsAmount.ToString();
                skillSlider.value = (float)mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Count;
                zDNAamountText.text = mainLabController.cblManager.playerInfo.zDNA.ToString();
                RefreshLevelNuggets();
            }
        }

    }

    /// <summary>
    /// Returns to the edit creature panel through the lab controller's panel switching.
    /// </summary>
    public void OnClickBackLevelUpPanel()
    {
        mainLabController.ReceiveNextPanel(mainLabController.editCreaturePanel);
    }

    /// <summary>
    /// Everything is first reset to white, hidden and disabled, then each stat shows what applies
    /// to it. Without the reset, segments, buttons and prices from a previously shown creature or
    /// level would stay visible.
    /// </summary>
    void RefreshLevelNuggets()
    {
        //deactivate all the segments as a check
        for (int i = 0; i < healthSegments.Length; i++)
        {
            healthSegments[i].color = Color.white;
            attackSegments[i].color = Color.white;
            defenceSegments[i].color = Color.white;
            speedSegments[i].color = Color.white;
        }

        //deactivate the upgrade buttons
        healthLevelUpButton.gameObject.transform.parent.gameObject.SetActive(false);
        attackLevelUpButton.gameObject.transform.parent.gameObject.SetActive(false);
        defenceLevelUpButton.gameObject.transform.parent.gameObject.SetActive(false);
        speedLevelUpButton.gameObject.transform.parent.gameObject.SetActive(false);
        skillsLevelUpButton.gameObject.transform.parent.gameObject.SetActive(false);

        //deactivate the cost text
        nextHeatlhAmountText.enabled = false;
        nextAttackAmountText.enabled = false;
        nextDefenceAmountText.enabled = false;
        nextSpeedAmountText.enabled = false;


        //Manage Health Segments
        int energyLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.energyLevel;
        for (int i = 0; i < energyLevel; i++)
        {
            healthSegments[i].color = levelUpColour;
        }
        // At level 10 the button and price stay hidden, so this block never indexes the upgrade
        // table at 10 or above.
        if (energyLevel < 10)
        {
            // When the player is short of Z DNA the button stays visible but becomes
            // non-interactive. For example, a balance of 40 against a cost of 50 shows a disabled
            // button and "50 Z DNA".
            if (mainLabController.cblManager.playerInfo.zDNA >= mainLabController.cblManager.purchaseDatabase.healthUpgrades[energyLevel].DNAcost)
            {
                healthLevelUpButton.interactable = true;
            }
            else
            {
                healthLevelUpButton.interactable = false;
            }
            healthLevelUpButton.gameObject.transform.parent.gameObject.SetActive(true);
            nextHeatlhAmountText.text = mainLabController.cblManager.purchaseDatabase.healthUpgrades[energyLevel].DNAcost.ToString() + " Z DNA";
            nextHeatlhAmountText.enabled = true;
        }


        //Manage Attack Segments
        int attackLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.attackLevel;
        for (int i = 0; i < attackLevel; i++)
        {
            attackSegments[i].color = levelUpColour;
        }
        if (attackLevel < 10)
        {
            if (mainLabController.cblManager.playerInfo.zDNA >= mainLabController.cblManager.purchaseDatabase.attackUpgrades[attackLevel].DNAcost)
            {
                attackLevelUpButton.interactable = true;
            }
            else
            {
                attackLevelUpButton.interactable = false;
            }
            attackLevelUpButton.gameObject.transform.parent.gameObject.SetActive(true);
            nextAttackAmountText.text = mainLabController.cblManager.purchaseDatabase.attackUpgrades[attackLevel].DNAcost.ToString() + " Z DNA";
            nextAttackAmountText.enabled = true;
        }

        //Manage Defence Segments
        int defenceLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.defenceLevel;
        for (int i = 0; i < defenceLevel; i++)
        {
            defenceSegments[i].color = levelUpColour;
        }
        if (defenceLevel < 10)
        {
            if (mainLabController.cblManager.playerInfo.zDNA >= mainLabController.cblManager.purchaseDatabase.defenceUpgrades[defenceLevel].DNAcost)
            {
                defenceLevelUpButton.interactable = true;
            }
            else
            {
                defenceLevelUpButton.interactable = false;
            }
            defenceLevelUpButton.gameObject.transform.parent.gameObject.SetActive(true);
            nextDefenceAmountText.text = mainLabController.cblManager.purchaseDatabase.defenceUpgrades[defenceLevel].DNAcost.ToString() + " Z DNA";
            nextDefenceAmountText.enabled = true;
        }

        //Manage Speed & Acceleration Segments
        int speedAndAccelerationLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.speedAndAccelerationLevel;
        for (int i = 0; i < speedAndAccelerationLevel; i++)
        {
            speedSegments[i].color = levelUpColour;
        }
        if (speedAndAccelerationLevel < 10)
        {
            if (mainLabController.cblManager.playerInfo.zDNA >= mainLabController.cblManager.purchaseDatabase.speedUpgrades[speedAndAccelerationLevel].DNAcost)
            {
                speedLevelUpButton.interactable = true;
            }
            else
            {
                speedLevelUpButton.interactable = false;
            }
            speedLevelUpButton.gameObject.transform.parent.gameObject.SetActive(true);
            nextSpeedAmountText.text = mainLabController.cblManager.purchaseDatabase.speedUpgrades[speedAndAccelerationLevel].DNAcost.ToString() + " Z DNA";
            nextSpeedAmountText.enabled = true;
        }

        // The skills button is shown while fewer than 64 skills are unlocked. Its interactable
        // state is not set here and no price label is used for it.
        if (mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData.unlockedSkills.Count < 64)
        {
            skillsLevelUpButton.gameObject.transform.parent.gameObject.SetActive(true);
        }



    }

    /// <summary>
    /// The balance is checked again at click time, independently of the interactable state set
    /// during the last refresh. RefreshLevelNuggets hides this button's parent at level 10, so this
    /// lookup is only reached through the button for levels below 10.
    /// </summary>
    public void OnClickIncreaseHealth()
    {
        int energyLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.energyLevel;
        if (purchaseInfo.mainLabController.cblManager.playerInfo.zDNA >= purchaseInfo.mainLabController.cblManager.purchaseDatabase.healthUpgrades[energyLevel].DNAcost)
        {
            // Order matters here: the stat tag is written first, then purchaseInfo.currentElement
            // is pointed at the element, then the confirmation is shown with the matching upgrade
            // entry.
            creatureUpgradeElement.upgradeType = UpgradeType.Health;
            purchaseInfo.currentElement = creatureUpgradeElement;
            purchaseInfo.ShowConfirmPurchasePanel(purchaseInfo.mainLabController.cblManager.purchaseDatabase.healthUpgrades[energyLevel]);
            // Applies the saved volumes to the Fabric channels before posting the sound. The
            // ambience channel follows the SFX volume setting.
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            // Posts PlaySound and then StopSoundAfterFade for the same "LevelUp" event on the
            // cblManager's audio manager.
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.PlaySound, mainLabController.cblManager.audioManager);
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.StopSoundAfterFade, mainLabController.cblManager.audioManager);
        }
        else
        {
            // Reached when the balance no longer covers the next level's cost at click time.
            purchaseInfo.ShowNotEnoughYDnaPanel();
        }
    }

    /// <summary>
    /// Same flow as OnClickIncreaseHealth, using attackLevel, attackUpgrades and
    /// UpgradeType.Attack.
    /// </summary>
    public void OnClickIncreaseAttack()
    {
        int attackLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.attackLevel;
        if (purchaseInfo.mainLabController.cblManager.playerInfo.zDNA >= purchaseInfo.mainLabController.cblManager.purchaseDatabase.attackUpgrades[attackLevel].DNAcost)
        {
            creatureUpgradeElement.upgradeType = UpgradeType.Attack;
            purchaseInfo.currentElement = creatureUpgradeElement;
            purchaseInfo.ShowConfirmPurchasePanel(purchaseInfo.mainLabController.cblManager.purchaseDatabase.attackUpgrades[attackLevel]);
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.PlaySound, mainLabController.cblManager.audioManager);
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.StopSoundAfterFade, mainLabController.cblManager.audioManager);
        }
        else
        {
            purchaseInfo.ShowNotEnoughYDnaPanel();
        }
    }

    /// <summary>
    /// Same flow as OnClickIncreaseHealth, using defenceLevel, defenceUpgrades and
    /// UpgradeType.Defence.
    /// </summary>
    public void OnClickIncreaseDefence()
    {
        int defenceLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.defenceLevel;
        if (purchaseInfo.mainLabController.cblManager.playerInfo.zDNA >= purchaseInfo.mainLabController.cblManager.purchaseDatabase.defenceUpgrades[defenceLevel].DNAcost)
        {
            creatureUpgradeElement.upgradeType = UpgradeType.Defence;
            purchaseInfo.currentElement = creatureUpgradeElement;
            purchaseInfo.ShowConfirmPurchasePanel(purchaseInfo.mainLabController.cblManager.purchaseDatabase.defenceUpgrades[defenceLevel]);
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.PlaySound, mainLabController.cblManager.audioManager);
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.StopSoundAfterFade, mainLabController.cblManager.audioManager);
        }
        else
        {
            purchaseInfo.ShowNotEnoughYDnaPanel();
        }
    }

    /// <summary>
    /// Same flow as OnClickIncreaseHealth, using speedAndAccelerationLevel, speedUpgrades and
    /// UpgradeType.Speed.
    /// </summary>
    public void OnClickIncreaseSpeed()
    {
        int speedAndAccelerationLevel = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].stats.speedAndAccelerationLevel;
        if (purchaseInfo.mainLabController.cblManager.playerInfo.zDNA >= purchaseInfo.mainLabController.cblManager.purchaseDatabase.speedUpgrades[speedAndAccelerationLevel].DNAcost)
        {
            creatureUpgradeElement.upgradeType = UpgradeType.Speed;
            purchaseInfo.currentElement = creatureUpgradeElement;
            purchaseInfo.ShowConfirmPurchasePanel(purchaseInfo.mainLabController.cblManager.purchaseDatabase.speedUpgrades[speedAndAccelerationLevel]);
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.PlaySound, mainLabController.cblManager.audioManager);
            Fabric.EventManager.Instance.PostEvent("LevelUp", Fabric.EventAction.StopSoundAfterFade, mainLabController.cblManager.audioManager);
        }
        else
        {
            purchaseInfo.ShowNotEnoughYDnaPanel();
        }
    }
}
