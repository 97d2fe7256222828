// A battle arena (SceneDatabase.battleArenas[i], its ArenaController.arenaType the index), built as the scene file holds it;
// and the prefabs it instantiates (the player's and the opponent's creature, the toasts, a blank generic hit), built once
// under the inactive prefab holder. The match starts from cblManager.matchInfo, as the lab's BattleController leaves it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class ArenaScene
{
    public static void AddBuilders(Dictionary<string, Action> builders)
    {
        string[] arenas = new SceneDatabase().battleArenas;
        for (int i = 0; i < arenas.Length; i++)
        {
            int arena = i;
            builders[arenas[i]] = () => Build(arena);
        }
    }

    public static ArenaController Build(int arena)
    {
        GameObject root = Scenes.Root("ArenaController");
        ArenaController arenaController = root.AddComponent<ArenaController>();
        arenaController.arenaType = (ArenaController.ArenaType)arena;
        arenaController.creatureInstantiatePosition = Scenes.Child("Creature Instantiate Position", root).transform;
        arenaController.playerCreaturePrefab = Prefab<PlayerCreature>("PlayerCreature");
        arenaController.opponentCreaturePrefab = Prefab<AiCreature>("AiCreature");
        arenaController.playerCreatures = new Creature[3];   // as long as the lab's matchInfo arrays
        arenaController.opponentCreatures = new AiCreature[3];
        arenaController.creatureMaterialBoost = arenaController.attachmentMaterialBoost = 1f;

        MatchController match = arenaController.matchController = Scenes.Child<MatchController>("MatchController", root);
        match.roundLength = 60f;
        match.cutsceneSettings.enableIntroCutscenes = false;
        match.cutsceneSettings.cutsceneCamera = Scenes.Child<Camera>("Cutscene Camera", match.gameObject);
        match.cutsceneSettings.cutsceneAnimator = match.cutsceneSettings.cutsceneCamera.gameObject.AddComponent<Animator>();
        match.theTube = Scenes.Child<Animator>("The Tube", root);
        arenaController.guiController = Gui(root, match);

        // Next Battle: ArenaController finds it by name; generating an opponent needs a customiser of its own and names.
        GameObject battle = Scenes.Child("Battle Controller", root);
        battle.AddComponent<MatchInfo>();
        BattleController battleController = battle.AddComponent<BattleController>();
        battleController.creatureNameGenerator = battle.AddComponent<CreatureNameGenerator>();
        battleController.shapeCustomiser = LabScene.Customiser("AI Customiser", battle, null, false);

        GameObject cameraObject = Scenes.Root("Battle Camera");
        cameraObject.AddComponent<Camera>();
        BattleCamera battleCamera = arenaController.battleCamera = cameraObject.AddComponent<BattleCamera>();
        battleCamera.arenaController = arenaController;
        battleCamera._particleCam = Scenes.Child<Camera>("Particle Camera", cameraObject);
        battleCamera.timeSlowdownRate = 0.05f;
        battleCamera.rotationSpeed = 5f;
        // Presets hold the camera as they are; none slows time down (a time scale under 1 starts bullet time).
        foreach (var preset in new[] { battleCamera.gameplayPreset, battleCamera.meleePreset, battleCamera.projectilePreset, battleCamera.evadePreset,
            battleCamera.wallPreset, battleCamera.shieldPreset, battleCamera.aoePreset, battleCamera.roundOverDefeatedPreset, battleCamera.roundOverVictoryPreset })
        {
            preset.timeScale = 1f;
            preset.time = -1f;
            preset.smoothTime = 0.2f;
        }

        GameObject ai = Scenes.Root("AIPlayer");
        arenaController.aiPlayer = ai.AddComponent<AIPlayer>();
        arenaController.aiPlayer.arenaController = arenaController;
        arenaController.aiPlayer.AiEnabled = true;
        // MatchController raises its static events with no null check: this is their one subscriber.
        GameObject music = Scenes.Root("ArenaMusicController");
        arenaController.arenaMusicController = music.AddComponent<ArenaMusicController>();
        arenaController.arenaMusicController.arenaController = arenaController;

        GameObject generic = Scenes.Root("GenericArenaObjects");
        GenericArenaObjects genericObjects = generic.AddComponent<GenericArenaObjects>();
        genericObjects.maxSceneInstances = 1;
        GameObject blankHit = Scenes.FindAll("Generic Hit") ?? Scenes.Child("Generic Hit", Scenes.Prefabs);
        foreach (FieldInfo hits in typeof(GenericArenaObjects).GetFields().Where(f => f.FieldType == typeof(GenericProjectileHit)))
            foreach (FieldInfo slot in typeof(GenericProjectileHit).GetFields())
                slot.SetValue(hits.GetValue(genericObjects), blankHit);

        GameObject arenaObjects = Scenes.Root("Arena");
        Tagged("Player Spawn", "PlayerSpawn", arenaObjects).transform.position = new Vector3(0f, 0f, -1.5f);
        Tagged("Opponent Spawn", "OpponentSpawn", arenaObjects).transform.position = new Vector3(0f, 0f, 1.5f);
        GameObject floor = Tagged("Arena Floor", "ArenaFloor", arenaObjects);
        floor.AddComponent<BoxCollider>().size = new Vector3(8f, 0.1f, 8f);
        floor.transform.position = new Vector3(0f, -0.05f, 0f);
        if (arena > 0)
        {
            Plinth plinth = Scenes.Child<Plinth>("Plinth", arenaObjects);
            plinth.type = (SkillEffectType)arena;
            plinth.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            plinth.transform.position = new Vector3(1.5f, 0f, 0f);
            arenaController.plinths = new[] { plinth };
        }

        Scenes.Wake(root, cameraObject, ai, music, generic, arenaObjects);
        return arenaController;
    }

    static GameObject Tagged(string name, string tag, GameObject parent)
    {
        GameObject go = Scenes.Child(name, parent);
        go.tag = tag;
        return go;
    }

    // ---- the battle GUI ----

    static GUIController Gui(GameObject root, MatchController match)
    {
        GUIController gui = Scenes.Child<GUIController>("GUIController", root);
        GameObject go = gui.gameObject;
        go.AddComponent<ToastPresets>();
        go.AddComponent<SocialShare>();
        // Every panel and button object the controller shows and hides, each starting hidden but the toast holders.
        foreach (FieldInfo field in typeof(GUIController).GetFields().Where(f => f.FieldType == typeof(GameObject) && !f.Name.EndsWith("Prefab")))
        {
            GameObject panel = Scenes.Child(field.Name, go);
            panel.SetActive(field.Name.EndsWith("ToastParent") || field.Name.EndsWith("BattleButton"));
            field.SetValue(gui, panel);
        }
        foreach (string[] inside in new[] { new[] { "uiDNAWinningsContinueButton", "uiDNAWinningsPanel" }, new[] { "uiDNADistributionContinueButton", "uiDNADistriubtionPanel" },
            new[] { "uiDNAAdOfferPanel", "uiDNADistriubtionPanel" }, new[] { "restartBattleButton", "uiPostBattlePanel" }, new[] { "nextBattleButton", "uiPostBattlePanel" },
            new[] { "returnToLabPanel", "uiPausePanel" }, new[] { "resetBattlePanel", "uiPausePanel" }, new[] { "uiGraphicsOptionsPanel", "uiPausePanel" },
            new[] { "uiSharWindow", "uiSharePanel" }, new[] { "uiEveryplayShareWindow", "uiSharePanel" }, new[] { "uiEveryplayThumbnailImage", "uiSharePanel" } })
            ((GameObject)typeof(GUIController).GetField(inside[0]).GetValue(gui)).transform.SetParent(((GameObject)typeof(GUIController).GetField(inside[1]).GetValue(gui)).transform, false);
        gui.uiPausePanelAnimator = gui.uiPausePanel.AddComponent<Animator>();
        gui.uiRoundInfoAnimator = Scenes.Child<Animator>("uiRoundInfo", go);
        gui._battleUICamera = Scenes.Child<Camera>("Battle UI Camera", go);
        gui.playerStartingPosition = Scenes.Child("playerStartingPosition", go).transform;
        gui.opponentStartingPosition = Scenes.Child("opponentStartingPosition", go).transform;
        gui.playerToastPrefab = Toast("Player Toast");
        gui.opponentToastPrefab = Toast("Opponent Toast");

        // The HUD lives on the gameplay panel; the pause menu's controls on the pause panel.
        GameObject hud = gui.uiGameplayPanel;
        gui.playerSkillButtons = new SkillButton[5];   // 1-4: slot 0 is the dash, steered by target directions
        for (int i = 1; i < 5; i++) gui.playerSkillButtons[i] = SkillButton(i, gui, match, hud);
        gui.playerMovementIndicator = Scenes.Child<PlayerMovementIcon>("playerMovementIndicator", hud);
        gui.playerMovementIndicator.movementIndicatorMesh = Scenes.Child("movementIndicatorMesh", gui.playerMovementIndicator.gameObject);
        gui.playerMovementIndicator.movementIndicatorMesh.SetActive(false);
        gui.graphicsQualityLabels = Texts("graphicsQualityLabel", 5, gui.uiPausePanel);
        gui.uiDNAWinningsTexts = Texts("uiDNAWinningsText", 6, gui.uiDNAWinningsPanel);
        gui.uiDNAWinningsSliders = Enumerable.Range(0, 6).Select(i => Scenes.Child<Slider>("uiDNAWinningsSlider" + i, gui.uiDNAWinningsPanel)).ToArray();
        gui.uiDNADistriubtionTexts = Texts("uiDNADistriubtionText", 4, gui.uiDNADistriubtionPanel);
        foreach (string name in new[] { "musicVolumeSlider", "sfxVolumeSlider", "graphicsQualitySlider", "batterySavingToggle", "disableShadowsToggle",
            "batterySavingCross", "disableShadowsCross", "grapicsSwitchQualityLoading", "returnToLabText", "skipTutorialText" })
        {
            FieldInfo field = typeof(GUIController).GetField(name);
            field.SetValue(gui, Scenes.Child(name, gui.uiPausePanel).AddComponent(field.FieldType));
        }
        foreach (string name in new[] { "spendXdnaButton", "spendYdnaButton", "spendZdnaButton", "nextBattleActualButton" })
            typeof(GUIController).GetField(name).SetValue(gui, Scenes.Child<Button>(name, gui.uiPostBattlePanel));
        Scenes.Leaves(gui, hud);
        gui.graphicsQualitySlider.maxValue = 4f;
        foreach (Slider slider in new[] { gui.playerCreatureEnergySlider, gui.playerCreatureEnergyShockSlider, gui.playerDashBarLeftSlider,
            gui.playerDashBarRightSlider, gui.opponentEnergySlider, gui.opponentCreatureEnergyShockSlider })
            slider.fillRect = (RectTransform)Scenes.Child<Image>("Fill", slider.gameObject).transform;

        // The controls' listeners, as the scene's inspector held them.
        gui.graphicsQualitySlider.wholeNumbers = true;
        gui.roundTimer.onValueChanged.AddListener(v => gui.OnRoundTimerSliderValueChange());
        gui.musicVolumeSlider.onValueChanged.AddListener(v => gui.OnSlideMusicVolume());
        gui.sfxVolumeSlider.onValueChanged.AddListener(v => gui.OnSlideSFXVolume());
        gui.graphicsQualitySlider.onValueChanged.AddListener(v => gui.OnSlideGraphicsQuality());
        gui.batterySavingToggle.onValueChanged.AddListener(v => gui.ToggleBatterySavingMode());
        gui.disableShadowsToggle.onValueChanged.AddListener(v => gui.ToggleDisableShadows());
        Click(gui.uiSharWindow, gui.OnClickShareContinue);
        Click(gui.uiDNAWinningsContinueButton, gui.OnClickDNAWinningsButton);
        Click(gui.uiDNADistributionContinueButton, gui.OnClickDNADistributionButton);
        gui.nextBattleActualButton.onClick.AddListener(gui.OnClickNextBattle);
        gui.spendXdnaButton.onClick.AddListener(() => gui.OnClickDNATypeDistribution(0));
        gui.spendYdnaButton.onClick.AddListener(() => gui.OnClickDNATypeDistribution(1));
        gui.spendZdnaButton.onClick.AddListener(() => gui.OnClickDNATypeDistribution(2));
        LevelManager(gui.uiPostBattlePanel);
        return gui;
    }

    static void Click(GameObject go, UnityEngine.Events.UnityAction action)
    {
        go.AddComponent<Button>().onClick.AddListener(action);
    }

    static Text[] Texts(string name, int count, GameObject parent)
    {
        return Enumerable.Range(0, count).Select(i => Scenes.Child<Text>(name + i, parent)).ToArray();
    }

    // A skill button: its own Button raises OnClickSkillButton, so "click SkillButtonN" and "SkillButton@SkillButtonN.OnClickSkillButton" both work.
    static SkillButton SkillButton(int slot, GUIController gui, MatchController match, GameObject parent)
    {
        SkillButton button = Scenes.Child<SkillButton>("SkillButton" + slot, parent);
        button.skillNum = slot;
        button.guiController = gui;
        button.matchController = match;
        button.skillButtonButton = button.gameObject.AddComponent<Button>();
        button.skillButtonButton.onClick.AddListener(button.OnClickSkillButton);
        button.skillButtonOuterRingAnimator = Scenes.Child<Animator>("skillButtonOuterRingAnimator", button.gameObject);
        Scenes.Leaves(button);
        return button;
    }

    static GameObject Toast(string name)
    {
        GameObject prefab = Scenes.FindAll(name);
        if (prefab != null) return prefab;
        prefab = Scenes.Child(name, Scenes.Prefabs);
        GameplayToast toast = prefab.AddComponent<GameplayToast>();
        toast.toastAnimator = prefab.AddComponent<Animator>();
        Scenes.Leaves(toast);
        return prefab;
    }

    // The level bar under the post-battle panel: it fills when the panel first shows, and a level reached shows its prize.
    static void LevelManager(GameObject panel)
    {
        InBattleLevelManager level = Scenes.Child<InBattleLevelManager>("InBattleLevelManager", panel);
        level.levelBar = Scenes.Child("levelBar", level.gameObject);
        Scenes.Child<Image>("Fill", Scenes.Child("Fill Area", level.levelBar));
        level.actualLevel = Scenes.Child<Text>("actualLevel", level.gameObject);
        level.nextLevel = Scenes.Child<Text>("nextLevel", level.gameObject);
        level.prizeWindow = Scenes.Child("prizeWindow", level.gameObject);
        level.prizeWindow.SetActive(false);
        level.prizeCustomiser = LabScene.Customiser("Prize Customiser", Scenes.Child("Prize Turntable", level.prizeWindow), null, false).gameObject;
        Scenes.Leaves(level, level.prizeWindow);
        level.fillBarValueFilled = 300;
        level.prizeRotationSpeed = 30f;
        level.levelAnimationWaitingTime = 0.01f;
    }

    // ---- creatures ----

    // The root stays inactive, so the copies ArenaController makes sleep until LoadCreatureFromCreatureInfo activates one.
    static T Prefab<T>(string name) where T : Creature
    {
        GameObject found = Scenes.FindAll(name);
        if (found != null) return found.GetComponent<T>();
        GameObject go = Scenes.Child(name, Scenes.Prefabs);
        go.SetActive(false);
        go.tag = "Creature";
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        go.AddComponent<CreatureAnimator>();
        SphereCollider collider = go.AddComponent<SphereCollider>();
        collider.isTrigger = true;
        // Creatures move by their agents, not by physics; the body lets their trigger meet skill effects that have no body.
        go.AddComponent<Rigidbody>();
        ShapeCustomiser shape = LabScene.Customiser("Creature Customiser", go, null, false);
        if (typeof(T) == typeof(PlayerCreature)) go.AddComponent<CreatureBattleInput>().lineMarker = Scenes.FindAll("Line Marker") ?? Scenes.Child("Line Marker", Scenes.Prefabs);
        T creature = go.AddComponent<T>();
        creature.creatureCollider = collider;
        creature.shapeCustomiser = shape;
        creature.creatureMesh = shape.gameObject;
        creature.creatureEffectsVisuals = Scenes.Child<CreatureEffectVisuals>("Creature Effect Visuals", go);
        foreach (FieldInfo effect in typeof(CreatureEffectVisuals).GetFields().Where(f => f.FieldType == typeof(ParticleSystem)))
            effect.SetValue(creature.creatureEffectsVisuals, Scenes.Child<ParticleSystem>(effect.Name, creature.creatureEffectsVisuals.gameObject));
        var player = creature as PlayerCreature;
        if (player != null)
        {
            player.creatureProjectileGuide = Scenes.Child("Projectile Guide", go);
            player.creatureProjectileGuide.SetActive(false);
        }
        return creature;
    }
}
