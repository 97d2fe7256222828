// The career in the lab, from a save past the tutorials with three creatures, through the player's clicks; its
// matches are played in the arena that host/ builds and come back through the arena's panels. A career save edited as
// CareerManager.SaveCareer writes it may stand for the weeks before.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test drives the career through Clicks.Run lines and the arena, then checks the outcome by
/// reading the career save back from disk. Tests that need a later point in the season edit that
/// save with WriteCareer and relaunch with OpenCareer, so the game loads the edited state.
/// </summary>
public class CareerTests : GameTest
{
    /// <summary>
    /// Set by OpenCareer and again by PlayMatch after the lab scene is loaded back, so it refers to
    /// the CareerManager found in the lab currently open.
    /// </summary>
    CareerManager career;

    /// <summary>
    /// Looked up on every access instead of being stored, so it follows whichever CBLManager is
    /// present after launches and scene loads.
    /// </summary>
    CBLManager cbl { get { return Object.FindObjectOfType<CBLManager>(); } }
    /// <summary>
    /// Only usable once OpenCareer or PlayMatch has set career.
    /// </summary>
    CareerOverviewManager overview { get { return career.overviewManager; } }
    /// <summary>
    /// ReadCareer and WriteCareer both use this path, in the same Player folder as Player.cblsave.
    /// </summary>
    string careerPath { get { return Path.Combine(folder, "Player", "Career.cblsave"); } }

    void Play(params string[] lines)
    {
        // Lines run strictly in order, each through Clicks.Run.
        foreach (string line in lines) Clicks.Run(line);
        // Searches the whole log text as it stands after the lines, not only what these lines
        // wrote.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    // The launch (a save past the tutorials with three creatures the first time), then the lab, its main menu and the career.
    void OpenCareer()
    {
        // The first call in a test finds no player save and creates one through
        // LaunchPastTutorials. Later calls only relaunch, so saves written with WriteCareer or
        // EncryptedXmlSave are what the game loads.
        if (File.Exists(Path.Combine(folder, "Player", "Player.cblsave"))) Scenes.Launch();
        else LaunchPastTutorials(player =>
        {
            for (int i = 0; i < 3; i++)
            {
                // creatureIndex equals the loop index, and the creatures share one skill set, so
                // creature i sits at list position i.
                var creature = new CreatureInfo { creatureName = "Creature" + i, creatureIndex = i, skillIndices = new[] { 1, 13, 20, 31, 39 } };
                creature.stats.attackLevel = 6;
                player.playerCreatures.Add(creature);
            }
            player.playerCreatures[0].GetNewIcon();    // the customiser's pictures of them
        });
        // Same route to the main menu as the quick battle in ArenaTests, with two clicks on the
        // career element.
        Play("GameIntro.LoadCurrentLabScene", "LabCameraController.RotateToCustomiser", "MainLabController_v2.ReceiveNextPanel \"@Panel MainMenu\"",
            "click \"Element Career\"", "click \"Element Career\"");
        // Looked up only after the clicks that open the career.
        career = Object.FindObjectOfType<CareerManager>();
    }

    void StartCareer()
    {
        OpenCareer();
        // Confirming the team name is the step that writes the first career save, as the first
        // test checks.
        Play("type inputField Blobs", "click \"Button ConfirmTeamName\"");
    }

    // Battle, the creatures, Go; the match in the arena, won by attacking; then the arena's panels back to the lab, on
    // the career's overview.
    void PlayMatch(params int[] creatures)
    {
        GoToArena(creatures);
        // arenaToLoad indexes sceneDatabase.battleArenas, so this checks that the scene now active
        // is the arena chosen for the match.
        Assert.Equal(cbl.sceneDatabase.battleArenas[cbl.matchInfo.arenaToLoad], SceneManager.GetActiveScene().name);
        ArenaController arena = Object.FindObjectOfType<ArenaController>();
        // At most 300 rounds of one game second each. If PostMatch is never reached, the outcome
        // assertion below fails.
        for (int i = 0; i < 300 && arena.matchController.matchState != MatchState.PostMatch; i++)
        {
            Play("wait 1");
            // GameObject.Find returns only active objects, so a skill button that is not showing
            // is skipped instead of being clicked.
            foreach (string skill in new[] { "SkillButton1", "SkillButton2" }) if (GameObject.Find(skill) != null) Play("click " + skill);
        }
        Assert.Equal(MatchOutcome.PlayerWin, cbl.matchInfo.matchOutcome);
        // The arena's post-match panels in order: share window, DNA winnings, DNA distribution.
        // The last continue leads back to the lab, which is checked next.
        Play("wait 3", "click uiSharWindow", "wait 10", "click uiDNAWinningsContinueButton", "wait 10", "click uiDNADistributionContinueButton", "wait 3");
        Assert.Equal(cbl.sceneDatabase.lab, SceneManager.GetActiveScene().name);
        // The lab was loaded again, so the career manager is looked up afresh.
        career = Object.FindObjectOfType<CareerManager>();
    }

    // Battle, the creatures, Go.
    void GoToArena(params int[] creatures)
    {
        Play("click BattleButton");
        foreach (int i in creatures)
        {
            string element = "click \"Career Creature " + i + "\"";
            Play(element);
            // If the first click leaves the creature's select element not InUse, a second click is
            // made, so each listed creature is in use before Go.
            if (!Scenes.FindAll("Career Creature " + i).GetComponent<UI_Element_Creature_CreatureSelect_Career>().InUse) Play(element);
        }
        Play("click \"Button Go\"");
    }

    CareerInfo ReadCareer()
    {
        // Career file layout: one BinaryReader string, decrypted with Encrypt.KeyDecrypt and
        // deserialized as CareerInfo XML. WriteCareer writes the same layout in reverse.
        using (var reader = new BinaryReader(File.OpenRead(careerPath)))
            return (CareerInfo)new XmlSerializer(typeof(CareerInfo)).Deserialize(new StringReader(Encrypt.KeyDecrypt(reader.ReadString(), "SAVE_ENCRYPTION_KEY")));
    }

    void WriteCareer(CareerInfo info)
    {
        // The XML is written as ASCII bytes and turned back into text with ASCII, so the string
        // that is encrypted matches what ReadCareer decrypts.
        var xml = new MemoryStream();
        using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { Encoding = Encoding.ASCII }))
            new XmlSerializer(typeof(CareerInfo)).Serialize(writer, info);
        // File.Create truncates any existing career save. BinaryWriter.Write(string) adds the
        // length prefix that BinaryReader.ReadString expects.
        using (var file = new BinaryWriter(File.Create(careerPath)))
            file.Write(Encrypt.KeyEncrypt(Encoding.ASCII.GetString(xml.ToArray()), "SAVE_ENCRYPTION_KEY"));
    }

    /// <summary>
    /// Reads the player save through ReadSave, so the value is what the game last saved, not what
    /// it holds in memory.
    /// </summary>
    float SavedEnergy(int creature) { return ReadSave().playerCreatures[creature].stats.careerEnergy; }

    /// <summary>
    /// Inactive objects with the same name are skipped. First throws if no active object has that
    /// name.
    /// </summary>
    string Shown(string name) { return FrameLoop.Objects().First(go => go.name == name && go.activeInHierarchy).GetComponent<Text>().text; }

    [Fact]
    public void StartingACareerNamesTheTeamSetsUpTheFirstSeasonAndSavesIt()
    {
        OpenCareer();
        Assert.True(career.panelTeamName.activeInHierarchy);
        // An empty team name leaves the confirm window closed.
        Play("type inputField \"\"");
        Assert.False(Scenes.FindAll("Window ConfirmTeamName").activeSelf);
        Play("type inputField Blobs");
        // The typed name is echoed in the confirm window before it is accepted.
        Assert.Equal("Blobs", Shown("confirmNameText"));
        Play("click \"Button ConfirmTeamName\"");

        Assert.False(career.panelTeamName.activeSelf);
        CareerInfo saved = ReadCareer();
        // The first season starts in division 3, week 0, Monday, without super cup qualification.
        Assert.Equal(new object[] { 1, 3, 0, DayOfWeek.Monday, false }, new object[] { saved.currentSeason, saved.currentDivision, saved.currentWeek, saved.currentDay, saved.qualifiedSuperCup });
        Assert.Equal("Blobs", saved.currentLeagueInfo.playerTeam.name);
        Assert.Equal(9, saved.currentLeagueInfo.opponents.Count);
        // Distinct collapses the week lengths into one value, so every week holds exactly 5
        // entries.
        Assert.Equal(new[] { 5 }, saved.playerCalendar.Select(week => week.Length).Distinct());
        // League on Mondays (no game in weeks 9 and 19), the cup on Wednesdays of weeks 2-8, the super cup cancelled for a team not qualified.
        Assert.Equal(EventVariety.League, saved.playerCalendar[0][(int)DayOfWeek.Monday]);
        // Calendar days are indexed by (int)DayOfWeek, so Monday is 1, Wednesday 3 and Thursday 4.
        Assert.Equal(EventVariety.RestDay, saved.playerCalendar[9][(int)DayOfWeek.Monday]);
        Assert.Equal(EventVariety.Cup, saved.playerCalendar[2][(int)DayOfWeek.Wednesday]);
        // careerCalendar keeps the super cup day, while the unqualified team's playerCalendar
        // shows a rest day on that Thursday.
        Assert.Equal(EventVariety.SuperCup, saved.careerCalendar[1][(int)DayOfWeek.Thursday]);
        Assert.Equal(EventVariety.RestDay, saved.playerCalendar[1][(int)DayOfWeek.Thursday]);
        // The month's 20 slots: week 2's Wednesday is slot 12.
        Image[] slots = career.calendarManager.CalendarGrid.GetComponentsInChildren<Image>();
        // Slots run five per week from Monday, so slot = week × 5 + days after Monday. Week 2's
        // Wednesday is 2 × 5 + 2 = 12, and slot 1 is week 0's Tuesday rest.
        Assert.Equal(new[] { "League", "Rest", "Cup" }, new[] { slots[0], slots[1], slots[12] }.Select(s => s.sprite.name));
        Assert.Equal("League Match", overview.MatchTypeText.text);
        // Today's opponent is the team indexed by the first league match's opponent field.
        Assert.Equal(saved.currentLeagueInfo.opponents[saved.currentLeagueInfo.matches[0].opponent].name, overview.todayWindow.opponentName.text);
        // Career energy starts full, at 100.
        Assert.Equal(100f, SavedEnergy(1));
    }

    [Fact]
    public void ALeagueMatchWonAgainstTheLeaguesOpponentIsReadBackAsTheLabReopens()
    {
        StartCareer();
        string opponent = overview.todayWindow.opponentName.text;
        PlayMatch(1);
        // The league team's name and its creature's name are expected to match.
        Assert.Equal(opponent, cbl.matchInfo.opponentCreatures[0].creatureName);

        CareerInfo saved = ReadCareer();
        Assert.False(saved.inBattle);
        // A win moves the career from Monday to Tuesday.
        Assert.Equal(DayOfWeek.Tuesday, saved.currentDay);
        // A win is worth 2 points.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { saved.currentLeagueInfo.playerTeam.points, saved.currentLeagueInfo.playerTeam.wonMatches, saved.currentLeagueInfo.playerTeam.lostMatches });
        Assert.Equal(1, saved.currentLeagueInfo.opponents.Single(team => team.name == opponent).lostMatches);
        Assert.Equal(10f, SavedEnergy(1));    // 100 - 100 for the match, + 10 for the day
        Assert.Equal(100f, SavedEnergy(0));
        Play("click \"Tab Tables\"");
        // Table row 0 is the player's team, now top with 2 points.
        Assert.Equal(new[] { "Blobs", "2", "1" }, new[] { Shown("teamName 0"), Shown("teamPoints 0"), Shown("wonBattles 0") });
    }

    [Fact]
    public void ACareerLeftInTheArenaOpensOnTheNextLaunchWithThatMatchCountedLost()
    {
        StartCareer();
        // Pressing Go without playing: the save already marks the career as in battle.
        Play("click BattleButton", "click \"Career Creature 0\"", "click \"Button Go\"");
        Assert.True(ReadCareer().inBattle);
        // The relaunch stands for quitting mid-match. The career loads with inBattle set and
        // settles that match as a loss: 0 points, 1 lost.
        OpenCareer();    // the game closed in the arena, launched again
        CareerInfo saved = ReadCareer();
        Assert.False(saved.inBattle);
        Assert.Equal(new[] { 0, 1 }, new[] { saved.currentLeagueInfo.playerTeam.points, saved.currentLeagueInfo.playerTeam.lostMatches });
    }

    [Fact]
    public void ACupTieWonTakesTheTeamToTheQuarterFinalsWithTheOtherWinners()
    {
        StartCareer();
        CareerInfo saved = ReadCareer();
        // Moves the career to week 2's Wednesday, the first cup day. The relaunch makes the game
        // load it.
        saved.currentWeek = 2;
        saved.currentDay = DayOfWeek.Wednesday;
        WriteCareer(saved);
        OpenCareer();
        Assert.Equal("Cup Match", overview.MatchTypeText.text);

        PlayMatch(0, 1);
        // The first cup tie is played in cupArenas[0].
        Assert.Equal(saved.currentCupInfo.cupArenas[0], cbl.matchInfo.arenaToLoad);
        CupInfo cup = ReadCareer().currentCupInfo;
        Assert.Equal(CupStage.QuarterFinals, cup.currentStage);
        Assert.False(cup.opponents[0].stillInCup);    // the player's opponent in the last 16
        // The first quarter-final slot holds the player's team, shown as Blobs in the table
        // checked below.
        Assert.Equal(20, cup.quarterfinals[0]);
        Assert.Equal(8, cup.quarterfinals.Count);
        // Of each other tie of the last 16, one went through.
        for (int tie = 1; tie < 8; tie++)
            Assert.Equal(1, cup.quarterfinals.Count(team => team == cup.last16[2 * tie] || team == cup.last16[2 * tie + 1]));

        Play("click \"Tab Tables\"", "CareerTablesManager.ShowCup");
        // Row 0 shows Blobs. Rows 1 to 7 show the names of the opponents indexed by quarterfinals.
        Assert.Equal(new[] { "Blobs" }.Concat(cup.quarterfinals.Skip(1).Select(team => cup.opponents[team].name)),
            Enumerable.Range(0, 8).Select(i => Shown("cupQuarterFinal " + i)));
        Assert.True(Scenes.FindAll("Cup QuarterFinals").activeInHierarchy);
    }

    // The final between opponents 3 and 7, the first the stronger: it wins every randomised match.
    static System.Collections.Generic.List<int> Final(System.Collections.Generic.IReadOnlyList<Team> opponents)
    {
        // Changes the teams in the list passed in, so the change reaches the save when the caller
        // writes it.
        opponents[3].intelligence = 1f;
        opponents[7].intelligence = 0f;
        return new System.Collections.Generic.List<int> { 3, 7 };
    }

    void NextDayFrom(CareerInfo saved, int week, int month, DayOfWeek day)
    {
        // Writes the position, relaunches so it is loaded, then advances one day so the game plays
        // that day's events itself.
        saved.currentWeek = week;
        saved.currentMonth = month;
        saved.currentDay = day;
        WriteCareer(saved);
        OpenCareer();
        Play("click NextDayButton");
    }

    [Fact]
    public void TheCupAndSuperCupFinalsPlayedWithoutTheTeamAreWonByTheStrongerFinalist()
    {
        StartCareer();    // not qualified: out of the super cup
        CareerInfo saved = ReadCareer();
        // Takes the player out of the cup and clears week 8's Wednesday in playerCalendar, so the
        // final day holds no player match.
        saved.currentCupInfo.playerTeam.stillInCup = false;    // out of the cup too
        saved.playerCalendar[8][(int)DayOfWeek.Wednesday] = EventVariety.RestDay;
        saved.currentCupInfo.currentStage = CupStage.Final;
        saved.currentCupInfo.finals = Final(saved.currentCupInfo.opponents);
        NextDayFrom(saved, 8, 2, DayOfWeek.Wednesday);    // the cup final: week 8's Wednesday, in month 3
        CupInfo cup = ReadCareer().currentCupInfo;
        // Finalist 3, the stronger, stays in. Finalist 7 is knocked out.
        Assert.Equal(new[] { true, false }, new[] { cup.opponents[3].stillInCup, cup.opponents[7].stillInCup });

        // Read again because advancing the day rewrote the save. Writing the older object back
        // would undo that day.
        saved = ReadCareer();
        saved.currentSuperCupInfo.currentStage = CupStage.Final;
        saved.currentSuperCupInfo.finals = Final(saved.currentSuperCupInfo.opponents);
        NextDayFrom(saved, 19, 4, DayOfWeek.Thursday);    // the super cup final: week 19's Thursday, in month 5
        SuperCupInfo superCup = ReadCareer().currentSuperCupInfo;
        Assert.Equal(new[] { true, false }, new[] { superCup.opponents[3].stillInCup, superCup.opponents[7].stillInCup });
    }

    [Fact]
    public void TheSeasonEndsInWeek19CountingTheTitlesThenANewSeasonStarts()
    {
        StartCareer();
        CareerInfo saved = ReadCareer();
        saved.currentWeek = 19;
        saved.currentDay = DayOfWeek.Friday;
        // Together with the Rock cup set below, these are the season's results that the
        // end-of-season day counts.
        saved.currentLeagueInfo.playerTeam.points = 36;
        saved.cupsWon = new System.Collections.Generic.List<ArenaElementType> { ArenaElementType.Rock };
        WriteCareer(saved);
        OpenCareer();
        Play("click NextDayButton");

        saved = ReadCareer();
        // Season 2 begins in division 2, promoted from 3, and the team qualifies for the super
        // cup.
        Assert.Equal(new object[] { 2, 2, 0, DayOfWeek.Monday, true }, new object[] { saved.currentSeason, saved.currentDivision, saved.currentWeek, saved.currentDay, saved.qualifiedSuperCup });
        // leaguesWon records the division won, 3.
        Assert.Equal(new[] { 3 }, saved.leaguesWon);
        Assert.Equal(0, saved.currentLeagueInfo.playerTeam.points);
        // Promoted, qualified, won the league: three messages, one popup after another.
        Assert.Equal(new[] { "Fantastic!!!", "Well Done!!!", "Congratulation!!!" }, saved.messages.Select(m => m.title));
        // Popups come in the reverse of the saved message order: the last stored title shows
        // first.
        foreach (string title in new[] { "Congratulation!!!", "Well Done!!!", "Fantastic!!!" })
        {
            Assert.True(career.messageManager.popupMessageWindow.activeSelf);
            Assert.Equal(title, Shown("popUpMessageTitle"));
            Play("click \"Button ClosePopup\"");
        }
        Assert.False(career.messageManager.popupMessageWindow.activeSelf);
        Play("click \"Tab Messages\"");
        Assert.Equal("Congratulation!!!", Shown("title 0"));

        // The trophies won: a cup not won (Lab) shows no trophy, the won one does.
        Play("click \"Tab Trophies\"");
        // Trophy slot 0 is the division title, 11 the Rock cup and 14 an unwon cup shown as "?".
        Assert.Equal(new[] { "Division 3", "Rock Cup", "?" }, new[] { Shown("trophyText 0"), Shown("trophyText 11"), Shown("trophyText 14") });
        foreach (int trophy in new[] { 9, 11 }) Play("click \"Trophy " + trophy + "\"");
        Assert.True(Scenes.FindAll("Rock Cup Trophy").activeSelf);
    }

    [Fact]
    public void ASuperCupGroupGameOnceQualifiedShowsInTheGroupTables()
    {
        StartCareer();
        CareerInfo saved = ReadCareer();
        saved.currentWeek = 19;
        saved.currentDay = DayOfWeek.Friday;
        // With three opponents on 32, the player's 30 ranks fourth.
        saved.currentLeagueInfo.playerTeam.points = 30;    // fourth: qualified, staying in division 3
        for (int i = 0; i < 3; i++) saved.currentLeagueInfo.opponents[i].points = 32;
        WriteCareer(saved);
        OpenCareer();
        // One popup is closed, since this season ends with fewer messages than a title win.
        Play("click NextDayButton", "click \"Button ClosePopup\"");
        saved = ReadCareer();
        Assert.True(saved.qualifiedSuperCup);
        // Week 1's Thursday is the first super cup group game.
        saved.currentWeek = 1;    // the first group game: week 1's Thursday
        saved.currentDay = DayOfWeek.Thursday;
        WriteCareer(saved);
        OpenCareer();
        Assert.Equal("Super Cup Match", overview.MatchTypeText.text);
        PlayMatch(0, 1, 2);

        SuperCupInfo superCup = ReadCareer().currentSuperCupInfo;
        // After one group game: group turn 1, 2 points, 1 win.
        Assert.Equal(new[] { 1, 2, 1 }, new[] { superCup.nGroupTurn, superCup.playerTeam.points, superCup.playerTeam.wonMatches });
        Play("click \"Tab Tables\"", "CareerTablesManager.ShowSuperCup");
        // Group 0 is compared with the table rows groupTeam 0.i and groupPoints 0.i.
        SuperCupTeam[] group = career.GetCurrentSuperCup().GetGroupTables()[0];
        Assert.Equal(group.Select(team => team.name), Enumerable.Range(0, 4).Select(i => Shown("groupTeam 0." + i)));
        Assert.Equal(group.Select(team => team.points.ToString()), Enumerable.Range(0, 4).Select(i => Shown("groupPoints 0." + i)));
        Assert.Contains("Blobs", group.Select(team => team.name));
        Assert.Equal(2, group.Sum(team => team.wonMatches));    // the player's game and the group's other game

        // Out in the last 16 (a game left in the arena counts lost): the other ties' winners and the team's opponent go on.
        saved = ReadCareer();
        saved.currentDay = DayOfWeek.Thursday;
        saved.currentSuperCupInfo.currentStage = CupStage.Last16;
        // last16 = [player, 0, 1, …, 14], so tie 0 is the player against opponent 0.
        saved.currentSuperCupInfo.last16 = new[] { saved.currentSuperCupInfo.playerTeam.positionInOpponents }.Concat(Enumerable.Range(0, 15)).ToList();
        WriteCareer(saved);
        OpenCareer();
        // Going to the arena and relaunching without playing counts the game as lost, so opponent
        // 0 fills quarter-final slot 0.
        GoToArena(0, 1, 2);
        OpenCareer();
        superCup = ReadCareer().currentSuperCupInfo;
        Assert.Equal(CupStage.QuarterFinals, superCup.currentStage);
        Assert.Equal(0, superCup.quarterfinals[0]);
        Assert.Equal(8, superCup.quarterfinals.Count);
    }

    [Fact]
    public void RestDaysRunFromTuesdayToFridayThenTheNextWeeksMondayAndAreReadBackOnARelaunch()
    {
        StartCareer();
        CareerInfo saved = ReadCareer();
        saved.currentWeek = 3;
        saved.currentDay = DayOfWeek.Tuesday;
        WriteCareer(saved);
        // Creature 2's energy is lowered and saved with EncryptedXmlSave, so the relaunch loads
        // 50.
        cbl.playerInfo.playerCreatures[2].stats.careerEnergy = 50f;
        cbl.playerInfo.EncryptedXmlSave();
        OpenCareer();
        foreach (DayOfWeek day in new[] { DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday })
        {
            Play("click NextDayButton");
            // Each click advances one day within week 3.
            Assert.Equal(new object[] { 3, day }, new object[] { ReadCareer().currentWeek, ReadCareer().currentDay });
        }
        Play("click NextDayButton");
        saved = ReadCareer();
        // Friday leads to the next week's Monday, and currentMonth becomes 1.
        Assert.Equal(new object[] { 4, DayOfWeek.Monday, 1 }, new object[] { saved.currentWeek, saved.currentDay, saved.currentMonth });
        // Month 1 is shown as "Month: 2".
        Assert.Equal("Month: 2", career.calendarManager.Month.text);
        // Four days passed at +10 each: 50 + 40 = 90.
        Assert.Equal(90f, SavedEnergy(2));

        OpenCareer();
        // After a relaunch, the week and day come back from the save.
        Assert.Equal(new object[] { 4, DayOfWeek.Monday }, new object[] { career.GetWeek(), career.GetDay() });
        Assert.Equal("League Match", overview.MatchTypeText.text);
        Assert.Equal("Month: 2", career.calendarManager.Month.text);
    }
}
