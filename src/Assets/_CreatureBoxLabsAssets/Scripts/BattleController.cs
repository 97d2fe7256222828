/*
 * Sets up battle matches by filling a MatchInfo component with match type, creature count,
 * difficulty, arena and both creature line-ups, then copying the result into the CBLManager's
 * matchInfo before a battle scene is entered. Random opponents are built through the shared
 * shapeCustomiser. Entry points are StartRealQuickMatch, NextBattle, PrepareTryBeforeYouBuy, and
 * the PrepareNormalBattle, SetBattleDifficulty, SetArena and PrepareCreaturesForNomalBattle set.
 * Difficulty must be set before opponents are generated, because skill templates read
 * matchInfo.matchDifficulty. The arena must be chosen before PassMatchInfoToCBLmanager, which
 * reads arenaToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class BattleController : MonoBehaviour
{
    /// <summary>
    /// Found in Awake; GenerateOpponentCreature and NextBattle look it up again if it is still
    /// null, which covers calls that arrive before Awake has run.
    /// </summary>
    private CBLManager _cblManager;
    public MainLabController_v2 mainLabController;

    // everything required to start a battle is in here
    public MatchInfo matchInfo;
    // creates the creatures for the player to battle
    public ShapeCustomiser shapeCustomiser;
    // generates a random name
    public CreatureNameGenerator creatureNameGenerator;
    // new creature takes a picture
    public CreatureScreenshot creatureScreenshot;

    /// <summary>
    /// Handle to the coroutine that fills opponentCreatures with creatures and icons; Awake builds
    /// one for Beginner and PrepareCreaturesForNomalBattle replaces it.
    /// </summary>
    public Job generatingCreaturesNormalBattle;

    /// <summary>
    /// Supplies the fixed opponent CreatureInfo for PrepareTryBeforeYouBuy, so it must carry an
    /// AiCreatureTutorial component.
    /// </summary>
    public Creature tryBeforeYouBuyCreature;

    /// <summary>
    /// Indices into playerInfo.playerCreatures already picked for the current quick match; cleared
    /// before each round of picks so GetRandomPlayerCreature returns distinct creatures.
    /// </summary>
    private List<int> _usedCreatures = new List<int>();

    public void Awake()
    {
        _cblManager = FindObjectOfType<CBLManager>();
        matchInfo = GetComponent<MatchInfo>();

        // preload battle creature generation
        generatingCreaturesNormalBattle = Job.make(GenerateCreaturesNormalBattle(MatchDifficulty.Beginner), false);
    }

    /// <summary>
    /// Both line-ups get three empty slots whatever creatureCount is, because
    /// GenerateCreaturesNormalBattle and the battle setup write to indices 0 to 2.
    /// </summary>
    public void PrepareNormalBattle(MatchCreatureCount creatureCount)
    {
        matchInfo.matchType = MatchType.Battle;
        matchInfo.matchCreatureCount = creatureCount;
        matchInfo.usePrefabCreatures = false;
        matchInfo.prefabPlayerCreatures = new Creature[0];
        matchInfo.prefabOpponentCreatures = new AiCreature[0];
        matchInfo.playerCreatures = new CreatureInfo[3];
        matchInfo.opponentCreatures = new CreatureInfo[3];
    }

    /// <summary>
    /// Float Random.Range includes both ends, so SemiPro, for example, gives aggression 1,
    /// intelligence anywhere from 3 to 4 and a reward multiplier of 1.5.
    /// </summary>
    public void SetBattleDifficulty(MatchDifficulty difficulty)
    {
        matchInfo.matchDifficulty = difficulty;
        switch (difficulty)
        {
            case MatchDifficulty.Beginner:
                matchInfo.opponentAggression = 0;
                matchInfo.opponentIntelligence = Random.Range(0.0f, 1.0f);
                matchInfo.matchRewards.difficultyMultiplier = 1.0f;
                break;
            case MatchDifficulty.SemiPro:
                matchInfo.opponentAggression = 1.0f;
                matchInfo.opponentIntelligence = Random.Range(3.0f, 4.0f);
                matchInfo.matchRewards.difficultyMultiplier = 1.5f;
                break;
            case MatchDifficulty.Pro:
                matchInfo.opponentAggression = Random.Range(1.0f, 2.0f);
                matchInfo.opponentIntelligence = Random.Range(4.1f, 5.0f);
                matchInfo.matchRewards.difficultyMultiplier = 2.0f;
                break;
        }
    }

    public void SetArena(int arenaID)
    {
        matchInfo.arenaToLoad = arenaID;
    }

    /// <summary>
    /// Draws arena indices uniformly from sceneDatabase.battleArenas until one is marked unlocked
    /// in playerInfo.arenaData, which is read at the same index; it relies on at least one arena
    /// being unlocked.
    /// </summary>
    public void SetArenaRandomly()
    {
        int randomArena = Random.Range(0, _cblManager.sceneDatabase.battleArenas.Length);
        while (!_cblManager.playerInfo.arenaData[randomArena].unlocked)
        {
            randomArena = Random.Range(0, _cblManager.sceneDatabase.battleArenas.Length);
        }
        SetArena(randomArena);
    }

    /// <summary>
    /// Replaces the stored job with one for the given difficulty; matchInfo.opponentCreatures must
    /// already hold three slots, as PrepareNormalBattle provides.
    /// </summary>
    public void PrepareCreaturesForNomalBattle(MatchDifficulty difficulty)
    {
        generatingCreaturesNormalBattle = new Job(GenerateCreaturesNormalBattle(difficulty));
    }

    /// <summary>
    /// Builds the three opponents one after another, yielding a frame at a time while each
    /// screenshot is captured; TempScreenshot is read before the next creature is generated, so
    /// each icon matches the creature that was just built.
    /// </summary>
    IEnumerator GenerateCreaturesNormalBattle(MatchDifficulty difficulty)
    {
        for (int i = 0; i < 3; i++)
        {
            matchInfo.opponentCreatures[i] = GenerateOpponentCreature(difficulty);
            matchInfo.opponentCreatures[i].creatureIndex = i;

            creatureScreenshot.TakeScreenShotAI(i);

            // wait until job is finished
            while (creatureScreenshot.capturing.running) yield return null;

            matchInfo.opponentCreatures[i].icon = creatureScreenshot.TempScreenshot;
        }
    }

    /// <summary>
    /// Randomises the shapeCustomiser's creature and saves its features and shape into a new
    /// CreatureInfo, then fills in skills, level, stats and a random name; the shapeCustomiser is
    /// left showing the last creature generated.
    /// </summary>
    public CreatureInfo GenerateOpponentCreature(MatchDifficulty difficulty)
    {
        CreatureInfo creatureInfo = new CreatureInfo();

        creatureInfo.isPlayerCreature = false;

        // random shape generation
        shapeCustomiser.RandomCreature();
        shapeCustomiser.attachmentCustomiser.SaveFeatures(creatureInfo);
        shapeCustomiser.SaveShape(creatureInfo);

        // determine skills
        if (_cblManager == null)
        {
            _cblManager = FindObjectOfType<CBLManager>();
        }
        // Skills follow matchInfo.matchDifficulty, not the difficulty argument, so
        // SetBattleDifficulty has to run first; skillIndices must be at least as long as the
        // returned skill array.
        creatureInfo.skills = _cblManager.skillDatabase.GetSkillArrayFromTemplate(matchInfo.matchDifficulty);
        for (int s = 0; s < creatureInfo.skills.Length; s++)
        {
            creatureInfo.skillIndices[s] = _cblManager.skillDatabase.SkillIndexForSkill(creatureInfo.skills[s]);
        }

        // determine level and stats
        int randomLevel = 0;
        switch (difficulty)
        {
            case MatchDifficulty.Beginner:
                // control boss difficulty in the level in the beginner section
                for (int i = 0; i < _cblManager.playerInfo.playerCreatures.Count; i++)
                {
                    // Takes the highest level among all of the player's creatures as the basis for
                    // the beginner opponent.
                    if (_cblManager.playerInfo.playerCreatures[i].stats.level > randomLevel)
                    {
                        randomLevel = _cblManager.playerInfo.playerCreatures[i].stats.level;
                    }
                }
                // The integer Random.Range excludes its upper bound; a top level of 6 gives 3 to
                // 8, 1 gives -2 to 3 clamped to 0 to 3, and 20 gives 17 to 22 clamped to 15.
                randomLevel = (int)Random.Range(randomLevel - 3, randomLevel + 3);
                randomLevel = Mathf.Clamp(randomLevel, 0, 15);
                break;
            case MatchDifficulty.SemiPro:
                // Integer range with an exclusive upper bound, giving levels 15 to 35; the Pro
                // case below gives 35 to 40.
                randomLevel = Random.Range(15, 36);
                break;
            case MatchDifficulty.Pro:
                randomLevel = Random.Range(35, 41);
                break;
        }

        creatureInfo.stats.level = randomLevel;
        int randomStat;
        List<int> statSeries = new List<int>();
        // Each level adds one point to a stat chosen uniformly from those still below 10; codes 0
        // to 3 stand for energy, attack, defence and speed.
        for (int i = 0; i < randomLevel; i++)
        {
            statSeries.Clear();

            if (creatureInfo.stats.energyLevel < 10)
            {
                statSeries.Add(0);
            }
            if (creatureInfo.stats.attackLevel < 10)
            {
                statSeries.Add(1);
            }
            if (creatureInfo.stats.defenceLevel < 10)
            {
                statSeries.Add(2);
            }
            if (creatureInfo.stats.speedAndAccelerationLevel < 10)
            {
                statSeries.Add(3);
            }

            // For example, with attack already at 10 the candidates are {0, 2, 3}, each picked
            // with a one-in-three chance.
            randomStat = statSeries[UnityEngine.Random.Range(0, statSeries.Count)];
            switch (randomStat)
            {
                case 0:
                    creatureInfo.stats.energyLevel++;
                    break;
                case 1:
                    creatureInfo.stats.attackLevel++;
                    break;
                case 2:
                    creatureInfo.stats.defenceLevel++;
                    break;
                case 3:
                    creatureInfo.stats.speedAndAccelerationLevel++;
                    break;
            }
        }

        creatureInfo.creatureName = creatureNameGenerator.GetRandomName();

        return creatureInfo;
    }

    /// <summary>
    /// Copies each field into the persistent CBLManager.matchInfo; the creature arrays are assigned
    /// by reference, so both MatchInfo objects then share the same arrays.
    /// </summary>
    public void PassMatchInfoToCBLmanager()
    {
        _cblManager.matchInfo.usePrefabCreatures = matchInfo.usePrefabCreatures;
        _cblManager.matchInfo.prefabPlayerCreatures = matchInfo.prefabPlayerCreatures;
        _cblManager.matchInfo.prefabOpponentCreatures = matchInfo.prefabOpponentCreatures;
        _cblManager.matchInfo.opponentCreatures = matchInfo.opponentCreatures;
        _cblManager.matchInfo.playerCreatures = matchInfo.playerCreatures;
        _cblManager.matchInfo.matchType = matchInfo.matchType;
        _cblManager.matchInfo.matchCreatureCount = matchInfo.matchCreatureCount;
        _cblManager.matchInfo.matchDifficulty = matchInfo.matchDifficulty;
        _cblManager.matchInfo.matchRewards = matchInfo.matchRewards;
        _cblManager.matchInfo.arenaToLoad = matchInfo.arenaToLoad;
        _cblManager.matchInfo.opponentIntelligence = matchInfo.opponentIntelligence;
        _cblManager.matchInfo.opponentAggression = matchInfo.opponentAggression;

        Dictionary<string, object> segments = new Dictionary<string, object>();
        segments["battle_matchType"] = matchInfo.matchType.ToString();
        segments["battle_creatureCount"] = matchInfo.matchCreatureCount.ToString();
        segments["battle_difficulty"] = matchInfo.matchDifficulty.ToString();
        // Looks up the arena entry at arenaToLoad, so the arena must be set before this call.
        segments["battle_arena"] = _cblManager.sceneDatabase.battleArenas[matchInfo.arenaToLoad];
        segments["battle_everyPlayEnabled"] = _cblManager.playerInfo.optionsData.autoRecordEveryplayBattles;
        TrackActivity.TrackCustomDictionary("Battle_Start", segments);

        segments.Clear();
        int x = 1;
        // Number of player creatures to log: 2 for Double, 3 for Team and 1 otherwise.
        switch (matchInfo.matchCreatureCount)
        {
            case MatchCreatureCount.Double:
                x = 2;
                break;
            case MatchCreatureCount.Team:
                x = 3;
                break;
        }
        // loop through each creature and log info
        for (int t = 0; t < x; t++)
        {
            // "skillIndices" always starts with Strike
            for (int i = 1; i < matchInfo.playerCreatures[t].skillIndices.Length; i++)
            {
                // Sends one event per skill index after index 0.
                TrackActivity.Track("Battle_SkillUsedForBattle", "skill_used", matchInfo.playerCreatures[t].skillIndices[i]);
            }
            segments["battle_creatureSkill"] = matchInfo.playerCreatures[t].stats.level;
            TrackActivity.Track("Battle_CreatureLevel", "creature_level", matchInfo.playerCreatures[t].stats.level);
        }
    }

    /// <summary>
    /// Sets up a follow-up battle against freshly generated opponents, keeping the creature count
    /// stored on CBLManager from the previous match; playerCreatures must hold at least three
    /// entries.
    /// </summary>
    public void NextBattle(Creature[] playerCreatures, MatchDifficulty diff)
    {
        if (_cblManager == null)
        {
            _cblManager = FindObjectOfType<CBLManager>();
        }

        // set types
        matchInfo.matchType = MatchType.Battle;

        // set counts
        matchInfo.matchCreatureCount = _cblManager.matchInfo.matchCreatureCount;
        SetBattleDifficulty(diff);

        // init creature arrays
        matchInfo.playerCreatures = new CreatureInfo[3];
        matchInfo.opponentCreatures = new CreatureInfo[3];
        shapeCustomiser.creatureMesh.enabled = true;

        for (int i = 0; i < 3; i++)
        {
            matchInfo.playerCreatures[i] = playerCreatures[i].creatureInfo;
            // Opponents are generated synchronously here, so they get no screenshot icons.
            matchInfo.opponentCreatures[i] = GenerateOpponentCreature(diff);
            matchInfo.opponentCreatures[i].creatureIndex = i;
        }

        SetArenaRandomly();

        // pass match to creature box controller
        PassMatchInfoToCBLmanager();
        // Loads the arena listed at the copied arenaToLoad, which SetArenaRandomly chose before
        // the copy.
        SceneManager.LoadScene(_cblManager.sceneDatabase.battleArenas[_cblManager.matchInfo.arenaToLoad]);
    }

    /// <summary>
    /// Picks how many and which of the player's creatures fight, derives difficulty from their
    /// highest level, generates three opponents, picks an unlocked arena, copies everything to
    /// CBLManager and enters the arena.
    /// </summary>
    public void StartRealQuickMatch()
    {
        // clear panels jump into arena and start battle 
        mainLabController.DisableCurrentPanel();

        _cblManager.UnloadUnusedAssets();

        if (mainLabController != null)
        {
            // End the tutorial if it is in progress
            if (mainLabController.customisationTutorial.tutorialInProgress)
            {
                mainLabController.customisationTutorial.EndCustomisationTutorial();
            }

            matchInfo.matchType = MatchType.Battle;

            // set the match criteria
            // randomly selct player count, make single battles more probable than others
            int randomCount = _cblManager.playerInfo.playerCreatures.Count;
            if (randomCount > 3)
            {
                randomCount = 3;
            }

            // The count is capped at the number of owned creatures and at 3, then drawn uniformly
            // from 1 up to that cap; with two owned creatures, Single and Double each have a
            // one-in-two chance.
            randomCount = Random.Range(1, randomCount + 1);
            switch (randomCount)
            {
                case 1:
                    matchInfo.matchCreatureCount = MatchCreatureCount.Single;
                    break;
                case 2:
                    matchInfo.matchCreatureCount = MatchCreatureCount.Double;
                    break;
                case 3:
                    matchInfo.matchCreatureCount = MatchCreatureCount.Team;
                    break;
                default:
                    matchInfo.matchCreatureCount = MatchCreatureCount.Single;
                    break;
            }

            // setup player creatures 
            matchInfo.playerCreatures = new CreatureInfo[3];

            matchInfo.opponentCreatures = new CreatureInfo[3];

            // set to first creature by default
            for (int i = 0; i < matchInfo.playerCreatures.Length; i++)
            {
                // Pre-fills every slot with the first owned creature so no slot is null; the level
                // scan below reads all three slots, so this default creature's level also counts.
                matchInfo.playerCreatures[i] = _cblManager.playerInfo.playerCreatures[0];
            }

            // compile a list of used creatures
            _usedCreatures.Clear();
            switch (matchInfo.matchCreatureCount)
            {
                case MatchCreatureCount.Single:
                    // Distinct picks are always possible because the count above never exceeds the
                    // number of owned creatures.
                    matchInfo.playerCreatures[0] = GetRandomPlayerCreature();
                    break;
                case MatchCreatureCount.Double:
                    matchInfo.playerCreatures[0] = GetRandomPlayerCreature();
                    matchInfo.playerCreatures[1] = GetRandomPlayerCreature();
                    break;
                case MatchCreatureCount.Team:
                    matchInfo.playerCreatures[0] = GetRandomPlayerCreature();
                    matchInfo.playerCreatures[1] = GetRandomPlayerCreature();
                    matchInfo.playerCreatures[2] = GetRandomPlayerCreature();
                    break;
            }

            // determine difficulty
            int level = 0;
            for (int i = 0; i < matchInfo.playerCreatures.Length; i++)
            {
                if (matchInfo.playerCreatures[i].stats.level > level)
                {
                    level = matchInfo.playerCreatures[i].stats.level;
                }
            }

            // Maps the highest slot level to difficulty: below 5 is Beginner, 5 to 9 is SemiPro
            // and 10 or more is Pro; a top level of 7 gives SemiPro and opponents at level 15 to
            // 35.
            if (level < 5)
            {
                SetBattleDifficulty(MatchDifficulty.Beginner);
            }
            else if (level >= 5 && level < 10)
            {
                SetBattleDifficulty(MatchDifficulty.SemiPro);
            }
            else if (level >= 10)
            {
                SetBattleDifficulty(MatchDifficulty.Pro);
            }

            // generate creatures and skills
            for (int i = 0; i < 3; i++)
            {
                matchInfo.opponentCreatures[i] = GenerateOpponentCreature(matchInfo.matchDifficulty);
                matchInfo.opponentCreatures[i].creatureIndex = i;
            }

            // random arena
            SetArenaRandomly();

            // load scene!
            PassMatchInfoToCBLmanager();

            // Scene entry goes through the lab controller here, unlike NextBattle, which loads the
            // scene directly.
            mainLabController.EnterTheArena();
        }
        else
        {
            Debug.LogError("Missing mainlabController");
        }
    }

    // for v2
    private CreatureInfo GetRandomPlayerCreature()
    {
        // Rerolls until the index is not yet in _usedCreatures, then records it; this needs more
        // owned creatures than have already been picked.
        int randomCreature = Random.Range(0, _cblManager.playerInfo.playerCreatures.Count);
        while (_usedCreatures.Contains(randomCreature))
        {
            randomCreature = Random.Range(0, _cblManager.playerInfo.playerCreatures.Count);
        }

        _usedCreatures.Add(randomCreature);

        return _cblManager.playerInfo.playerCreatures[randomCreature];
    }

    /// <summary>
    /// A single match against the fixed tutorial creature, fought by the currently selected player
    /// creature in arena 0.
    /// </summary>
    public void PrepareTryBeforeYouBuy()
    {
        mainLabController.DisableCurrentPanel();

        matchInfo.matchType = MatchType.TryBeforeYouBuy;

        matchInfo.matchCreatureCount = MatchCreatureCount.Single;

        // setup player creatures 
        matchInfo.playerCreatures = new CreatureInfo[3];
        matchInfo.opponentCreatures = new CreatureInfo[3];

        // set to first creature by default
        for (int i = 0; i < matchInfo.playerCreatures.Length; i++)
        {
            matchInfo.playerCreatures[i] = _cblManager.playerInfo.playerCreatures[0];
        }
        // Slot 0 becomes the creature at currentCreatureID, overriding the default.
        matchInfo.playerCreatures[0] = _cblManager.playerInfo.playerCreatures[_cblManager.playerInfo.currentCreatureID];

        // super easy opponent
        SetBattleDifficulty(MatchDifficulty.Beginner);
        // These overrides must come after SetBattleDifficulty, which would otherwise leave a
        // random intelligence between 0 and 1.
        matchInfo.opponentAggression = 0.0f;
        matchInfo.opponentIntelligence = 0.0f;
        for (int i = 0; i < 3; i++)
        {
            // All three slots take the creatureInfo of the same tutorial creature.
            matchInfo.opponentCreatures[i] = tryBeforeYouBuyCreature.GetComponent<AiCreatureTutorial>().creatureInfo;
            matchInfo.opponentCreatures[i].creatureIndex = i;
        }

        matchInfo.arenaToLoad = 0;

        // load scene!
        PassMatchInfoToCBLmanager();

        mainLabController.labCamController.DisableRotationCamera();
        mainLabController.labCamController.EnableCamera();
        mainLabController.creatureOverviewPanel.scrollViews[0].GetComponent<UI_ScrollView_Customiser>().CloseSpliceOmatic();

        mainLabController.EnterTheArena();
    }
}
