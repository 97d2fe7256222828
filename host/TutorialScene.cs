// The tutorial arena ("Lab_Tutorial", SceneDatabase.tutorial), built as the scene file holds it: TutorialTryHelper (with its
// Camera and AudioListener) wakes one of two arenas that the arena builder makes asleep: the battle tutorial's, which holds
// GameplayTutorial (29 panels on the GUI's tutorial panel, their texts, the movement targets, the spawn spots) and fights
// with the tutorial creatures; or the try-before-you-buy one, which opens with the arena door and fights the easy opponent.
// Also the tutorial creatures (prefabs, made once) and the tutorial's match info, which the intro and the options hold.
using System.Linq;
using UnityEngine;

public static class TutorialScene
{
    // Where GameplayTutorial puts the creatures for each lesson, and the movement targets (the arena builder's spawns are at z ±1.5).
    static readonly Vector3[] targets = { new Vector3(-1.5f, 0f, -1.5f), new Vector3(1.5f, 0f, -1.5f), new Vector3(0f, 0f, -3f) };

    public static void Build()
    {
        GameObject helperObject = Scenes.Root("TutorialTryHelper");
        helperObject.AddComponent<Camera>();
        helperObject.AddComponent<AudioListener>();
        TutorialTryHelper helper = helperObject.AddComponent<TutorialTryHelper>();

        GameObject loading = Scenes.Root("Loading Screen");
        loading.tag = "LoadingScreen";
        Scenes.Animate(loading, "LoadingScreenUp");

        ArenaController tutorial = Asleep();
        tutorial.gameObject.name = "ArenaController Tutorial";
        tutorial.playerCreaturePrefab = PlayerCreature();
        tutorial.opponentCreaturePrefab = OpponentCreature();
        tutorial.playerCreatures = new Creature[1];   // one tutorial creature each (the match info's prefab creatures)
        tutorial.opponentCreatures = new AiCreature[1];
        tutorial.aiPlayer.AiEnabled = false;          // GameplayTutorial lets it loose for the wall lesson and the practice fight
        GameplayTutorial gameplay = Gameplay(tutorial);
        tutorial.matchController.gameplayTut = tutorial.guiController.gameplayTutorial = gameplay;
        tutorial.guiController.tutorialPanel.SetActive(true);
        tutorial.guiController.tutorialPauseButton.SetActive(true);
        helper.arenaControllerTutorial = tutorial.gameObject;

        ArenaController tryOut = Asleep();
        tryOut.gameObject.name = "ArenaController TryBeforeYouBuy";
        tryOut.opponentCreaturePrefab = OpponentCreature();
        MatchController match = tryOut.matchController;
        match.arenaDoor = Scenes.Animate(Scenes.Child("Arena Door", tryOut.gameObject), "Arena_Door_Open");
        match.loadingScreen = loading.GetComponent<Animator>();
        // The entrance: the cutscene camera slides the battle UI in, then starts the round (animation events).
        CutsceneCameraParent cutscene = match.cutsceneSettings.cutsceneCamera.gameObject.AddComponent<CutsceneCameraParent>();
        cutscene.matchController = match;
        cutscene.guiController = tryOut.guiController;
        Scenes.Animate(cutscene.gameObject, "Enter Arena Try Before You Buy:2", "Enter Arena Try Before You Buy@1=SlideIn", "Enter Arena Try Before You Buy@1.9=StartRound");
        tryOut.guiController.TryBeforeYouBuyPanel.SetActive(true);
        tryOut.guiController.TryBeforeYouBuyPauseButton.SetActive(true);
        helper.arenaControllerTryBeforeYouBuy = tryOut.gameObject;

        Scenes.Wake(helperObject, loading);
    }

    // Lab_Tutorial holds two arenas (the Lab's), each asleep under its ArenaController object until TutorialTryHelper wakes one.
    static ArenaController Asleep()
    {
        GameObject[] roots = ArenaScene.Parts((ArenaController.ArenaType)0);
        foreach (GameObject go in roots.Skip(1)) { go.transform.SetParent(roots[0].transform, false); go.SetActive(true); }
        return roots[0].GetComponent<ArenaController>();
    }

    // GameplayTutorial, under the tutorial arena (its Awake finds the awake ArenaController), with its panels on the GUI's tutorial panel.
    static GameplayTutorial Gameplay(ArenaController arena)
    {
        GameObject go = Scenes.Child("GameplayTutorial", arena.gameObject);
        GameplayTutorial gameplay = go.AddComponent<GameplayTutorial>();
        gameplay.tutorialAnimator = Scenes.Animate(go, "TutorialIntro01", "TutorialIntro02", "TutorialIntro03");
        gameplay.roundInfoAnimator = arena.guiController.uiRoundInfoAnimator;
        gameplay.tutorialCamera = Scenes.Child<Camera>("Tutorial Camera", go);
        gameplay.handPointerAnimator = Scenes.Animate(Scenes.Child("Hand Pointer", arena.guiController.tutorialPanel), "New State>New State");
        gameplay.tutorialPanels = new GameObject[29];
        gameplay.tutorialTexts = new UI_Translator[(int)Google2u.Trans_Tutorial.rowIds.ID_Tutorial24 + 1];
        for (int i = 0; i < gameplay.tutorialPanels.Length; i++)
        {
            gameplay.tutorialPanels[i] = Scenes.Child("Tutorial Panel " + i, arena.guiController.tutorialPanel);
            gameplay.tutorialPanels[i].SetActive(false);
            if (i >= gameplay.tutorialTexts.Length) continue;
            UI_Translator text = gameplay.tutorialTexts[i] = Scenes.Child<UnityEngine.UI.Text>("Text", gameplay.tutorialPanels[i]).gameObject.AddComponent<UI_Translator>();
            text.table = UI_Translator.TranslationTable.Tutorial;
            text.stringID = "ID_Tutorial" + i.ToString("00");
        }
        gameplay.movementTargets = targets.Select((p, i) => Target("Movement Target " + i, p, gameplay)).ToArray();
        gameplay.movementTargetMelee = Target("Movement Target Melee", new Vector3(0f, 0f, 0.6f), gameplay);
        gameplay.opponentProjectileFireSpawn = Spot("Opponent Projectile Fire Spawn", new Vector3(0f, 0f, 2.5f), go);
        gameplay.opponentMeleeSpawn = Spot("Opponent Melee Spawn", new Vector3(0f, 0f, 1.5f), go);
        gameplay.opponentProjectileReceiveSpawn = Spot("Opponent Projectile Receive Spawn", new Vector3(0f, 0f, 1.5f), go);
        gameplay.opponentProjectileAoeSpawn = Spot("Opponent Projectile Aoe Spawn", new Vector3(0f, 0f, 0.5f), go);
        gameplay.opponentWallSpawn = Spot("Opponent Wall Spawn", new Vector3(0f, 0f, 2.5f), go);
        gameplay.playerProjectileFireSpawn = Spot("Player Projectile Fire Spawn", new Vector3(0f, 0f, -1.5f), go);
        gameplay.playerAoeSpawn = Spot("Player Aoe Spawn", new Vector3(0f, 0f, -0.5f), go);
        return gameplay;
    }

    // A target the player's creature walks onto: a trigger, hidden until its lesson.
    static GameObject Target(string name, Vector3 position, GameplayTutorial gameplay)
    {
        GameObject go = Spot(name, position, gameplay.gameObject);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<MovementTarget>().gameplayTutorial = gameplay;
        go.SetActive(false);
        return go;
    }

    static GameObject Spot(string name, Vector3 position, GameObject parent)
    {
        GameObject go = Scenes.Child(name, parent);
        go.transform.position = position;
        return go;
    }

    // ---- the tutorial creatures and match info ----

    /// <summary>The battle tutorial's creature: a melee, a projectile, an area of effect and a wall skill, in the order its lessons use them.</summary>
    public static PlayerCreatureTutorial PlayerCreature()
    {
        PlayerCreatureTutorial creature = ArenaScene.CreaturePrefab<PlayerCreatureTutorial>("PlayerCreatureTutorial");
        if (creature.creatureInfo.creatureName.Length == 0)
        {
            creature.creatureInfo = Info("Blobby", 1, 9, 17, 25, 41);
            creature.creatureInfo.stats.energyLevel = 5;   // 150 energy, which the lessons put back after each try
        }
        return creature;
    }

    /// <summary>The tutorial's opponent, who fires its projectile (skill 1) in the dash lesson; the lab's BattleController tries skills against it too.</summary>
    public static AiCreatureTutorial OpponentCreature()
    {
        AiCreatureTutorial creature = ArenaScene.CreaturePrefab<AiCreatureTutorial>("AiCreatureTutorial");
        if (creature.creatureInfo.creatureName.Length == 0)
        {
            creature.creatureInfo = Info("Dummy", 1, 17, 9, 25, 33);
            creature.creatureInfo.isPlayerCreature = false;
            creature.creatureInfo.skillToTry = 9;
        }
        return creature;
    }

    static CreatureInfo Info(string name, params int[] skills)
    {
        var info = new CreatureInfo { creatureName = name };
        info.skillIndices = skills;
        info.hasSkillsEquipped = true;
        return info;
    }

    /// <summary>The tutorial's match info, as the intro and the options panel hold it: a match of the tutorial's prefab creatures.</summary>
    public static void PrefabCreatures(MatchInfo info)
    {
        info.usePrefabCreatures = true;
        info.prefabPlayerCreatures = new Creature[] { PlayerCreature() };
        info.prefabOpponentCreatures = new AiCreature[] { OpponentCreature() };
    }
}
