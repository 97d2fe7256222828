/*
 * Sets up and tears down a battle arena scene. Start gets the shared CBLManager, creating it from
 * a prefab if the scene has none, and chooses the match info. It creates the player and opponent
 * creatures from one of three sources, places the first of each at its spawn point and configures
 * the AI from the match settings. It then loads creature data and starts the AI player and the
 * match. The two transition coroutines fade the screen, unload skill effect audio and either load
 * the next scene or hand over to the battle controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ArenaController : MonoBehaviour
{
    public CBLManager cblManagerPrefab;
    public CBLManager cblManager;

    /// <summary>
    /// Passed to the audio controller in Start to prepare arena-specific audio.
    /// </summary>
    public enum ArenaType { Lab, Animal, Avian, Botanical, Electro, Hydro, Ice, Magma, Rock };
    public enum TransitionType { Restart, Lab, NextBattle};

    public MatchInfo matchInfo;

    /// <summary>
    /// Remembers what cblManager.matchInfo referred to when the arena started; a Restart assigns it
    /// back before reloading.
    /// </summary>
    MatchInfo _matchInfoInitialState;
    SkillDatabase _skillDatabase;
    /// <summary>
    /// Found in Start as a child named "Battle Controller" and needed only for
    /// TransitionType.NextBattle; it stays null when no such child exists.
    /// </summary>
    BattleController _battleController;

    [Header("Match Setup")]
    // The creatureInstantiatePosition is the origin where the creatures will be instantiated. They will be placed by the matchController
    public ArenaType arenaType;
    public Transform creatureInstantiatePosition;
    public Creature playerCreaturePrefab;
    public AiCreature opponentCreaturePrefab;
    public Creature[] playerCreatures;
    public AiCreature[] opponentCreatures;
    public Creature currentPlayerCreature;
    public int currentPlayerCreatureID;
    public AiCreature currentOpponentCreature;
    public int currentOpponentCreatureID;

    public AIPlayer aiPlayer;
    public GameObject playerSpawnPoint;
    public GameObject opponentSpawnPoint;
    public Collider arenaFloor;

    public BattleCamera battleCamera;
    public MatchController matchController;
    public GUIController guiController;
    public ArenaMusicController arenaMusicController;
    public ObjectPool objectPool;

    public float creatureMaterialBoost;
    public float attachmentMaterialBoost;

    public Plinth[] plinths;



    void Start()
    {
        // Find the CBL manager in the scene
        cblManager = FindObjectOfType<CBLManager>();

        if (transform.Find("Battle Controller"))
        {
            _battleController = transform.Find("Battle Controller").GetComponent<BattleController>();
        }

        // Debug/Advice to user, objects require the Cbl manager.
        if (cblManager == null)
        {
            if (Debug.isDebugBuild) Debug.LogWarning("CBL Manager Missing, creating Cbl manager from prefab");
            cblManager = Instantiate(cblManagerPrefab).GetComponent<CBLManager>();
        }

        // A match info set on this component in the inspector takes precedence over the one held
        // by the CBL manager.
        if (matchInfo == null)
        {
            matchInfo = cblManager.matchInfo;
        }

        _matchInfoInitialState = cblManager.matchInfo;

        matchController.ConfigueMatchController();

        _skillDatabase = cblManager.skillDatabase;

        // Prepare the audio manager
        cblManager.audioController.PrepareBattleAudio(arenaType, matchInfo);

        // In this branch the creature counts come from the prefab arrays in matchInfo, so
        // playerCreatures and opponentCreatures must be at least that long.
        if (matchInfo.usePrefabCreatures)
        {
            for (int i = 0; i < matchInfo.prefabPlayerCreatures.Length; i++)
            {
                playerCreatures[i] = Instantiate(playerCreaturePrefab, creatureInstantiatePosition.position, creatureInstantiatePosition.rotation) as Creature;
                playerCreatures[i].creatureInfo = matchInfo.prefabPlayerCreatures[i].creatureInfo;
            }

            for (int i = 0; i < matchInfo.prefabOpponentCreatures.Length; i++)
            {
                opponentCreatures[i] = Instantiate(opponentCreaturePrefab, creatureInstantiatePosition.position, creatureInstantiatePosition.rotation) as AiCreature;
                opponentCreatures[i].creatureInfo = matchInfo.prefabOpponentCreatures[i].creatureInfo;
            }
        }
        else
        {
            // Every player slot gets the same career creature, the one at careerCreatureToLoad.
            // Opponent slots are not instantiated here, so opponentCreatures must already hold
            // objects; each is given the career entry at AiCreatureToLoad and marked as not the
            // player's.
            if (matchInfo.loadCareerCreature)
            {
                for (int i = 0; i < playerCreatures.Length; i++)
                {
                    playerCreatures[i] = Instantiate(playerCreaturePrefab, creatureInstantiatePosition.position, creatureInstantiatePosition.rotation) as Creature;
                    playerCreatures[i].creatureInfo = cblManager.playerInfo.playerCreatures[matchInfo.careerCreatureToLoad];
                }

                for (int i = 0; i < opponentCreatures.Length; i++)
                {
                    opponentCreatures[i].creatureInfo = cblManager.playerInfo.playerCreatures[matchInfo.AiCreatureToLoad];
                    opponentCreatures[i].creatureInfo.isPlayerCreature = false;
                }
            }
            else
            {
                // Default case: one instance per slot, paired by index with
                // matchInfo.playerCreatures and matchInfo.opponentCreatures.
                for (int i = 0; i < playerCreatures.Length; i++)
                {
                    playerCreatures[i] = Instantiate(playerCreaturePrefab, creatureInstantiatePosition.position, creatureInstantiatePosition.rotation) as Creature;
                    playerCreatures[i].creatureInfo = matchInfo.playerCreatures[i];
                }

                for (int i = 0; i < opponentCreatures.Length; i++)
                {
                    opponentCreatures[i] = Instantiate(opponentCreaturePrefab, creatureInstantiatePosition.position, creatureInstantiatePosition.rotation) as AiCreature;
                    opponentCreatures[i].creatureInfo = matchInfo.opponentCreatures[i];
                }
            }
        }


        // The spawn points and floor are looked up by tag, so the scene needs objects tagged
        // PlayerSpawn, OpponentSpawn and ArenaFloor, and the floor object also needs a Collider.
        playerSpawnPoint = GameObject.FindGameObjectWithTag("PlayerSpawn");
        opponentSpawnPoint = GameObject.FindGameObjectWithTag("OpponentSpawn");
        arenaFloor = GameObject.FindGameObjectWithTag("ArenaFloor").gameObject.GetComponent<Collider>();

        currentPlayerCreatureID = 0;
        currentOpponentCreatureID = 0;

        // Only the creature at index 0 on each side is placed and loaded here.
        currentPlayerCreature = playerCreatures[currentPlayerCreatureID];
        currentOpponentCreature = opponentCreatures[currentOpponentCreatureID];

        currentPlayerCreature.transform.position = playerSpawnPoint.transform.position;
        // Faces each creature towards the world origin: a spawn at (0, 0, -5) gives a look
        // direction of (0, 0, 5).
        currentPlayerCreature.transform.rotation = Quaternion.LookRotation(Vector3.zero - playerSpawnPoint.transform.position);
        currentOpponentCreature.transform.position = opponentSpawnPoint.transform.position;
        currentOpponentCreature.transform.rotation = Quaternion.LookRotation(Vector3.zero - opponentSpawnPoint.transform.position);

        guiController.ConfigureGUIController();


        // Setup AI
        if (cblManager.matchInfo.matchType == MatchType.TryBeforeYouBuy)
        {
            // This branch reads cblManager.matchInfo rather than the matchInfo field. In
            // TryBeforeYouBuy the opponent stands at the origin with zero aggression and
            // intelligence, and AIPlayer fires no events for that match type.
            currentOpponentCreature.transform.position = new Vector3(0, 0, 0);
            aiPlayer.aggression.value = 0;
            aiPlayer.intelligence.value = 0;
        }
        else
        {
            aiPlayer.aggression.value = matchInfo.opponentAggression;
            aiPlayer.intelligence.value = matchInfo.opponentIntelligence;

        }


        // Loading happens before the AI starts. StartAiPlayer reads both creatures' skills, and it
        // reads the aggression value set above to fix the reaction time.
        LoadCurrentPlayerCreatureInfo();
        LoadCurrentOpponentCreatureInfo();

        battleCamera.ReceiveTargets(currentPlayerCreature, currentOpponentCreature);

        // Start AI Player
        aiPlayer.StartAiPlayer(currentOpponentCreature);
        // Start Match Logic
        matchController.StartMatch(matchInfo);
    }

    /// <summary>
    /// Loads the info stored in the slot at currentPlayerCreatureID into whatever object
    /// currentPlayerCreature refers to, using the skill database taken from the CBL manager in
    /// Start.
    /// </summary>
    public void LoadCurrentPlayerCreatureInfo()
    {
        currentPlayerCreature.LoadCreatureFromCreatureInfo(playerCreatures[currentPlayerCreatureID].creatureInfo, _skillDatabase);
    }

    public void LoadCurrentOpponentCreatureInfo()
    {
        currentOpponentCreature.LoadCreatureFromCreatureInfo(opponentCreatures[currentOpponentCreatureID].creatureInfo, _skillDatabase);
    }

    /// <summary>
    /// Leaves the battle for the career scene: it stops the battle recording, flags the return on
    /// the CBL manager, fades to black, unloads skill audio and loads the scene by name.
    /// </summary>
    public IEnumerator TransitionToCareer(bool battleCompleted)
    {
        cblManager.customEveryplay.StopRecordingBattle();
        cblManager.returningFromArena = true;

        // Slide the pause panel off the screen quickly
        guiController.uiPausePanelAnimator.Play("PauseSlideOut");

        // Reactivate the animation component
        if (!guiController.uiRoundInfoAnimator.isActiveAndEnabled)
        {
            guiController.uiRoundInfoAnimator.gameObject.SetActive(true);
            guiController.uiRoundInfoAnimator.enabled = true;
        }

        // Fade to black
        guiController.uiRoundInfoAnimator.Play("FadeToBlack");

        // Wait for fade to black
        yield return new WaitForSeconds(0.5f);

        // Unload skill effects audio
        Skill[] skills = FindObjectsOfType<Skill>() as Skill[];

        // Skills with ID 0 are skipped. For the others, the audio of their cast and hit effects is
        // released when those objects carry a SkillEffect.
        for (int i = 0; i < skills.Length; i++)
        {
            if (skills[i].skillID != 0)
            {
                SkillEffect castSkillEffect = skills[i].castSkillEffect.GetComponent<SkillEffect>();

                if (castSkillEffect != null)
                {
                    castSkillEffect.UnloadSkillEffectAudio();
                }

                SkillEffect hitSkillEffect = skills[i].hitSkillEffect.GetComponent<SkillEffect>();

                if (hitSkillEffect != null)
                {
                    hitSkillEffect.UnloadSkillEffectAudio();
                }

                castSkillEffect = null;
                hitSkillEffect = null;
            }
        }


        // Transition to the next scene
        SceneManager.LoadScene("Lab New UI V7 - Career Mode");

        yield return null;
    }

    /// <summary>
    /// Shared exit path for restart, return to the lab and next battle. Time scale and the physics
    /// step are reset first, so the half-second WaitForSeconds below, which uses scaled time, runs
    /// at normal speed even if time was slowed or stopped. 0.02 s is Unity's default 50 Hz fixed
    /// step.
    /// </summary>
    public IEnumerator ArenaTransition(TransitionType transition)
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        cblManager.customEveryplay.StopRecordingBattle();

        if(transition == TransitionType.Lab)
        {
            cblManager.returningFromArena = true;
        }

        guiController.uiPausePanelAnimator.Play("PauseSlideOut");

        // Reactivate the animation component
        if (!guiController.uiRoundInfoAnimator.isActiveAndEnabled)
        {
            guiController.uiRoundInfoAnimator.gameObject.SetActive(true);
            guiController.uiRoundInfoAnimator.enabled = true;
        }

        // Fade to black
        guiController.uiRoundInfoAnimator.Play("FadeToBlack");

        // Wait for fade to black
        yield return new WaitForSeconds(0.5f);

        // Unload skill effects audio
        if (transition != TransitionType.Restart)
        {
            // A restart skips this release; the other transitions free skill effect audio as
            // TransitionToCareer does.
            Skill[] skills = FindObjectsOfType<Skill>() as Skill[];

            for (int i = 0; i < skills.Length; i++)
            {
                if (skills[i].skillID != 0)
                {
                    SkillEffect castSkillEffect = skills[i].castSkillEffect.GetComponent<SkillEffect>();

                    if (castSkillEffect != null)
                    {
                        castSkillEffect.UnloadSkillEffectAudio();
                    }

                    SkillEffect hitSkillEffect = skills[i].hitSkillEffect.GetComponent<SkillEffect>();

                    if (hitSkillEffect != null)
                    {
                        hitSkillEffect.UnloadSkillEffectAudio();
                    }

                    castSkillEffect = null;
                    hitSkillEffect = null;
                }
            }
        }

        switch(transition)
        {
            case TransitionType.Restart:
                // Assigns back the match info captured in Start, then reloads the tutorial scene
                // for TryBeforeYouBuy or otherwise the arena at arenaToLoad.
                cblManager.matchInfo = _matchInfoInitialState;
                if(matchInfo.matchType == MatchType.TryBeforeYouBuy)
                {
                    SceneManager.LoadScene(cblManager.sceneDatabase.tutorial);
                }
                else
                {
                    SceneManager.LoadScene(cblManager.sceneDatabase.battleArenas[cblManager.matchInfo.arenaToLoad]);
                }
                break;
            case TransitionType.NextBattle:
                // No scene is loaded here. BattleController.NextBattle receives the current player
                // creatures and the match difficulty, which needs the "Battle Controller" child
                // found in Start.
                _battleController.NextBattle(playerCreatures, matchInfo.matchDifficulty);
                break;
            case TransitionType.Lab:
                SceneManager.LoadScene(cblManager.sceneDatabase.lab);
                break;
        }

        yield return null;
    }
}
