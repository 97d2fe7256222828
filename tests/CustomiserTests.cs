// The player's creature customiser in the lab, driven by the click lines: a creature built and saved, named,
// spliced by the Splice-o-matic, and an item the player has too little DNA for.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomiserTests : GameTest
{
    MainLabController_v2 lab;
    /// <summary>
    /// Looked up on each read, so after a relaunch the new scene's PlayerInfo is the one checked.
    /// </summary>
    PlayerInfo player { get { return UnityEngine.Object.FindObjectOfType<PlayerInfo>(); } }
    AttachmentCustomiser customiser { get { return lab.creatureCustomiser.GetComponent<AttachmentCustomiser>(); } }


    // The save the tutorials leave: one unnamed creature with the items a new creature unlocks (AttachmentCustomiser.
    // CreatureNewCreature), and Y DNA; a relaunch, the intro's button to the lab, its main menu to the creature overview,
    // the creature chosen and its appearance panel.
    void LaunchAppearance(int yDna)
    {
        LaunchPastTutorials(saved =>
        {
            saved.playerCreatures.Add(new CreatureInfo());
            // These eyes are also unlocked below; the first test checks the customiser shows them,
            // which proves the overview loaded the saved creature.
            saved.playerCreatures[0].features.selectedEyes = 2;
            UnlockedItemsData items = saved.unlockedItemData;
            items.shapes.AddRange(new[] { 0, 1, 2, 3, 4 });
            items.patterns.Add(0);
            items.eyeAttachments.Add(2);
            foreach (var unlocked in new[] { items.earAttachments, items.noseAttachments, items.mouthAttachments, items.armAttachments, items.legAttachments, items.backAttachments, items.tailAttachments })
                unlocked.Add(0);
            // Each test's budget: 2000 pays for everything bought, while 0 and 100 are below the
            // 300 a locked pattern costs.
            saved.UpdateYdna(yDna);
        });
        FrameLoop.RunSeconds(1.5f);
        // The creature customiser element is clicked twice: the first tap highlights it, the
        // second selects it.
        Click("GameIntro.LoadCurrentLabScene", "LabCameraController.RotateToCustomiser", "MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"",
            "click \"Element Customiser\"", "click \"Element Customiser\"", "click \"Creature 0\"",
            "MainLabController_v2.ReceiveNextCamera Appearance", "MainLabController_v2.ReceiveNextPanel \"@Panel Appearance\"");
        lab = UnityEngine.Object.FindObjectOfType<MainLabController_v2>();
    }

    void Click(params string[] lines)
    {
        foreach (string line in lines) Clicks.Run(line);
        // The log is never cleared, so an exception or error logged earlier fails every later
        // Click as well.
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.DoesNotContain("Error", log.ToString());
    }

    // An appearance type's element: a tap highlights it (unless it already is), the next opens its panel.
    void Open(string place)
    {
        Click("click \"Element " + place + "\"");
        if (lab.currentPanel == lab.appearancePanel) Click("click \"Element " + place + "\"");
        Assert.Equal("Panel " + place, lab.currentPanel.name);
    }

    // Out of the edit panel (the unnamed creature's name asked for and put off) to the overview, which saves; then a relaunch
    // that reads the save back.
    PlayerInfo SaveAndRelaunch()
    {
        Click("UI_Panel_Appearance.OnClickBackAppearancePanel", "UI_Panel_EditCreature.OnClickBackEditCreature", "click \"Button No\"");
        Assert.Same(lab.creatureOverviewPanel, lab.currentPanel);
        Scenes.Launch();
        // One frame, so the relaunched scene's Starts run before the save is read.
        FrameLoop.RunSeconds(FrameLoop.StepSeconds);
        return player;
    }

    [Fact]
    public void AShapePatternColoursAndAnAttachmentOfEachKindAreBoughtTweakedAndSaved()
    {
        LaunchAppearance(2000);
        Assert.Equal(2, customiser.attachedEyes.attachmentID_TypeSpecific);    // the overview loaded the creature

        // Shapes 0 and 1 (the last two elements), each pumped from the points left by the goo slider.
        Open("Shape");
        // Each entry is the element's name, then the slider value asked for. Values past the
        // points left are cut down, so the save holds 40 and 60, and all shapes still sum to 100.
        foreach (string shape in new[] { "Shape 69:260", "Shape 68:200" })
            Click("click \"" + shape.Split(':')[0] + "\"", "UI_Slider_Shape.OnPointerDownShapeSlider", "set ShapeSlider " + shape.Split(':')[1],
                "UI_Slider_Shape.SlidingShapeSlider", "UI_Slider_Shape.OnPointerUpShapeSlider");
        // Yes keeps the changes made in the panel.
        Click("click \"Button Back\"", "click \"Button Yes\"");

        // A locked pattern shows its price, and bought, its tweak and both colours.
        Open("Pattern");
        Click("click \"Pattern 4\"");
        Assert.Contains("purchaseCostText: 300\n", Clicks.Show());
        // The second tap on the locked pattern opens the purchase confirm.
        Click("click \"Pattern 4\"", "UI_Panel_ConfirmPurchase.OnClickConfirmButton", "click tweakButton", "set sizePatternSlider 3.5",
            "UI_Slider_PatternTweak@sizePatternSlider.SlidingTweakSlider", "click \"Button Back\"",
            "click colourButton", "click \"Primary 7\"", "click \"Secondary 9\"", "click \"Button Back\"", "click \"Button Back\"", "click \"Button Yes\"");
        // 2000 less the pattern's 300.
        Assert.Equal(1700, player.yDNA);

        // Attachment 1 of each kind (100 Y DNA each, paid on leaving its panel), the eyes' made bigger.
        foreach (string kind in new[] { "Eyes", "Mouth", "Nose", "Ears", "Arms", "Legs", "Back", "Tail" })
        {
            Open(kind);
            Click("UI_ScrollView.SetElementHighlighted 1");
            if (kind == "Eyes") Click("click tweakButton", "set sizeTweakSlider 1.3", "UI_Slider_Tweak@sizeTweakSlider.SlidingTweakSlider", "click \"Button Back\"");
            // Confirm pays for the highlighted attachment and Yes keeps it.
            Click("click \"Button Back\"", "click \"Button Confirm\"", "click \"Button Yes\"");
        }

        PlayerInfo saved = SaveAndRelaunch();
        CreatureFeatures features = saved.playerCreatures[0].features;
        Assert.Equal(new[] { 40, 60 }, saved.playerCreatures[0].shapes.Take(2).Select(s => s.scrollBarValue));
        Assert.Equal(100, saved.playerCreatures[0].shapes.Sum(s => s.scrollBarValue));
        Assert.Equal(new object[] { 4, 3.5f, 7, 9, 1.3f }, new object[] { features.selectedSkin, features.skinTiling.x,
            features.baseShapeColours.primaryColourIndex, features.baseShapeColours.secondaryColourIndex, features.eyesScale });
        Assert.Equal(Enumerable.Repeat(1, 8), new[] { features.selectedEyes, features.selectedMouth, features.selectedNose, features.selectedEars,
            features.selectedArms, features.selectedLegs, features.selectedBack, features.selectedTail });
        Assert.Contains(4, saved.unlockedItemData.patterns);
        Assert.Contains(1, saved.unlockedItemData.tailAttachments);
        // 1700 less eight attachments at 100 each.
        Assert.Equal(900, saved.yDNA);
    }

    [Fact]
    public void LeavingAnUnnamedCreatureAsksForANameAndAnEmptyOneIsRefused()
    {
        LaunchAppearance(0);
        UI_Panel_NameCreature naming = (UI_Panel_NameCreature)lab.nameCreaturePanel;
        Click("UI_Panel_Appearance.OnClickBackAppearancePanel", "UI_Panel_EditCreature.OnClickBackEditCreature");
        Assert.Same(lab.editCreaturePanel.readyToNameCreaturePanel, lab.currentPanel);
        // An empty name: the confirm window must stay hidden and the creature must stay unnamed.
        Click("click \"Button Yes\"", "type InputField");
        Assert.Same(naming, lab.currentPanel);
        Assert.False(naming.confirmNameWindow.gameObject.activeSelf);
        Assert.Equal("", player.playerCreatures[0].creatureName);
        // Backing out of naming returns to the ask, because the creature is still unnamed.
        Click("MainLabController_v2.BackToPreviousPanel");
        Assert.Same(lab.editCreaturePanel.readyToNameCreaturePanel, lab.currentPanel);    // asked again

        Click("click \"Button Yes\"", "type InputField Bob");
        Assert.Contains("confirmNameText: Bob\n", Clicks.Show());
        Click("click \"Button Confirm\"");
        Assert.Contains("creatureNameText: Bob\n", Clicks.Show());
        // The name must survive a relaunch, not just show on screen.
        Scenes.Launch();
        FrameLoop.RunSeconds(FrameLoop.StepSeconds);
        Assert.Equal("Bob", player.playerCreatures[0].creatureName);
    }

    [Fact]
    public void TheSpliceOMaticsCreatureConfirmedIsPaidForAndSavedAndOneBackedOutOfIsNot()
    {
        LaunchAppearance(2000);
        Open("Random");
        Click("click \"Random Randomise\"", "click \"Random Shape\"", "click \"Random Shape\"", "click \"Random Eyes\"", "click \"Random Eyes\"",
            "click \"Random Randomise\"", "UI_Panel_Random.OnClickRandomiseColour", "click \"Button Back\"");
        // Read after Back, this is the total of the spliced items not yet unlocked.
        int cost = Scenes.FindAll("Panel Random").GetComponent<UI_Panel_Random>().costOfUnpurchasedItems;
        // A cost of zero would leave the payment untested.
        Assert.True(cost > 0);
        Assert.Contains("purchasePriceText: " + cost + "\n", Clicks.Show());
        Click("click \"Button Confirm\"", "click \"Button Yes\"");
        Assert.Same(lab.appearancePanel, lab.currentPanel);
        CreatureInfo spliced = new CreatureInfo();
        // These snapshots taken after paying are what the discarded colour change below must
        // return to.
        customiser.SaveFeatures(spliced);
        int[] shapes = customiser.GetComponent<ShapeCustomiser>().baseShapes.Select(s => s.scrollBarValue).ToArray();

        // Only its colours again, then not kept: the customiser goes back to the saved creature.
        Open("Random");
        Click("UI_Panel_Random.OnClickRandomiseColour");
        Assert.NotEqual(spliced.features.baseShapeColours.primaryColourIndex, customiser.features.baseShapeColours.primaryColourIndex);
        // No throws away the second splice, so nothing more is paid.
        Click("click \"Button Back\"", "click \"Button No\"");
        Assert.Equal(spliced.features.baseShapeColours.primaryColourIndex, customiser.features.baseShapeColours.primaryColourIndex);

        PlayerInfo saved = SaveAndRelaunch();
        CreatureInfo creature = saved.playerCreatures[0];
        Assert.Equal(shapes, creature.shapes.Select(s => s.scrollBarValue));
        Assert.Equal(new[] { spliced.features.selectedEyes, spliced.features.selectedTail, spliced.features.baseShapeColours.primaryColourIndex },
            new[] { creature.features.selectedEyes, creature.features.selectedTail, creature.features.baseShapeColours.primaryColourIndex });
        Assert.Contains(spliced.features.selectedEyes, saved.unlockedItemData.eyeAttachments);
        // Every shape the splice gave a non-zero value must now be unlocked.
        Assert.All(Enumerable.Range(0, shapes.Length).Where(shape => shapes[shape] > 0), shape => Assert.Contains(shape, saved.unlockedItemData.shapes));
        // Paid once, for the confirmed splice only.
        Assert.Equal(2000 - cost, saved.yDNA);
    }

    // With too little Y DNA a locked pattern, chosen or kept on leaving, opens the not-enough-DNA panel; the confirm panel
    // of the unpaid changes shows their price (it was written into the other confirm panel); nothing is paid or unlocked.
    [Fact]
    public void ALockedItemWithTooLittleDnaOpensTheNotEnoughDnaPanel()
    {
        LaunchAppearance(100);
        UI_Panel_NotEnoughDNA notEnough = Scenes.FindAll("Window PurchaseInfo").GetComponent<UI_Window_PurchaseInfo>().noYDnaPanel;
        Open("Pattern");
        // With 100 Y DNA, the first tap shows the 300 price and the second tries to buy.
        Click("click \"Pattern 4\"", "click \"Pattern 4\"");
        Assert.Same(notEnough, lab.currentPanel);
        // Leaving with the locked pattern still chosen brings up the confirm for the unpaid
        // changes.
        Click("UI_Panel_NotEnoughDNA.OnClickCancel", "click \"Button Back\"");
        Assert.Equal("Panel ConfirmRandomNoDNA", lab.currentPanel.name);
        Assert.Contains("purchasePriceText: 300\n", Clicks.Show());
        // Confirming still cannot pay, so it goes back to the not-enough-DNA panel.
        Click("click \"Button Confirm\"");
        Assert.Same(notEnough, lab.currentPanel);
        Assert.Equal(100, player.yDNA);
        Assert.DoesNotContain(4, player.unlockedItemData.patterns);
    }
}
