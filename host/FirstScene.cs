// The game's first scene (GameIntro), built as the scene file holds it, each field wired as its inspector would.
using System;
using CodeStage.AdvancedFPSCounter;
using Google2u;
using UnityEngine;
using Object = UnityEngine.Object;

public static class FirstScene
{
    // The scene's name as the game knows it: SceneDatabase.gameIntro's value (the component is only read, never added to the scene).
    public static string Name { get { return new SceneDatabase().gameIntro; } }

    // In Unity every object of a scene exists, wired, before any Awake runs: the roots are built inactive and woken at the end, in scene order.
    public static GameIntro Build()
    {
        // Prefabs are assets, not scene objects: kept under an inactive holder, they never wake; Instantiate copies them active.
        GameObject prefabs = Root("Prefabs");
        Object.DontDestroyOnLoad(prefabs);
        GameObject fpsCounter = Child("AdvancedFPSCounter", prefabs);
        fpsCounter.AddComponent<AFPSCounter>();

        GameObject manager = Root("CBLManager");
        CBLManager cblManager = manager.AddComponent<CBLManager>();
        cblManager.advancedFPScounter = fpsCounter;
        // A child of the manager, so its tables stay loaded with it in every scene.
        cblManager.google2uDatabase = Child("Google2uDatabase", manager);
        foreach (Type table in new[] { typeof(Trans_MainUI), typeof(Trans_Shapes), typeof(Trans_Attachments), typeof(Trans_Skills), typeof(Trans_Tutorial),
            typeof(Trans_BattleUI), typeof(Trans_ToolTip), typeof(Trans_TutorialCust), typeof(Attachment_StatBoosts), typeof(Name_Generation),
            typeof(Arms), typeof(Backs), typeof(Ears), typeof(Eyes), typeof(Legs), typeof(Mouths), typeof(Noses), typeof(Tails) })
            cblManager.google2uDatabase.AddComponent(table);
        TranslationRows.Load(cblManager.google2uDatabase);
        cblManager.playerInfo = Child("PlayerInfo", manager).AddComponent<PlayerInfo>();
        cblManager.matchInfo = Child("MatchInfo", manager).AddComponent<MatchInfo>();
        cblManager.attachmentDatabase = Child("AttachmentDatabase", manager).AddComponent<AttachmentDatabase>();
        cblManager.skillDatabase = Child("SkillDatabase", manager).AddComponent<SkillDatabase>();
        cblManager.sceneDatabase = Child("SceneDatabase", manager).AddComponent<SceneDatabase>();
        cblManager.purchaseDatabase = Child("PurchaseDatabase", manager).AddComponent<CBL_PurchaseDatabase>();
        cblManager.customEveryplay = Child("CustomEveryplay", manager).AddComponent<CustomEveryplay>();
        cblManager.adManager = Child("VideoAds", manager).AddComponent<VideoAds>();
        cblManager.audioManager = Child("AudioManager", manager);
        cblManager.audioController = cblManager.audioManager.AddComponent<AudioController>();
        cblManager.audioController.fabric = cblManager.audioManager;

        GameObject introObject = Root("GameIntro");
        GameIntro intro = introObject.AddComponent<GameIntro>();
        intro.cblManager = cblManager;
        intro.mainUIAnimator = introObject.AddComponent<Animator>();
        intro.startScreensPanel = Child("StartScreens", introObject);
        intro.startScreensPanel.SetActive(false);
        intro.languageSelectPanel = Child("LanguageSelect", introObject);
        intro.languageSelectPanel.SetActive(false);
        intro.enableTutorial = true;
        intro.tutorialMatchInfo = Child("TutorialMatchInfo", introObject).AddComponent<MatchInfo>();
        intro.tutorialMatchInfo.matchType = MatchType.Tutorial;

        manager.SetActive(true);
        introObject.SetActive(true);
        return intro;
    }

    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
