/*
 * Runs one arena match as a state machine whose states are driven by coroutine Jobs. StartMatch
 * picks an intro path by match type. After that, every assignment to matchState calls ExitState on
 * the old value and EnterState on the new one, which starts the Job for RoundInProgress,
 * BetweenRounds or PostMatch. Each Job's callback sets the next state, so rounds loop until one
 * side reaches the round-win target. After PostMatch, public calls work out DNA winnings and
 * distribution through the shared matchPayout and dnaSplit fields. Static events announce each
 * phase to listeners.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using System;
using UnityEngine.UI;

public class MatchController : MonoBehaviour {

	// Delegates
	public delegate void InMatchHandler();
	/// <summary>
	/// These events are raised without a null check by the Display methods, StartRound paths,
	/// PauseMatch, ResumeMatch, EndMatch, StartCreatureSwap and ResetCreaturesForNextRound, so each
	/// needs at least one subscriber before it fires.
	/// </summary>
	public static event InMatchHandler onRoundIntro;
	public static event InMatchHandler onStartRound;
	public static event InMatchHandler onMatchPaused;
    public static event InMatchHandler onMatchResumed;
	public static event InMatchHandler onKO;
	public static event InMatchHandler onTimeUp;
	public static event InMatchHandler onEndRound;
	public static event InMatchHandler onCreatureSwap;
	public static event InMatchHandler onResetForNextRound;
	public static event InMatchHandler onPostMatch;
	public static event InMatchHandler onPlayerVictory;
	public static event InMatchHandler onPlayerDefeat;

	// onSkillEffectClear
	public static event SkillEffectHandler onClearSkillEffects;
	public delegate void SkillEffectHandler();

	/***** MATCH STATE *****/
	private MatchInfo _matchInfo;
	private MatchState _matchState;
	/// <summary>
	/// Every assignment runs ExitState then EnterState, even when the value is unchanged.
	/// Reassigning RoundInProgress therefore kills the running round Job and starts a fresh one.
	/// Transitions are mostly made from inside the state Jobs' own completion callbacks.
	/// </summary>
	public MatchState matchState {
		get {
			return _matchState;
		} 
		set {
			ExitState (_matchState);
			_matchState = value;
			EnterState (_matchState);
		} 
	}

	/// <summary>
	/// Written by BetweenRounds and later read by ResetCreaturesEnergy and StartCreatureSwap to
	/// decide which creature stays and which is swapped out.
	/// </summary>
	public RoundResult _roundResult;
	private MatchOutcome _matchOutcome;

    // Waits
    private WaitForSeconds _betweenRoundWait = new WaitForSeconds(2.5f);
	private WaitForSeconds _creatureSwapWait = new WaitForSeconds(1.4f);
    private WaitForSeconds _countDownWinningsWait = new WaitForSeconds(0.1f);

    /***** CUTSCENES *****/
    [System.Serializable]
    public class CutsceneSettings
    {
        public bool enableIntroCutscenes = false;
        public Camera cutsceneCamera;
        public Animator cutsceneAnimator;
        public AnimationClip enterArena;
        public AnimationClip flyThrough;
        public AnimationClip pan01;
        public AnimationClip pan02;
        public AnimationClip focusOnPlayer;
        public AnimationClip focusOnOpponent;
        public AnimationClip focusOnPlayerAgain;
        public AnimationClip playerVictory;
        public AnimationClip playerDefeat;
    }

    public CutsceneSettings cutsceneSettings;
    Job lookForInput;
    WaitForSeconds _introWait = new WaitForSeconds(.75f);
    /// <summary>
    /// Filled once in Awake by GenerateAnimationHashes so that Animator.Play can take ints instead
    /// of state-name strings.
    /// </summary>
    int _enterArenaHash;
    int _enterArenaTBYBHash;
    int _focusOnPlayerAgainHash;
    int _creatureSwapHashPlayer;
    int _creatureSwapHashOpponent;
    /// <summary>
    /// Set by LookForInput when the player skips. IntroCutscenesIsFinishing checks it so that a
    /// second TransitiionToIntro is not started.
    /// </summary>
    bool _introSkipped;
    /// <summary>
    /// Set true by BetweenRounds just before StartCreatureSwap, and cleared at the end of that
    /// swap. BetweenRounds polls it before it lets the next round begin.
    /// </summary>
    bool _creatureBeingSwapped;
  
    // Jobs
    Job roundInProgress;
    Job betweenRounds;
    Job postMatch;
    Job dnaToText;
    
	// Match Tracking
	public int roundCounter = 0;
    /// <summary>
    /// In seconds. Forced to 9999 in TestMode and 99999 in TryBeforeYouBuy, and also multiplied by
    /// _maxNumberOfRounds for the time bonus.
    /// </summary>
    public float roundLength;
    float _roundTimer;
    /// <summary>
    /// Unlike _roundTimer, which restarts at zero each round, this sums the time of every round and
    /// feeds the time bonus.
    /// </summary>
    float _matchTimer;
    /// <summary>
    /// Set from the creature count in ConfigueMatchController: 3 rounds and 2 wins for Single or
    /// Double, 5 and 3 for Team.
    /// </summary>
    int _maxNumberOfRounds;
    int _roundWinTarget;
    /// <summary>
    /// Any nonzero value replaces the computed win target.
    /// </summary>
    public int roundWinTargetOverride;

	// Other Variables
	private ArenaController _arenaController;
	private Slider _roundTimerSlider;
    public bool matchPaused = false;

	/// <summary>
	/// Round wins per side. BetweenRounds compares each with _roundWinTarget, and PostMatch
	/// compares them with each other to pick the outcome.
	/// </summary>
	public int playerWin = 0;
	public int opponentWin = 0;

	// Player performace
	private int _playerKOcount = 0;
	private float _maxPlayerDamage = 0;
	private float _maxOpponentDamage = 0;

	// DNA
	private List<float> dnaSplit;

    // Enums
    public enum EnergyResetType
    {
        /// <summary>
        /// Chosen per round by ResetCreaturesEnergy and applied through
        /// Creature.ResetCreatureEnergyLevel.
        /// </summary>
        ResetToStart,   // Reset to start
        Boost,          // Boost up towards a target %
        Maintain        // Maintain the same %
    }

    // Properties
    public MatchInfo.MatchRewards matchPayout;

    // Animators
    public Animator arenaDoor;
    public Animator loadingScreen;
    public Animator theTube;
    int _tubeHash;

    DateTime _startTime;
    DateTime _endTime;
    int BattleCounter;

    public GameplayTutorial gameplayTut;

	/// <summary>
	/// Expects an ArenaController on the parent transform.
	/// </summary>
	void Awake() {
		_arenaController = transform.parent.GetComponent<ArenaController> ();
		GenerateAnimationHashes ();
	}

	/// <summary>
	/// Must run before a match starts, because it sets the round slider range, the round limits and
	/// the cutscene animator overrides. For Career matches the stored outcome starts as OpponentWin
	/// until PostMatch overwrites it on a win or a loss.
	/// </summary>
	public void ConfigueMatchController() {
		_roundTimerSlider = _arenaController.guiController.roundTimer;
		_roundTimerSlider.maxValue = roundLength;
		_roundTimerSlider.value = roundLength;
		_arenaController.guiController.OnRoundTimerSliderValueChange ();

		switch (_arenaController.matchInfo.matchType) {
		case MatchType.Career:
			_arenaController.cblManager.matchInfo.matchOutcome = MatchOutcome.OpponentWin;
			break;
		case MatchType.Battle:
			break;
		case MatchType.Multiplayer:
			break;
		case MatchType.Tutorial:
			break;
        case MatchType.TestMode:
            break;
        case MatchType.TryBeforeYouBuy:
            break;
		default:
			break;
		}
		// Any other creature count leaves _maxNumberOfRounds and _roundWinTarget at their previous
		// values.
		switch (_arenaController.matchInfo.matchCreatureCount) {
		case MatchCreatureCount.Single:
		case MatchCreatureCount.Double:
			_maxNumberOfRounds = 3;
			_roundWinTarget = 2;
			break;
		case MatchCreatureCount.Team:
			_maxNumberOfRounds = 5;
			_roundWinTarget = 3;
			break;
		default:
			break;
		}
		if (roundWinTargetOverride != 0) {
			_roundWinTarget = roundWinTargetOverride;
		}

		// Needs cutsceneSettings.cutsceneAnimator assigned, because its controller is read and
		// replaced.
		SetUpAnimatorClips ();

        // The door and loading-screen animators are looked up by tag only when intro cutscenes
        // will play, since only StartIntroCutscenes and StartIntroTBYB use them.
        if (cutsceneSettings.enableIntroCutscenes)
        {
            arenaDoor = GameObject.FindWithTag("ArenaDoor").GetComponent<Animator>();
            loadingScreen = GameObject.FindWithTag("LoadingScreen").GetComponent<Animator>();
        }	
	}

    /**
        Match Intro 
        ===========
    */

    public void StartMatch(MatchInfo info)
    {
        BattleCounter++;

		_matchInfo = info;

        // The start time is paired with _endTime in PostMatch for the time-spent stat and the
        // analytics duration.
        _startTime = System.DateTime.Now;

		// TestMode, Career, Battle and Multiplayer share the normal start. Tutorial hands control
		// to gameplayTut after half a second. TryBeforeYouBuy runs its own intro. Any other type
		// does nothing.
		switch (_matchInfo.matchType) {
        case MatchType.TestMode:
			StartMatchNormal ();
            break;
		case MatchType.Career:
			StartMatchNormal ();
			break;
		case MatchType.Battle:
			StartMatchNormal ();
			break;
        case MatchType.Multiplayer:
            StartMatchNormal();
            break;
        case MatchType.Tutorial:
            StartCoroutine(StartTutorial());
            break;
        case MatchType.TryBeforeYouBuy:
            StartTryBeforeYouBuy();
            break;
		default:
			break;
		}

    }

	/// <summary>
	/// On the cutscene path the round is not started here; only the intro begins. Without
	/// cutscenes, the round counter is set and the state goes straight to RoundInProgress.
	/// </summary>
	void StartMatchNormal() {
        if (_matchInfo.matchType == MatchType.TestMode)
        {
            roundLength = 9999;
        }

        if (cutsceneSettings.enableIntroCutscenes)
        {
            StartCoroutine(StartIntroCutscenes());
        }
        else
        {
            // Disable all cutscene related stuff here
            cutsceneSettings.cutsceneAnimator.enabled = false;
            DisableCutsceneCamera();
            // The intro music is unloaded because no intro plays on this path.
            Fabric.FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ IntroMusic", false);
            roundCounter = 1;
            StartRound();
        }
	}

    IEnumerator StartTutorial()
    {
        yield return new WaitForSeconds(0.5f);
        gameplayTut.StartTutorial();
    }

    /// <summary>
    /// The type check always holds here, since StartMatch calls this only for TryBeforeYouBuy. No
    /// round is started in this method.
    /// </summary>
    void StartTryBeforeYouBuy()
    {
        if(_matchInfo.matchType == MatchType.TryBeforeYouBuy)
        {
            roundLength = 99999;
        }

        StartCoroutine(StartIntroTBYB());
    }

    /**
        State Machine
        =============
    */

	void EnterState( MatchState stateEntered)
	{
		// Each Job's callback sets the next state, which chains RoundInProgress into
		// BetweenRounds, and BetweenRounds into either RoundInProgress or PostMatch. PreMatch and
		// TutorialPaused start nothing, so entering TutorialPaused simply leaves the round Job
		// killed by ExitState.
		switch (stateEntered) {
		case MatchState.PreMatch:
			break;
		case MatchState.RoundInProgress:
			// roundLength is read when the state is entered, so changing it mid-round only affects
			// the next round.
			roundInProgress = new Job( RoundInProgress( roundLength, () => { matchState = MatchState.BetweenRounds; }));
			break;
		case MatchState.BetweenRounds:
			betweenRounds = new Job (BetweenRounds (() => { matchState = MatchState.RoundInProgress; }, () => { matchState = MatchState.PostMatch; }));
			break;
        case MatchState.TutorialPaused:
            break;
		case MatchState.PostMatch:
			// PostMatch gets an empty callback, so no state follows it automatically. The rest of
			// the match end is driven by public calls.
			postMatch = new Job(PostMatch(() => {}));
			break;
		}		
	}
		
	/// <summary>
	/// Kills the Job of the state being left, so the previous state's coroutine stops before the
	/// next one starts.
	/// </summary>
	void ExitState( MatchState stateExited)
	{
		switch (stateExited) {
		case MatchState.RoundInProgress:
			if (roundInProgress != null) {
				roundInProgress.kill ();
			}
			break;
		case MatchState.BetweenRounds:
			if (roundInProgress != null) {
				betweenRounds.kill ();
			}
			break;
		case MatchState.PostMatch:
			if (roundInProgress != null) {
				postMatch.kill ();
			}
			break;
		}
	}

    /**
        Round End
        =========   
    */

    IEnumerator RoundInProgress(float roundTimeIn, Action OnComplete) {
		// In a Tutorial the round has no timer or KO check. It just idles until the state changes,
		// which kills this Job anyway.
		if (_matchInfo.matchType != MatchType.Tutorial) {
			_arenaController.guiController.uiGameplayPanel.SetActive (true);                      
			// Adds each new round's starting energy of the opposing creature.
			_maxPlayerDamage += _arenaController.currentOpponentCreature.battleStats.energy;
			_maxOpponentDamage += _arenaController.currentPlayerCreature.battleStats.energy;

            // TryBeforeYouBuy raises onStartRound without showing the battle panel.
            if (_matchInfo.matchType != MatchType.TryBeforeYouBuy)
            {
                DisplayBattle();
            }
            else
            {
                onStartRound();
            }

			_roundTimer = 0f;
			float secondTimer = 0f;

			// The loop ends when time runs out or either creature's energy reaches zero.
			// secondTimer limits slider updates to about once per second; for example, with
			// roundTimeIn 60 the first update shows roughly 59 once just over a second has passed.
			_roundTimerSlider.value = roundTimeIn;
			while (_roundTimer < roundTimeIn && _arenaController.currentPlayerCreature.battleStats.energy > 0 && _arenaController.currentOpponentCreature.battleStats.energy > 0) {				
				_roundTimer += Time.deltaTime;
                _matchTimer += Time.deltaTime;
				secondTimer += Time.deltaTime;
				if (secondTimer >= 1) {
					_roundTimerSlider.value = roundTimeIn - _roundTimer;
					secondTimer = 0;
				}
				yield return null;
			}			
			// The callback moves the state to BetweenRounds, and ExitState then kills this Job, so
			// this must be the last step.
			if (OnComplete != null) {
				OnComplete();				
			}
		} else {          
			while (matchState == MatchState.RoundInProgress) {				
				yield return null;
			}
		}
    }

	IEnumerator BetweenRounds(Action OnCompleteContinue, Action OnCompleteEndOfGame) {
		onEndRound();

		// Any creature at or below zero counts as a KO. Energies are compared as raw values, so if
		// both are at zero the player's is not greater and the round goes to the opponent.
		if (_arenaController.currentPlayerCreature.battleStats.energy <= 0 || _arenaController.currentOpponentCreature.battleStats.energy <= 0) {
			if (_arenaController.currentPlayerCreature.battleStats.energy > _arenaController.currentOpponentCreature.battleStats.energy) {
				_roundResult = RoundResult.PlayerVictoryKO;
				_arenaController.battleCamera.SwitchToRoundOverPreset(false);
                _arenaController.currentPlayerCreature.celebrateTowardsCamera = true;
                _playerKOcount++;
			} else {
				_roundResult = RoundResult.OpponentVictoryKO;
				_arenaController.battleCamera.SwitchToRoundOverPreset(true);
                _arenaController.currentOpponentCreature.celebrateTowardsCamera = true;
            }
            // Display KO and time buffer
            DisplayKO();
			// Brief slow motion on a KO: 0.0075 scaled seconds at a time scale of 0.0025 lasts
			// about 3 real seconds. fixedDeltaTime is scaled by the same factor (0.02 × 0.0025 =
			// 0.00005) so physics steps keep pace, and both values are restored afterwards.
			Time.timeScale = 0.0025f;
			Time.fixedDeltaTime = 0.00005f;
			yield return new WaitForSeconds (0.0075f);
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			// Holds the result until the battle camera's end-of-round sequence finishes.
			while (_arenaController.battleCamera.endOfRoundActive) {				
				yield return null;
			}
			yield return _betweenRoundWait;
		} else {
			// Time ran out with neither side at zero. Equal energy is a draw, which adds no win.
			// Lowering roundCounter offsets the IncreaseRoundCounter call below, so the replayed
			// round keeps its number.
			if (_arenaController.currentPlayerCreature.battleStats.energy == _arenaController.currentOpponentCreature.battleStats.energy) {
				_roundResult = RoundResult.Draw;
                DisplayDraw();
				roundCounter--;
			} else {
				if (_arenaController.currentPlayerCreature.battleStats.energy > _arenaController.currentOpponentCreature.battleStats.energy) {
					_roundResult = RoundResult.PlayerVictoryTKO;
					_arenaController.battleCamera.SwitchToRoundOverPreset(false);
					_arenaController.currentPlayerCreature.celebrateTowardsCamera = true;
				} else {
					_roundResult = RoundResult.OpponentVictoryTKO;
					_arenaController.battleCamera.SwitchToRoundOverPreset(true);
					_arenaController.currentOpponentCreature.celebrateTowardsCamera = true;
				}
                DisplayTimeUp();
			}
			yield return _betweenRoundWait;
		}
        // Stops the AI creature's current action Job before creatures are reset or swapped.
        if(_arenaController.aiPlayer.currentCreature !=null && _arenaController.aiPlayer.currentCreature.currentJob != null)
        {
            _arenaController.aiPlayer.currentCreature.currentJob.kill();
        }		
		
		// A side ends the match only when its wins equal the target exactly. For example, with a
		// Team target of 3, a 3–1 score calls the end-of-game callback, which sets PostMatch, and
		// ExitState then kills this Job.
		if (_roundResult == RoundResult.PlayerVictoryKO || _roundResult == RoundResult.PlayerVictoryTKO) {
            _arenaController.cblManager.audioController.CreaturePositive();
            playerWin++;
			IncreasePlayerRounderCounter ();
			if (playerWin == _roundWinTarget) {
				if (OnCompleteEndOfGame != null) {
					OnCompleteEndOfGame ();
				}
			}
		} else if (_roundResult == RoundResult.OpponentVictoryKO || _roundResult == RoundResult.OpponentVictoryTKO) {
            _arenaController.cblManager.audioController.CreatureNegative();
            opponentWin++;
			IncreaseOpponentRounderCounter ();
			if (opponentWin == _roundWinTarget) {
				if (OnCompleteEndOfGame != null) {
					OnCompleteEndOfGame ();
				}
			}
		}

		// Only continue when neither side has reached the target.
		if (playerWin < _roundWinTarget && opponentWin < _roundWinTarget) {
            IncreaseRoundCounter();
			// In Single matches both creatures are reset for the next round. In Double and Team
			// matches a draw also just resets, while a decided round swaps out the losing
			// creature.
			switch (_matchInfo.matchCreatureCount) {
			case MatchCreatureCount.Single:
				if (Debug.isDebugBuild) {
					Debug.Log ("going to next round  - single match");
				}
				_arenaController.guiController.uiRoundInfoAnimator.Play ("BlackFadePreBattle");
				yield return new WaitForSeconds (.4f);
				_arenaController.battleCamera.ResetToGameplayPreset ();
				ResetCreaturesForNextRound ();
                yield return new WaitForSeconds (.25f);
                break;
			case MatchCreatureCount.Double:
			case MatchCreatureCount.Team:
				if (_roundResult == RoundResult.Draw) {
					if (Debug.isDebugBuild) {
						Debug.Log ("going to next round  - double match draw");
					}
					_arenaController.guiController.uiRoundInfoAnimator.Play ("BlackFadePreBattle");
					yield return new WaitForSeconds (.4f);
					_arenaController.battleCamera.ResetToGameplayPreset ();
					ResetCreaturesForNextRound ();
					yield return new WaitForSeconds (.25f);
				} else {
					if (Debug.isDebugBuild) {
						Debug.Log ("going to next round  - double match creature being swapped");
					}
					_creatureBeingSwapped = true;
					_arenaController.guiController.uiRoundInfoAnimator.Play ("BlackFadePreBattle");					
					yield return new WaitForSeconds (.4f);
					_arenaController.battleCamera.ResetToGameplayPreset ();
					ResetCreaturesForNextRound ();
					yield return new WaitForSeconds (.25f);					
					StartCoroutine (StartCreatureSwap ());					
}				break;
			}

			// Wait for the swap coroutine to clear the flag, then for both creatures to be back in
			// the Waiting state, before the round intro plays.
			while (_creatureBeingSwapped) {
				if (Debug.isDebugBuild) {
					Debug.Log ("creature being swapped");
				}
				yield return null;
			}
			while (_arenaController.currentPlayerCreature.creatureState != Creature.CreatureState.Waiting || _arenaController.currentOpponentCreature.creatureState != Creature.CreatureState.Waiting) {
                yield return null;
			}
            DisplayRoundInfo ();
            yield return new WaitForSeconds(1.5f);
            if (_arenaController.aiPlayer != null)
                _arenaController.aiPlayer.enabled = true;
            // Continue to next round 
            if (OnCompleteContinue != null)
            {
                // This sets RoundInProgress, which kills this Job through ExitState, and yield
                // break ends it in any case.
                OnCompleteContinue();
                yield break;
            }
        }
	}

    /**
        Post Match
        =========   
    */


    IEnumerator PostMatch(Action OnComplete) {
        // Everyplay metadata and the time-spent stat are set from this match before the outcome is
        // decided.
        _endTime = System.DateTime.Now;
        Everyplay.SetThumbnailTargetTextureHeight(1920);
        Everyplay.SetThumbnailTargetTextureWidth(1080);
        Everyplay.SetMetadata("Arena", _arenaController.arenaType);
        Everyplay.SetMetadata("Difficulty", _matchInfo.matchDifficulty);
        Everyplay.SetMetadata("Match Result", _matchInfo.matchOutcome);
        _arenaController.cblManager.playerInfo.stats.timeSpentInBattle += (float)(_endTime.Subtract(_startTime).TotalSeconds);
		_arenaController.guiController.uiGameplayPanel.SetActive (false);
		_arenaController.guiController.PrepareSocialShare ();
        // Each finished match gives one level point. A win adds 1 + difficulty more; for example,
        // a difficulty whose enum value is 2 gives winPoints +3 and levelPoints +4 in total.
        _arenaController.cblManager.playerInfo.stats.levelPoints += 1;
		// The outcome comes from round wins alone. Equal counts are a draw, which only raises the
		// draws stat and leaves the stored matchInfo outcome unchanged.
		if (playerWin > opponentWin) {
			DisplayYouWin ();
			_matchOutcome = MatchOutcome.PlayerWin;
			_arenaController.cblManager.playerInfo.stats.wins++;
			_arenaController.cblManager.playerInfo.stats.winPoints += 1 + (int) _matchInfo.matchDifficulty;
			_arenaController.cblManager.playerInfo.stats.levelPoints += 1 + (int) _matchInfo.matchDifficulty;
			_arenaController.cblManager.matchInfo.matchOutcome = MatchOutcome.PlayerWin;
			UnlockArenaMedal ();
		} else if (opponentWin > playerWin) {
			DisplayYouLose ();
			_matchOutcome = MatchOutcome.OpponentWin;
			_arenaController.cblManager.playerInfo.stats.losses++;
			_arenaController.cblManager.matchInfo.matchOutcome = MatchOutcome.OpponentWin;
		} else {
			_matchOutcome = MatchOutcome.Draw;
			_arenaController.cblManager.playerInfo.stats.draws++;
		}

        // The analytics payload. The arena entry is taken from sceneDatabase.battleArenas, indexed
        // by arenaToLoad.
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["battle_matchType"] = _matchInfo.matchType.ToString();
        dict["battle_creatureCount"] = _matchInfo.matchCreatureCount.ToString();
        dict["battle_difficulty"] = _matchInfo.matchDifficulty.ToString();
        dict["battle_arena"] = _arenaController.cblManager.sceneDatabase.battleArenas[(int)_matchInfo.arenaToLoad];
        dict["battle_result"] = _matchOutcome.ToString();
        dict["battle_time"] = _endTime.Subtract(_startTime).TotalSeconds;
        TrackActivity.TrackCustomDictionary("Battle_Complete", dict);

        yield return _betweenRoundWait;
        DisplaySharePanel();									
    }

	/// <summary>
	/// Only Battle matches set a medal. The rating stored for this arena and creature count is
	/// difficulty + 1, written whatever value was there before.
	/// </summary>
	void UnlockArenaMedal() {
		if (_matchInfo.matchType == MatchType.Battle) {
			_arenaController.cblManager.playerInfo.arenaData [(int)_matchInfo.arenaToLoad].arenaRating [(int)(_matchInfo.matchCreatureCount)] = ((int)_matchInfo.matchDifficulty + 1);
		}		
	}

    /// <summary>
    /// The order matters: recording stops, the payout is computed, and then the winnings panel
    /// animates it.
    /// </summary>
    public void StartDNAdistribution()
    {
        // Stop Everyplay recording as battle is over
        _arenaController.cblManager.customEveryplay.StopRecordingBattle();

        CalculateDNAWinnings ();
        DisplayDNAWinnings ();
    }

	/// <summary>
	/// The result bonus is picked by outcome. Any other outcome value leaves resultBonus as it was.
	/// </summary>
	void CalculateDNAWinnings() {
		switch (_matchOutcome) {
		case MatchOutcome.Draw:
			matchPayout.resultBonus = _matchInfo.matchRewards.drawBonus;
			break;
		case MatchOutcome.PlayerWin:
			matchPayout.resultBonus = _matchInfo.matchRewards.winBonus;
			break;
		case MatchOutcome.OpponentWin:
			matchPayout.resultBonus = _matchInfo.matchRewards.loseBonus;
			break;
		default:
			break;
		}

		// The time bonus applies only to a player win and rewards unused time. For example, 3
		// rounds × 60 seconds = 180; after 76 seconds of play that leaves 104, and at a rate of
		// 0.5 the bonus is 52.
		if (_matchOutcome == MatchOutcome.PlayerWin) {
			float timeBonus = _maxNumberOfRounds * roundLength;
			timeBonus -= _matchTimer;
			matchPayout.timeBonus = Mathf.Round(timeBonus * _matchInfo.matchRewards.timeBonus);
		} else {
			matchPayout.timeBonus = 0; 
		}

		matchPayout.performanceBonus = _matchInfo.matchRewards.performanceBonus * _playerKOcount;
		matchPayout.roundBonus = playerWin * _matchInfo.matchRewards.roundBonus;
		// Derived from roundBonus, not from the total. It is added to matchBonus as one more term.
		matchPayout.difficultyMultiplier = matchPayout.roundBonus * _matchInfo.matchRewards.difficultyMultiplier;
		// All terms are added onto whatever matchBonus already holds.
		matchPayout.matchBonus += matchPayout.resultBonus;
		matchPayout.matchBonus += matchPayout.timeBonus;
		matchPayout.matchBonus += matchPayout.performanceBonus;
		matchPayout.matchBonus += matchPayout.roundBonus;
		matchPayout.matchBonus += matchPayout.difficultyMultiplier;
	}

	// Could improve this logic a bit later on to allow the player to make more decisions with their matchwinnings
	// Seems too complicated for now.
	public void CalculateDNADistribution() {
		dnaSplit = new List<float>();
		int xDNAAmount = Mathf.RoundToInt((matchPayout.matchBonus / 100) * 49);	
		int yDNAAmount = Mathf.RoundToInt ((matchPayout.matchBonus / 100) * 17);
		int zDNAAmount = Mathf.RoundToInt ((matchPayout.matchBonus / 100) * 34);
		dnaSplit.Add (0);
		dnaSplit.Add (xDNAAmount);
		dnaSplit.Add (yDNAAmount);
		dnaSplit.Add (zDNAAmount);
		DisplayDNADistribution (dnaSplit);
	}

	/// <summary>
	/// Must follow CalculateDNADistribution, because dnaSplit is created there. Each call doubles
	/// again, so two calls multiply by four.
	/// </summary>
	public void DoubleDnaWinnings () {
		matchPayout.matchBonus *= 2;
		for (int i = 0; i < dnaSplit.Count; i++) {
			dnaSplit [i] = dnaSplit [i] * 2;
		}
		DisplayDNADistribution (dnaSplit);
	}

	/// <summary>
	/// Adds split slots 1–3 to the player's balances and saves. It needs dnaSplit from
	/// CalculateDNADistribution.
	/// </summary>
	public void GivePlayerDNA() {		
		_arenaController.cblManager.playerInfo.xDNA += (int)dnaSplit[1];
		_arenaController.cblManager.playerInfo.yDNA += (int)dnaSplit[2];
		_arenaController.cblManager.playerInfo.zDNA += (int)dnaSplit[3];
		_arenaController.cblManager.playerInfo.EncryptedXmlSave();
	}

    public void IncreaseRoundCounter()
    {
        roundCounter++;
    }

	public void StartRound() {
		matchState = MatchState.RoundInProgress;
	}

    /// <summary>
    /// Entering TutorialPaused kills the round Job through ExitState. ResumeMatchTutorial starts a
    /// new one.
    /// </summary>
    public void PauseMatchTutorial()
    {
        matchState = MatchState.TutorialPaused;
    }

    public void ResumeMatchTutorial()
    {
        matchState = MatchState.RoundInProgress;
    }

    /// <summary>
    /// This only sets the flag and raises the event. The round coroutine here does not read
    /// matchPaused.
    /// </summary>
    public void PauseMatch()
    {
        matchPaused = true;
        onMatchPaused();
    }

    public void ResumeMatch()
    {
        matchPaused = false;
        onMatchResumed();
    }

	public void EndMatch() {
		// The flag is set before the transition coroutine starts.
		_arenaController.cblManager.returningFromArena = true;
        StartCoroutine(_arenaController.ArenaTransition(ArenaController.TransitionType.Lab));
		onPostMatch ();
	}

	public void EnableCutsceneCamera ()
	{
		cutsceneSettings.cutsceneCamera.enabled = true;
		_arenaController.battleCamera.DisableBattleCamera ();
	}

	public void DisableCutsceneCamera ()
	{
		_arenaController.battleCamera.EnableBattleCamera ();
		cutsceneSettings.cutsceneAnimator.enabled = false;
		cutsceneSettings.cutsceneCamera.enabled = false;
	}

    /// <summary>
    /// Energy is reset before onResetForNextRound is raised, then skill effects are cleared and a
    /// full garbage collection is forced between rounds.
    /// </summary>
    public void ResetCreaturesForNextRound()
    {
        ResetCreaturesEnergy();
        onResetForNextRound();
        ClearSkillEffects();
        System.GC.Collect();
    }

    /// <summary>
    /// The round loser is pulled out through the tube and the next creature in that side's list is
    /// dropped in. A player win swaps the opponent, otherwise the player's creature is swapped;
    /// draws never reach here. Incrementing the current creature ID needs another entry in the
    /// creature list.
    /// </summary>
    IEnumerator StartCreatureSwap()
    {
        yield return new WaitForEndOfFrame();
        _arenaController.guiController.uiGameplayPanel.SetActive(false);
        _arenaController.guiController.uiRoundInfoAnimator.enabled = true;
        onCreatureSwap();
        _arenaController.guiController.ShowCreatureSwapPanel();
        cutsceneSettings.cutsceneAnimator.enabled = true;
        bool playerGettingSucked;
        Creature creatureToGetSucked;
        if (_roundResult == RoundResult.PlayerVictoryKO || _roundResult == RoundResult.PlayerVictoryTKO)
        {
            playerGettingSucked = false;
            cutsceneSettings.cutsceneAnimator.Play(_creatureSwapHashOpponent);
            creatureToGetSucked = _arenaController.currentOpponentCreature;
            theTube.gameObject.transform.position = _arenaController.opponentSpawnPoint.transform.position;
        }
        else
        {
            playerGettingSucked = true;
            cutsceneSettings.cutsceneAnimator.Play(_creatureSwapHashPlayer);
            creatureToGetSucked = _arenaController.currentPlayerCreature;
            theTube.gameObject.transform.position = _arenaController.playerSpawnPoint.transform.position;
        }
        theTube.Play(_tubeHash);
        creatureToGetSucked.GetSuckedUp();
        yield return _creatureSwapWait;
        creatureToGetSucked.gameObject.SetActive(false);
        if (playerGettingSucked)
        {
            _arenaController.currentPlayerCreatureID++;
            _arenaController.currentPlayerCreature = _arenaController.playerCreatures[_arenaController.currentPlayerCreatureID];
            _arenaController.currentPlayerCreature.transform.position = _arenaController.playerSpawnPoint.transform.position;
            // The new creature faces the world origin from its spawn point.
            _arenaController.currentPlayerCreature.transform.rotation = Quaternion.LookRotation(Vector3.zero - _arenaController.playerSpawnPoint.transform.position);
            _arenaController.LoadCurrentPlayerCreatureInfo();
            _arenaController.guiController.ConfigureGUIController();
            _arenaController.currentPlayerCreature.gameObject.SetActive(true);
            // The opponent links are re-set in both directions so that each creature targets the
            // new one.
            _arenaController.currentPlayerCreature.opponentCreature = _arenaController.currentOpponentCreature;
            _arenaController.currentOpponentCreature.opponentCreature = _arenaController.currentPlayerCreature;
            yield return new WaitForEndOfFrame();
            _arenaController.currentPlayerCreature.GetSuckedDown();
            _arenaController.currentPlayerCreature.creatureState = Creature.CreatureState.Waiting;
        }
        else
        {
            _arenaController.currentOpponentCreatureID++;
            _arenaController.currentOpponentCreature = _arenaController.opponentCreatures[_arenaController.currentOpponentCreatureID];
            _arenaController.currentOpponentCreature.transform.position = _arenaController.opponentSpawnPoint.transform.position;
            _arenaController.currentOpponentCreature.transform.rotation = Quaternion.LookRotation(Vector3.zero - _arenaController.opponentSpawnPoint.transform.position);
            _arenaController.LoadCurrentOpponentCreatureInfo();
            _arenaController.guiController.ConfigureGUIController();
            _arenaController.currentOpponentCreature.gameObject.SetActive(true);
            _arenaController.currentOpponentCreature.opponentCreature = _arenaController.currentPlayerCreature;
            _arenaController.currentPlayerCreature.opponentCreature = _arenaController.currentOpponentCreature;
            yield return new WaitForEndOfFrame();
            _arenaController.currentOpponentCreature.GetSuckedDown();
            _arenaController.currentOpponentCreature.creatureState = Creature.CreatureState.Waiting;
            // Only the opponent branch restarts the AI, with the newly active creature.
            _arenaController.aiPlayer.StartAiPlayer(_arenaController.currentOpponentCreature);
        }
        yield return _creatureSwapWait;
        _arenaController.battleCamera.ReceiveTargets(_arenaController.currentPlayerCreature, _arenaController.currentOpponentCreature);
        DisableCutsceneCamera();
        cutsceneSettings.cutsceneAnimator.enabled = false;
        // Clearing this releases BetweenRounds, which waits on it.
        _creatureBeingSwapped = false;
    }

	/// <summary>
	/// In Single matches or after a draw, both creatures return to start energy. Otherwise only the
	/// round winner is adjusted, because the loser is swapped out. For example, energy 30 against a
	/// stat of 120 gives 25 percent, so the winner gets a Boost, while 50 percent or more keeps its
	/// share.
	/// </summary>
	void ResetCreaturesEnergy () {
		if ((_matchInfo.matchCreatureCount == MatchCreatureCount.Single) || _roundResult == RoundResult.Draw) {			
			_arenaController.currentOpponentCreature.ResetCreatureEnergyLevel (EnergyResetType.ResetToStart);
			_arenaController.currentPlayerCreature.ResetCreatureEnergyLevel (EnergyResetType.ResetToStart);
		} else {
			Creature focusedCreature;
			if (_roundResult == RoundResult.PlayerVictoryKO || _roundResult == RoundResult.PlayerVictoryTKO) {
				focusedCreature = _arenaController.currentPlayerCreature;
			} else {
				focusedCreature = _arenaController.currentOpponentCreature;
			}
			float currentEnergy = focusedCreature.battleStats.energy / focusedCreature.creatureInfo.stats.energy;
			currentEnergy *= 100;
			if (currentEnergy < 50) {
				focusedCreature.ResetCreatureEnergyLevel (EnergyResetType.Boost);
			} else {
				focusedCreature.ResetCreatureEnergyLevel (EnergyResetType.Maintain);
			}
		}
	}

	public void ClearSkillEffects()
	{
		if (onClearSkillEffects != null) {
			onClearSkillEffects();
		}
	}  
    
    /// <summary>
    /// The strings must match state names in the cutscene and tube animator controllers.
    /// </summary>
    void GenerateAnimationHashes ()
    {
        _enterArenaHash = Animator.StringToHash("Enter Arena");
        _enterArenaTBYBHash = Animator.StringToHash("Enter Arena Try Before You Buy");
        _focusOnPlayerAgainHash = Animator.StringToHash("Focus On Player Again");
        _creatureSwapHashOpponent = Animator.StringToHash("CreatureSwap_Opponent");
        _creatureSwapHashPlayer = Animator.StringToHash("CreatureSwap_Player");
        _tubeHash = Animator.StringToHash("SuckCreature");
    }
    
    /// <summary>
    /// Wraps the cutscene animator's controller in an override. Each clip that is set replaces the
    /// named default clip, and a missing clip keeps the default and logs a warning.
    /// </summary>
    void SetUpAnimatorClips ()
    {
        AnimatorOverrideController aoc = new AnimatorOverrideController();
        aoc.runtimeAnimatorController = cutsceneSettings.cutsceneAnimator.runtimeAnimatorController;
        if (cutsceneSettings.flyThrough)
        {
            aoc["Enter_Arena_Cam"] = cutsceneSettings.flyThrough;
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning(cutsceneSettings.flyThrough + "missing, using default flythrough");
            }
        }
        if (cutsceneSettings.pan01)
        {
            aoc["Pan_Default_01"] = cutsceneSettings.pan01;
        }
        else
        {
            Debug.LogWarning(cutsceneSettings.pan01 + "missing");
        }
        if (cutsceneSettings.pan02)
        {
            aoc["Pan_Default_02"] = cutsceneSettings.pan02;
        }
        else
        {
            Debug.LogWarning(cutsceneSettings.pan02 + "missing");
        }
        if (cutsceneSettings.focusOnPlayer)
        {
            aoc["FocusOnPlayer_Default"] = cutsceneSettings.focusOnPlayer;
        }
        else
        {
            Debug.LogWarning(cutsceneSettings.focusOnPlayer + "missing");
        }
        if (cutsceneSettings.focusOnOpponent)
        {
            aoc["FocusOnOpponent_Default"] = cutsceneSettings.focusOnOpponent;
        }
        else
        {
            Debug.LogWarning(cutsceneSettings.focusOnOpponent + "missing");
        }
        if (cutsceneSettings.focusOnPlayerAgain)
        {
            aoc["FocusOnPlayerAgain_Default"] = cutsceneSettings.focusOnPlayerAgain;
        }
        else
        {
            Debug.LogWarning(cutsceneSettings.focusOnPlayerAgain + "missing");
        }
        cutsceneSettings.cutsceneAnimator.runtimeAnimatorController = aoc as RuntimeAnimatorController;
    }

    /// <summary>
    /// The arena door opens and the loading screen lifts. rnd.Next(1, 50) yields 1–49, and 24 of
    /// those values are even, so the snigger plays a little under half the time. The LookForInput
    /// Job then watches for a skip.
    /// </summary>
    IEnumerator StartIntroCutscenes()
    {
        yield return new WaitForEndOfFrame();
        cutsceneSettings.cutsceneAnimator.enabled = true;
        _arenaController.guiController.uiRoundInfoAnimator.enabled = true;
        arenaDoor.Play("Arena_Door_Open");
        loadingScreen.Play("LoadingScreenUp");
        System.Random rnd = new System.Random();
        int grr = rnd.Next(1, 50);
        if (grr % 2 == 0)
            _arenaController.cblManager.audioController.CreatureSnigger();
        cutsceneSettings.cutsceneAnimator.Play(_enterArenaHash);
        lookForInput = new Job(LookForInput());
    }

    /// <summary>
    /// Same opening as the normal intro but with its own camera state, no random sound and no skip
    /// watcher.
    /// </summary>
    IEnumerator StartIntroTBYB()
    {
        yield return new WaitForEndOfFrame();
        cutsceneSettings.cutsceneAnimator.enabled = true;
        _arenaController.guiController.uiRoundInfoAnimator.enabled = true;
        arenaDoor.Play("Arena_Door_Open");
        loadingScreen.Play("LoadingScreenUp");
        cutsceneSettings.cutsceneAnimator.Play(_enterArenaTBYBHash);
    }
    /**
       UI Logic
       ===================================================================================== 
   */

    public void DisplayRoundInfo()
    {
        onRoundIntro();
        _arenaController.guiController.ShowRoundPanel(roundCounter);      
    }

    public void DisplayBattle()
    {
        onStartRound();
        _arenaController.guiController.ShowBattlePanel();      
    }

    void DisplayTimeUp()
    {
        onTimeUp();  
        _arenaController.guiController.ShowTimeUpPanel();        
    }

    /// <summary>
    /// The draw panel raises no event.
    /// </summary>
    void DisplayDraw()
    {     
        _arenaController.guiController.ShowDrawPanel();     
    }

    void DisplayKO()
    {
        onKO();
        _arenaController.guiController.ShowKOPanel();     
    }

    void DisplayYouWin()
    {
        onPlayerVictory();
        _arenaController.guiController.ShowWinPanel();      
    }

    void DisplayYouLose()
    {
        onPlayerDefeat();
        _arenaController.guiController.ShowLosePanel();       
    }

    void DisplaySharePanel()
    {
        _arenaController.guiController.ShowSharePanel();     
    }

    void DisplayDNAWinnings() {
        _arenaController.guiController.ShowDNAWinningsPanel();
        Job jobTwo = new Job (CountDownWinnings ());
    }

    void DisplayDNADistribution(List<float> split) {
        _arenaController.guiController.ShowDNADistributionPanel ();
        Job jobTwo = new Job (CountDownDistribution (split));
    }

	/// <summary>
	/// For Team matches, winnings sliders 1–4 get larger maximum values. Slots animate one at a
	/// time, and any key or new touch fills every slot at once. Slot i advances while its Job is
	/// still running, because DNAToText writes the final value one frame before it ends. rewards
	/// has six entries, so the winnings text array must not be longer.
	/// </summary>
	IEnumerator CountDownWinnings() {
		if (_matchInfo.matchCreatureCount == MatchCreatureCount.Team) {
			_arenaController.guiController.uiDNAWinningsSliders [1].maxValue = 300f;
			_arenaController.guiController.uiDNAWinningsSliders [2].maxValue = 200f;
			_arenaController.guiController.uiDNAWinningsSliders [3].maxValue = 150f;
			_arenaController.guiController.uiDNAWinningsSliders [4].maxValue = 300f;
		}

        bool finished = false;
        int i = 0;

		List<float> rewards = new List<float>();
		rewards.Add(matchPayout.resultBonus);
		rewards.Add(matchPayout.performanceBonus);
		rewards.Add(matchPayout.timeBonus);
		rewards.Add(matchPayout.roundBonus);
		rewards.Add(matchPayout.difficultyMultiplier);
		rewards.Add(matchPayout.matchBonus);

		// Creates dnaToText before the loop so that its running flag can be read on the first
		// pass. CountDownDistribution also relies on this Job existing.
		dnaToText = new Job (DNAToText (_arenaController.guiController.uiDNAWinningsTexts [0], 0, 0, _arenaController.guiController.uiDNAWinningsSliders[0]), false);

        while (!finished)
        {
			if (Input.anyKeyDown) {
				WinningsToTextInstantly (rewards);
				finished = true;
			}
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
					WinningsToTextInstantly (rewards);
					finished = true;
                }
            }

			if (!dnaToText.running) {
				if (_arenaController.guiController.uiDNAWinningsTexts[i].text != rewards [i].ToString ()) {
					yield return _countDownWinningsWait;
					dnaToText = new Job (DNAToText (_arenaController.guiController.uiDNAWinningsTexts [i], 0, rewards [i], _arenaController.guiController.uiDNAWinningsSliders[i]));
				} else if (rewards [i] == 0) {
                    i++;
                }
			} else {
				if (_arenaController.guiController.uiDNAWinningsTexts[i].text == rewards [i].ToString ()) {
					if (i == _arenaController.guiController.uiDNAWinningsTexts.Length - 1) {
						finished = true;
					} else {
						i++;
					}
				}
			}

			yield return null;
		}

        _arenaController.guiController.uiDNAWinningsContinueButton.SetActive(true);
	}

	/// <summary>
	/// Slot 0 shows the total and stays fixed. Slots 1–3 count from the player's current balance up
	/// to balance plus split, starting at slot 1. A key or touch jumps every slot to its target.
	/// </summary>
	IEnumerator CountDownDistribution(List<float> split) {
		bool finished = false;
        int i = 0;

		_arenaController.guiController.uiDNADistriubtionTexts [0].text = matchPayout.matchBonus.ToString ();
		_arenaController.guiController.uiDNADistriubtionTexts [1].text = _arenaController.cblManager.playerInfo.xDNA.ToString ();
		_arenaController.guiController.uiDNADistriubtionTexts [2].text = _arenaController.cblManager.playerInfo.yDNA.ToString ();
		_arenaController.guiController.uiDNADistriubtionTexts [3].text = _arenaController.cblManager.playerInfo.zDNA.ToString ();

		i = 1;
		float[] targets = new float[4];
		targets [1] = _arenaController.cblManager.playerInfo.xDNA + split [1];
		targets [2] = _arenaController.cblManager.playerInfo.yDNA + split [2];
		targets [3] = _arenaController.cblManager.playerInfo.zDNA + split [3];

		while (!finished)
        {

			if (Input.anyKeyDown) {
				finished = true;
				DistributionToTextInstantly(targets);
			}
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					finished = true;
					DistributionToTextInstantly(targets);
				}
			}

            if (!dnaToText.running)
            {
                // The wait comes before each new slot starts its count.
                yield return _countDownWinningsWait;
                if (_arenaController.guiController.uiDNADistriubtionTexts[i].text != targets[i].ToString())
                {
                    switch (i)
                    {
                        case 1:
                            dnaToText = new Job(DNAToText(_arenaController.guiController.uiDNADistriubtionTexts[1], _arenaController.cblManager.playerInfo.xDNA, targets[1]));
                            break;
                        case 2:
                            dnaToText = new Job(DNAToText(_arenaController.guiController.uiDNADistriubtionTexts[2], _arenaController.cblManager.playerInfo.yDNA, targets[2]));
                            break;
                        case 3:
                            dnaToText = new Job(DNAToText(_arenaController.guiController.uiDNADistriubtionTexts[3], _arenaController.cblManager.playerInfo.zDNA, targets[3]));
                            break;
                        default:
                            break;
                    }
                }
            }
			else {
				if (_arenaController.guiController.uiDNADistriubtionTexts[i].text == targets[i].ToString())
				{
					if (i == _arenaController.guiController.uiDNADistriubtionTexts.Length - 1)
					{
						finished = true;
					}
					else
					{
						i++;
					}
				}
			}

            yield return null;
        }

        _arenaController.guiController.uiDNADistributionContinueButton.SetActive(true);
	}

	/// <summary>
	/// Counts up in steps of 14, at most one step per frame and only after more than 0.01 seconds
	/// have passed. For example, 0 to 40 shows 14, 28 and then 40, with the tally sound only on
	/// full steps. If the target is not above the start, the loop is skipped and the target is
	/// written directly.
	/// </summary>
	IEnumerator DNAToText(Text targetText, float startingValue, float targetValue, Slider slider = null) {
		int updateRate = 14;
		float counter = startingValue;
		float timer = 0;
		while (counter < targetValue) {
			timer += Time.deltaTime;	
			if (timer > 0.01f)							
			{
				if (counter + updateRate < targetValue) {
					counter += updateRate;
                    _arenaController.cblManager.audioController.PlayDNAtally3();
				} else {
					counter += (targetValue - counter);
				}
				if (slider != null)
				{
					slider.value = counter;
				}
				targetText.text = counter.ToString ();
				timer = 0f;		
			}			
            yield return null;
		}
        targetText.text = targetValue.ToString ();
        yield return null;
	}

    /// <summary>
    /// Stops any running count so that it cannot overwrite the final values. Each slot's slider is
    /// set only if that slot has one.
    /// </summary>
    void WinningsToTextInstantly(List<float> rewards)
    {
        if (dnaToText != null && dnaToText.running)
        {
            dnaToText.kill();
        }
        for (int i = 0; i < _arenaController.guiController.uiDNAWinningsTexts.Length; i++) {
			_arenaController.guiController.uiDNAWinningsTexts [i].text = rewards [i].ToString ();
			if (_arenaController.guiController.uiDNAWinningsSliders [i] != null) {
				_arenaController.guiController.uiDNAWinningsSliders [i].value = rewards [i];
			}
        }
    }

	/// <summary>
	/// Slot 0, the total, is left as it is.
	/// </summary>
	void DistributionToTextInstantly(float[] targets) {
		if (dnaToText != null && dnaToText.running)
		{
			dnaToText.kill();
		}
		_arenaController.guiController.uiDNADistriubtionTexts [1].text = targets [1].ToString ();
		_arenaController.guiController.uiDNADistriubtionTexts [2].text = targets [2].ToString ();
		_arenaController.guiController.uiDNADistriubtionTexts [3].text = targets [3].ToString ();
	}

	/// <summary>
	/// Only the first and second wins have an indicator. A third win in a Team match lights
	/// nothing.
	/// </summary>
	void IncreasePlayerRounderCounter () {
		switch (playerWin) {
		case 1:
			_arenaController.guiController.playerRound1Indicator.color = Color.green;
			break;
		case 2:
			_arenaController.guiController.playerRound2Indicator.color = Color.green;
			break;
		default:
			break;
		}
	}

	void IncreaseOpponentRounderCounter () {
		switch (opponentWin) {
		case 1:
			_arenaController.guiController.opponentRound1Indicator.color = Color.green;
			break;
		case 2:
			_arenaController.guiController.oppoentnRound2Indicator.color = Color.green;
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// A skip counts only while layer 0 of the cutscene animator is in a state tagged Pan or
    /// EnterArena. Input outside those states is ignored.
    /// </summary>
    IEnumerator LookForInput()
    {
        while (!_introSkipped)
        {
            if (Input.anyKeyDown)
            {
                if (cutsceneSettings.cutsceneAnimator.GetCurrentAnimatorStateInfo(0).IsTag("Pan") || cutsceneSettings.cutsceneAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnterArena"))
                {
                    _introSkipped = true;
                }
            }
            if (Input.touchCount > 0)
            {
                if(Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (cutsceneSettings.cutsceneAnimator.GetCurrentAnimatorStateInfo(0).IsTag("Pan") || cutsceneSettings.cutsceneAnimator.GetCurrentAnimatorStateInfo(0).IsTag("EnterArena"))
                    {
                        _introSkipped = true;
                    }
                }
            }
            yield return null;
        }
        PlayerSkippedIntroCutscenes();
        yield return null;
    }

    void PlayerSkippedIntroCutscenes()
    {
        StartCoroutine(TransitiionToIntro());
    }

    /// <summary>
    /// Called from outside when the intro ends. The flag keeps it from starting a second transition
    /// after a skip has already begun one.
    /// </summary>
    public void IntroCutscenesIsFinishing()
    {
        if (!_introSkipped)
        {
            StartCoroutine(TransitiionToIntro());
        }
    }

    /// <summary>
    /// Needs lookForInput, which is created in StartIntroCutscenes. Stops or unloads the intro
    /// music, unloads the lab music, and fades to black before the 0.75 second wait and the
    /// focus-on-player shot. Battle recording starts only when the player's option is on.
    /// </summary>
    IEnumerator TransitiionToIntro()
    {
        lookForInput.kill();  
        if(Fabric.EventManager.Instance.IsEventActive("ArenaIntroMusic", GameObject.Find("ArenaMusic : ArenaIntroMusic")))
        {
            Fabric.EventManager.Instance.PostEvent("ArenaIntroMusic", Fabric.EventAction.StopAll, _arenaController.cblManager.audioManager);
        }
        else
        {
            Fabric.FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ IntroMusic", false);
        }       
        // It's quite possible that the intro doesn't start and then the lab music doesn't stop. So we just unload it here
        Fabric.FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Menu_LabMusic _ QuickBattle_Career", false);
        _arenaController.guiController.uiRoundInfoAnimator.Play("BlackFadePreBattle");      
        yield return _introWait;
        cutsceneSettings.cutsceneAnimator.Play(_focusOnPlayerAgainHash);
        // Start recording battle with EP
        if(_arenaController.cblManager.playerInfo.optionsData.autoRecordEveryplayBattles == true) {
            _arenaController.cblManager.customEveryplay.StartRecordingBattle();
            
        }
        yield return null;      
    }
}
