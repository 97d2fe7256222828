// Issue 11: the tutorials, each played through the builders' scenes with the player's click lines to its flag in the save
// read back, and try-before-you-buy there and back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class TutorialTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "tutorial-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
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

    public TutorialTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        Directory.Delete(folder, true);
    }

    // Launches the game; with flags, first a save that far (the tutorials done before, one creature), then a relaunch.
    void Launch(params Action<PlayerInfo>[] saved)
    {
        Scenes.Launch();
        FrameLoop.RunSeconds(FrameLoop.StepSeconds);
        if (saved.Length > 0)
        {
            PlayerInfo player = Object.FindObjectOfType<CBLManager>().playerInfo;
            foreach (Action<PlayerInfo> flag in saved) flag(player);
            var creature = new CreatureInfo { creatureName = "Blob" };
            creature.skillIndices = new[] { 1, 13, 20, 31, 39 };
            creature.skillToTry = 20;
            player.playerCreatures.Add(creature);
            player.EncryptedXmlSave();
            Scenes.Launch();
            FrameLoop.RunSeconds(FrameLoop.StepSeconds);
        }
        cbl = Object.FindObjectOfType<CBLManager>();
        SceneManager.sceneLoaded += (scene, mode) => scenes.Add(scene.name);
    }

    void Play(params string[] lines)
    {
        foreach (string line in lines) Clicks.Run(line);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.DoesNotContain("Error:", log.ToString());
    }

    PlayerInfoSave ReadSave()
    {
        using (var reader = new BinaryReader(File.OpenRead(Path.Combine(folder, "Player", "Player.cblsave"))))
            return (PlayerInfoSave)new XmlSerializer(typeof(PlayerInfoSave)).Deserialize(new StringReader(Encrypt.KeyDecrypt(reader.ReadString(), "SAVE_ENCRYPTION_KEY")));
    }

    [Fact]
    public void BattleTutorialPlayedThroughItsLessonsSavesItsFlagAndGoesToTheLab()
    {
        Launch();
        Play(battleTutorial);
        ArenaController arena = Object.FindObjectOfType<ArenaController>();
        Assert.Equal(Creature.CreatureState.Dead, arena.currentOpponentCreature.creatureState);
        Assert.True(Object.FindObjectOfType<GameplayTutorial>().tutorialPanels[28].activeSelf);
        Assert.False(ReadSave().completedTutorial);
        Play("GameplayTutorial.EndTutorial", "wait 2");
        Assert.True(ReadSave().completedTutorial);
        Assert.Equal(new[] { cbl.sceneDatabase.tutorial, cbl.sceneDatabase.lab }, scenes);
    }

    [Fact]
    public void BattleTutorialSkippedFromThePauseMenuSavesItsFlag()
    {
        Launch();
        Play("GameIntro.OnClickLanguage _EN", "GameIntro.LoadCurrentLabScene", "GUIController.OnClickPauseButton", "GUIController.OnClickReturnOrSkip");
        Assert.True(Object.FindObjectOfType<GUIController>().skipTutorialPanel.activeSelf);
        Play("GUIController.OnClickReturnToLab");
        Assert.True(ReadSave().completedTutorial);
        Assert.Equal(new[] { cbl.sceneDatabase.tutorial, cbl.sceneDatabase.lab }, scenes);
    }

    [Fact]
    public void AfterTutorialTalkSavesItsFlagAndTheNextLaunchSkipsTheLanguagePanel()
    {
        Launch(p => p.completedTutorial = p.completedCustomisingTutorial = p.completedRandomCreatureTutorial = true);
        Play("GameIntro.LoadCurrentLabScene", "wait 2", "AfterTutorialTalk.NextPanel 0", "AfterTutorialTalk.NextPanel 0", "AfterTutorialTalk.NextPanel 0", "wait 3");
        Assert.True(ReadSave().completedAfterTutorialTalk);
        Launch();
        Assert.False(Object.FindObjectOfType<GameIntro>().languageSelectPanel.activeSelf);
    }

    [Fact]
    public void TryBeforeYouBuyFightsTheEasyOpponentInTheTutorialArenaAndReturnsToTheLab()
    {
        Launch(p => p.completedTutorial = p.completedCustomisingTutorial = p.completedRandomCreatureTutorial = p.completedAfterTutorialTalk = true);
        Play("GameIntro.LoadCurrentLabScene", "wait 3", "BattleController.PrepareTryBeforeYouBuy", "wait 2");
        ArenaController arena = Object.FindObjectOfType<ArenaController>();
        Assert.Equal("ArenaController TryBeforeYouBuy", arena.name);
        Assert.Equal(MatchState.RoundInProgress, arena.matchController.matchState);
        Assert.IsType<AiCreatureTutorial>(arena.currentOpponentCreature);
        Assert.Equal(0f, arena.aiPlayer.aggression.value);
        Assert.Equal("Skill 20", arena.currentPlayerCreature.creatureInfo.skills[1].name.Substring(0, 8));
        Play("click SkillButton2", "PlayerCreature.ReceiveTargetDirection 0,0,1", "GUIController.OnClickPauseButton");
        Clicks.Run("GUIController.OnClickReturnToLab");
        Assert.Equal(new[] { cbl.sceneDatabase.lab, cbl.sceneDatabase.tutorial, cbl.sceneDatabase.lab }, scenes);
    }
}
