// Three launches, each on a fresh folder, through the first scene that host/ builds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the intro scene through three launches on the fresh folder that GameTest sets up. Each
/// test checks the player data held by the intro's manager and the encrypted save that ReadSave
/// decodes. Launch rebuilds the first scene, finds the new GameIntro and runs one frame. Because
/// player is read through intro each time, it follows the newest launch. scenesAskedFor gathers the
/// scenes loaded after a launch, so a test can check where LoadCurrentLabScene sends the player.
/// </summary>
public class LaunchTests : GameTest
{
    readonly List<string> scenesAskedFor = new List<string>();
    GameIntro intro;

    PlayerInfo player { get { return intro.cblManager.playerInfo; } }
    string savePath { get { return Path.Combine(folder, "Player", "Player.cblsave"); } }

    // Starts the game: the first scene built and awake, then one frame, which runs the Starts.
    void Launch()
    {
        Scenes.Launch();
        // Added after Scenes.Launch returns, so scenes loaded during that call are not recorded,
        // only those asked for later, such as by LoadCurrentLabScene.
        SceneManager.sceneLoaded += (scene, mode) => scenesAskedFor.Add(scene.name);
        intro = Object.FindObjectOfType<GameIntro>();
        // One frame step, so the Start methods have run before any assertion.
        Run(FrameLoop.StepSeconds);
    }

    void Run(float seconds)
    {
        FrameLoop.RunSeconds(seconds);
        // Checked after every run, so a logged exception fails the test at the step where it
        // appeared.
        Assert.DoesNotContain("Exception:", log.ToString());
    }

    void AssertNewGame()
    {
        Assert.Contains("NEW GAME DETECTED", log.ToString());
        Assert.Equal(GraphicsQuailtySetting.Ultra, player.optionsData.graphicsQualitySetting);
        // Ultra is both stored in the options and applied as the engine's quality level; the cast
        // compares the enum with the level index.
        Assert.Equal((int)GraphicsQuailtySetting.Ultra, QualitySettings.GetQualityLevel());
        Assert.Equal(intro.cblManager.sceneDatabase.battleArenas.Length, player.arenaData.Count);
        // One entry per battle arena, with IDs running 0 to count-1 in order, and only arena 0
        // unlocked.
        Assert.Equal(Enumerable.Range(0, player.arenaData.Count), player.arenaData.Select(a => a.arenaID));
        Assert.Equal(new[] { 0 }, player.arenaData.Where(a => a.unlocked).Select(a => a.arenaID));
        // The new game is already written: the save holds one rating per arena.
        Assert.Equal(player.arenaData.Count, ReadSave().arenaRatings.Count);
        Assert.True(intro.languageSelectPanel.activeSelf);
    }

    [Fact]
    public void FirstLaunchStartsANewGameThenTheChosenLanguageAndTheTutorial()
    {
        Launch();
        AssertNewGame();

        intro.OnClickLanguage("_WSH");
        Assert.False(intro.languageSelectPanel.activeSelf);
        Assert.True(intro.startScreensPanel.activeSelf);
        Assert.True(intro.mainUIAnimator.GetCurrentAnimatorStateInfo(0).IsName("StartScreensIntroWelsh"));
        Assert.Equal(Language._WSH, player.language);
        // Picking a language saves at once, so the save read back already holds it.
        Assert.Equal(Language._WSH, ReadSave().language);

        intro.LoadCurrentLabScene();
        Run(1f);
        // With no tutorial completed, the lab button leads to the tutorial scene instead.
        Assert.Equal(new[] { intro.cblManager.sceneDatabase.tutorial }, scenesAskedFor);
    }

    [Fact]
    public void LaterLaunchReadsTheSaveBackAndSkipsTheLanguagePanelOnceTheTalkIsDone()
    {
        Launch();
        intro.OnClickLanguage("_WSH");
        player.UpdateXdna(250);
        player.completedTutorial = true;    // as the tutorial does
        var creature = new CreatureInfo { creatureName = "Blob" };
        creature.features.selectedEyes = 2;
        creature.features.eyeColours.secondaryColourIndex = 5;
        creature.stats.level = 3;
        creature.unlockedSkillsData.unlockedSkills.Add(7);
        player.playerCreatures.Add(creature);
        player.unlockedItemData.patterns.Add(4);
        // Written straight through PlayerInfo rather than played, so the next Launch has these
        // values to read back.
        player.EncryptedXmlSave();

        Launch();
        Assert.Contains("SWEET GAME DATA LOADED", log.ToString());
        Assert.Equal(Language._WSH, player.language);
        Assert.Equal(250, player.xDNA);
        Assert.True(player.completedTutorial);
        Assert.False(player.completedAfterTutorialTalk);
        CreatureInfo saved = Assert.Single(player.playerCreatures);
        Assert.Equal("Blob", saved.creatureName);
        Assert.Equal(2, saved.features.selectedEyes);
        Assert.Equal(5, saved.features.eyeColours.secondaryColourIndex);
        Assert.Equal(3, saved.stats.level);
        Assert.Equal(new[] { 7 }, saved.unlockedSkillsData.unlockedSkills);
        Assert.Equal(new[] { 4 }, player.unlockedItemData.patterns);
        // The tutorial is done but not the talk after it: the language panel still opens, and the
        // lab button now goes to the lab scene.
        Assert.True(intro.languageSelectPanel.activeSelf);
        intro.LoadCurrentLabScene();
        Run(1f);
        Assert.Equal(new[] { intro.cblManager.sceneDatabase.lab }, scenesAskedFor);

        player.completedAfterTutorialTalk = true;
        player.EncryptedXmlSave();
        Launch();
        // Once the talk is done, the panel is skipped and the Welsh start screens play at once;
        // the lab theme is active after 1.5 seconds.
        Assert.False(intro.languageSelectPanel.activeSelf);
        Assert.True(intro.mainUIAnimator.GetCurrentAnimatorStateInfo(0).IsName("StartScreensIntroWelsh"));
        Run(1.5f);
        Assert.True(Fabric.EventManager.Instance.IsEventActive("LabMusicMainTheme", intro.cblManager.audioController.fabric));
    }

    [Fact]
    public void LaunchOnADamagedSaveStartsANewGame()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(savePath));
        // Plain text sits where the encrypted save should be, and the launch is expected to start
        // a new game just as on a first launch.
        File.WriteAllText(savePath, "not a save");

        Launch();
        AssertNewGame();
    }
}
