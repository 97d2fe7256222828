// Skills equipped by dragging, a skill bought, a creature's stat raised or refused, from the lab's edit panel.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SkillsTests : GameTest
{
    MainLabController_v2 lab;
    PlayerInfo player;


    // The save the tutorials leave (written through PlayerInfo): Blob with the customisation tutorial's starter skills, four
    // of them bought but none equipped, and Spike with skills of its own; a relaunch, then the main menu to Blob's edit panel.
    void LaunchEditPanel(int xDna, int zDna, Language language = Language._EN)
    {
        player = LaunchPastTutorials(saved =>
        {
            saved.language = language;
            // Index 43 is BushBarrier, a starter skill left locked for the purchase test; 70 is
            // the last starter skill.
            var blob = new CreatureInfo { creatureName = "Blob", starterSkillIndices = new[] { 13, 20, 31, 39, 43, 56, 58, 70 } };
            // Index 0 is unlocked along with the four bought starter skills, so five count towards
            // the next skill's price.
            blob.unlockedSkillsData.unlockedSkills.AddRange(new[] { 0, 13, 20, 31, 39 });
            var spike = new CreatureInfo { creatureName = "Spike", creatureIndex = 1, starterSkillIndices = new[] { 9, 17, 25, 33, 41, 49, 57, 65 } };
            // Spike has only 0 and its first starter skill, 9 (Slash), unlocked.
            spike.unlockedSkillsData.unlockedSkills.AddRange(new[] { 0, 9 });
            saved.playerCreatures.AddRange(new[] { blob, spike });
            saved.UpdateXdna(xDna);
            saved.UpdateZdna(zDna);
        });
        FrameLoop.RunSeconds(1.5f);
        Click("GameIntro.LoadCurrentLabScene", "LabCameraController.RotateToCustomiser", "MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"",
            "click \"Element Customiser\"", "click \"Element Customiser\"", "click \"Creature 0\"");
        lab = Object.FindObjectOfType<MainLabController_v2>();
    }

    void Click(params string[] lines)
    {
        foreach (string line in lines) Clicks.Run(line);
        // Any log text containing "Exception" or "Error" fails the test after these lines.
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.DoesNotContain("Error", log.ToString());
    }

    // Dragging onto a slot that holds a skill puts the old one back; the next creature's panel starts from its own skills.
    [Fact]
    public void SkillsDraggedOntoTheSlotsAreSavedForTheirCreatureOnly()
    {
        LaunchEditPanel(0, 0);
        Click("click \"Button Skills\"", "drag \"Skill Splash\" \"Slot 1\"", "drag \"Skill LightningBolt\" \"Slot 2\"",
            "drag \"Skill LavaPalaver\" \"Slot 3\"", "drag \"Skill HotStuff\" \"Slot 1\"", "click \"Button Back\"");
        Assert.Same(lab.editCreaturePanel, lab.currentPanel);
        // The first entry stays 1 and Slots 1 to 4 fill the rest: HotStuff (39) replaced Splash
        // (13) in Slot 1, LightningBolt is 20, LavaPalaver 31, and the empty Slot 4 is 0.
        Assert.Equal(new[] { 1, 39, 20, 31, 0 }, ReadSave().playerCreatures[0].skillIndices);
        // Splash was put back when HotStuff took its slot, so it is free to drag again.
        Assert.False(lab.skillsPanel.skillElements[13].inUse);

        Click("UI_Panel_EditCreature.OnClickBackEditCreature", "click \"Creature 1\"", "wait 2", "click \"Creature 1\"",
            "click \"Button Skills\"", "drag \"Skill Slash\" \"Slot 1\"", "click \"Button Back\"");
        // Only Slot 1 holds a skill: Slash (9). The line after checks that Blob's slots were not
        // touched.
        Assert.Equal(new[] { 1, 9, 0, 0, 0 }, ReadSave().playerCreatures[1].skillIndices);
        Assert.Equal(new[] { 1, 39, 20, 31, 0 }, ReadSave().playerCreatures[0].skillIndices);
    }

    // A slotted skill dragged onto another slot swaps with the skill there; a tap on a slot describes its skill.
    [Fact]
    public void ASlottedSkillIsMovedToAnotherSlotAndDescribedByATap()
    {
        LaunchEditPanel(0, 0);
        Click("click \"Button Skills\"", "drag \"Skill Splash\" \"Slot 1\"", "drag \"Skill LightningBolt\" \"Slot 2\"", "drag \"Slot 1\" \"Slot 2\"", "click \"Slot 2\"");
        Assert.Equal("Splash", lab.skillsDescriptionPanel.skillNameText.text);
        Click("click \"Button Back\"", "click \"Button Back\"");
        // After the swap Slot 1 holds LightningBolt (20) and Slot 2 holds Splash (13), which is
        // why the tap on Slot 2 described Splash.
        Assert.Equal(new[] { 1, 20, 13, 0, 0 }, ReadSave().playerCreatures[0].skillIndices);
    }

    // The description in the player's language and the price (100 X DNA a skill already unlocked); too little X DNA leads
    // to the not-enough panel, enough unlocks the skill.
    [Fact]
    public void ALockedSkillIsBoughtWithEnoughXDna()
    {
        // 150 X DNA is under the 500 price. Five skills are already unlocked, so 5 × 100 = 500.
        LaunchEditPanel(150, 0, Language._WSH);
        Click("click \"Button Skills\"", "click \"Skill BushBarrier\"");
        UI_Panel_SkillDescription description = lab.skillsDescriptionPanel;
        Assert.Equal(new[] { "BushBarrier", "Yn tyfu llwyn trwchus i rwystro ymosodiadau.", "500" },
            new[] { description.skillNameText.text, description.skillDescriptionText.text, description.skillPrice.text });
        Click("click \"Button Buy\"");
        // With too little X DNA the confirm button is hidden and only the way to earn more is
        // offered.
        Assert.False(description.unlockConfirmButton.activeInHierarchy);
        Assert.Equal("BushBarrier", description.unlockSkillNameText.text);
        Click("click \"Button EarnMoreDNA\"");
        Assert.Same(lab.skillsPanel.purchaseInfo.noXDnaPanel, lab.currentPanel);

        // It ends with 650 after paying 500, so OnClickMoreDNA added 1000: 150 + 1000 - 500.
        Click("UI_Panel_NotEnoughDNA.OnClickCancel", "MainLabController_v2.OnClickMoreDNA", "click \"Skill BushBarrier\"", "click \"Button Buy\"");
        // The question comes in Welsh because the save's language is _WSH.
        Assert.Equal("Ydych chi eisiau datgloi BushBarrier?", description.unlockSkillNameText.text);
        Click("click \"Button Confirm\"");
        Assert.Same(lab.skillsPanel, lab.currentPanel);
        Assert.False(lab.skillsPanel.skillElements[43].locked);
        Assert.Equal(650, player.xDNA);
        Assert.Equal(new[] { 0, 13, 20, 31, 39, 43 }, ReadSave().playerCreatures[0].unlockedSkillsData.unlockedSkills);
    }

    [Fact]
    public void AStatRaisedCostsItsNextPriceInZDnaAndRaisesTheCreaturesLevel()
    {
        LaunchEditPanel(0, 1000);
        Click("click \"Button LevelUp\"", "click \"Button IncreaseAttack\"");
        Assert.Equal("Creature Attack 1", ((UI_Panel_ConfirmPurchase)lab.currentPanel).purchaseNameText.text);
        Click("UI_Panel_ConfirmPurchase.OnClickConfirmButton");
        Assert.Same(lab.levelUpPanel, lab.currentPanel);
        // 1000 - 560 = 440, the price of the first attack raise; the next one costs 920.
        Assert.Equal(560, player.zDNA);
        Assert.Equal(new[] { "560", "920 Z DNA" }, new[] { lab.levelUpPanel.zDNAamountText.text, lab.levelUpPanel.nextAttackAmountText.text });
        // Attack level and creature level both become 1; energy stays 0.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { ReadSave().playerCreatures[0].stats.attackLevel, (int)ReadSave().playerCreatures[0].stats.level, ReadSave().playerCreatures[0].stats.energyLevel });
    }

    // The raise buttons the Z DNA can't pay for are not interactable.
    [Fact]
    public void AStatIsNotRaisedForWantOfZDna()
    {
        // 439 is one under the 440 that the first raise cost in the test above.
        LaunchEditPanel(0, 439);
        Click("click \"Button LevelUp\"", "click \"Button IncreaseSpeed\"");
        Assert.Same(lab.levelUpPanel, lab.currentPanel);
        Assert.False(lab.levelUpPanel.speedLevelUpButton.interactable);
        Assert.Equal(439, player.zDNA);
        Assert.Equal(0, ReadSave().playerCreatures[0].stats.speedAndAccelerationLevel);
    }
}
