// The tutorials, each played through the builders' scenes with the player's click lines to its flag in the save
// read back, and try-before-you-buy there and back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class TutorialTests : GameTest
{
    /// <summary>
    /// Holds only scenes loaded after Launch subscribes, so the launch scene itself is never
    /// listed.
    /// </summary>
    readonly List<string> scenes = new List<string>();
    CBLManager cbl;

    // The battle tutorial as the README plays it: the intro, the lessons (move to three targets, dash, melee, projectile,
    // area of effect, wall), then the practice fight, won by walking up to the wandering opponent (where it stands on
    // screen) for a melee and an area attack each time.
    static readonly string[] battleTutorial = new[] {
        "GameIntro.OnClickLanguage _EN", "GameIntro.LoadCurrentLabScene", "wait 3",
        "GameplayTutorial.OnButtonContinue 0.5", "GameplayTutorial.OnButtonContinue 0.5", "GameplayTutorial.OnButtonContinue 0.5", "GameplayTutorial.OnButtonContinue 0.5",
        "PlayerCreatureTutorial.ReceiveTargetPosition -1.5,0,-1.5", "wait 3", "PlayerCreatureTutorial.ReceiveTargetPosition 1.5,0,-1.5", "wait 2",
        "PlayerCreatureTutorial.ReceiveTargetPosition 0,0,-3", "wait 2",
        "GameplayTutorial.OnButtonContinue 0.5", "wait 1", "GameplayTutorial.OnButtonContinue 0.5", "PlayerCreatureTutorial.ReceiveTargetDirection 1,0,0", "wait 2",
        "GameplayTutorial.OnButtonContinue 0.5", "wait 2", "PlayerCreatureTutorial.ReceiveTargetPosition 0,0,0.6", "wait 1", "click SkillButton1", "wait 2",
        "GameplayTutorial.OnButtonContinue 0.5", "wait 1", "click SkillButton2", "PlayerCreatureTutorial.ReceiveTargetDirection 0,0,1", "wait 2",
        "GameplayTutorial.OnButtonContinue 0.5", "wait 1", "click SkillButton3", "wait 1", "PlayerCreatureTutorial.ReceiveTargetPosition 0,0,0.5", "wait 3",
        "GameplayTutorial.OnButtonContinue 0.5", "wait 2", "GameplayTutorial.OnButtonContinue 0.5", "click SkillButton4", "wait 5",
        "GameplayTutorial.OnButtonContinue 0.5", "wait 3", "GameplayTutorial.OnButtonContinue 0.5", "wait 1", "PlayerCreatureTutorial.ReceiveTargetPosition 0,0,0.8" }
        .Concat(new[] { "0,0,1.2", "-0.6,0,0.4", "-0.7,0,0.1", "-0.5,0,-0.4", "-0.8,0,-1.2", "-0.5,0,-0.9", "-0.1,0,0.3" }
            .SelectMany(to => new[] { "PlayerCreatureTutorial.ReceiveTargetPosition " + to, "click SkillButton1", "click SkillButton3" }))
        .Concat(new[] { "PlayerCreatureTutorial.ReceiveTargetPosition -0.1,0,1.2", "click SkillButton1", "wait 3" }).ToArray();

    // A first launch (done 0), or a save with the first `done` of the four tutorials completed and one creature, then a relaunch.
    void Launch(int done)
    {
        // No save at all, so the intro leads into the battle tutorial.
        if (done == 0) Scenes.Launch();
        else LaunchPastTutorials(player =>
        {
            // For example, done 2 marks only the customising tutorial done; done 4 marks all three
            // flags set here.
            player.completedCustomisingTutorial = done > 1;
            player.completedRandomCreatureTutorial = done > 2;
            player.completedAfterTutorialTalk = done > 3;
            // skillToTry 20 is the skill the try-before-you-buy test expects to find in the arena.
            player.playerCreatures.Add(new CreatureInfo { creatureName = "Blob", skillIndices = new[] { 1, 13, 20, 31, 39 }, skillToTry = 20 });
        });
        // One step, so the scene's CBLManager exists before it is looked up.
        FrameLoop.RunSeconds(FrameLoop.StepSeconds);
        cbl = Object.FindObjectOfType<CBLManager>();
        SceneManager.sceneLoaded += (scene, mode) => scenes.Add(scene.name);
    }

    void Play(params string[] lines)
    {
        foreach (string line in lines) Clicks.Run(line);
        Assert.DoesNotContain("Exception", log.ToString());
        // Only "Error:" with a colon fails here, so log text that merely contains the word passes.
        Assert.DoesNotContain("Error:", log.ToString());
    }

    [Fact]
    public void BattleTutorialPlayedThroughItsLessonsSavesItsFlagAndGoesToTheLab()
    {
        Launch(0);
        Play(battleTutorial);
        ArenaController arena = Object.FindObjectOfType<ArenaController>();
        // The opponent has to be dead before EndTutorial, and the last lesson panel still shows.
        Assert.Equal(Creature.CreatureState.Dead, arena.currentOpponentCreature.creatureState);
        Assert.True(Object.FindObjectOfType<GameplayTutorial>().tutorialPanels[28].activeSelf);
        // Winning alone doesn't save the flag; EndTutorial does.
        Assert.False(ReadSave().completedTutorial);
        Play("GameplayTutorial.EndTutorial", "wait 2");
        Assert.True(ReadSave().completedTutorial);
        // The intro's lab load goes to the tutorial scene first, then the lab when the tutorial
        // ends.
        Assert.Equal(new[] { cbl.sceneDatabase.tutorial, cbl.sceneDatabase.lab }, scenes);
    }

    [Fact]
    public void BattleTutorialSkippedFromThePauseMenuSavesItsFlag()
    {
        Launch(0);
        Play("GameIntro.OnClickLanguage _EN", "GameIntro.LoadCurrentLabScene", "GUIController.OnClickPauseButton", "GUIController.OnClickReturnOrSkip");
        Assert.True(Object.FindObjectOfType<GUIController>().skipTutorialPanel.activeSelf);
        Play("GUIController.OnClickReturnToLab");
        Assert.True(ReadSave().completedTutorial);
        Assert.Equal(new[] { cbl.sceneDatabase.tutorial, cbl.sceneDatabase.lab }, scenes);
    }

    // The customisation tutorial's other route, as a player picks: a starter creature looked at and put back (cancel), another
    // taken and named, then the real quick match the tutorial points to, whose start saves the flag.
    [Fact]
    public void CustomisationTutorialWithAPickedStarterCreatureSavesItsFlagAsItsQuickMatchStarts()
    {
        Launch(1);
        Play(new[] { "GameIntro.LoadCurrentLabScene", "wait 3" }.Concat(Enumerable.Repeat("CustomisationTutorial.GoToNextPanel", 5)).Concat(new[] {
            "CustomisationTutorial.OnClickPickCreature", "wait 4", "click \"Creature 2\"", "click \"Creature 2\"", "CustomisationTutorial.OnClickCancelCreature",
            "click \"Creature 3\"", "click \"Creature 3\"", "CustomisationTutorial.GoToNextPanel", "CustomisationTutorial.GoToNextPanel", "type InputField Fuzzy",
            "click \"Button Confirm\"", "CustomisationTutorial.GoToNextPanel", "CustomisationTutorial.GoToNextPanel",
            "MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"", "CustomisationTutorial.GoToNextPanel", "click \"Element RealQuickBattle\"",
            "click \"Button StartQuickBattle\"" }).ToArray());
        PlayerInfoSave save = ReadSave();
        Assert.True(save.completedCustomisingTutorial);
        // Single() requires exactly one creature, so the picked starter replaces Blob rather than
        // joining it.
        Assert.Equal("Fuzzy", save.playerCreatures.Single().creatureName);
        Assert.Equal(41, save.playerCreatures[0].features.baseShapeColours.primaryColourIndex);   // starter creature 3's colour, not 2's
        // The last scene loaded is an arena, so the quick match really started.
        Assert.StartsWith("Arena_", scenes.Last());
    }

    // The randomisation tutorial on the next lab visit: a creature bought in the shop, spliced, given four bought skills and
    // named, then a double battle set up with both creatures; the battle button saves the flag.
    [Fact]
    public void RandomisationTutorialTakesABoughtCreatureThroughSplicingSkillsAndNamingToADoubleBattleAndSavesItsFlag()
    {
        Launch(2);
        string[] skills = { "OneInchPeck", "LightningBolt", "Blizzard", "Scrap" };
        // The tutorial's extra step comes only after the first skill is slotted; each skill goes
        // to the slot after the one before.
        Play(new[] { "GameIntro.LoadCurrentLabScene", "wait 1", "RandomisationTutorial.GoToNextPanel", "wait 1", "click \"Element Shop\"",
            "click \"Element NewCreatures\"", "click \"Element NewCreatures\"", "click \"Element NewCreature\"", "UI_Panel_ConfirmPurchase.OnClickConfirmButton", "wait 3",
            "RandomisationTutorial.GoToNextPanel", "click \"Element Random\"", "click \"Element Random\"", "RandomisationTutorial.GoToNextPanel",
            "RandomisationTutorial.GoToNextPanel", "click \"Random Randomise\"", "RandomisationTutorial.GoToNextPanel", "RandomisationTutorial.GoToNextPanel",
            "click \"Button Back\"", "click \"Button Confirm\"", "UI_Panel_Appearance.OnClickBackAppearancePanel", "click \"Button Skills\"",
            "RandomisationTutorial.GoToNextPanel", "RandomisationTutorial.GoToNextPanel", "RandomisationTutorial.GoToNextPanel" }
            .Concat(skills.SelectMany((skill, i) => new[] { "click \"Skill " + skill + "\"", "click \"Button Buy\"", "click \"Button Confirm\"",
                "drag \"Skill " + skill + "\" \"Slot " + (i + 1) + "\"" }.Concat(i == 0 ? new[] { "RandomisationTutorial.GoToNextPanel" } : new string[0])))
            .Concat(new[] { "RandomisationTutorial.GoToNextPanel" }).ToArray());
        // The skills lesson over, its list scrolls again.
        Assert.True(Object.FindObjectOfType<MainLabController_v2>().skillsPanel.scrollViews[0].GetComponent<UnityEngine.UI.ScrollRect>().horizontal);
        Play(new[] { "click \"Button Back\"", "type InputField Zippy", "click \"Button Confirm\"",
            "RandomisationTutorial.GoToNextPanel", "MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"",
            "click \"Element QuickBattle\"", "click \"Element QuickBattle\"", "click \"Element Double\"", "click \"Element Double\"",
            "RandomisationTutorial.GoToNextPanel", "click \"Element Beginner\"", "RandomisationTutorial.GoToNextPanel", "click \"Arena Random\"", "wait 2",
            "click \"Creature Select 1\"", "wait 2", "click \"Creature Select 0\"", "click \"Creature Select 0\"", "click \"Button Battle\"" });
        PlayerInfoSave save = ReadSave();
        Assert.True(save.completedRandomCreatureTutorial);
        // Blob stays first, and the spliced, named creature is added after it.
        Assert.Equal(new[] { "Blob", "Zippy" }, save.playerCreatures.Select(c => c.creatureName));
        // Skip(1) drops the leading entry, so only Slots 1 to 4 are compared with the four bought
        // skills.
        Assert.Equal(new[] { 10, 20, 30, 41 }, save.playerCreatures[1].skillIndices.Skip(1));
        Assert.StartsWith("Arena_", scenes.Last());
    }

    [Fact]
    public void AfterTutorialTalkSavesItsFlag()
    {
        Launch(3);
        Play("GameIntro.LoadCurrentLabScene", "wait 2");
        Assert.Contains("Well done! You won your first battle.", Clicks.Show());
        Play("AfterTutorialTalk.NextPanel 0", "AfterTutorialTalk.NextPanel 0", "AfterTutorialTalk.NextPanel 0", "wait 3");
        Assert.True(ReadSave().completedAfterTutorialTalk);
    }

    [Fact]
    public void TryBeforeYouBuyFightsTheEasyOpponentInTheTutorialArenaAndReturnsToTheLab()
    {
        Launch(4);
        Play("GameIntro.LoadCurrentLabScene", "wait 3", "BattleController.PrepareTryBeforeYouBuy", "wait 2");
        ArenaController arena = Object.FindObjectOfType<ArenaController>();
        Assert.Equal(MatchState.RoundInProgress, arena.matchController.matchState);
        Assert.IsType<AiCreatureTutorial>(arena.currentOpponentCreature);
        // Aggression 0 makes this the easy opponent.
        Assert.Equal(0f, arena.aiPlayer.aggression.value);
        // The tried skill, 20 from skillToTry, is in the second slot, which SkillButton2 fires
        // below; only the first eight characters of its name are compared.
        Assert.Equal("Skill 20", arena.currentPlayerCreature.creatureInfo.skills[1].name.Substring(0, 8));
        Play("click SkillButton2", "PlayerCreature.ReceiveTargetDirection 0,0,1", "GUIController.OnClickPauseButton");
        // Run outside Play, so the log is not checked after this step.
        Clicks.Run("GUIController.OnClickReturnToLab");
        // The lab at launch, the tutorial arena used for the trial, then the lab again.
        Assert.Equal(new[] { cbl.sceneDatabase.lab, cbl.sceneDatabase.tutorial, cbl.sceneDatabase.lab }, scenes);
        Assert.Contains("Text Title: Skills\n", Clicks.Show());    // the lab opens on the skills panel of the creature that tried
    }
}
