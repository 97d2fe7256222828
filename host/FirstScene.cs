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
    // The CBLManager is kept across loads; when the game comes back to the intro (a restart), the kept one goes on and no second is made.
    public static GameIntro Build()
    {
        CBLManager kept = Object.FindObjectOfType<CBLManager>();
        GameObject introObject = Root("GameIntro");
        introObject.tag = "GameIntro";
        GameIntro intro = introObject.AddComponent<GameIntro>();
        intro.cblManager = kept ?? BuildManager();
        intro.mainUIAnimator = introObject.AddComponent<Animator>();
        intro.startScreensPanel = Child("StartScreens", introObject);
        intro.startScreensPanel.SetActive(false);
        intro.languageSelectPanel = Child("LanguageSelect", introObject);
        intro.languageSelectPanel.SetActive(false);
        intro.enableTutorial = true;
        intro.tutorialMatchInfo = Child("TutorialMatchInfo", introObject).AddComponent<MatchInfo>();
        intro.tutorialMatchInfo.matchType = MatchType.Tutorial;
        TutorialScene.PrefabCreatures(intro.tutorialMatchInfo);

        if (kept == null) Scenes.Wake(intro.cblManager.gameObject);
        Scenes.Wake(introObject);
        return intro;
    }

    static CBLManager BuildManager()
    {
        GameObject fpsCounter = Child("AdvancedFPSCounter", Scenes.Prefabs);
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
        // Its serialized arrays hold an instance each: three creatures a side, as BattleController sizes them.
        cblManager.matchInfo.playerCreatures = new[] { new CreatureInfo(), new CreatureInfo(), new CreatureInfo() };
        cblManager.matchInfo.opponentCreatures = new[] { new CreatureInfo(), new CreatureInfo(), new CreatureInfo() };
        cblManager.attachmentDatabase = Child("AttachmentDatabase", manager).AddComponent<AttachmentDatabase>();
        AttachmentPrefabs.Fill(cblManager.attachmentDatabase);
        cblManager.skillDatabase = Child("SkillDatabase", manager).AddComponent<SkillDatabase>();
        SkillPrefabs.Build(cblManager.skillDatabase);
        cblManager.sceneDatabase = Child("SceneDatabase", manager).AddComponent<SceneDatabase>();
        cblManager.purchaseDatabase = Child("PurchaseDatabase", manager).AddComponent<CBL_PurchaseDatabase>();
        cblManager.customEveryplay = Child("CustomEveryplay", manager).AddComponent<CustomEveryplay>();
        cblManager.adManager = Child("VideoAds", manager).AddComponent<VideoAds>();
        cblManager.audioManager = Child("AudioManager", manager);
        cblManager.audioController = cblManager.audioManager.AddComponent<AudioController>();
        cblManager.audioController.fabric = cblManager.audioManager;
        return cblManager;
    }

    static GameObject Root(string name) { return Scenes.Root(name); }
    static GameObject Child(string name, GameObject parent) { return Scenes.Child(name, parent); }
}
