// The lab scene as its builder makes it, reached from the intro on a save past the tutorials with one creature;
// its navigation, its panels' language and the header's restart.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LabTests : GameTest
{
    MainLabController_v2 lab;


    // The save that the four tutorials leave (written through PlayerInfo), a relaunch, then the intro's button to the lab.
    void LaunchLab()
    {
        LaunchPastTutorials(player => player.playerCreatures.Add(new CreatureInfo { creatureName = "Blob" }));
        // Time for the intro to settle before its button is clicked.
        Run(1.5f);
        Click("GameIntro.LoadCurrentLabScene");
        lab = Object.FindObjectOfType<MainLabController_v2>();
    }

    void Run(float seconds)
    {
        FrameLoop.RunSeconds(seconds);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.DoesNotContain("Error", log.ToString());
    }

    void Click(string line)
    {
        Clicks.Run(line);
        Run(0f);
    }

    void AssertOn(UI_Panel panel, string title)
    {
        Assert.Same(panel, lab.currentPanel);
        Assert.True(panel.gameObject.activeInHierarchy);
        // The title is read from the shown text, so a language change is seen at once.
        Assert.Contains("Text Title: " + title + "\n", Clicks.Show());
    }

    [Fact]
    public void TheLabStartsOnItsAttractPanelAndItsMenusGoToTheirPanelsAndBack()
    {
        LaunchLab();
        AssertOn(lab.attractModePanel, "Start");
        Assert.True(Fabric.EventManager.Instance.IsEventActive("LabMusicMainTheme", lab.cblManager.audioController.fabric));

        Click("LabCameraController.RotateToCustomiser");
        Click("MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"");
        AssertOn(lab.mainMenuPanel, "Main Menu");
        // Opening the main menu hides the attract panel's canvas.
        Assert.False(lab.attractModePanel.canvas.gameObject.activeSelf);
        Click("click \"Element Shop\"");    // highlights it
        Click("click \"Element Shop\"");    // selects it
        AssertOn(lab.shopMenuPanel, "Shop");
        Assert.True(lab.labCameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Shop"));
        Click("MainLabController_v2.BackToPreviousPanel");
        AssertOn(lab.mainMenuPanel, "Main Menu");

        // The current panel again, and another panel while a transition runs, are let go; the camera asked for twice in a
        // frame (the first transition killed) leaves the next panel free to open.
        lab.ReceiveNextPanel(lab.mainMenuPanel);
        lab.ReceiveNextPanel(lab.quickMenuPanel);
        Run(0.1f);
        // Asked for while the quick menu's transition runs, so it is ignored.
        lab.ReceiveNextPanel(lab.shopMenuPanel);
        Run(2f);
        AssertOn(lab.quickMenuPanel, "Quick Menu");
        lab.ReceiveNextCamera("Career");
        lab.ReceiveNextCamera("Career");
        Click("UI_Panel_QuickMenu.OnClickQuickMenuBackButton");
        AssertOn(lab.mainMenuPanel, "Main Menu");

        Click("MainLabController_v2.ReceiveNextPanel \"@Panel QuickMenu\"");
        Click("click \"Button Career\"");
        AssertOn(lab.careerPanel, "Career");
        Assert.False(lab.mainMenuPanel.canvas.gameObject.activeSelf);
    }

    [Fact]
    public void ThePanelTitlesReadInTheLanguageThePlayerPicksAtOnceAndAfterARelaunch()
    {
        LaunchLab();
        Click("LabCameraController.RotateToCustomiser");
        Click("MainLabController_v2.ReceiveNextPanel \"@Panel OptionsMenu\"");
        AssertOn(lab.currentPanel, "Options");
        Click("click \"Button Welsh\"");
        AssertOn(lab.currentPanel, "Dewisiadau");

        Scenes.Launch();
        Run(1.5f);
        Click("GameIntro.LoadCurrentLabScene");
        lab = Object.FindObjectOfType<MainLabController_v2>();
        // Welsh is read back from the save, so even the attract panel comes up in Welsh.
        AssertOn(lab.attractModeWelshPanel, "Dechrau");
    }

    [Fact]
    public void TheHeaderAddsDnaAndItsRestartDeletesTheSaveAndStartsANewGame()
    {
        LaunchLab();
        PlayerInfo player = lab.cblManager.playerInfo;
        Click("MainLabController_v2.OnClickMoreDNA");
        Assert.Equal(new[] { 1000, 1000, 1000 }, new[] { player.xDNA, player.yDNA, player.zDNA });
        Assert.True(player.inClub);

        Click("MainLabController_v2.OnClickRestartDemo");
        Assert.False(Directory.Exists(Path.Combine(folder, "Player")));
        // Unity's == reports a destroyed object as null, which Assert.Null would not.
        Assert.True(lab == null);
        Assert.True(Object.FindObjectOfType<GameIntro>().languageSelectPanel.activeSelf);
        // Exactly one CBLManager survives the restart, keeping the same PlayerInfo, now reset.
        Assert.Same(player, Assert.Single(Object.FindObjectsOfType<CBLManager>()).playerInfo);
        Assert.Empty(player.playerCreatures);
        Assert.False(player.completedTutorial || player.completedAfterTutorialTalk || player.inClub);
    }
}
