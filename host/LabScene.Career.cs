// The career's objects in the lab, hung on the career panel and the CareerManager that LabScene.cs makes: the
// team-name panel, the season's three templates, the calendar, and in "Holder CareerMenu" the career menu's tabs,
// each opening its window (team, tables, overview, messages, trophies, leaderboard); and the career's own arena
// select, creature select and battle overview panels on the career canvas.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class LabScene
{
    /// <summary>
    /// The order fixes indices used below: windows[0] is Team, windows[2] is Overview, which is the
    /// tab opened first, and windows[5] is Leaderboard.
    /// </summary>
    static readonly string[] careerTabs = { "Team", "Tables", "Overview", "Messages", "Trophies", "Leaderboard" };

    /// <summary>
    /// Finds the CareerManager under the career panel, builds the team-name panel and the season
    /// templates, then the calendar, and finally the menu tabs with their six windows.
    /// </summary>
    static partial void BuildCareer(MainLabController_v2 lab)
    {
        // Passing true lets GetComponentInChildren find the manager even while the career panel or
        // its children are inactive.
        CareerManager career = lab.careerPanel.GetComponentInChildren<CareerManager>(true);
        // Transform.Find returns null when no child has this name, and reading .gameObject would
        // then throw, so the holder must already exist under the manager.
        GameObject holder = career.transform.Find("Holder CareerMenu").gameObject;
        BuildCareerTeamName(lab, career);

        // The season's templates, inactive; CareerManager instantiates one a season and never sets their careerManager.
        career.LeagueManagerPrefab = Scenes.Child<LeagueManager>("League", career.gameObject).gameObject;
        // Each template gets its careerManager here, since CareerManager never sets it on the
        // copies.
        career.LeagueManagerPrefab.GetComponent<LeagueManager>().careerManager = career;
        career.CupManagerPrefab = Scenes.Child<CupManager>("Cup", career.gameObject).gameObject;
        career.CupManagerPrefab.GetComponent<CupManager>().careerManager = career;
        career.SuperCupPrefab = Scenes.Child<SuperCupManager>("SuperCup", career.gameObject).gameObject;
        career.SuperCupPrefab.GetComponent<SuperCupManager>().careerManager = career;
        // The templates are hidden only after they are wired, so copies made from them start
        // inactive too.
        foreach (GameObject template in new[] { career.LeagueManagerPrefab, career.CupManagerPrefab, career.SuperCupPrefab }) template.SetActive(false);

        // The calendar: a month of 20 slots (4 weeks of 5 days) and this week's 5, with a sprite for each kind of day. It is
        // beside the menu's holder, in view whenever the career panel is: the code draws it while the holder is still
        // inactive (StartFirstSeason, and Awake reading a match's result), which a calendar inside the holder can't take.
        CalendarManager calendar = career.calendarManager = Scenes.Child<CalendarManager>("Calendar", career.gameObject);
        // The calendar's buttons are read from fields that Leaves fills, so the listeners are
        // added only after that call.
        calendar.careerManager = career;
        Scenes.Leaves(calendar);
        calendar.NextMonth.onClick.AddListener(calendar.ShowNextMonth);
        calendar.PreviousMonth.onClick.AddListener(calendar.ShowPreviousMonth);
        calendar.CalendarGrid = Scenes.Child("CalendarGrid", calendar.gameObject);
        // The month grid holds 20 slots, "Day 0" to "Day 19"; this week's grid holds "Weekday 0"
        // to "Weekday 4".
        for (int i = 0; i < 20; i++) Scenes.Child<Image>("Day " + i, calendar.CalendarGrid);
        calendar.currentWeekGrid = Scenes.Child("CurrentWeekGrid", calendar.gameObject);
        for (int i = 0; i < 5; i++) Scenes.Child<Image>("Weekday " + i, calendar.currentWeekGrid);
        // Each kind of day gets its own placeholder sprite, made by CareerSprite.
        calendar.leagueSprite = CareerSprite("League");
        calendar.cupSprite = CareerSprite("Cup");
        calendar.superCupSprite = CareerSprite("SuperCup");
        calendar.restSprite = CareerSprite("Rest");

        // The menu's tabs: highlighting one opens its window and closes the others; the career opens on the overview.
        UI_ScrollView_Career tabs = career.careerScrollView = ScrollView<UI_ScrollView_Career>("ScrollView Career", holder);
        // The career panel holds just this one scroll view.
        lab.careerPanel.scrollViews = new UI_ScrollView[] { tabs };
        tabs.useInitialSelectedElement = true;
        // Element 2 is careerTabs[2], "Overview", so the menu opens on the overview window.
        tabs.initialSelectedElement = 2;
        GameObject[] windows = new GameObject[careerTabs.Length];
        for (int i = 0; i < careerTabs.Length; i++)
        {
            // Tab i and window i are created together. For example, i = 3 gives "Tab Messages" in
            // the scroll view and "Window Messages" in the holder.
            UI_Element_Career tab = Element<UI_Element_Career>("Tab " + careerTabs[i], tabs);
            tab.window = Scenes.Child<UI_Window>("Window " + careerTabs[i], holder);
            windows[i] = tab.window.gameObject;
            // Every window starts hidden; highlighting a tab is what shows one.
            windows[i].SetActive(false);
        }

        CreaturesShowing team = windows[0].AddComponent<CreaturesShowing>();
        team.careerManager = career;
        team.creaturesHolder = Scenes.Child<RectTransform>("Creatures Holder", windows[0]).gameObject;
        team.creaturesGrid = Scenes.Child<GridLayoutGroup>("Creatures Grid", team.creaturesHolder);
        // CareerCreatureRow returns a row prefab built only once across calls.
        team.CareerCreaturePrefab = CareerCreatureRow();

        // Windows 1 to 4 are built by their own methods in careerTabs order.
        BuildCareerTables(career, windows[1]);
        BuildCareerOverview(lab, career, windows[2]);
        BuildCareerMessages(career, windows[3]);
        BuildCareerTrophies(career, windows[4]);

        LeaderboardManager leaderboard = windows[5].AddComponent<LeaderboardManager>();
        // The row count comes from the manager's own nLeaderboardElements as it stands right after
        // AddComponent.
        leaderboard.leaderboardElements = new LeaderboardElement[leaderboard.nLeaderboardElements];
        for (int i = 0; i < leaderboard.leaderboardElements.Length; i++)
        {
            GameObject row = Scenes.Child("Leaderboard " + i, windows[5]);
            // Each row's background Image sits on the row itself, with its three texts as children
            // named "position", "name" and "points".
            leaderboard.leaderboardElements[i] = new LeaderboardElement { bg = row.AddComponent<Image>(), position = Scenes.Child<Text>("position", row),
                name = Scenes.Child<Text>("name", row), points = Scenes.Child<Text>("points", row) };
        }
    }

    // The first visit's panel: a name window with the input field, and a confirm window that shows the name.
    static void BuildCareerTeamName(MainLabController_v2 lab, CareerManager career)
    {
        // The panel is added to career.panelTeamName, which must already exist.
        UI_Panel_Name_Career_Team panel = career.panelTeamName.AddComponent<UI_Panel_Name_Career_Team>();
        panel.canvas = CareerCanvas;
        panel.mainLabController = lab;
        panel.careeerManager = career;
        // The name window starts shown and the confirm window hidden.
        panel.nameCreatureWindow = CareerWindow("Window TeamName", panel.gameObject, true);
        panel.confirmNameWindow = CareerWindow("Window ConfirmTeamName", panel.gameObject, false);
        panel.inputField = Scenes.Child<InputField>("inputField", panel.nameCreatureWindow.gameObject);
        // The entered text is dropped; InputFinished takes no argument.
        panel.inputField.onEndEdit.AddListener(text => panel.InputFinished());
        panel.confirmNameText = Scenes.Child<Text>("confirmNameText", panel.confirmNameWindow.gameObject);
        Scenes.Button("Button ConfirmTeamName", panel.confirmNameWindow.gameObject, panel.ConfirmName);
        Scenes.Button("Button EditTeamName", panel.confirmNameWindow.gameObject, panel.EditName);
        Scenes.Leaves(panel);
        // dim is assigned by no line above, so this must follow the Leaves call.
        panel.dim.enabled = false;
    }

    // The tables' window shows one of the league, the cup and the super cup, each filling itself as it opens.
    static void BuildCareerTables(CareerManager career, GameObject window)
    {
        CareerTablesManager tables = window.AddComponent<CareerTablesManager>();
        LeagueTable league = Scenes.Child<LeagueTable>("League Table", window);
        league.careerManager = career;
        Scenes.Leaves(league);
        // Each array holds 10 entries, one per league row built below.
        league.teamNames = new Text[10]; league.teamPoints = new Text[10]; league.playedBattles = new Text[10];
        league.wonBattles = new Text[10]; league.lostBattles = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject row = Scenes.Child("League Row " + i, league.gameObject);
            // Background images go into an existing list, so backgroundImages must be non-null
            // when this runs.
            league.backgroundImages.Add(row.AddComponent<Image>());
            league.teamNames[i] = Scenes.Child<Text>("teamName " + i, row);
            league.teamPoints[i] = Scenes.Child<Text>("teamPoints " + i, row);
            league.playedBattles[i] = Scenes.Child<Text>("playedBattles " + i, row);
            league.wonBattles[i] = Scenes.Child<Text>("wonBattles " + i, row);
            league.lostBattles[i] = Scenes.Child<Text>("lostBattles " + i, row);
        }

        CupTable cup = Scenes.Child<CupTable>("Cup Table", window);
        cup.careerManager = career;
        Scenes.Leaves(cup);
        // Each stage object is assigned inside the argument and then filled. For example, the last
        // 16 get "cupLast16 0" to "cupLast16 15", and the stages hold 16, 8, 4 and 2 texts.
        cup.last16Texts = CareerTexts(cup.last16 = Scenes.Child("Cup Last16", cup.gameObject), 16, "cupLast16 ");
        cup.quarterfinalsTexts = CareerTexts(cup.quartefinals = Scenes.Child("Cup QuarterFinals", cup.gameObject), 8, "cupQuarterFinal ");
        cup.semisTexts = CareerTexts(cup.semifinals = Scenes.Child("Cup Semis", cup.gameObject), 4, "cupSemi ");
        cup.finalTexts = CareerTexts(cup.final = Scenes.Child("Cup Final", cup.gameObject), 2, "cupFinal ");

        // The super cup: 8 groups of 4 (name, points, played, won, lost) under the group stage, the knockout stages apart.
        SupercupTables superCup = Scenes.Child<SupercupTables>("SuperCup Table", window);
        superCup.careerManager = career;
        Scenes.Leaves(superCup);
        superCup.scrollviewGroups = Scenes.Child("Scrollview Groups", superCup.gameObject);
        superCup.scrollviewEliminatories = Scenes.Child("Scrollview Eliminatories", superCup.gameObject);
        // The group stage becomes stageObjects[0], before the four knockout stages are added.
        superCup.stageObjects.Add(Scenes.Child("Stage Groups", superCup.scrollviewGroups));
        for (int g = 0; g < 8; g++)
        {
            GameObject group = Scenes.Child("Group " + g, superCup.stageObjects[0]);
            superCup.groupObjects.Add(group);
            // Each group gets four texts per column. For example, group 3's teams are "groupTeam
            // 3.0" to "groupTeam 3.3".
            superCup.groups.Add(new SuperCupGroup { teams = CareerTexts(group, 4, "groupTeam " + g + "."), points = CareerTexts(group, 4, "groupPoints " + g + "."),
                played = CareerTexts(group, 4, "groupPlayed " + g + "."), won = CareerTexts(group, 4, "groupWon " + g + "."), lost = CareerTexts(group, 4, "groupLost " + g + ".") });
        }
        string[] stages = { "Last16", "QuarterFinals", "Semis", "Final" };
        // The stages are appended after the groups, so stageObjects[1] to [4] are Last16,
        // QuarterFinals, Semis and Final, as the lines below read them.
        foreach (string name in stages) superCup.stageObjects.Add(Scenes.Child("SuperCup " + name, superCup.scrollviewEliminatories));
        superCup.last16Texts = CareerTexts(superCup.stageObjects[1], 16, "superCupLast16 ");
        superCup.quarterfinalsTexts = CareerTexts(superCup.stageObjects[2], 8, "superCupQuarterFinal ");
        superCup.semisTexts = CareerTexts(superCup.stageObjects[3], 4, "superCupSemi ");
        superCup.finalTexts = CareerTexts(superCup.stageObjects[4], 2, "superCupFinal ");

        tables.WindowLeague = league.gameObject;
        tables.WindowsCup = cup.gameObject;
        tables.WindowSuperCup = superCup.gameObject;
        // Only the league table starts visible.
        cup.gameObject.SetActive(false);
        superCup.gameObject.SetActive(false);
    }

    // The overview: today's match or rest day, the animation to the next day, the positions, the battle and next-day
    // buttons, and the panels a match goes through (arena select for home matches, creature select, battle overview).
    static void BuildCareerOverview(MainLabController_v2 lab, CareerManager career, GameObject window)
    {
        // The overview is stored on the career as overviewManager.
        CareerOverviewManager overview = career.overviewManager = window.AddComponent<CareerOverviewManager>();
        overview.careerManager = career;
        Scenes.Leaves(overview);
        overview.todayWindow = CareerDay("Today", window);
        overview.animationHolder = Scenes.Child("Animation Holder", window);
        // The day-change animation's holder starts hidden, with its today and tomorrow panels
        // inside.
        overview.animationHolder.SetActive(false);
        overview.animationTodayWindow = CareerDay("Animation Today", overview.animationHolder);
        overview.animationTomorrowWindow = CareerDay("Animation Tomorrow", overview.animationHolder);
        overview.nextDayAnimationSpeed = 2000f;
        overview.BattleButton = Scenes.Button("BattleButton", window, overview.OnClickBattleButton).gameObject;
        overview.nextDayButton = Scenes.Button("NextDayButton", window, overview.AnimateToNextDay).gameObject;
        // The win and lose buttons call the career manager's handlers directly, not the
        // overview's.
        overview.WinButton = Scenes.Button("WinButton", window, career.WonButton).gameObject;
        overview.LooseButton = Scenes.Button("LooseButton", window, career.LostButton).gameObject;
        overview.notEnoughCreatures = CareerWindow("Window NotEnoughCreatures", window, false);

        // The battle controller is read from the career, so it must be set before this runs.
        BattleController battleController = career.battleController;
        UI_Panel arenaSelect = overview.ArenaSelectPanel = Panel<UI_Panel>("ArenaSelectCareer", lab, CareerCanvas);
        // If no "Window PurchaseInfo" is found, GetComponent is called on null and throws. That
        // window must therefore already exist.
        UI_Window_PurchaseInfo purchaseInfo = Scenes.FindAll("Window PurchaseInfo").GetComponent<UI_Window_PurchaseInfo>();
        UI_ScrollView arenas = ScrollView<UI_ScrollView>("ScrollView ArenaSelectCareer", arenaSelect);
        MeshRenderer multiScreen = Scenes.Child<MeshRenderer>("Multi Screen", arenaSelect.gameObject);
        // Four material slots are shared by every arena element below.
        multiScreen.materials = new Material[4];
        string[] images = new SceneDatabase().battleArenasImagesPath;
        // The loop makes one more element than there are image paths. With 3 paths it makes "Arena
        // Random" with arenaID 0, then "Arena 0" to "Arena 2" with IDs 0 to 2, so the random
        // element shows arena 0's image.
        for (int i = 0; i <= images.Length; i++)
        {
            UI_Element_ArenaSelect element = Element<UI_Element_ArenaSelect>(i == 0 ? "Arena Random" : "Arena " + (i - 1), arenas);
            element.CareerMode = true;
            element.CareerPanel = lab.careerPanel;
            element.mainLabController = lab;
            element.battleController = battleController;
            element.purchaseInfo = purchaseInfo;
            element.arenaID = i == 0 ? 0 : i - 1;
            element.screenImagePath = images[element.arenaID];
            element.screenRenderer = Scenes.Child<MeshRenderer>("Screen", element.gameObject);
            element.multiScreenRenderer = multiScreen;
            element.arenaTypeIcon = Scenes.Child("Type Icon", element.gameObject);
            element.arenaLockedIcon = Scenes.Child("Locked Icon", element.gameObject);
            element.arenaRandomIcon = Scenes.Child("Random Icon", element.gameObject);
        }

        UI_Panel_CreatureSelect_Career select = Panel<UI_Panel_CreatureSelect_Career>("CreatureSelectCareer", lab, CareerCanvas);
        overview.CreatureSelectPanel = select;
        select.battleController = battleController;
        select.creatureNameGenerator = battleController.creatureNameGenerator;
        select.creatureScreenshot = battleController.creatureScreenshot;
        select.careerPanel = lab.careerPanel;
        select.statusHolder = Scenes.Child("Status Holder", select.gameObject);
        select.buttonBack = Scenes.Child("Button Back", select.gameObject);
        Scenes.Leaves(select);
        // The icon array's length comes from the panel itself, and each slot gets a child Image.
        for (int s = 0; s < select.opponentSkillIcons.Length; s++) select.opponentSkillIcons[s] = Scenes.Child<Image>("opponentSkillIcon " + s, select.gameObject);
        UI_ScrollView_CreatureSelect creatures = select.scrollViewCreatureSelect = ScrollView<UI_ScrollView_CreatureSelect>("ScrollView CreatureSelectCareer", select);
        creatures.mainLabController = lab;
        creatures.elementSize = 400;
        // The creature scroll view starts hidden.
        creatures.gameObject.SetActive(false);
        // Six creature elements are created, each linked back to the select panel and the lab, and
        // each starting hidden.
        for (int i = 0; i < 6; i++)
        {
            UI_Element_Creature_CreatureSelect_Career element = Element<UI_Element_Creature_CreatureSelect_Career>("Career Creature " + i, creatures);
            element.creatureSelectPanel = select;
            element.mainLabController = lab;
            Scenes.Leaves(element);
            for (int s = 0; s < element.skillIcons.Length; s++) element.skillIcons[s] = Scenes.Child<Image>("skillIcon " + s, element.gameObject);
            // inUseIndicator is filled by the Leaves call above, so this line must come after it.
            element.inUseIndicator.enabled = false;
            element.gameObject.SetActive(false);
        }

        UI_Panel_BattleOverview battle = Panel<UI_Panel_BattleOverview>("BattleOverviewCareer", lab, CareerCanvas);
        // The creature-select panel leads to this battle overview panel.
        select.battleOverviewPanel = battle;
        battle.battleController = battleController;
        battle.playerTeamWindow = CareerWindow("Window PlayerTeam", battle.gameObject, true);
        battle.opponentTeamWindow = CareerWindow("Window OpponentTeam", battle.gameObject, true);
        // Three previews are made for each side, one per creature in a team.
        battle.creaturePlayerPreviews = Enumerable.Range(0, 3).Select(i => CareerPreview("Player Preview " + i, battle.playerTeamWindow.gameObject)).ToArray();
        // The Go button calls the overview's handler rather than the battle panel's.
        Scenes.Button("Button Go", battle.gameObject, overview.OnClickGoToBattleButton);
        battle.opponentPlayerPreviews = Enumerable.Range(0, 3).Select(i => CareerPreview("Opponent Preview " + i, battle.opponentTeamWindow.gameObject)).ToArray();
    }

    // Six message rows (newest first) and the popup that shows one message.
    static void BuildCareerMessages(CareerManager career, GameObject window)
    {
        // The manager is stored on the career as messageManager.
        MessagesManager messages = career.messageManager = window.AddComponent<MessagesManager>();
        messages.careerManager = career;
        // Six rows, "Message 0" to "Message 5". Each is added both to messageElements and, as a
        // MessageObject of its title, from and letter children, to messagesObjects.
        for (int i = 0; i < 6; i++)
        {
            GameObject row = Scenes.Child("Message " + i, window);
            messages.messageElements.Add(row);
            messages.messagesObjects.Add(new MessageObject { title = Scenes.Child<Text>("title " + i, row), from = Scenes.Child<Text>("from " + i, row),
                letter = Scenes.Child<Image>("letter " + i, row) });
        }
        // The popup shows over whichever window is open (a match's result pops a message up on the way back).
        messages.popupMessageWindow = Scenes.Child("Popup Message", career.gameObject);
        // The popup is wired first and hidden only afterwards, so it starts closed.
        Scenes.Leaves(messages, messages.popupMessageWindow);
        Scenes.Button("Button ClosePopup", messages.popupMessageWindow, messages.ClosePopUpMessageWindow);
        messages.popupMessageWindow.SetActive(false);
        // Read and unread messages get separate placeholder sprites.
        messages.read = CareerSprite("Read");
        messages.unread = CareerSprite("Unread");
        messages.leagueWinnerMsg = "You won the league of division ";
        messages.promotionMsg = "Your team is promoted to division ";
        messages.superCupQualificationMsg = "Your team qualified for the Super Cup";
        messages.relegationMsg = "Your team is relegated to division ";
        messages.cupWinnerMsg = "You won the ";
        messages.eliminatoriesQualificationMsg = "Your team goes through to the Super Cup's last 16";
        messages.superCupWinnerMsg = "You won the Super Cup of division ";
    }

    // Fifteen trophy tabs: 3 league divisions, the 9 element cups, 3 super cup divisions; a "?" in each, and a trophy model
    // of each kind.
    static void BuildCareerTrophies(CareerManager career, GameObject window)
    {
        TrophiesManager trophies = window.AddComponent<TrophiesManager>();
        trophies.careerManager = career;
        UI_ScrollView_Trophies tabs = trophies.scrollView = ScrollView<UI_ScrollView_Trophies>("ScrollView Trophies", window);
        var images = new List<Image>();
        // 15 tab elements are created, "Trophy 0" to "Trophy 14", each starting with the text "?"
        // and each contributing one image to imagesElements.
        for (int i = 0; i < 15; i++)
        {
            UI_Element_Trophies element = Element<UI_Element_Trophies>("Trophy " + i, tabs);
            element.trophyManager = trophies;
            Scenes.Child<Text>("trophyText " + i, element.gameObject).text = "?";
            images.Add(Scenes.Child<Image>("trophyImage " + i, element.gameObject));
        }
        trophies.imagesElements = images.ToArray();
        trophies.leagueTrophy = CareerTrophy("League Trophy", window);
        trophies.superCupTrophy = CareerTrophy("SuperCup Trophy", window);
        // Range(1, 9) gives the values 1 to 9, skipping enum value 0. Each value is cast to
        // ArenaElementType, and its name forms the trophy's object name.
        trophies.cupsTrophiesMeshes = Enumerable.Range(1, 9).Select(e => CareerTrophy(((ArenaElementType)e) + " Cup Trophy", window)).ToArray();
        trophies.division3 = new Color32(205, 127, 50, 255);
        trophies.division2 = new Color32(192, 192, 192, 255);
        trophies.division1 = new Color32(255, 215, 0, 255);
        trophies.leagueSprite = CareerSprite("League Trophy");
        trophies.cupSprite = CareerSprite("Cup Trophy");
        trophies.superCupSprite = CareerSprite("SuperCup Trophy");
    }

    // ---- the career's small pieces ----

    static UI_Window CareerWindow(string name, GameObject parent, bool active)
    {
        // The window is a RectTransform child with a UI_Window added on top. active sets whether
        // it starts shown.
        UI_Window window = Scenes.Child<RectTransform>(name, parent).gameObject.AddComponent<UI_Window>();
        window.gameObject.SetActive(active);
        return window;
    }

    static List<Text> CareerTexts(GameObject parent, int count, string name)
    {
        // Names run from name + "0" up to name + (count - 1), all created under the same parent.
        return Enumerable.Range(0, count).Select(i => Scenes.Child<Text>(name + i, parent)).ToList();
    }

    static DayOverviewWindow CareerDay(string name, GameObject parent)
    {
        GameObject go = Scenes.Child(name, parent);
        // The day window is a plain object pointing at children of go, with one child per field.
        var day = new DayOverviewWindow { window = go, arenaImage = Scenes.Child<Image>("arenaImage", go), arenaName = Scenes.Child<Text>("arenaName", go),
            homeAway = Scenes.Child<Text>("homeAway", go), playerTeam = Scenes.Child<Text>("playerTeam", go), vsText = Scenes.Child<Text>("vsText", go),
            opponentName = Scenes.Child<Text>("opponentName", go), restImage = Scenes.Child("restImage", go) };
        return day;
    }

    static UI_Element_Creature_CreatureSelect CareerPreview(string name, GameObject parent)
    {
        UI_Element_Creature_CreatureSelect preview = Scenes.Child<UI_Element_Creature_CreatureSelect>(name, parent);
        preview.creatureNameText = Scenes.Child<Text>("creatureNameText", preview.gameObject);
        preview.creatureLevelText = Scenes.Child<Text>("creatureLevelText", preview.gameObject);
        // Previews start hidden until a team is shown.
        preview.gameObject.SetActive(false);
        return preview;
    }

    static GameObject CareerTrophy(string name, GameObject parent)
    {
        GameObject trophy = Scenes.Child<MeshRenderer>(name, parent).gameObject;
        // Trophy models start hidden.
        trophy.SetActive(false);
        return trophy;
    }

    static Sprite CareerSprite(string name)
    {
        // Each call makes a new 2×2 texture and a sprite covering all of it, pivoted at its
        // centre, named after the given name.
        Sprite sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    // The row of the team window (a prefab, made once): "Bg" holding the icon, the name, the career energy bar
    // (slider / fill area / fill) and the level.
    static GameObject CareerCreatureRow()
    {
        // The row is reused by name, so the prefab is built only on the first call.
        GameObject row = Scenes.FindAll("Career Creature Row");
        if (row != null) return row;
        row = Scenes.Child<RectTransform>("Career Creature Row", Scenes.Prefabs).gameObject;
        GameObject bg = Scenes.Child<Image>("Bg", row).gameObject;
        Scenes.Child<Image>("Icon", bg);
        Scenes.Child<Text>("Name", bg);
        RectTransform bar = Scenes.Child<RectTransform>("Energy Bar", bg);
        // The energy bar is 300 by 30.
        bar.sizeDelta = new Vector2(300f, 30f);
        GameObject slider = Scenes.Child("Slider", bar.gameObject);
        Scenes.Child("Background", slider);
        // The fill is nested as Slider / Fill Area / Fill, with an Image on "Fill".
        Scenes.Child<RectTransform>("Fill", Scenes.Child("Fill Area", slider)).gameObject.AddComponent<Image>();
        Scenes.Child<Text>("Level", Scenes.Child("Level Holder", bg));
        return row;
    }
}
