// The lab's quick-battle set-up up to the arena asked for; battles, a real quick match started from the lab,
// played in the arena that host/ builds.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class ArenaTests : GameTest
{
    CBLManager cbl;
    ArenaController arena;

    // A save past the tutorials with one creature (the customisation tutorial's skills and unlocks), then a launch.
    void LaunchOnSave()
    {
        LaunchPastTutorials(player =>
        {
            var creature = new CreatureInfo { creatureName = "Blob" };
            creature.skillIndices = new[] { 1, 13, 20, 31, 39 };
            creature.stats.attackLevel = 6;
            player.playerCreatures.Add(creature);
            player.unlockedItemData.shapes.AddRange(new[] { 0, 1, 2, 3, 4 });
            player.unlockedItemData.patterns.Add(0);
            player.stats.levelPoints = 2;   // level 0.99: the next win reaches level 1
            player.stats.winPoints = 1;
        });
        FrameLoop.RunSeconds(FrameLoop.StepSeconds);
    }

    // The lab's real quick match, as its button starts it: with one creature of level 0, a single beginner match in the Lab
    // arena, the one unlocked.
    void StartMatch()
    {
        LaunchOnSave();
        Clicks.Run("GameIntro.LoadCurrentLabScene");
        Clicks.Run("BattleController.StartRealQuickMatch");
        cbl = Object.FindObjectOfType<CBLManager>();
        arena = Object.FindObjectOfType<ArenaController>();
        Assert.Equal("Blob", arena.currentPlayerCreature.creatureInfo.creatureName);
    }

    [Fact]
    public void TheLabsQuickBattleSetUpUnlocksAnArenaAndStartsTheMatchChosen()
    {
        LaunchOnSave();
        foreach (string line in new[] { "GameIntro.LoadCurrentLabScene", "LabCameraController.RotateToCustomiser",
            "MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"", "click \"Element QuickBattle\"", "click \"Element QuickBattle\"",
            "click \"Element Double\"", "MainLabController_v2.BackToPreviousPanel" })
            Clicks.Run(line);
        // The double, locked with one creature, highlighted; with a second creature it opens unlocked and, left, is no longer highlighted.
        Object.FindObjectOfType<CBLManager>().playerInfo.playerCreatures.Add(new CreatureInfo { creatureName = "Bob" });
        foreach (string line in new[] { "click \"Element QuickBattle\"", "click \"Element Single\"" }) Clicks.Run(line);
        Assert.False(Scenes.FindAll("Element Double").GetComponent<UI_Element>().Highlighted);
        foreach (string line in new[] { "click \"Element Single\"", "click \"Element SemiPro\"", "click \"Element SemiPro\"", "click \"Arena Animal\"", "click \"Arena Animal\"" })
            Clicks.Run(line);
        MainLabController_v2 lab = Object.FindObjectOfType<MainLabController_v2>();
        cbl = lab.cblManager;
        Assert.Equal("Panel NotEnoughXDNA", lab.currentPanel.name);   // locked, and no X DNA to unlock it
        Clicks.Run("MainLabController_v2.BackToPreviousPanel");
        cbl.playerInfo.UpdateXdna(1200);
        Clicks.Run("click \"Arena Animal\"");
        Assert.Equal("Panel ConfirmPurchase", lab.currentPanel.name);
        Clicks.Run("UI_Panel_ConfirmPurchase.OnClickConfirmButton");
        Assert.True(cbl.playerInfo.arenaData[1].unlocked);
        Assert.Equal(0, cbl.playerInfo.xDNA);
        // Bought while highlighted, the arena is no longer highlighted once the player moves on to another.
        Clicks.Run("click \"Arena Lab\"");
        Assert.False(Scenes.FindAll("Arena Animal").GetComponent<UI_Element>().Highlighted);

        foreach (string line in new[] { "click \"Arena Animal\"", "click \"Arena Animal\"", "wait 3", "click \"Creature Select 0\"", "click \"Button Battle\"" }) Clicks.Run(line);
        MatchInfo match = cbl.matchInfo;
        Assert.Equal(new object[] { MatchType.Battle, MatchCreatureCount.Single, MatchDifficulty.SemiPro, 1, 1.5f },
            new object[] { match.matchType, match.matchCreatureCount, match.matchDifficulty, match.arenaToLoad, match.matchRewards.difficultyMultiplier });
        Assert.Same(cbl.playerInfo.playerCreatures[0], match.playerCreatures[0]);
        Assert.InRange(match.opponentCreatures[0].stats.level, 15, 35);
        Assert.Contains("Scene loaded: Arena_Animal", log.ToString());
        arena = Object.FindObjectOfType<ArenaController>();
        Assert.Equal(match.opponentCreatures[0].creatureName, arena.currentOpponentCreature.creatureNameText.text);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    // Plays until the match is over: each round of lines is the player's, then 2 game seconds.
    void PlayMatch(params string[] lines)
    {
        for (int i = 0; i < 60 && arena.matchController.matchState != MatchState.PostMatch; i++)
            foreach (string line in lines) Clicks.Run(line);
        Assert.Equal(MatchState.PostMatch, arena.matchController.matchState);
    }

    [Fact]
    public void APlayerWhoAttacksWinsAndTheRewardsAreCountedSavedAndTheLabComesBack()
    {
        StartMatch();
        PlayMatch("click SkillButton1", "SkillButton@SkillButton2.OnClickSkillButton");
        PlayerInfo player = cbl.playerInfo;
        Assert.Equal(new[] { 2, 0 }, new[] { arena.matchController.playerWin, arena.matchController.opponentWin });
        Assert.Equal(MatchOutcome.PlayerWin, cbl.matchInfo.matchOutcome);
        Assert.Equal(new[] { 1, 2, 4 }, new[] { player.stats.wins, player.stats.winPoints, player.stats.levelPoints });
        Assert.Equal(1, player.arenaData[0].arenaRating[(int)MatchCreatureCount.Single]);
        Assert.True(arena.guiController.opponentEnergySlider.value < arena.guiController.opponentEnergySlider.maxValue);

        foreach (string line in new[] { "wait 3", "click uiSharWindow", "wait 10", "click uiDNAWinningsContinueButton", "wait 10" }) Clicks.Run(line);
        GUIController gui = arena.guiController;
        float bonus = arena.matchController.matchPayout.matchBonus;
        Assert.Equal(bonus.ToString(), gui.uiDNAWinningsTexts[5].text);
        int[] split = { Mathf.RoundToInt(bonus / 100 * 49), Mathf.RoundToInt(bonus / 100 * 17), Mathf.RoundToInt(bonus / 100 * 34) };
        Assert.Equal(split, new[] { 1, 2, 3 }.Select(i => int.Parse(gui.uiDNADistriubtionTexts[i].text)));
        Assert.Equal(1.4f, player.stats.level);
        Assert.True(Scenes.FindAll("prizeWindow").activeSelf);

        Clicks.Run("click uiDNADistributionContinueButton");
        Assert.Contains("Game Saved", log.ToString());
        Assert.Equal(cbl.sceneDatabase.lab, SceneManager.GetActiveScene().name);
        PlayerInfoSave save = ReadSave();
        Assert.Equal(split, new[] { save.xDNA, save.yDNA, save.zDNA });
        MainLabController_v2 lab = Object.FindObjectOfType<MainLabController_v2>();
        Assert.Same(lab.mainMenuPanel, lab.currentPanel);   // returning from the arena: straight to the main menu
        Assert.Null(Scenes.FindAll("ArenaController"));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void APlayerWhoDoesNothingLosesTheMatchToTheAi()
    {
        StartMatch();
        PlayMatch("wait 8");
        Assert.Equal(new[] { 0, 2 }, new[] { arena.matchController.playerWin, arena.matchController.opponentWin });
        Assert.Equal(MatchOutcome.OpponentWin, cbl.matchInfo.matchOutcome);
        Assert.Equal(new[] { 0, 1, 3 }, new[] { cbl.playerInfo.stats.wins, cbl.playerInfo.stats.losses, cbl.playerInfo.stats.levelPoints });
        Assert.Equal(0, cbl.playerInfo.arenaData[0].arenaRating[(int)MatchCreatureCount.Single]);
        Assert.True(arena.guiController.playerCreatureEnergySlider.value < arena.guiController.playerCreatureEnergySlider.maxValue);
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
