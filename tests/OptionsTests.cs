// The options panel's volumes and graphics, saved and read back on a relaunch, and the lab music that follows
// the lab camera from the main menu into the customiser.
using System;
using System.IO;
using Fabric;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class OptionsTests : GameTest
{
    MainLabController_v2 lab;

    PlayerInfo player { get { return Object.FindObjectOfType<PlayerInfo>(); } }

    // A launch on the save the tutorials leave (written once), the intro's button to the lab, then its start to the main menu.
    void LaunchToMainMenu()
    {
        // The first call writes the save. Later calls relaunch on the save the game itself wrote,
        // so changed options carry over.
        if (File.Exists(Path.Combine(folder, "Player", "Player.cblsave"))) Scenes.Launch();
        else LaunchPastTutorials(saved => saved.playerCreatures.Add(new CreatureInfo { creatureName = "Blob" }));
        Click("wait 1.5");
        Click("GameIntro.LoadCurrentLabScene");
        lab = Object.FindObjectOfType<MainLabController_v2>();
        Click("LabCameraController.RotateToCustomiser");
        Click("MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"");
        Assert.Same(lab.mainMenuPanel, lab.currentPanel);
    }

    void OpenOptions()
    {
        Click("click \"Element Options\"");
        Click("click \"Element Options\"");
        // Substring(6) drops the "Panel " prefix: "Panel OptionsMenu" becomes "OptionsMenu".
        Assert.Equal("OptionsMenu", lab.currentPanel.name.Substring(6));
    }

    void Click(string line)
    {
        Clicks.Run(line);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.DoesNotContain("Error", log.ToString());
    }

    static float Channel(string name) { return FabricManager.Instance.GetComponentByName("AudioManager_Channel : " + name).Volume; }

    bool Playing(string fabricEvent) { return EventManager.Instance.IsEventActive(fabricEvent, lab.cblManager.audioController.fabric); }

    [Fact]
    public void VolumesFollowTheSlidersAreSavedOnLeavingAndComeBackOnARelaunch()
    {
        LaunchToMainMenu();
        OpenOptions();
        Click("click \"Button Sound\"");
        Click("set musicAudioSlider 0.3");
        Click("set sfxAudioSlider 0.6");
        // Ambience follows the SFX slider.
        Assert.Equal(new[] { 0.3f, 0.6f, 0.6f }, new[] { Channel("Music"), Channel("SFX"), Channel("Ambience") });
        Click("click \"Button Back\"");
        Assert.Same(lab.mainMenuPanel, lab.currentPanel);

        // Reset to 1 so that after the relaunch the volumes can only come from the save.
        foreach (string channel in new[] { "Music", "SFX", "Ambience" }) FabricManager.Instance.GetComponentByName("AudioManager_Channel : " + channel).Volume = 1f;
        LaunchToMainMenu();
        Assert.Equal(new[] { 0.3f, 0.6f, 0.6f }, new[] { Channel("Music"), Channel("SFX"), Channel("Ambience") });
        OpenOptions();
        Assert.Equal(0.3f, Scenes.FindAll("musicAudioSlider").GetComponent<UnityEngine.UI.Slider>().value);
        Click("click \"Button Back\"");    // left without "Button Sound": the volumes saved are those read back
        Assert.Equal(0.3f, ReadSave().optionsData.musicVolume);
    }

    [Fact]
    public void EachGraphicsOptionIsAppliedSavedAndReadBackFromItsOwnField()
    {
        LaunchToMainMenu();
        OpenOptions();
        Click("click \"Button Graphics\"");
        Click("set graphicsQualitySlider 0");
        Click("click \"Button Apply\"");
        Assert.Equal(0, QualitySettings.GetQualityLevel());

        // Shadows off with battery saving off, then shadows on with battery saving on: a field read under the other's name shows.
        foreach (bool shadowsOff in new[] { true, false })
        {
            Click("set graphicsQualitySlider " + (shadowsOff ? 1 : 3));
            Click("set disableShadowsToggle " + shadowsOff);
            // Battery saving caps the frame rate at 30; without it the rate is 60.
            Click("set batterySavingToggle " + !shadowsOff);
            Click("click \"Button Apply\"");
            Assert.Equal(shadowsOff ? ShadowQuality.Disable : ShadowQuality.All, QualitySettings.shadows);
            Assert.Equal(shadowsOff ? 60 : 30, Application.targetFrameRate);

            // Scrambled to values the test never sets, so the relaunch must restore all three from
            // the save.
            QualitySettings.SetQualityLevel(5);
            QualitySettings.shadows = ShadowQuality.HardOnly;
            Application.targetFrameRate = -1;
            LaunchToMainMenu();
            Assert.Equal(shadowsOff ? 1 : 3, QualitySettings.GetQualityLevel());
            Assert.Equal(shadowsOff ? ShadowQuality.Disable : ShadowQuality.All, QualitySettings.shadows);
            Assert.Equal(shadowsOff ? 60 : 30, Application.targetFrameRate);
            OpenOptions();
            Click("click \"Button Graphics\"");
            // The cross is hidden exactly when shadows are off.
            Assert.Equal(shadowsOff, Scenes.FindAll("disableShadowsCross").GetComponent<UnityEngine.UI.Image>().enabled == false);
        }
    }

    // Through the quick menu: a main menu element's camera move is played over by UI_ScrollView_MainMenu.HandleInput, which
    // plays the camera's MainMenu state each frame until the menu's exit animation has run.
    [Fact]
    public void TheLabMusicFollowsTheCameraIntoTheCustomiserAndQuickBattleAndBackToTheMainMenu()
    {
        LaunchToMainMenu();
        string[] themes = { "LabMusicMainTheme", "LabMusicCustomisation", "LabMusicQuickBattleCareer" };
        // Only the main theme plays at the main menu.
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(themes, Playing));

        Click("MainLabController_v2.ReceiveNextPanel \"@Panel QuickMenu\"");
        Click("click \"Button Customiser\"");
        Assert.Same(lab.creatureOverviewPanel, lab.currentPanel);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(themes, Playing));
        Assert.True(Playing("SpliceNewDoorClose"));    // the Splice-o-matic closed its doors to swap the creature in

        Click("MainLabController_v2.ReceiveNextPanel \"@Panel QuickMenu\"");
        Click("click \"Button QuickBattle_MatchType\"");
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(themes, Playing));

        Click("MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"");
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(themes, Playing));
    }
}
