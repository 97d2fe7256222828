/*
 * Drives the career overview screen. On enable it reads the calendar, week and day from
 * careerManager, fills todayWindow with the day's match or rest state, and shows league, cup and
 * super cup standings. ShowOverview is the hub: it picks the event, skips forward past rest days
 * to preview the next match, and calls the ShowArena overload for that competition, which writes
 * the arena into battleController.matchInfo for away and cup matches. The battle button then
 * builds the rest of matchInfo from the same cached calendar, week and today, and the go-to-battle
 * button saves and hands that match info on. The next-day coroutine advances the day and slides
 * copies of the old and new windows, while inAnimation blocks a second slide and battle clicks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CareerOverviewManager : MonoBehaviour
{

    /// <summary>
    /// The live panel for the current or next match; NextDayAnimation copies its widgets into the
    /// two animation windows before and after the day changes.
    /// </summary>
    public DayOverviewWindow todayWindow;

    /// <summary>
    /// Parent of both animation windows; this is the object that slides during the next-day
    /// animation.
    /// </summary>
    public GameObject animationHolder;
    public DayOverviewWindow animationTodayWindow;
    public DayOverviewWindow animationTomorrowWindow;
    /// <summary>
    /// Start position of animationHolder, saved before the slide and written back after it so the
    /// next slide starts from the same place.
    /// </summary>
    private Vector3 animationPosition;
    /// <summary>
    /// Distance per second passed to Translate; the slide ends once the holder's local x reaches
    /// -502, so a larger value shortens the animation.
    /// </summary>
    public float nextDayAnimationSpeed;

    /// <summary>
    /// True while NextDayAnimation runs; AnimateToNextDay and OnClickBattleButton return early
    /// while it is set.
    /// </summary>
    private bool inAnimation = false;

    public Text divisionText;
    public Text MatchTypeText;
    public Text cupTypeText;

    public CareerManager careerManager;

    public GameObject BattleButton;
    public GameObject nextDayButton;
    public Text leaguePosition;
    public Text cupPosition;
    public Text superCupPosition;
    public UI_Window notEnoughCreatures;
    public GameObject WinButton;
    public GameObject LooseButton;

    public UI_Panel ArenaSelectPanel;
    public UI_Panel CreatureSelectPanel;

    /// <summary>
    /// Cached by ShowOverview. On a rest day week and today are moved past the rest days there, so
    /// they can point at a later day than careerManager's own, and OnClickBattleButton reads the
    /// event from these cached values.
    /// </summary>
    private EventVariety[][] calendar;
    private int week;
    private DayOfWeek today;

    /// <summary>
    /// The standings are filled only here, so they reflect the state when the screen was enabled.
    /// </summary>
    void OnEnable()
    {
        ShowOverview();
        ShowLeaguePosition();
        ShowCupPosition();
        ShowSuperCupPosition();
    }

    public void ShowOverview()
    {
        calendar = careerManager.GetPlayerCalendar();
        week = careerManager.GetWeek();
        today = careerManager.GetDay();
        // The calendar is indexed [week][day], using the day enum's integer value as the column.
        EventVariety todayEvent = calendar[week][(int)today];

        divisionText.text = "Division:" + careerManager.GetDivision().ToString();
        cupTypeText.text = careerManager.GetCurrentCup().name;

        // Buttons and labels follow the real day, before the skip below: a rest day offers only
        // the next-day button, while any event day shows the battle, win and loose buttons and the
        // VS layout.
        if (todayEvent == EventVariety.RestDay)
        {
            nextDayButton.SetActive(true);
            BattleButton.SetActive(false);
            WinButton.SetActive(false);
            LooseButton.SetActive(false);
            todayWindow.playerTeam.gameObject.SetActive(false);
            todayWindow.vsText.text = "Rest Day";
            todayWindow.opponentName.gameObject.SetActive(false);
            todayWindow.restImage.SetActive(true);
        }
        else
        {
            nextDayButton.SetActive(false);
            BattleButton.SetActive(true);
            WinButton.SetActive(true);
            LooseButton.SetActive(true);
            todayWindow.playerTeam.gameObject.SetActive(true);
            todayWindow.vsText.text = "VS";
            todayWindow.opponentName.gameObject.SetActive(true);
            todayWindow.restImage.SetActive(false);
        }
        // On a rest day, walk forward to the next event so the window can preview it, with Friday
        // wrapping to Monday of the next week. For example, a rest Friday in week 3 becomes Monday
        // of week 4 and reads calendar[4][Monday]. At Friday of week 19 the walk stops with today
        // set to Monday and week still 19, leaving todayEvent as RestDay so no case below matches.
        while (todayEvent == EventVariety.RestDay)
        {
            if (today == DayOfWeek.Friday)
            {
                today = DayOfWeek.Monday;
                if (week == 19)
                {
                    break;
                }
                else
                {
                    week++;
                }
            }
            else
            {
                today = today + 1;
            }
            todayEvent = calendar[week][(int)today];
        }
        // Only the three event kinds set the match type, arena and opponent; a RestDay left by the
        // walk above changes none of them.
        switch (todayEvent)
        {
            case EventVariety.League:
                MatchTypeText.text = "League Match";

                LeagueManager league = careerManager.GetCurrentLeague();
                // The league match is looked up by the cached week, which may be later than the
                // current one after the rest-day walk.
                MatchOverview todayMatch = league.GetMatchAtWeek(week);
                ShowArena(league, todayMatch);

                // todayMatch.opponent is an index into the league's opponents list.
                todayWindow.opponentName.text = league.GetLeagueInfo().opponents[todayMatch.opponent].name;

                break;
            case EventVariety.Cup:
                MatchTypeText.text = "Cup Match";

                CupManager cup = careerManager.GetCurrentCup();
                CupInfo cupInfo = cup.GetCupInfo();
                ShowArena(cup);
                // For each knockout stage, entry 1 of that stage's index list is the opponent
                // index; a stage not listed here leaves the name unchanged.
                switch (cupInfo.currentStage)
                {
                    case CupStage.Last16:
                        todayWindow.opponentName.text = cupInfo.opponents[cupInfo.last16[1]].name;
                        break;
                    case CupStage.QuarterFinals:
                        todayWindow.opponentName.text = cupInfo.opponents[cupInfo.quarterfinals[1]].name;
                        break;
                    case CupStage.Semis:
                        todayWindow.opponentName.text = cupInfo.opponents[cupInfo.semifinals[1]].name;
                        break;
                    case CupStage.Final:
                        todayWindow.opponentName.text = cupInfo.opponents[cupInfo.finals[1]].name;
                        break;
                }
                break;
            case EventVariety.SuperCup:
                MatchTypeText.text = "Super Cup Match";

                SuperCupManager superCup = careerManager.GetCurrentSuperCup();
                SuperCupInfo superCupInfo = superCup.GetSuperCupInfo();
                MatchOverview todaySCMatch = superCup.GetTodayMatch();
                ShowArena(superCup, todaySCMatch);
                switch (superCupInfo.currentStage)
                {
                    case CupStage.Group:
                        // In the group stage the opponent comes from the matches entry at
                        // nGroupTurn, not from todaySCMatch.
                        todayWindow.opponentName.text = superCupInfo.opponents[superCupInfo.matches[superCupInfo.nGroupTurn].opponent].name;
                        break;
                    case CupStage.Last16:
                        todayWindow.opponentName.text = superCupInfo.opponents[superCupInfo.last16[1]].name;
                        break;
                    case CupStage.QuarterFinals:
                        todayWindow.opponentName.text = superCupInfo.opponents[superCupInfo.quarterfinals[1]].name;
                        break;
                    case CupStage.Semis:
                        todayWindow.opponentName.text = superCupInfo.opponents[superCupInfo.semifinals[1]].name;
                        break;
                    case CupStage.Final:
                        todayWindow.opponentName.text = superCupInfo.opponents[superCupInfo.finals[1]].name;
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// At home the arena is whatever matchInfo.arenaToLoad already holds, so it is only read. Away,
    /// the match's awayArenaID is both shown and written to arenaToLoad for the battle to load.
    /// </summary>
    private void ShowArena(LeagueManager _league, MatchOverview _match)
    {
        if (_match.homeMatch)//::If we play at home
        {
            todayWindow.homeAway.text = "home";

            int arenaId = careerManager.battleController.matchInfo.arenaToLoad;
            // The image path and the display name are looked up by the same arena id;
            // Sprite.Create wraps the whole texture with a centred pivot.
            Texture2D im = Resources.Load<Texture2D>(careerManager.cblManager.sceneDatabase.battleArenasImagesPath[arenaId]);
            todayWindow.arenaImage.sprite = Sprite.Create(im, new Rect(0, 0, im.width, im.height), new Vector2(0.5f, 0.5f));
            todayWindow.arenaName.text = careerManager.cblManager.sceneDatabase.battleArenasNames[arenaId];


        }
        else //::If we play away
        {
            todayWindow.homeAway.text = "away";

            Texture2D im = Resources.Load<Texture2D>(careerManager.cblManager.sceneDatabase.battleArenasImagesPath[_match.awayArenaID]);
            todayWindow.arenaImage.sprite = Sprite.Create(im, new Rect(0, 0, im.width, im.height), new Vector2(0.5f, 0.5f));

            careerManager.battleController.matchInfo.arenaToLoad = _match.awayArenaID;
            todayWindow.arenaName.text = careerManager.cblManager.sceneDatabase.battleArenasNames[_match.awayArenaID];
        }
    }
    /// <summary>
    /// Cup matches are always shown as away. The arena comes from cupArenas indexed by the stage's
    /// enum value minus one, so a stage with value 1 reads cupArenas[0], and it is written to
    /// arenaToLoad.
    /// </summary>
    private void ShowArena(CupManager _cup)
    {
        todayWindow.homeAway.text = "away";

        CupInfo cupInfo = _cup.GetCupInfo();
        int cupArena = cupInfo.cupArenas[(int)cupInfo.currentStage - 1];
        careerManager.battleController.matchInfo.arenaToLoad = cupArena;
        string path = careerManager.cblManager.sceneDatabase.battleArenasImagesPath[cupArena];
        Texture2D im = Resources.Load<Texture2D>(path);
        todayWindow.arenaImage.sprite = Sprite.Create(im, new Rect(0, 0, im.width, im.height), new Vector2(0.5f, 0.5f));
        todayWindow.arenaName.text = careerManager.cblManager.sceneDatabase.battleArenasNames[cupArena];
    }

    /// <summary>
    /// Group matches follow the league rule for home and away, while later stages are always away
    /// and use the match's awayArenaID. The group branch reads names from battleArenas and the
    /// knockout branch from battleArenasNames.
    /// </summary>
    private void ShowArena(SuperCupManager _superCup, MatchOverview _match)
    {
        if (_superCup.GetSuperCupInfo().currentStage == CupStage.Group)
        {
            if (_match.homeMatch)//::If we play at home
            {
                todayWindow.homeAway.text = "home";
                int arenaId = careerManager.battleController.matchInfo.arenaToLoad;
                Texture2D im = Resources.Load<Texture2D>(careerManager.cblManager.sceneDatabase.battleArenasImagesPath[arenaId]);
                todayWindow.arenaImage.sprite = Sprite.Create(im, new Rect(0, 0, im.width, im.height), new Vector2(0.5f, 0.5f));
                todayWindow.arenaName.text = careerManager.cblManager.sceneDatabase.battleArenas[arenaId];
            }
            else //::If we play away
            {
                todayWindow.homeAway.text = "away";

                Texture2D im = Resources.Load<Texture2D>(careerManager.cblManager.sceneDatabase.battleArenasImagesPath[_match.awayArenaID]);
                todayWindow.arenaImage.sprite = Sprite.Create(im, new Rect(0, 0, im.width, im.height), new Vector2(0.5f, 0.5f));
                careerManager.battleController.matchInfo.arenaToLoad = _match.awayArenaID;
                todayWindow.arenaName.text = careerManager.cblManager.sceneDatabase.battleArenas[_match.awayArenaID];
            }
        }
        else
        {
            todayWindow.homeAway.text = "away";
            string path = careerManager.cblManager.sceneDatabase.battleArenasImagesPath[_match.awayArenaID];
            Texture2D im = Resources.Load<Texture2D>(path);
            todayWindow.arenaImage.sprite = Sprite.Create(im, new Rect(0, 0, im.width, im.height), new Vector2(0.5f, 0.5f));
            careerManager.battleController.matchInfo.arenaToLoad = _match.awayArenaID;
            todayWindow.arenaName.text = careerManager.cblManager.sceneDatabase.battleArenasNames[_match.awayArenaID];
        }

    }

    /// <summary>
    /// Opens the arena picker only when the player hosts: a home league match, or a home super cup
    /// match in the group stage. Every other case, cup days included, does nothing. The event comes
    /// from careerManager's real day, while the league match uses the cached week.
    /// </summary>
    public void SelectArena()
    {
        switch (calendar[careerManager.GetWeek()][(int)careerManager.GetDay()])
        {
            case EventVariety.League:
                LeagueManager league = careerManager.GetCurrentLeague();
                MatchOverview todayMatch = league.GetMatchAtWeek(week);
                if (todayMatch.homeMatch)
                {
                    careerManager.labController.CameraCrossFade("QuickBattle_ArenaSelect");
                    careerManager.labController.ReceiveNextPanel(ArenaSelectPanel);
                }
                break;


            case EventVariety.SuperCup:

                SuperCupManager superCup = careerManager.GetCurrentSuperCup();
                MatchOverview todaySCMatch = superCup.GetTodayMatch();
                if (superCup.GetSuperCupInfo().currentStage == CupStage.Group && todaySCMatch.homeMatch)
                {
                    careerManager.labController.CameraCrossFade("QuickBattle_ArenaSelect");
                    careerManager.labController.ReceiveNextPanel(ArenaSelectPanel);
                }
                break;
        }
    }

    /// <summary>
    /// Refuses to start while a slide is running, so repeated clicks don't stack coroutines.
    /// </summary>
    public void AnimateToNextDay()
    {
        if (inAnimation)
        {
            return;
        }
        StartCoroutine(NextDayAnimation());
    }

    /// <summary>
    /// The order matters. The old day's widgets are copied first, then the day advances and
    /// ShowOverview rewrites todayWindow, and then the new content is copied into the second
    /// window. The holder moves left each frame by speed times deltaTime until its local x is at or
    /// below -502, then returns to its saved position and the real window reappears.
    /// </summary>
    IEnumerator NextDayAnimation()
    {
        inAnimation = true;

        //::Fill Animation panel With Today's Content
        animationTodayWindow.restImage.SetActive(todayWindow.restImage.activeInHierarchy);
        animationTodayWindow.arenaImage.GetComponent<Image>().sprite = todayWindow.arenaImage.GetComponent<Image>().sprite;
        animationTodayWindow.homeAway.text = todayWindow.homeAway.text;
        animationTodayWindow.arenaName.text = todayWindow.arenaName.text;
        animationTodayWindow.playerTeam.gameObject.SetActive(todayWindow.playerTeam.IsActive());
        animationTodayWindow.playerTeam.text = todayWindow.playerTeam.text;
        animationTodayWindow.vsText.text = todayWindow.vsText.text;
        animationTodayWindow.opponentName.gameObject.SetActive(todayWindow.opponentName.IsActive());
        animationTodayWindow.opponentName.text = todayWindow.opponentName.text;

        //::Go To Next Day
        careerManager.NextDay();
        // Re-reads calendar, week and day, so todayWindow now shows the new day, which the copy
        // below picks up.
        ShowOverview();

        //::Fill Animation Panel With Tomorrow's content
        animationTomorrowWindow.restImage.SetActive(todayWindow.restImage.activeInHierarchy);
        animationTomorrowWindow.arenaImage.GetComponent<Image>().sprite = todayWindow.arenaImage.GetComponent<Image>().sprite;
        animationTomorrowWindow.homeAway.text = todayWindow.homeAway.text;
        animationTomorrowWindow.arenaName.text = todayWindow.arenaName.text;
        animationTomorrowWindow.playerTeam.gameObject.SetActive(todayWindow.playerTeam.IsActive());
        animationTomorrowWindow.playerTeam.text = todayWindow.playerTeam.text;
        animationTomorrowWindow.vsText.text = todayWindow.vsText.text;
        animationTomorrowWindow.opponentName.gameObject.SetActive(todayWindow.opponentName.IsActive());
        animationTomorrowWindow.opponentName.text = todayWindow.opponentName.text;

        //::Execute Animation
        animationHolder.SetActive(true);
        todayWindow.window.SetActive(false);

        // Saved so the holder can be put back after the slide.
        animationPosition = animationHolder.transform.position;

        while (animationHolder.transform.localPosition.x > -502)
        {
            animationHolder.transform.Translate(Vector3.left * Time.deltaTime * nextDayAnimationSpeed);
            yield return new WaitForEndOfFrame();
        }

        //::Restore Animation Panel;
        animationHolder.transform.position = animationPosition;

        //::Close Animation Panel
        animationHolder.SetActive(false);
        todayWindow.window.SetActive(true);

        // Cleared only after the holder is restored, so battle clicks stay blocked for the whole
        // slide.
        inAnimation = false;

        yield return null;
    }

    /// <summary>
    /// Builds matchInfo for today's event and moves on to creature selection. The division sets the
    /// reward multiplier and the difficulty of generated creatures: 3 gives 1 and Beginner, 2 gives
    /// 1.5 and SemiPro, 1 gives 2 and Pro. Any other division keeps Beginner and leaves the
    /// multiplier as it was.
    /// </summary>
    public void OnClickBattleButton()
    {
        if (inAnimation)
        {
            return;
        }
        MatchDifficulty difficulty = MatchDifficulty.Beginner;
        switch (careerManager.GetDivision())
        {
            case 3:
                careerManager.battleController.matchInfo.matchRewards.difficultyMultiplier = 1;
                break;
            case 2:
                careerManager.battleController.matchInfo.matchRewards.difficultyMultiplier = 1.5f;
                difficulty = MatchDifficulty.SemiPro;
                break;
            case 1:
                careerManager.battleController.matchInfo.matchRewards.difficultyMultiplier = 2;
                difficulty = MatchDifficulty.Pro;
                break;
        }

        // Uses the cached week and today from ShowOverview, so on an event day this is the same
        // event the window shows.
        EventVariety todayEvent = calendar[week][(int)today];
        switch (todayEvent)
        {
            case EventVariety.League:

                LeagueManager league = careerManager.GetCurrentLeague();
                MatchOverview todayMatch = league.GetTodayMatch();

                // League matches use a single creature, and every opponent slot gets the league
                // opponent's own creature rather than a generated one.
                careerManager.battleController.PrepareNormalBattle(MatchCreatureCount.Single);
                careerManager.battleController.matchInfo.opponentIntelligence = league.GetLeagueInfo().opponents[todayMatch.opponent].intelligence;
                careerManager.battleController.matchInfo.opponentAggression = league.GetLeagueInfo().opponents[todayMatch.opponent].aggression;
                for (int i = 0; i < careerManager.battleController.matchInfo.opponentCreatures.Length; i++)
                {
                    careerManager.battleController.matchInfo.opponentCreatures[i] = league.GetLeagueInfo().opponents[todayMatch.opponent].creature;
                }
                break;

            case EventVariety.Cup:

                CupInfo cupInfo = careerManager.GetCurrentCup().GetCupInfo();
                // Cup matches use the Double count, and the opponent's intelligence and aggression
                // come from entry 1 of the current stage's list.
                careerManager.battleController.PrepareNormalBattle(MatchCreatureCount.Double);
                switch (cupInfo.currentStage)
                {
                    case CupStage.Last16:
                        careerManager.battleController.matchInfo.opponentIntelligence = cupInfo.opponents[cupInfo.last16[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = cupInfo.opponents[cupInfo.last16[1]].aggression;
                        break;
                    case CupStage.QuarterFinals:
                        careerManager.battleController.matchInfo.opponentIntelligence = cupInfo.opponents[cupInfo.quarterfinals[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = cupInfo.opponents[cupInfo.quarterfinals[1]].aggression;
                        break;
                    case CupStage.Semis:
                        careerManager.battleController.matchInfo.opponentIntelligence = cupInfo.opponents[cupInfo.semifinals[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = cupInfo.opponents[cupInfo.semifinals[1]].aggression;
                        break;
                    case CupStage.Final:
                        careerManager.battleController.matchInfo.opponentIntelligence = cupInfo.opponents[cupInfo.finals[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = cupInfo.opponents[cupInfo.finals[1]].aggression;
                        break;
                }
                // Every slot except the last gets a generated creature, and then the last slot
                // copies slot 0. With two slots, slot 0 is generated and slot 1 repeats it.
                for (int i = 0; i < careerManager.battleController.matchInfo.opponentCreatures.Length - 1; i++)
                {
                    careerManager.battleController.matchInfo.opponentCreatures[i] = careerManager.battleController.GenerateOpponentCreature(difficulty);
                }
                careerManager.battleController.matchInfo.opponentCreatures[careerManager.battleController.matchInfo.opponentCreatures.Length - 1] = careerManager.battleController.matchInfo.opponentCreatures[0];
                break;

            case EventVariety.SuperCup:
                // A super cup team needs at least three player creatures. With fewer, the warning
                // window opens and the method returns before preparing the battle, although the
                // reward multiplier above has already been written.
                if (careerManager.cblManager.playerInfo.playerCreatures.Count < 3)
                {
                    notEnoughCreatures.gameObject.SetActive(true);
                    return;
                }
                SuperCupManager superCup = careerManager.GetCurrentSuperCup();
                MatchOverview todaySCMatch = superCup.GetTodayMatch();
                SuperCupInfo superCupInfo = superCup.GetSuperCupInfo();
                careerManager.battleController.PrepareNormalBattle(MatchCreatureCount.Team);
                switch (superCupInfo.currentStage)
                {
                    // Group matches take the opponent from todaySCMatch, while knockout stages use
                    // entry 1 of the stage's list.
                    case CupStage.Group:
                        careerManager.battleController.matchInfo.opponentIntelligence = superCupInfo.opponents[todaySCMatch.opponent].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = superCupInfo.opponents[todaySCMatch.opponent].aggression;
                        break;
                    case CupStage.Last16:
                        careerManager.battleController.matchInfo.opponentIntelligence = superCupInfo.opponents[superCupInfo.last16[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = superCupInfo.opponents[superCupInfo.last16[1]].aggression;
                        break;
                    case CupStage.QuarterFinals:
                        careerManager.battleController.matchInfo.opponentIntelligence = superCupInfo.opponents[superCupInfo.quarterfinals[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = superCupInfo.opponents[superCupInfo.quarterfinals[1]].aggression;
                        break;
                    case CupStage.Semis:
                        careerManager.battleController.matchInfo.opponentIntelligence = superCupInfo.opponents[superCupInfo.semifinals[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = superCupInfo.opponents[superCupInfo.semifinals[1]].aggression;
                        break;
                    case CupStage.Final:
                        careerManager.battleController.matchInfo.opponentIntelligence = superCupInfo.opponents[superCupInfo.finals[1]].intelligence;
                        careerManager.battleController.matchInfo.opponentAggression = superCupInfo.opponents[superCupInfo.finals[1]].aggression;
                        break;
                }
                // Each opponent slot gets its own generated creature at the division's difficulty.
                for (int i = 0; i < careerManager.battleController.matchInfo.opponentCreatures.Length; i++)
                {
                    careerManager.battleController.matchInfo.opponentCreatures[i] = careerManager.battleController.GenerateOpponentCreature(difficulty);
                }

                break;
        }


        // Reached on every path except the early super cup return, which also skips the panel
        // change.
        careerManager.battleController.matchInfo.matchType = MatchType.Career;

        careerManager.labController.CameraCrossFade("QuickBattle_CreatureSelect");
        careerManager.labController.ReceiveNextPanel(CreatureSelectPanel);
    }

    /// <summary>
    /// Refreshes the table first so the order is current, then finds the row equal (by ==) to the
    /// player's team and shows its index as an ordinal: index 0 is 1st and index 9 is 10th. An
    /// index past 9, or no matching row, leaves the text unchanged.
    /// </summary>
    private void ShowLeaguePosition()
    {
        careerManager.GetCurrentLeague().UpdateTable();
        LeagueTeam[] leagueTable = careerManager.GetCurrentLeague().GetTable();

        for (int i = 0; i < leagueTable.Length; i++)
        {
            if (leagueTable[i] == careerManager.GetCurrentLeague().GetLeagueInfo().playerTeam)
            {
                switch (i)
                {
                    case (0):
                        leaguePosition.text = "1st";
                        break;
                    case (1):
                        leaguePosition.text = "2nd";
                        break;
                    case (2):
                        leaguePosition.text = "3rd";
                        break;
                    case (3):
                        leaguePosition.text = "4th";
                        break;
                    case (4):
                        leaguePosition.text = "5th";
                        break;
                    case (5):
                        leaguePosition.text = "6th";
                        break;
                    case (6):
                        leaguePosition.text = "7th";
                        break;
                    case (7):
                        leaguePosition.text = "8th";
                        break;
                    case (8):
                        leaguePosition.text = "9th";
                        break;
                    case (9):
                        leaguePosition.text = "10th";
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Shows the current stage name while the player is still in the cup and Eliminated otherwise;
    /// a stage not listed here leaves the text as it was.
    /// </summary>
    private void ShowCupPosition()
    {
        CupInfo cup = careerManager.GetCurrentCup().GetCupInfo();
        if (cup.playerTeam.stillInCup)
        {
            switch (cup.currentStage)
            {
                case CupStage.Last16:
                    cupPosition.text = "Last 16";
                    break;
                case CupStage.QuarterFinals:
                    cupPosition.text = "Quartefinals";
                    break;
                case CupStage.Semis:
                    cupPosition.text = "Semifinals";
                    break;
                case CupStage.Final:
                    cupPosition.text = "Final";
                    break;
            }
        }
        else
        {
            cupPosition.text = "Eliminated";
        }
    }

    /// <summary>
    /// Shows Not Qualified unless careerManager reports qualification. In the group stage only the
    /// first group table is searched, for the row whose positionInOpponents is 40, and its index 0
    /// to 3 becomes 1st to 4th. After the group stage it shows the knockout stage, or Eliminated.
    /// </summary>
    private void ShowSuperCupPosition()
    {
        if (careerManager.IsPlayerQualifiedSuperCup())
        {
            SuperCupInfo superCup = careerManager.GetCurrentSuperCup().GetSuperCupInfo();
            if (superCup.currentStage == CupStage.Group)
            {
                SuperCupTeam[][] table = careerManager.GetCurrentSuperCup().GetGroupTables();
                for (int i = 0; i < table[0].Length; i++)
                {
                    if (table[0][i].positionInOpponents == 40)
                    {
                        switch (i)
                        {
                            case (0):
                                superCupPosition.text = "1st";
                                break;
                            case (1):
                                superCupPosition.text = "2nd";
                                break;
                            case (2):
                                superCupPosition.text = "3rd";
                                break;
                            case (3):
                                superCupPosition.text = "4th";
                                break;
                        }
                    }
                }
            }
            else if (superCup.playerTeam.stillInCup)
            {
                switch (superCup.currentStage)
                {
                    case CupStage.Last16:
                        superCupPosition.text = "Last 16";
                        break;
                    case CupStage.QuarterFinals:
                        superCupPosition.text = "Quartefinals";
                        break;
                    case CupStage.Semis:
                        superCupPosition.text = "Semifinals";
                        break;
                    case CupStage.Final:
                        superCupPosition.text = "Final";
                        break;
                }
            }
            else
            {
                superCupPosition.text = "Eliminated";
            }
        }
        else
        {
            superCupPosition.text = "Not Qualified";
        }
    }

    /// <summary>
    /// inBattle is set before SaveCareer, so the flag is already true when the career is saved; the
    /// match info is then passed on and the arena entered.
    /// </summary>
    public void OnClickGoToBattleButton()
    {
        careerManager.inBattle = true;
        careerManager.SaveCareer();
        careerManager.battleController.PassMatchInfoToCBLmanager();
        careerManager.labController.EnterTheArena();
    }

    /// <summary>
    /// Hides the warning that OnClickBattleButton opens when the super cup needs more creatures.
    /// </summary>
    public void CloseNotEoughCreaturesPanel()
    {
        notEnoughCreatures.gameObject.SetActive(false);
    }
}
