// The lab's three tutorials in depth, on the objects the skeleton made: the customisation tutorial's six starter
// creatures and its choose-a-creature panels, the texts and windows the tutorials show, the buttons they lock and give back,
// the try-before-you-buy opponent of the lab's BattleController, and the references into the other areas' panels (scroll
// views, elements, the shape slider, the tweak and colour buttons, the quick battle's elements), taken as those areas built
// them. UI_Tutorial_DisableElements on the mouth and arms panels gets the tutorial's range.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static partial class LabScene
{
    // The starter creatures of the customisation tutorial: name, eyes, mouth, arms, legs, base colour; each with the custom
    // creature's starter skills (CustomisationTutorial, panel 6).
    static readonly object[,] tutorialStarters = {
        { "Blobby", 2, 1, 1, 1, 3 }, { "Spike", 1, 1, 0, 1, 17 }, { "Gloop", 2, 0, 1, 0, 29 },
        { "Fuzz", 1, 0, 1, 1, 41 }, { "Nibbles", 2, 1, 0, 0, 53 }, { "Zap", 1, 1, 1, 0, 65 } };
    /// <summary>
    /// Eight skill indices. All eight become the starter skills, the first four are unlocked, and
    /// skill slots from 1 onward take them in order, leaving slot 0 as it is. With five slots,
    /// slots 1 to 4 get 13, 20, 31 and 39.
    /// </summary>
    static readonly int[] tutorialStarterSkills = { 13, 20, 31, 39, 43, 56, 58, 70 };

    static partial void BuildTutorials(MainLabController_v2 lab)
    {
        CustomisationTutorial customisation = lab.customisationTutorial;
        RandomisationTutorial randomisation = lab.randomisationTutorial;
        // TutorialStarter reads one row of tutorialStarters for each prefab, so more than six
        // prefabs run past the table and throw.
        for (int i = 0; i < customisation.starterCreaturePrefabs.Length; i++)
            customisation.starterCreaturePrefabs[i].creatureInfo = TutorialStarter(i);

        // The preset route shows its own panels at 7-10 and 30; the rest of the array stays empty, as the code checks.
        customisation.tutorialChoosePanels = new GameObject[customisation.tutorialPanels.Length];
        foreach (int i in new[] { 7, 8, 9, 10, 30 })
        {
            customisation.tutorialChoosePanels[i] = Scenes.Child("Tutorial Choose Panel " + i, customisation.tutorialCanvas);
            customisation.tutorialChoosePanels[i].SetActive(false);
        }
        customisation.shapeCustomiser = lab.creatureCustomiser.GetComponent<ShapeCustomiser>();
        customisation.creatureScreenshot = lab.creatureScreenshot;
        customisation.nameCreaturePanel = randomisation.nameCreaturePanel = (UI_Panel_NameCreature)lab.nameCreaturePanel;
        customisation.creatureNameText = Scenes.Child<Text>("Text CreatureName", customisation.tutorialPanels[29]);
        randomisation.creatureNameText = Scenes.Child<Text>("Text CreatureName", randomisation.randomisationPanels[25]);
        // Each panel's instructions: a Text a Trans_TutorialCust row, on the panel its ID names (ID_TutCustP14T3: the customisation
        // tutorial's panel 14, text 3; ID_TutMessage01: the opening talk, its panel 1; ID_TutRand05, ID_TutAfterTalk01).
        foreach (string id in Enum.GetNames(typeof(Google2u.Trans_TutorialCust.rowIds)))
        {
            // The two digits after the prefix give the panel index. CustP and Message rows both go
            // on the customisation panels, and rows that match none of the four prefixes are
            // skipped.
            Match row = Regex.Match(id, @"^ID_Tut(CustP|Message|Rand|AfterTalk)(\d\d)");
            if (!row.Success) continue;
            GameObject[] panels = row.Groups[1].Value == "Rand" ? randomisation.randomisationPanels
                : row.Groups[1].Value == "AfterTalk" ? lab.afterTutorialTalk.panels : customisation.tutorialPanels;
            // A panel number beyond the chosen array throws here, so the table's IDs set a floor
            // on the lengths of the panel arrays.
            UI_Translator text = Scenes.Child<Text>("Text " + id, panels[int.Parse(row.Groups[2].Value)]).gameObject.AddComponent<UI_Translator>();
            text.table = UI_Translator.TranslationTable.TutorialCust;
            text.stringID = id;
        }
        customisation.mouthPanelWindow = TutorialWindow("Window Mouth", customisation.tutorialCanvas);
        customisation.armsPanelWindow = TutorialWindow("Window Arms", customisation.tutorialCanvas);
        customisation.buyingExtraSkillsPanel = randomisation.buyingExtraSkillsPanel = TutorialWindow("Window BuyingExtraSkills", randomisation.tutorialCanvas);

        // The skill description's try, practice and cancel buttons and the creature overview's new-creature button, which the
        // tutorials lock and give back; try and practice take the current creature into Lab_Tutorial.
        BattleController battle = Battle;
        battle.tryBeforeYouBuyCreature = TutorialScene.OpponentCreature();
        GameObject description = lab.skillsDescriptionPanel.gameObject;
        customisation.tryBeforeYouBuyButton = randomisation.tryBeforeYouBuyButton = Scenes.Button("Button TryBeforeYouBuy", description, battle.PrepareTryBeforeYouBuy);
        // Try and practice share one handler; only the button they sit on differs.
        customisation.practiceArenaButton = randomisation.practiceArenaButton = Scenes.Button("Button PracticeArena", description, battle.PrepareTryBeforeYouBuy);
        customisation.cancelBuySkillButtonl = randomisation.cancelBuySkillButtonl = Scenes.Button("Button CancelBuySkill", description, randomisation.OnCancelBuySkill);
        customisation.newCreatureButton = Scenes.Button("Button NewCreature", lab.creatureOverviewPanel.gameObject, null);

        // Options' "Replay tutorial" starts the battle tutorial from a match info of its own, of the tutorial's creatures.
        TutorialScene.PrefabCreatures(Scenes.FindAll("Panel OptionsMenu").GetComponent<UI_Panel_OptionsMenu>().tutorialMatchInfo);

        // What the other areas built: the appearance list (shape 0, mouth 3, arms 6, random 10), the shape, mouth and arms panels.
        UI_ScrollView appearance = customisation.scrollViewAppearance = TutorialView(lab.appearancePanel);
        // Index 6 is read below, so at least seven elements are needed. With fewer, the three
        // element fields stay unset.
        if (appearance != null && appearance.elements.Count > 6)
        {
            customisation.shapeUIelement = appearance.elements[0];
            customisation.mouthUIelement = appearance.elements[3];
            customisation.armsUIelement = appearance.elements[6];
        }
        customisation.shapeScrollview = TutorialView(lab.shapePanel);
        if (customisation.shapeScrollview != null)
        {
            customisation.shapeScrollRect = customisation.shapeScrollview.GetComponent<ScrollRect>();
            // The shape list opens on its last element, shape 0 (a starter shape): the goo lesson pumps it, then points left (panel 11).
            customisation.shapeScrollview.useInitialSelectedElement = true;
            // This is the last element's index: five elements give 4, and an empty list gives -1.
            customisation.shapeScrollview.initialSelectedElement = customisation.shapeScrollview.elements.Count - 1;
        }
        customisation.shapeGooSlider = lab.shapePanel.GetComponentInChildren<UI_Slider_Shape>(true);
        customisation.scrollViewMouth = TutorialView(lab.mouthPanel);
        customisation.scrollViewArms = TutorialView(lab.armsPanel);
        if (lab.mouthPanel.tweakButton != null) customisation.mouthTweakButton = lab.mouthPanel.tweakButton.gameObject;
        if (lab.mouthPanel.colourButton != null) customisation.mouthColourButton = lab.mouthPanel.colourButton.gameObject;
        if (lab.armsPanel.tweakButton != null) customisation.armsTweakButton = lab.armsPanel.tweakButton.gameObject;
        if (lab.armsPanel.colourButton != null) customisation.armsColourButton = lab.armsPanel.colourButton.gameObject;
        // Elements 1 to 6 of the mouth list, and 4 to 7 of the arms list, are the ones the
        // tutorial lets the player pick.
        TutorialDisableElements(lab.mouthPanel, 1, 6);
        TutorialDisableElements(lab.armsPanel, 4, 7);

        randomisation.scrollViewBattleMatchType = Scenes.FindAll("ScrollView MatchType").GetComponent<UI_ScrollView>();
        // The cast throws on any element that is not a UI_Element_QuickBattleMatchType. With no
        // Double element, the field is null.
        randomisation.doubleUIElement = randomisation.scrollViewBattleMatchType.elements.FirstOrDefault(e => ((UI_Element_QuickBattleMatchType)e).creatureCount == MatchCreatureCount.Double);
        // Looks for the beginner difficulty among all of FrameLoop's objects. When none is found,
        // both fields keep what they had.
        UI_Element_QuickBattleDifficulty beginner = FrameLoop.Objects().Select(go => go.GetComponent<UI_Element_QuickBattleDifficulty>())
            .FirstOrDefault(e => e != null && e.difficulty == MatchDifficulty.Beginner);
        if (beginner != null)
        {
            randomisation.beginnerElement = beginner;
            randomisation.scrollViewBattleDifficulty = beginner.scrollView;
        }
    }

    static CreatureInfo TutorialStarter(int i)
    {
        // creatureIndex is the starter's row in tutorialStarters.
        var info = new CreatureInfo { creatureName = (string)tutorialStarters[i, 0], creatureIndex = i };
        info.features.selectedEyes = (int)tutorialStarters[i, 1];
        info.features.selectedMouth = (int)tutorialStarters[i, 2];
        info.features.selectedArms = (int)tutorialStarters[i, 3];
        info.features.selectedLegs = (int)tutorialStarters[i, 4];
        info.features.baseShapeColours.primaryColourIndex = (int)tutorialStarters[i, 5];
        // CopyTo throws unless starterSkillIndices has room for all eight indices.
        tutorialStarterSkills.CopyTo(info.starterSkillIndices, 0);
        info.unlockedSkillsData.unlockedSkills.AddRange(tutorialStarterSkills.Take(4));
        for (int s = 1; s < info.skillIndices.Length; s++) info.skillIndices[s] = tutorialStarterSkills[s - 1];
        info.hasSkillsEquipped = true;
        return info;
    }

    static GameObject TutorialWindow(string name, GameObject parent)
    {
        GameObject window = Scenes.Child(name, parent);
        window.SetActive(false);
        return window;
    }

    static UI_ScrollView TutorialView(UI_Panel panel)
    {
        return panel.scrollViews.Length > 0 ? panel.scrollViews[0] : null;
    }

    // The elements the tutorial lets the player pick, on the panel's UI_Tutorial_DisableElements (the customiser's file puts it
    // there, disabled; the panel enables it once it has built its elements and greys out the others).
    static void TutorialDisableElements(UI_Panel_Attachment panel, int first, int last)
    {
        panel.tutorialDisableElements.firstTutorialElement = first;
        panel.tutorialDisableElements.lastTutorialElement = last;
    }
}
