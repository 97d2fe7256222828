// The quick battle's set-up in the lab, on the match type panel that LabScene.Build makes: what choosing a
// match type opens, the difficulty panel, the arena select panel (the random arena, then an element an arena, the medals,
// the lab's purchase window for a locked arena), the creature select panel with its scroll view, the battle overview, and
// the real quick battle's start button. The camera poses these panels play (QuickBattle_Difficulty, QuickBattle_ArenaSelect,
// QuickBattle_CreatureSelect, ArenaDoor) are the skeleton's.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Card = UI_Element_Creature_CreatureSelect;

public static partial class LabScene
{
    static partial void BuildQuickBattle(MainLabController_v2 lab)
    {
        titles["QuickBattleDifficulty"] = "ID_TitleDifficulty";
        titles["ArenaSelect"] = "ID_TitleArenaSelect";
        titles["CreatureSelect"] = "ID_TitleCreatureSelect";
        titles["BattleOverview"] = "ID_TitleBattleOverview";
        titles["NotEnoughCreatures"] = "ID_MessageUnlockMoreCreatures";
        // Made first, because the elements below point forward to the panels they open.
        UI_Panel difficultyPanel = Panel<UI_Panel>("QuickBattleDifficulty", lab);
        UI_Panel arenaPanel = Panel<UI_Panel>("ArenaSelect", lab);
        UI_Panel_CreatureSelect select = Panel<UI_Panel_CreatureSelect>("CreatureSelect", lab);
        UI_Panel_BattleOverview overview = Panel<UI_Panel_BattleOverview>("BattleOverview", lab);

        // The match types open the difficulty panel, or, locked (too few creatures), a panel that says so.
        UI_Panel notEnough = Panel<UI_Panel>("NotEnoughCreatures", lab);
        UI_Panel matchType = Scenes.FindAll("Panel QuickBattleMatchType").GetComponent<UI_Panel>();
        MeshRenderer multiScreen = null;
        // multiScreen keeps the last element's renderer for the difficulty and arena elements
        // below. It stays null if the list has no elements.
        foreach (UI_Element_QuickBattleMatchType element in matchType.scrollViews[0].elements)
        {
            element.onSelectedPanel = difficultyPanel;
            element.notEnoughCreaturesPanel = notEnough;
            // One image path per creature count, under MatchTypeImages.
            element.screenImagePath = "MatchTypeImages/" + element.creatureCount;
            multiScreen = element.multiScreenRenderer;
        }

        UI_ScrollView difficulties = ScrollView<UI_ScrollView>("ScrollView Difficulty", difficultyPanel);
        // One element per MatchDifficulty value, in value order; each image path is named after
        // its value.
        foreach (MatchDifficulty difficulty in Enum.GetValues(typeof(MatchDifficulty)))
        {
            var element = Element<UI_Element_QuickBattleDifficulty>("Element " + difficulty, difficulties);
            element.mainLabController = lab;
            element.battleController = Battle;
            element.difficulty = difficulty;
            element.onSelectedPanel = arenaPanel;
            element.screenImagePath = "DifficultyImages/" + difficulty;
            element.screenRenderer = Scenes.Child<MeshRenderer>("Screen", element.gameObject);
            element.multiScreenRenderer = multiScreen;
        }

        // The arena select: the random arena first, then one element an arena of SceneDatabase.battleArenas. The elements
        // find the panel's medals themselves (UI_Element_ArenaSelect.Start); a locked one shows its price in the lab's
        // purchase window (LabScene.Customiser.cs), and selected it asks to unlock it.
        GameObject medals = Scenes.Child("Medal Background", arenaPanel.gameObject);
        foreach (string count in new[] { "Single", "Double", "Triple" })
        {
            // Each count's medal image, then its bronze, silver and gold medals, all switched off.
            Scenes.Child<Image>("Medal " + count, medals);
            foreach (string medal in new[] { "Bronze", "Silver", "Gold" })
                Inactive(Scenes.Child("Medal " + medal + " " + count, medals));
        }
        medals.SetActive(false);
        // This is the window PurchaseWindow made in the customiser, so that window must already
        // exist when this runs.
        UI_Window_PurchaseInfo purchaseInfo = Scenes.FindAll("Window PurchaseInfo").GetComponent<UI_Window_PurchaseInfo>();
        UI_ScrollView arenas = ScrollView<UI_ScrollView>("ScrollView ArenaSelect", arenaPanel);
        SceneDatabase scenes = new SceneDatabase();
        // One more element than there are arenas: i = 0 is the random arena, and i = k is arena k
        // - 1. With 5 arenas this gives 6 elements with arenaIDs 0, 0, 1, 2, 3, 4, so the random
        // one borrows arena 0's image. battleArenasNames and battleArenasImagesPath must be at
        // least as long as battleArenas.
        for (int i = 0; i <= scenes.battleArenas.Length; i++)
        {
            string name = "Arena " + (i == 0 ? "Random" : scenes.battleArenasNames[i - 1]);
            UI_Element_ArenaSelect element = Element<UI_Element_ArenaSelect>(name, arenas);
            element.mainLabController = lab;
            element.battleController = Battle;
            element.creatureSelectPanel = select;
            element.purchaseInfo = purchaseInfo;
            element.arenaID = Math.Max(i - 1, 0);
            element.screenImagePath = scenes.battleArenasImagesPath[element.arenaID];
            element.screenRenderer = Scenes.Child<MeshRenderer>("Screen", element.gameObject);
            element.multiScreenRenderer = multiScreen;
            // All three icons start off.
            element.arenaTypeIcon = Inactive(Scenes.Child("Type Icon", element.gameObject));
            element.arenaLockedIcon = Inactive(Scenes.Child("Locked Icon", element.gameObject));
            element.arenaRandomIcon = Inactive(Scenes.Child("Random Icon", element.gameObject));
            element.singleMedals = new GameObject[3];
            element.doubleMedals = new GameObject[3];
            element.tripleMedals = new GameObject[3];
        }

        // The creature select: the opponent found (its widgets, the status texts), then the player's creatures to pick.
        select.battleController = Battle;
        select.creatureNameGenerator = Battle.creatureNameGenerator;
        select.creatureScreenshot = Battle.creatureScreenshot;
        select.arenaSelectPanel = arenaPanel;
        select.battleOverviewPanel = overview;
        select.statusHolder = Scenes.Child("Status Holder", select.gameObject);
        select.searchingText = Translated("searchingText", select.statusHolder, "ID_TitleSearchingNetworkForOpponent");
        select.foundText = Translated("foundText", select.statusHolder, "ID_WindowHeaderOpponentFound");
        select.loadingText = Translated("loadingText", select.statusHolder, "ID_Loading");
        select.statusHolder.SetActive(false);
        select.selectCreatureText = Translated("selectCreatureText", select.gameObject, "ID_SelectCreature");
        select.selectFirstCreatureText = Translated("selectFirstCreatureText", select.gameObject, "ID_Select1stCreature");
        select.selectSecondCreatureText = Translated("selectSecondCreatureText", select.gameObject, "ID_Select2ndCreature");
        select.selectThirdCreatureText = Translated("selectThirdCreatureText", select.gameObject, "ID_Select3rdCreature");
        Scenes.Leaves(select);
        select.opponentSkillIcons = SkillIcons("opponentSkillIcon ", select.gameObject);
        Scenes.Child<Button>("Button Back", select.gameObject).onClick.AddListener(select.OnClickBackButton);
        var creatures = ScrollView<UI_ScrollView_CreatureSelect>("ScrollView CreatureSelect", select);
        select.scrollViewCreatureSelect = creatures;
        creatures.mainLabController = lab;
        creatures.elementSize = 400;
        creatures.gameObject.SetActive(false);
        // This counts the overview's creature elements, so BuildCustomiser must have made them
        // first. That gives one card for each of max(player creatures, starter creatures).
        for (int i = 0; i < lab.scrollViewCustomiser.elements.Count; i++)   // a card a creature element of the overview
            CreatureCard(Element<Card>("Creature Select " + i, creatures), select);

        // The battle overview: the two teams' windows, three previews a side, and the battle button.
        overview.battleController = Battle;
        overview.playerTeamWindow = TeamWindow("Player", overview, select);
        overview.opponentTeamWindow = TeamWindow("Opponent", overview, select);
        // Passing true includes inactive objects. CreatureCard turns every preview off, so without
        // it both arrays would come back empty.
        overview.creaturePlayerPreviews = overview.playerTeamWindow.GetComponentsInChildren<Card>(true);
        overview.opponentPlayerPreviews = overview.opponentTeamWindow.GetComponentsInChildren<Card>(true);
        Scenes.Child<Button>("Button Battle", overview.gameObject).onClick.AddListener(overview.OnClickBattleButton);

        // The main menu's real quick battle: one button that starts a match at once.
        GameObject realQuickBattle = Scenes.FindAll("Panel RealQuickBattle");
        Scenes.Child<Button>("Button StartQuickBattle", realQuickBattle).onClick.AddListener(Battle.StartRealQuickMatch);
    }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // A team's window (the overview sizes it), holding its three previews.
    static UI_Window TeamWindow(string team, UI_Panel overview, UI_Panel_CreatureSelect select)
    {
        GameObject window = Scenes.Child<RectTransform>("Window " + team + "Team", overview.gameObject).gameObject;
        // Three previews per team, e.g. "Player Preview 0" to "Player Preview 2".
        for (int i = 0; i < 3; i++) CreatureCard(Scenes.Child<Card>(team + " Preview " + i, window), select);
        return window.AddComponent<UI_Window>();
    }

    static Image[] SkillIcons(string name, GameObject parent)
    {
        return Enumerable.Range(0, 4).Select(s => Scenes.Child<Image>(name + s, parent)).ToArray();
    }

    // A status text, off until the creature select turns it on, in the player's language.
    static Text Translated(string name, GameObject parent, string stringID)
    {
        Text text = Scenes.Child<Text>(name, parent);
        text.enabled = false;
        text.gameObject.AddComponent<UI_Translator>().stringID = stringID;
        return text;
    }

    // A creature's card (an element of the creature select, or a preview in the battle overview), inactive until shown.
    static void CreatureCard(Card card, UI_Panel_CreatureSelect select)
    {
        card.creatureSelectPanel = select;
        card.mainLabController = select.mainLabController;
        Scenes.Leaves(card);
        card.skillIcons = SkillIcons("Skill Icon ", card.gameObject);
        Inactive(card.gameObject);
    }
}
