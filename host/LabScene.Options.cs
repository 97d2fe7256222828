// The lab's options: UI_Panel_OptionsMenu's sliders, graphics-quality labels, toggles and their crosses, the
// Everyplay window and the buttons, each wired to the panel's method as its UnityEvent held it; and the SMB_* behaviours on
// the lab camera's and the Splice-o-matic's states, which play the lab's music and the shape goo's loop.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class LabScene
{
    // The quality labels' rows in Trans_MainUI, one a step of the graphics slider (VeryLow to Ultra).
    static readonly string[] qualityLabels = { "ID_VeryLowGraphics", "ID_LowGraphics", "ID_MediumGraphics", "ID_HighGrahpics", "ID_VeryHighGraphics" };

    static partial void BuildOptions(MainLabController_v2 lab)
    {
        UI_Panel_OptionsMenu options = Scenes.FindAll("Panel OptionsMenu").GetComponent<UI_Panel_OptionsMenu>();
        GameObject panel = options.gameObject;
        // The Everyplay window shows only where recording is available; the auto-record toggle sits in it.
        options.everyplayWindow = Scenes.Child("Window Everyplay", panel);
        options.everyplayWindow.SetActive(false);
        options.autoRecordEveryplayBattlesToggle = Scenes.Child<Toggle>("autoRecordEveryplayBattlesToggle", options.everyplayWindow);
        options.autoRecordEveryplayBattlesCross = Scenes.Child<Image>("autoRecordEveryplayBattlesCross", options.everyplayWindow);
        Scenes.Leaves(options);
        // Both volumes start at full; the opening clip then reads the saved values over them.
        options.musicAudioSlider.value = options.sfxAudioSlider.value = 1f;
        // Five labels give steps 0 to 4, and wholeNumbers keeps the value a valid index into them.
        options.graphicsQualitySlider.maxValue = qualityLabels.Length - 1;
        options.graphicsQualitySlider.wholeNumbers = true;
        options.graphicsQualityLabels = new Text[qualityLabels.Length];
        for (int i = 0; i < qualityLabels.Length; i++)
        {
            options.graphicsQualityLabels[i] = Scenes.Child<Text>("Text Quality " + i, panel);
            options.graphicsQualityLabels[i].gameObject.AddComponent<UI_Translator>().stringID = qualityLabels[i];
        }
        options.tutorialMatchInfo = Scenes.Child<MatchInfo>("TutorialMatchInfo", panel);
        options.tutorialMatchInfo.matchType = MatchType.Tutorial;

        // The new value is dropped each time; each panel method takes no argument.
        options.musicAudioSlider.onValueChanged.AddListener(v => options.OnSlideMusicVolume());
        options.sfxAudioSlider.onValueChanged.AddListener(v => options.OnSlideSFXVolume());
        options.graphicsQualitySlider.onValueChanged.AddListener(v => options.OnValueChangeGraphicsSlider());
        options.batterySavingToggle.onValueChanged.AddListener(on => options.ToggleBatterySavingMode());
        options.disableShadowsToggle.onValueChanged.AddListener(on => options.ToggleDisableShadows());
        options.autoRecordEveryplayBattlesToggle.onValueChanged.AddListener(on => options.ToggleEveryplayAutoRecordBattles());
        // The panel's own opening clip (its animator's default state, entered each time it is enabled) reads the saved volumes
        // into the sliders by an animation event, so that Back saves them unchanged.
        Scenes.Animate(panel, ">OptionsMenuOpen", "OptionsMenuOpen@0=SetSoundSlidersToCorrectValues");
        // Opening the sound tab also reads the saved volumes back into the sliders.
        Scenes.Button("Button Sound", panel, options.SetSoundSlidersToCorrectValues);
        Scenes.Button("Button Graphics", panel, options.SetGraphicsOptionsToCorrectValues);
        Scenes.Button("Button Apply", panel, options.ApplyGraphicsSettings);
        // Each language is passed as its suffix.
        Scenes.Button("Button English", panel, () => options.OnClickLanguage("_EN"));
        Scenes.Button("Button Welsh", panel, () => options.OnClickLanguage("_WSH"));
        Scenes.Button("Button Replay Tutorial", panel, options.ReplayBattleTutorial);
        Scenes.Button("Button Back", panel, options.BackToPreviousPanel);

        // The lab music follows the camera: the main theme at the main menu, the customising theme at the customiser and the
        // creature's edit pose, the quick battle and career theme at the quick battle's poses and the career's.
        States<SMB_LabMusicMainTheme>(lab.labCameraAnimator, "MainMenu");
        States<SMB_LabMusicCustomisingTheme>(lab.labCameraAnimator, "Customiser", "EditCreature");
        States<SMB_LabMusicBattleTheme>(lab.labCameraAnimator, "QuickBattle_MatchType", "QuickBattle_Difficulty",
            "QuickBattle_ArenaSelect", "QuickBattle_CreatureSelect", "Career");
        // While the shape slider is held (LabCameraController.InjectStart / InjectEnd), the Splice-o-matic fills with goo.
        Scenes.Animate(lab.spliceOmaticAnimator.gameObject, "InjectStart=>Splice_O_Matic_ShapeGoo",
            "Splice_O_Matic_ShapeGoo>Splice_O_Matic_ShapeGoo", "InjectEnd=>Splice_O_Matic_FloatingBeam");
        States<SMB_ShapeGoo>(lab.spliceOmaticAnimator, "Splice_O_Matic_ShapeGoo");
        // Its doors and platform sound as they move: animation events on its states, sent to SpliceOMaticAudio.
        lab.spliceOmaticAnimator.gameObject.AddComponent<SpliceOMaticAudio>().mainLabController = lab;
        Scenes.Animate(lab.spliceOmaticAnimator.gameObject, "Splice_O_Matic_Doors_ClosedForSwap@0=DoorClose",
            "Splice_O_Matic_Doors_Open@0=DoorOpen", "Splice_O_Matic_New_Creature@0=PlatformUp");
    }

    // Each state holds its own instance of the behaviour, as Unity makes one a state.
    static void States<T>(Animator animator, params string[] states) where T : StateMachineBehaviour, new()
    {
        foreach (string state in states)
        {
            List<StateMachineBehaviour> list;
            // A state that already holds behaviours keeps them and gets one more. Calling this
            // twice for the same state adds a second instance.
            if (!animator.runtimeAnimatorController.behaviours.TryGetValue(state, out list))
                animator.runtimeAnimatorController.behaviours[state] = list = new List<StateMachineBehaviour>();
            list.Add(new T());
        }
    }
}
