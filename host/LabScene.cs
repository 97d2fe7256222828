// The lab scene ("Lab New UI V7 - Career Mode", SceneDatabase.lab), built as the scene file holds it: the controller, the
// cameras and props, the creature customisers, every panel of MainLabController_v2 on its canvas, and the navigation
// between them (attract panels, main menu, quick menu). Each area's own file (LabScene.QuickBattle.cs, …) fills its
// panels' depth in its partial method, which Build calls before the scene wakes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class LabScene
{
    static partial void BuildQuickBattle(MainLabController_v2 lab);
    static partial void BuildTutorials(MainLabController_v2 lab);
    static partial void BuildCustomiser(MainLabController_v2 lab);
    static partial void BuildSkills(MainLabController_v2 lab);
    static partial void BuildShop(MainLabController_v2 lab);
    static partial void BuildOptions(MainLabController_v2 lab);
    static partial void BuildCareer(MainLabController_v2 lab);

    /// <summary>The canvas of most panels, and the career's (PlayerLevelManager switches between them).</summary>
    public static Canvas MainCanvas, CareerCanvas;
    /// <summary>The lab's battle controller (quick battle, try before you buy, career matches).</summary>
    public static BattleController Battle;
    static Animator mainUI;

    // The main menu's seven places, in scroll view order: the element, the quick menu button (and camera pose) that goes
    // to the same place, and its panel.
    static readonly string[,] places = {
        { "RealQuickBattle", "RealQuickBattle", "RealQuickBattle" },
        { "QuickBattle", "QuickBattle_MatchType", "QuickBattleMatchType" },
        { "Customiser", "Customiser", "CreatureOverview" },
        { "Shop", "Shop", "ShopMenu" },
        { "Career", "Career", "Career" },
        { "Community", "Community", "Community" },
        { "Options", "Options", "OptionsMenu" } };

    // Panel fields whose panel holds a subclass of the field's type, or whose object's name is not the field's.
    static readonly Dictionary<string, Type> panelTypes = new Dictionary<string, Type> {
        { "mainMenuPanel", typeof(UI_Panel_MainMenu) }, { "creatureOverviewPanel", typeof(UI_Panel_CreatureOverview) },
        { "confirmPurchaseShopPanel", typeof(UI_Panel_ConfirmPurchase) }, { "nameCreaturePanel", typeof(UI_Panel_NameCreature) },
        { "shopMenuPanel", typeof(UI_Panel_Shop) } };
    static readonly Dictionary<string, string> panelNames = new Dictionary<string, string> {
        { "skillsDescriptionPanel", "SkillDescription" }, { "confirmPurchaseShopPanel", "PurchaseConfirmShop" } };
    // Panel titles (Trans_MainUI rows), what `show` prints of a panel.
    static readonly Dictionary<string, string> titles = new Dictionary<string, string> {
        { "AttractMode", "ID_Start" }, { "AttractModeWelsh", "ID_Start" }, { "MainMenu", "ID_TitleMainMenu" },
        { "QuickMenu", "ID_TitleQuickMenu" }, { "RealQuickBattle", "ID_StartQuickBattle" }, { "QuickBattleMatchType", "ID_TitleMatchType" },
        { "CreatureOverview", "ID_TitleCreatureOverview" }, { "ShopMenu", "ID_TitleShop" }, { "Career", "ID_TitleCareer" },
        { "Community", "ID_TitleCommunity" }, { "OptionsMenu", "ID_TitleOptions" }, { "EditCreature", "ID_TitleEditCreature" },
        { "Skills", "ID_TitleSkills" }, { "SkillsOverview", "ID_TitleSkillsOverview" }, { "LevelUp", "ID_TitleLevelUp" } };

    public static MainLabController_v2 Build()
    {
        GameObject controller = Scenes.Root("MainLabController");
        controller.tag = "MainLabController";
        MainLabController_v2 lab = controller.AddComponent<MainLabController_v2>();
        Scenes.Child<LabAudioController>("LabAudioController", controller);

        GameObject props = Scenes.Root("Lab");
        BuildCameras(lab, props);
        lab.professorController = Scenes.Child<ProfessorController>("Professor", props);
        lab.professorController.deskPosition = Scenes.Child("Professor Desk", props).transform;
        lab.creatureCustomiser = Customiser("Creature Customiser", props, lab, true).gameObject;
        lab.creatureScreenshot = Screenshot(props, lab.creatureCustomiser);

        // The battle controller generates opponents in a customiser of its own, so the player's creature stays as it is.
        GameObject battle = Scenes.Root("Battle Controller");
        Battle = battle.AddComponent<BattleController>();
        Battle.mainLabController = lab;
        Battle.matchInfo = battle.AddComponent<MatchInfo>();
        Battle.creatureNameGenerator = battle.AddComponent<CreatureNameGenerator>();
        Battle.shapeCustomiser = Customiser("AI Creature Customiser", battle, lab, false);
        Battle.creatureScreenshot = Screenshot(battle, Battle.shapeCustomiser.gameObject);

        GameObject purchaser = Scenes.Root("InAppPurchaser");
        purchaser.AddComponent<InAppPurchaser>();

        GameObject ui = BuildPanels(lab);
        BuildNavigation(lab);
        GameObject tutorials = BuildTutorialObjects(lab, ui);
        BuildCareerManager(lab);
        GameObject levels = BuildPlayerLevelManager(lab, props);

        BuildCustomiser(lab);
        BuildQuickBattle(lab);
        BuildSkills(lab);
        BuildShop(lab);
        BuildOptions(lab);
        BuildCareer(lab);
        BuildTutorials(lab);   // last: the tutorials point into the other areas' panels

        Scenes.Wake(controller, props, battle, tutorials, purchaser, ui, levels);
        return lab;
    }

    // ---- cameras and props ----

    static void BuildCameras(MainLabController_v2 lab, GameObject props)
    {
        GameObject camera = Scenes.Child("Lab Camera", props);
        camera.AddComponent<Camera>();
        lab.labCameraAnimator = Scenes.Animate(camera, CameraStates());
        LabCameraController cameras = lab.labCamController = camera.AddComponent<LabCameraController>();
        cameras.labCameraAnimator = lab.labCameraAnimator;
        cameras.attractModeSpeed = 5f;
        cameras.customiserRotation = new Vector3(0f, 180f, 0f);
        cameras.customisationRotationCamera = camera.AddComponent<CustomisationRotationCamera>();
        cameras.customisationRotationCamera.rotationCamera = Scenes.Child<Camera>("Rotation Camera", camera);
        cameras.customisationRotationCamera.rotationCamera.enabled = false;
        lab.audioListener = cameras.audioListener = cameras.customisationRotationCamera.audioListener = Scenes.Child<AudioListener>("AudioListener", camera);

        lab.loadingScreenAnimator = cameras.loadingScreenAnimator = Scenes.Animate(Scenes.Child("Loading Screen", props), "LoadingScreenDown");
        lab.spliceOmaticAnimator = cameras.spliceOmaticAnimator = Scenes.Animate(Scenes.Child("Splice-O-Matic", props),
            "SwapCreature=>Splice_O_Matic_Doors_ClosedForSwap", "Splice_O_Matic_Doors_ClosedForSwap:1>Splice_O_Matic_Doors_Open",
            "Splice_O_Matic_Doors_Open:1>Splice_O_Matic_FloatingBeam", "Splice_O_Matic_FloatingBeam>Splice_O_Matic_FloatingBeam",
            "Splice_O_Matic_New_Creature:2>Splice_O_Matic_FloatingBeam", ">Splice_O_Matic_Doors_ClosedForSwap");
        // It starts with its doors closed, held there until the creature overview first swaps a creature in (SwapCreature sets
        // its speed back to 1).
        lab.spliceOmaticAnimator.speed = 0f;

        // The new-creature rig plays only while the code enables it.
        GameObject newCreature = Scenes.Child("New Creature Camera", props);
        lab.newCreatureCamera = newCreature.AddComponent<Camera>();
        lab.newCreatureCamera.enabled = false;
        lab.newCreatureAnimator = Scenes.Animate(newCreature, "New Creature:3", "Choose Creature:3", "Return From Tutorial:2", "DeskToMainMenu:2");
        lab.newCreatureAnimator.enabled = false;
    }

    // The lab camera's poses hold until the next move; the moves between them end in a pose: from the main menu to each
    // place ("MainMenu_<place>", from the main menu element), and from any main menu place to each quick menu button's place.
    static string[] CameraStates()
    {
        var poses = new List<string> { "MainMenu", "EditCreature", "Appearance", "Shape", "Mouth", "Arms",
            "QuickBattle_Difficulty", "QuickBattle_ArenaSelect", "QuickBattle_CreatureSelect", "ArenaDoor" };
        poses.AddRange(Enum.GetNames(typeof(UI_QuickMenuButton.QuickMenuButtonType)));
        var states = poses.Select(pose => pose + ">" + pose).ToList();
        states.Add("Options_MainMenu:1>MainMenu");
        for (int i = 0; i < places.GetLength(0); i++)
        {
            states.Add("MainMenu_" + places[i, 0] + ":1>" + places[i, 1]);
            foreach (string button in Enum.GetNames(typeof(UI_QuickMenuButton.QuickMenuButtonType)))
                states.Add("QM_Main_" + places[i, 0] + "_" + button + ":1>" + button);
        }
        return states.ToArray();
    }

    /// <summary>A creature customiser: mesh, blend-shape collider, colours, pattern skins, shape and attachment customisers, and
    /// the attachment customiser's 15 raycast points.</summary>
    public static ShapeCustomiser Customiser(string name, GameObject parent, MainLabController_v2 lab, bool spliceOmatic)
    {
        GameObject go = Scenes.Child(name, parent);
        SkinnedMeshRenderer mesh = go.AddComponent<SkinnedMeshRenderer>();
        go.AddComponent<ColourDatabase>().colours = Enumerable.Range(0, 80).Select(i => new Color(i % 4 / 3f, i / 4 % 5 / 4f, i / 20 / 3f)).ToArray();
        // One skin a pattern of CBL_PurchaseDatabase.shapePatterns.
        go.AddComponent<CreatureSkinDatabase>().skins = Enumerable.Range(0, 33).Select(i => new CreatureSkin { texture = new Texture2D(2, 2) }).ToArray();
        ShapeCustomiser shape = go.AddComponent<ShapeCustomiser>();
        shape.creatureMesh = mesh;
        shape.blendShapeCollider = go.AddComponent<BlendShapeCollider>();
        shape.maxShapePoints = 300;
        AttachmentCustomiser attachments = shape.attachmentCustomiser = go.AddComponent<AttachmentCustomiser>();
        attachments.mainLabController = lab;
        attachments.spliceOmatic = spliceOmatic;
        foreach (FieldInfo field in typeof(AttachmentCustomiser).GetFields().Where(f => f.FieldType == typeof(AttachmentRaycastPoint)))
        {
            AttachmentRaycastPoint point = Scenes.Child<AttachmentRaycastPoint>(field.Name, go);
            point.minX = point.minY = -0.3f;
            point.maxX = point.maxY = 0.3f;
            field.SetValue(attachments, point);
        }
        return shape;
    }

    static CreatureScreenshot Screenshot(GameObject parent, GameObject customiser)
    {
        CreatureScreenshot screenshot = Scenes.Child<CreatureScreenshot>("CreatureScreenshot", parent);
        screenshot.creatureCustomiser = customiser;
        screenshot.screenshotCamera = Scenes.Child<Camera>("Screenshot Camera", screenshot.gameObject);
        screenshot.screenshotCamera.enabled = false;
        screenshot.targetPosition = Scenes.Child("Screenshot Position", screenshot.gameObject);
        screenshot.screenshotBackground = Scenes.Child("Screenshot Background", screenshot.gameObject);
        screenshot.screenshotBackground.SetActive(false);
        return screenshot;
    }

    // ---- panels and navigation ----

    // The UI root holds the main UI animator (panel intros and exits) and the canvases; a canvas is active while one of
    // its panels is shown (MainLabController_v2.PanelTransition switches them).
    static GameObject BuildPanels(MainLabController_v2 lab)
    {
        GameObject ui = Scenes.Root("Main UI");
        mainUI = lab.mainUIAnimator = Scenes.Animate(ui);
        Canvas attract = Scenes.Child<Canvas>("Canvas AttractMode", ui);
        MainCanvas = Scenes.Child<Canvas>("Canvas MainMenu", ui);
        CareerCanvas = Scenes.Child<Canvas>("Canvas Career", ui);
        CareerCanvas.gameObject.SetActive(false);
        // The empty panel (the current one as the lab starts) has a canvas of its own, so the first panel shown turns its own on.
        Canvas empty = Scenes.Child<Canvas>("Canvas Empty", ui);

        // Every panel field but the current, previous and initial ones (the main menu, used only when testing the UI).
        foreach (FieldInfo field in typeof(MainLabController_v2).GetFields())
            if (typeof(UI_Panel).IsAssignableFrom(field.FieldType)
                && Array.IndexOf(new[] { "currentPanel", "previousPanel", "initialPanel" }, field.Name) < 0)
            {
                string name;
                if (!panelNames.TryGetValue(field.Name, out name)) name = char.ToUpper(field.Name[0]) + field.Name.Substring(1, field.Name.Length - 6);
                Type type;
                if (!panelTypes.TryGetValue(field.Name, out type)) type = field.FieldType;
                field.SetValue(lab, Panel(type, name, lab, name.StartsWith("AttractMode") ? attract : name == "Career" ? CareerCanvas : name == "Empty" ? empty : MainCanvas));
            }
        lab.initialPanel = lab.mainMenuPanel;
        // The main menu leaves at once: its scroll view turns the camera with the menu for as long as it is enabled, and a
        // place's camera move starts as it leaves.
        lab.mainMenuPanel.exitAnimation = false;
        Panel<UI_Panel>("RealQuickBattle", lab);
        Panel<UI_Panel_QuickBattleMatchType>("QuickBattleMatchType", lab);
        Panel<UI_Panel>("Community", lab);
        Panel<UI_Panel_OptionsMenu>("OptionsMenu", lab).mainMenuPanel = lab.mainMenuPanel;

        // The creature overview's scroll view; the customiser's file adds its creature elements.
        UI_ScrollView_Customiser creatures = ScrollView<UI_ScrollView_Customiser>("ScrollView Customiser", lab.creatureOverviewPanel);
        lab.scrollViewCustomiser = creatures;
        creatures.mainLabController = lab;
        creatures.spliceOmaticAnimator = lab.spliceOmaticAnimator;
        creatures.creatureCustomiser = lab.creatureCustomiser;
        creatures.uiPanelAppearance = lab.appearancePanel;
        creatures.elementSize = 400;
        return ui;
    }

    /// <summary>A panel named "Panel NAME" (MainLabController_v2.GetPanelName drops "Panel "), inactive, on its canvas (the main
    /// one by default), with its intro and exit states in the main UI animator and its title, if it has one.</summary>
    public static T Panel<T>(string name, MainLabController_v2 lab, Canvas canvas = null) where T : UI_Panel
    {
        return (T)Panel(typeof(T), name, lab, canvas ?? MainCanvas);
    }

    static UI_Panel Panel(Type type, string name, MainLabController_v2 lab, Canvas canvas)
    {
        GameObject go = Scenes.Child("Panel " + name, canvas.gameObject);
        go.SetActive(false);
        UI_Panel panel = (UI_Panel)go.AddComponent(type);
        panel.canvas = canvas;
        panel.mainLabController = lab;
        panel.introAnimation = panel.exitAnimation = true;
        Scenes.Animate(mainUI.gameObject, name + "Intro:0.5", name + "Exit:0.5");
        string title;
        if (titles.TryGetValue(name, out title))
        {
            panel.panelTitleText = Scenes.Child<Text>("Text Title", go);
            panel.panelTitleText.gameObject.AddComponent<UI_Translator>().stringID = title;
        }
        return panel;
    }

    /// <summary>A scroll view (ScrollRect with its content) on the panel, which lists it among its scroll views.</summary>
    public static T ScrollView<T>(string name, UI_Panel panel) where T : UI_ScrollView
    {
        T scrollView = ScrollView<T>(name, panel.gameObject);
        panel.scrollViews = panel.scrollViews.Concat(new UI_ScrollView[] { scrollView }).ToArray();
        return scrollView;
    }

    static T ScrollView<T>(string name, GameObject parent) where T : Component
    {
        GameObject go = Scenes.Child(name, parent);
        go.AddComponent<ScrollRect>().content = Scenes.Child<RectTransform>("Content", go);
        return go.AddComponent<T>();
    }

    /// <summary>An element of a scroll view: an Animator (UI_Element reads its highlight from it) and the element, numbered
    /// in the view's order.</summary>
    public static T Element<T>(string name, UI_ScrollView scrollView) where T : UI_Element
    {
        GameObject go = Scenes.Child(name, scrollView.GetComponent<ScrollRect>().content.gameObject);
        go.AddComponent<Animator>();
        T element = go.AddComponent<T>();
        element.scrollView = scrollView;
        element.scrollViewNumber = scrollView.elements.Count;
        scrollView.elements.Add(element);
        return element;
    }

    static UI_Panel Place(int place)
    {
        return Scenes.FindAll("Panel " + places[place, 2]).GetComponent<UI_Panel>();
    }

    // The main menu (a scroll view of the seven places, and its helper, which takes the drags) and the quick menu (a
    // button for each place); the attract panels go to the main menu with LabCameraController.RotateToCustomiser and
    // MainLabController_v2.ReceiveNextPanel, the quick menu comes back with OnClickQuickMenuBackButton.
    static void BuildNavigation(MainLabController_v2 lab)
    {
        UI_ScrollView_MainMenu menu = ScrollView<UI_ScrollView_MainMenu>("ScrollView MainMenu", lab.mainMenuPanel);
        menu.mainLabController = lab;
        menu.mainMenuHelper = ScrollView<UI_ScrollView_MainMenuHelper>("ScrollView MainMenuHelper", lab.mainMenuPanel.gameObject);
        menu.mainMenuHelper._mainMenuScrollView = menu;
        UI_Panel_QuickMenu quickMenu = lab.quickMenuPanel;
        quickMenu.scrollViewMainMenu = menu;
        quickMenu.customiserScrollview = lab.scrollViewCustomiser;
        quickMenu.optionsPanel = Scenes.FindAll("Panel OptionsMenu").GetComponent<UI_Panel_OptionsMenu>();
        for (int i = 0; i < places.GetLength(0); i++)
        {
            UI_Element_MainMenu element = Element<UI_Element_MainMenu>("Element " + places[i, 0], menu);
            element.mainLabController = lab;
            element.cameraState = "MainMenu_" + places[i, 0];
            element.onSelectedPanel = Place(i);
            element.creatureOverviewPanel = lab.creatureOverviewPanel;
            element.scrollViewCustomiser = lab.scrollViewCustomiser;

            GameObject go = Scenes.Child("Button " + places[i, 1], quickMenu.gameObject);
            go.AddComponent<Button>();
            UI_QuickMenuButton button = go.AddComponent<UI_QuickMenuButton>();
            button.quickMenuPanel = quickMenu;
            button.quickMenuButtonType = (UI_QuickMenuButton.QuickMenuButtonType)Enum.Parse(typeof(UI_QuickMenuButton.QuickMenuButtonType), places[i, 1]);
            button.buttonPanel = Place(i);
        }

        // The match type panel reads its three elements as it opens (which of them the player's creatures unlock); a
        // highlighted element lights its screen in the lab, the first also the multi-screen. The quick battle's file wires
        // the panels that choosing one opens.
        UI_Panel_QuickBattleMatchType matchType = Scenes.FindAll("Panel QuickBattleMatchType").GetComponent<UI_Panel_QuickBattleMatchType>();
        UI_ScrollView matchTypes = ScrollView<UI_ScrollView>("ScrollView MatchType", matchType);
        MeshRenderer multiScreen = Scenes.Child<MeshRenderer>("Multi Screen", matchType.gameObject);
        multiScreen.materials = new Material[4];
        foreach (MatchCreatureCount count in Enum.GetValues(typeof(MatchCreatureCount)))
        {
            UI_Element_QuickBattleMatchType element = Element<UI_Element_QuickBattleMatchType>("Element " + count, matchTypes);
            element.mainLabController = lab;
            element.battleController = Battle;
            element.creatureCount = count;
            element.screenRenderer = Scenes.Child<MeshRenderer>("Screen", element.gameObject);
            element.multiScreenRenderer = multiScreen;
        }
    }

    // The lab's three tutorials, as far as starting one reaches: the tutorial's canvas, its panels (the first is shown once the
    // camera is back from the desk), its hand pointer, and the customisation tutorial's six starter creatures (prefabs,
    // made once). The tutorials' file fills the panels and the starter creatures.
    static GameObject BuildTutorialObjects(MainLabController_v2 lab, GameObject ui)
    {
        GameObject tutorials = Scenes.Root("Tutorials");
        UI_ScrollView menu = lab.mainMenuPanel.scrollViews[0];
        AttachmentCustomiser attachments = lab.creatureCustomiser.GetComponent<AttachmentCustomiser>();
        CustomisationTutorial customisation = lab.customisationTutorial = Scenes.Child<CustomisationTutorial>("CustomisationTutorial", tutorials);
        customisation.mainLabController = lab;
        customisation.attachmentCustomiser = attachments;
        customisation.scrollViewMainMenu = menu;
        customisation.tutorialCanvas = TutorialCanvas("CustomisationTutorial", ui, 34,
            out customisation.handPointerAnimator, out customisation.tutorialPanels);
        for (int i = 0; i < customisation.starterCreaturePrefabs.Length; i++)
        {
            GameObject prefab = Scenes.FindAll("Starter Creature " + i) ?? Scenes.Child("Starter Creature " + i, Scenes.Prefabs);
            customisation.starterCreaturePrefabs[i] = prefab.GetComponent<PlayerCreature>() ?? prefab.AddComponent<PlayerCreature>();
        }

        RandomisationTutorial randomisation = lab.randomisationTutorial = Scenes.Child<RandomisationTutorial>("RandomisationTutorial", tutorials);
        randomisation.mainLabController = lab;
        randomisation.attachmentCustomiser = attachments;
        randomisation.scrollViewMainMenu = menu;
        randomisation.tutorialCanvas = TutorialCanvas("RandomisationTutorial", ui, 36,
            out randomisation.handPointerAnimator, out randomisation.randomisationPanels);

        AfterTutorialTalk talk = lab.afterTutorialTalk = Scenes.Child<AfterTutorialTalk>("AfterTutorialTalk", tutorials);
        talk.mainLabController = lab;
        talk.scrollViewMainMenu = menu;
        talk.tutorialCanvas = TutorialCanvas("AfterTutorialTalk", ui, 4, out talk.handPointerAnimator, out talk.panels);
        return tutorials;
    }

    static GameObject TutorialCanvas(string name, GameObject ui, int panelCount, out Animator handPointer, out GameObject[] panels)
    {
        GameObject canvas = Scenes.Child<Canvas>("Canvas " + name, ui).gameObject;
        canvas.SetActive(false);
        handPointer = Scenes.Animate(Scenes.Child("Hand Pointer", canvas), "New State>New State");
        panels = new GameObject[panelCount];
        for (int i = 0; i < panelCount; i++)
        {
            panels[i] = Scenes.Child("Tutorial Panel " + i, canvas);
            panels[i].SetActive(false);
        }
        return canvas;
    }

    // The career panel holds the CareerManager, its menu holder and the team-name panel it opens on a first visit; the
    // career's file fills them.
    static void BuildCareerManager(MainLabController_v2 lab)
    {
        CareerManager career = Scenes.Child<CareerManager>("CareerManager", lab.careerPanel.gameObject);
        career.labController = lab;
        career.battleController = Battle;
        Scenes.Child("Holder CareerMenu", career.gameObject).SetActive(false);
        career.panelTeamName = Scenes.Child("TeamName", career.gameObject);
        career.panelTeamName.SetActive(false);
    }

    // PlayerLevelManager shows a level-up on its own canvas, over the main menu's or the career's, with a prize on a
    // customiser of its own that turns on its parent.
    static GameObject BuildPlayerLevelManager(MainLabController_v2 lab, GameObject props)
    {
        GameObject go = Scenes.Root("PlayerLevelManager");
        PlayerLevelManager levels = go.AddComponent<PlayerLevelManager>();
        levels.attractModeCanvas = lab.attractModePanel.canvas;
        levels.mainMenuCanvas = MainCanvas;
        levels.careerCanvas = CareerCanvas;
        levels.playerLevelCanvas = Scenes.Child<Canvas>("Canvas PlayerLevel", mainUI.gameObject);
        levels.playerLevelCanvas.gameObject.SetActive(false);
        levels.levelPanel = Panel<UI_Panel>("Level", lab, levels.playerLevelCanvas);
        levels.prizePanel = Panel<UI_Panel>("Prize", lab, levels.playerLevelCanvas);
        Scenes.Leaves(levels, levels.prizePanel.gameObject);
        levels.levelPanelLevelBar = Scenes.Child("Level Bar", levels.levelPanel.gameObject);
        Scenes.Child<RectTransform>("Fill Area", levels.levelPanelLevelBar);
        Scenes.Child<Text>("Text NumberLow", levels.levelPanelLevelBar);
        Scenes.Child<Text>("Text NumberHigh", levels.levelPanelLevelBar);
        levels.prizeCustomiser = Customiser("Prize Customiser", Scenes.Child("Prize Turntable", props), lab, false).gameObject;
        return go;
    }
}
