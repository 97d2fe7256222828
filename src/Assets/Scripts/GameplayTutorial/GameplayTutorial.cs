/*
 * Runs the in-arena gameplay tutorial as a numbered sequence of steps, each handled by one case of
 * the switch in WaitForNextPanel. StartTutorial sets up references and launches the first step;
 * every later step begins through NextPanel, which raises _panelCounter and replaces the previous
 * Job with a new run of WaitForNextPanel. Steps wait on flags set on PlayerCreatureTutorial,
 * freeze and release Time.timeScale around prompts, and rewind _panelCounter to repeat a lesson
 * when its check fails. EndTutorial and ResetTutorial leave the sequence by restoring normal time
 * and loading another scene.
 */
using System.Collections;
using Fabric;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using SimpleJSON;

public class GameplayTutorial : MonoBehaviour
{
	//Arena Scripts
	private ArenaController _arenaController;
	/// <summary>
	/// Found in StartTutorial rather than Awake, so OnButtonContinue, EndTutorial and the step code
	/// all need StartTutorial to have run first.
	/// </summary>
	private CBLManager _cblManager;
	/// <summary>
	/// Overwritten in Awake by the animator on the object tagged LoadingScreen, so a value assigned
	/// in the Inspector is not kept.
	/// </summary>
	public Animator loadingScreen;

	//Local Scripts & Components
	public Animator tutorialAnimator;
	public Animator roundInfoAnimator;

	//Tutorial Camera
	public Camera tutorialCamera;
	/// <summary>
	/// Index of the step last requested. It starts at -1 so the first NextPanel call lands on step
	/// 0. Several steps overwrite it to rewind, and the following NextPanel call adds one to the
	/// value written.
	/// </summary>
	private int _panelCounter = -1;
	/// <summary>
	/// Indexed by step number; every case in WaitForNextPanel shows tutorialPanels[step], so
	/// reaching step 28 needs at least 29 entries.
	/// </summary>
	public GameObject[] tutorialPanels;
	public UI_Translator[] tutorialTexts;
	public Animator handPointerAnimator;

	//Player
	PlayerCreatureTutorial _playerCreatureTutorial;

	//AI
	AiCreatureTutorial _opponentCreatureTutorial;

	//Movement
	public GameObject[] movementTargets;
	/// <summary>
	/// Shown once the player starts moving in step 13 and hidden again at the start of step 14.
	/// </summary>
	public GameObject movementTargetMelee;

	//Spawn Spots
	public GameObject opponentProjectileFireSpawn;
	public GameObject opponentMeleeSpawn;
	public GameObject opponentProjectileReceiveSpawn;
	public GameObject opponentProjectileAoeSpawn;
	public GameObject opponentWallSpawn;

	public GameObject playerProjectileFireSpawn;
	public GameObject playerAoeSpawn;

	//GUI Buttons
	Image silBut1;
	Image silBut2;
	Image silBut3;
	Image silBut4;

	/// <summary>
	/// Step whose panel is on screen. As an int field it starts at 0, so the first WaitForNextPanel
	/// run hides panel 0 before showing it after the delay.
	/// </summary>
	private int _currentPanel;

	/// <summary>
	/// Job running the current step's coroutine, kept so NextPanel and EndTutorial can kill it.
	/// </summary>
	private Job _nextPanel;

	/// <summary>
	/// When set, StartTutorial skips the intro and begins at step skipNumber + 1, because NextPanel
	/// adds one to the counter; for example, skipNumber 9 begins at step 10.
	/// </summary>
	public bool skipAhead;
	public int skipNumber;

	/// <summary>
	/// Runs before StartTutorial, so _arenaController is ready when the tutorial starts.
	/// </summary>
	void Awake()
	{
		_arenaController = FindObjectOfType<ArenaController>();
		loadingScreen = GameObject.FindWithTag("LoadingScreen").GetComponent<Animator>();
	}

	/// <summary>
	/// Entry point for the tutorial. It sets _cblManager, the skill button overlays and both
	/// tutorial creature references that the other public methods rely on.
	/// </summary>
	public void StartTutorial()
	{
        TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_started", "complete");

		_cblManager = FindObjectOfType<CBLManager>();

		_cblManager.sceneDatabase.DestroyIntroUI();

		for (int i = 0; i < tutorialTexts.Length; i++)
		{
			tutorialTexts[i].cblManager = _cblManager;
		}

		//GUI Buttons
		silBut1 = _arenaController.guiController.playerSkillButtons[1].GetComponent<SkillButton>().silencedImage.GetComponent<Image>();
		silBut2 = _arenaController.guiController.playerSkillButtons[2].GetComponent<SkillButton>().silencedImage.GetComponent<Image>();
		silBut3 = _arenaController.guiController.playerSkillButtons[3].GetComponent<SkillButton>().silencedImage.GetComponent<Image>();
		silBut4 = _arenaController.guiController.playerSkillButtons[4].GetComponent<SkillButton>().silencedImage.GetComponent<Image>();

		//Grab player creature and AI
		_playerCreatureTutorial = _arenaController.currentPlayerCreature.GetComponent<PlayerCreatureTutorial>();
		_opponentCreatureTutorial = _arenaController.currentOpponentCreature.GetComponent<AiCreatureTutorial>();

		//Set AI creature inactive
		_arenaController.currentOpponentCreature.gameObject.SetActive(false);

		//Start the battle loading screen
		loadingScreen.Play("LoadingScreenUp");

		//Get things rolling!
		if (!skipAhead)
		{
			// Normal start: the counter is still -1, so NextPanel(1.5f) shows step 0 after 1.5
			// seconds.
			tutorialAnimator.Play("TutorialIntro01");
			roundInfoAnimator.Play("FadeFromBlack");

			NextPanel(1.5f);
		}
		else
		{
			// Skipping ahead bypasses step 4, which normally swaps to the battle camera, so the
			// opponent and the same camera swap are handled here.
			_opponentCreatureTutorial.gameObject.SetActive(true);
			_arenaController.battleCamera.StartGameplayCameraProcess();
			_arenaController.battleCamera.EnableBattleCamera();
			tutorialCamera.enabled = false;
			_panelCounter = skipNumber;
			NextPanel(1.5f);
		}

		_arenaController.cblManager.audioController.LoadTutorialMusic();
		_arenaController.cblManager.audioController.ControlTitleTheme(EventAction.StopAll);
	}

	/// <summary>
	/// The counter is raised before the new Job starts, so WaitForNextPanel reads the new value.
	/// Any Job still running is killed first. To repeat a step, code sets _panelCounter to one less
	/// than the target before calling this; for example, 9 becomes step 10.
	/// </summary>
	public void NextPanel(float panelDelay)
	{
		_panelCounter++;
		if (_nextPanel != null)
		{
			_nextPanel.kill();
		}
		_nextPanel = new Job(WaitForNextPanel(panelDelay));
	}

	/// <summary>
	/// Runs one step: hides the previous panel, takes _panelCounter as the current step, then does
	/// that step's work. panelDelay is the pause before the panel appears in steps that use it;
	/// several steps ignore it. WaitForSeconds counts scaled time, so those waits stall while
	/// Time.timeScale is 0. The yield-null loops still poll every frame, which lets steps freeze
	/// the game while waiting for player input.
	/// </summary>
	public IEnumerator WaitForNextPanel(float panelDelay)
	{
		//hide previous panel if it's there
		if (_currentPanel >= 0)
		{
			tutorialPanels[_currentPanel].SetActive(false);
		}

		//set new panel to current
		_currentPanel = _panelCounter;

		//Show the new panel
		switch (_currentPanel)
		{
			// Steps 0 to 3 are intro panels shown after panelDelay; steps 1 and 3 also start the
			// next intro animation before waiting. None of them advance by themselves.
			case 0:
				{
					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}

			case 1:
				{
					tutorialAnimator.Play("TutorialIntro02");

					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}

			case 2:
				{
					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}

			case 3:
				{
					tutorialAnimator.Play("TutorialIntro03");

					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);
					
					break;
				}

			// Step 4 swaps to the battle camera, starts the round, then freezes time and waits
			// until the player starts moving before going to step 5.
			case 4:
				{
					//Camera
					_arenaController.battleCamera.StartGameplayCameraProcess();
					_arenaController.battleCamera.EnableBattleCamera();
					// The tutorial camera stays on until the end of the frame in which the battle
					// camera is enabled.
					yield return new WaitForEndOfFrame();
					tutorialCamera.enabled = false;

					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					_arenaController.matchController.StartRound();

					yield return new WaitForSeconds(0.2f);

					// The round runs for 0.2 s before time is frozen. With timeScale at 0, the
					// loop below keeps polling each frame until hasStartedMoving is set.
					Time.timeScale = 0;
					handPointerAnimator.Play("HandPointerMovement");

					while (!_playerCreatureTutorial.hasStartedMoving)
					{
						yield return null;
					}

					tutorialPanels[_currentPanel].SetActive(false);

					handPointerAnimator.Play("New State");
					Time.timeScale = 1;
					
					// NextPanel is the last action of this step; it replaces the Job running this
					// coroutine and starts step 5 after 1 second.
					NextPanel(1.0f);

					break;
				}

			case 5:
				{
					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					// Every movement target is activated here for the movement lesson.
					for (int i = 0; i < movementTargets.Length; i++)
					{
						movementTargets[i].SetActive(true);
					}

					break;
				}
			// Steps 6 to 8 show their panel without any wait. Each one plays the creature's
			// positive sound at its voice pitch and records a movement checkpoint.
			case 6:
				{
					tutorialPanels[_currentPanel].SetActive(true);

					_cblManager.audioController.CreaturePositive(EventAction.PlaySound, _arenaController.currentPlayerCreature.creatureInfo.features.voicePitch);
                    
					TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_movement_stage1", "complete");

					break;
				}
			case 7:
				{
					tutorialPanels[_currentPanel].SetActive(true);

					_cblManager.audioController.CreaturePositive(EventAction.PlaySound, _arenaController.currentPlayerCreature.creatureInfo.features.voicePitch);

                    TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_movement_stage2", "complete");

					break;
				}
			case 8:
				{
					tutorialPanels[_currentPanel].SetActive(true);

					_cblManager.audioController.CreaturePositive(EventAction.PlaySound, _arenaController.currentPlayerCreature.creatureInfo.features.voicePitch);

                    TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_movement_complete", "complete");

					// After the last movement checkpoint, the sequence moves on by itself to step
					// 9 half a second later.
					yield return new WaitForSeconds(0.5f);

					NextPanel(0.5f);

					break;
				}
			case 9:
				{
					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					yield return new WaitForSeconds(0.5f);
					
					break;
				}
			// Step 10 sets up the dash lesson. While the screen is black, the player returns to
			// spawn and the opponent is activated and placed at the projectile fire spawn. The
			// round then runs just long enough for the opponent's shot, is paused again, and time
			// is frozen with the panel up. Step 11's retry path returns here.
			case 10:
				{
					//Clean up the arena
					_arenaController.matchController.PauseMatchTutorial();

					//Fade the screen to black
					roundInfoAnimator.Play("FadeToBlackNoLoading");
					yield return new WaitForSeconds(0.75f);

					//Reset the player creature
					_playerCreatureTutorial.ResetToSpawnPoint(_arenaController.playerSpawnPoint.transform.position);
					_arenaController.battleCamera.JumpToCorrectPosition();

					//Move the opponent into place
					_opponentCreatureTutorial.gameObject.SetActive(true);
					yield return new WaitForSeconds(0.1f);
					_opponentCreatureTutorial.ResetToSpawnPoint(opponentProjectileFireSpawn.transform.position, _arenaController.playerSpawnPoint.transform.position);

					//Fade back from black
					roundInfoAnimator.Play("FadeFromBlack");
					_arenaController.matchController.StartRound();
					yield return new WaitForSeconds(0.75f);

					//Fire the projectile
					_opponentCreatureTutorial.FireProjectile();
					_arenaController.matchController.PauseMatchTutorial();
					yield return new WaitForSeconds(0.75f);

					tutorialPanels[_currentPanel].SetActive(true);

					// Time stays frozen when this step ends, and step 11 starts from that state.
					Time.timeScale = 0;

					break;
				}
			case 11:
				{
					//start almost stops without a small delay...gotta offset that
					Time.timeScale = 1;
					yield return new WaitForSeconds(0.25f);
					// At timeScale 0 this 0.25 s wait would never finish, so time runs for it and
					// is frozen again before the dash prompt.
					Time.timeScale = 0;

					tutorialPanels[_currentPanel].SetActive(true);

					handPointerAnimator.Play("HandPointerDash");
                   
					//Let the player creature dash
					_playerCreatureTutorial.AllowDash();

					//Start the projectile
					_arenaController.matchController.StartRound();

					// The game stays frozen until hasDashed is set; only then does time resume.
					while (!_playerCreatureTutorial.hasDashed)
					{
						yield return null;
					}

                    Time.timeScale = 1;
					
					handPointerAnimator.Play("New State");

					tutorialPanels[_currentPanel].SetActive(false);

					yield return new WaitForSeconds(0.75f);

					// The dash passes only if the player's energy is still at least 140 after 0.75
					// s; for example, a drop from 150 to 130 fails. On failure, the counter is set
					// to 9 so NextPanel replays step 10 with a new shot, and energy is set to 150.
					if (_playerCreatureTutorial.battleStats.energy < 140)
                    {
						//reset stage
						//disable the arena...again
						_arenaController.matchController.PauseMatchTutorial();
						
						//rewind by one panel
						_panelCounter = 9;

                        //reset our state, so we can reperform the action
						_playerCreatureTutorial.hasDashed = false;
						
						//clear any auras of the player
						_playerCreatureTutorial.creatureEffectsVisuals.StopAllEffects();
						_playerCreatureTutorial.RemoveAllActiveSkillEffectProperties();
                        
						//reset the player's energy
						_playerCreatureTutorial.battleStats.energy = 150f;

						//clear any skills in play
						_arenaController.matchController.ClearSkillEffects();

						NextPanel(0.5f);

                        break;
                    }

					TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_dash_complete", "complete");

					// On success, the match is paused and dashing is turned off before step 12.
					_arenaController.matchController.PauseMatchTutorial();
					_playerCreatureTutorial.DisallowDash();

					NextPanel(0.5f);

					break;
				}
			// Steps 12, 15, 18 and 26 only show a panel. The sequence goes on when NextPanel is
			// next called, for example from OnButtonContinue.
			case 12:
				{
					//projectile complete!
					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}
			// Step 13 sets up the melee lesson with the opponent at the melee spawn.
			// hasStartedMoving was already set during step 4, so it is cleared after the round
			// starts; otherwise the wait below would end at once. This step does not call
			// NextPanel itself.
			case 13:
				{
					//Fade the screen to black
					roundInfoAnimator.Play("FadeToBlackNoLoading");
					yield return new WaitForSeconds(0.75f);

					//Reset the player creature
					_playerCreatureTutorial.ResetToSpawnPoint(_arenaController.playerSpawnPoint.transform.position);
					_arenaController.battleCamera.JumpToCorrectPosition();
	
					//Initialize the opponent
					_opponentCreatureTutorial.ResetToSpawnPoint(opponentMeleeSpawn.transform.position, _arenaController.playerSpawnPoint.transform.position);

					//Fade back from black
					roundInfoAnimator.Play("FadeFromBlack");
					_arenaController.matchController.StartRound();
					_playerCreatureTutorial.hasStartedMoving = false;
					yield return new WaitForSeconds(2.0f);

					tutorialPanels[_currentPanel].SetActive(true);

					Time.timeScale = 0;

					handPointerAnimator.Play("HandPointerNear");
					
					while (!_playerCreatureTutorial.hasStartedMoving)
					{
						yield return null;
					}
					
					//show the movement target
					movementTargetMelee.SetActive(true);

					tutorialPanels[_currentPanel].SetActive(false);

					handPointerAnimator.Play("New State");

					Time.timeScale = 1;
					

					break;
				}
			// Step 14 teaches melee: skill buttons appear with overlays on buttons 2 to 4, and
			// time freezes until hasMeleed is set. Then the panel hides and, after one second of
			// game time, the match is paused and step 15 starts.
			case 14:
				{
					movementTargetMelee.SetActive(false);

					//Get the player ready to melee
					_playerCreatureTutorial.PrepareForMelee();

					//show skill buttons
					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(true);

					//Most of the buttons are silenced now...hide them
					silBut2.enabled = true;
					silBut3.enabled = true;
					silBut4.enabled = true;
					
					Time.timeScale = 0;

					handPointerAnimator.Play("HandPointerMelee");
					tutorialPanels[_currentPanel].SetActive(true);
					
					while (!_playerCreatureTutorial.hasMeleed)
					{
						yield return null;
					}

					Time.timeScale = 1;

					_playerCreatureTutorial.FinishMelee();

					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(false);

					handPointerAnimator.Play("New State");
					tutorialPanels[_currentPanel].SetActive(false);

					TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_melee_complete", "complete");

					yield return new WaitForSeconds(1.0f);

					_arenaController.matchController.PauseMatchTutorial();
					
					NextPanel(0.5f);

					break;
				}
			case 15:
				{
					//Melee complete!
					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}
			// Step 16 sets up the player's projectile lesson. Both creatures move to the
			// projectile spawns, and the opponent's energy is set to 100, the value step 17
			// compares against.
			case 16:
				{
					//Fade the screen to black
					roundInfoAnimator.Play("FadeToBlackNoLoading");
					yield return new WaitForSeconds(0.75f);

					//Reset the player creature
					_playerCreatureTutorial.ResetToSpawnPoint(playerProjectileFireSpawn.transform.position);
					_arenaController.battleCamera.JumpToCorrectPosition();

					//Move the opponent into place
					_opponentCreatureTutorial.ResetToSpawnPoint(opponentProjectileReceiveSpawn.transform.position, playerProjectileFireSpawn.transform.position);
					_opponentCreatureTutorial.battleStats.energy = 100f;


					//Fade back from black
					roundInfoAnimator.Play("FadeFromBlack");
					yield return new WaitForSeconds(0.75f);

					handPointerAnimator.Play("HandPointerProjectile");
					tutorialPanels[_currentPanel].SetActive(true);

					//Get the player ready to projectile
					_playerCreatureTutorial.PrepareForProjectile();

					//show skill buttons
					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(true);

					//Most of the buttons are silenced now...hide them
					silBut1.enabled = true;
					silBut3.enabled = true;
					silBut4.enabled = true;

					Time.timeScale = 0;

					_arenaController.matchController.StartRound();

					// timeScale is 0 here, so this loop polls until the projectile skill is
					// chosen.
					while (!_playerCreatureTutorial.hasSelectedProjectiled)
					{
						yield return null;
					}
					
					// Time must run for the 0.1 s wait to finish; it is frozen again before step
					// 17, which unfreezes it first thing.
					Time.timeScale = 1;

					yield return new WaitForSeconds(0.1f);

					handPointerAnimator.Play("New State");

					Time.timeScale = 0;
					tutorialPanels[_currentPanel].SetActive(false);

					NextPanel(0.3f);
					
					break;
				}
			case 17:
				{

					// Step 16 left time at 0, and the panelDelay wait below only elapses while
					// time runs.
					Time.timeScale = 1;

					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					handPointerAnimator.Play("HandPointerProjectileMovement");

					while (!_playerCreatureTutorial.hasProjectiled)
					{
						yield return null;
					}

					Time.timeScale = 1;
					tutorialPanels[_currentPanel].SetActive(false);

					handPointerAnimator.Play("New State");

					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(false);

					yield return new WaitForSeconds(2f);

					// If the opponent's energy is still exactly 100 after 2 s, the shot did not
					// land. The counter is set to 15 so step 16 repositions both creatures, and
					// the flags are cleared. Any change, even to 99.5, counts as a hit.
					if (_opponentCreatureTutorial.battleStats.energy == 100f)
					{
						//reset stage
						//disable the arena...again
						_arenaController.matchController.PauseMatchTutorial();

						//rewind by one panel
						_panelCounter = 15;

						//reset our state, so we can reperform the action
						_playerCreatureTutorial.hasSelectedProjectiled = false;
						_playerCreatureTutorial.hasProjectiled = false;

						//clear any auras of the player
						_playerCreatureTutorial.creatureEffectsVisuals.StopAllEffects();
						_playerCreatureTutorial.RemoveAllActiveSkillEffectProperties();

						//reset the opponent's energy
						_opponentCreatureTutorial.battleStats.energy = 100f;

						//clear any skills in play
						_arenaController.matchController.ClearSkillEffects();

						NextPanel(0.5f);

						break;
					}

					_playerCreatureTutorial.FinishProjectile();
					_arenaController.matchController.PauseMatchTutorial();
					
					yield return new WaitForSeconds(0.5f);
					
					NextPanel(0.5f);
					break;
				}
			case 18:
				{
					TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_projectile_complete", "complete");

					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}
			// Step 19 follows the same pattern as step 16 for the area skill. It uses the AoE
			// spawns, sets the opponent's energy to 100, puts overlays on buttons 1, 2 and 4, and
			// waits with time frozen until hasSelectedAoe is set.
			case 19:
				{
					//Fade the screen to black
					roundInfoAnimator.Play("FadeToBlackNoLoading");
					yield return new WaitForSeconds(0.75f);

					//Reset the player creature
					_playerCreatureTutorial.ResetToSpawnPoint(playerAoeSpawn.transform.position);
					_arenaController.battleCamera.JumpToCorrectPosition();

					//Move the opponent into place
					_opponentCreatureTutorial.ResetToSpawnPoint(opponentProjectileAoeSpawn.transform.position, playerAoeSpawn.transform.position);
					_opponentCreatureTutorial.battleStats.energy = 100f;


					//Fade back from black
					roundInfoAnimator.Play("FadeFromBlack");
					yield return new WaitForSeconds(0.75f);
					Time.timeScale = 0;

					handPointerAnimator.Play("HandPointerAOE");
					tutorialPanels[_currentPanel].SetActive(true);

					//Get the player ready to projectile
					_playerCreatureTutorial.PrepareForAoe();
					Time.timeScale = 0;

					//show skill buttons
					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(true);

					//Most of the buttons are silenced now...hide them
					silBut1.enabled = true;
					silBut2.enabled = true;
					silBut4.enabled = true;
					
					_arenaController.matchController.StartRound();

					while (!_playerCreatureTutorial.hasSelectedAoe)
					{
						yield return null;
					}
					
					Time.timeScale = 1;

					yield return new WaitForSeconds(0.1f);

					Time.timeScale = 0;
					handPointerAnimator.Play("New State");
					tutorialPanels[_currentPanel].SetActive(false);
					Time.timeScale = 1;

					NextPanel(0.5f);

					break;
				}
			// Step 20 waits for the area skill to be used, then checks the opponent's energy after
			// 1.5 s. A miss leaves the counter at 20, so NextPanel runs step 21. A hit adds one
			// first, so NextPanel skips to step 22.
			case 20:
				{
					yield return new WaitForSeconds(panelDelay);

					Time.timeScale = 0;

					handPointerAnimator.Play("HandPointerAOEMovement");

					tutorialPanels[_currentPanel].SetActive(true);

					while (!_playerCreatureTutorial.hasAoeed)
					{
						yield return null;
					}

					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(false);
					tutorialPanels[_currentPanel].SetActive(false);
					Time.timeScale = 1;
					yield return new WaitForSeconds(0.1f);
					handPointerAnimator.Play("New State");
					_playerCreatureTutorial.FinishAoe();
					_arenaController.matchController.PauseMatchTutorial();

					yield return new WaitForSeconds(1.5f);

					if (_opponentCreatureTutorial.battleStats.energy == 100f)
					{
						//reset stage
						_playerCreatureTutorial.FinishAoe();
						//disable the arena...again
						_arenaController.matchController.PauseMatchTutorial();

						//reset our state, so we can reperform the action
						_playerCreatureTutorial.hasSelectedAoe = false;
						_playerCreatureTutorial.hasAoeed = false;

						//clear any auras of the player
						_playerCreatureTutorial.creatureEffectsVisuals.StopAllEffects();
						_playerCreatureTutorial.RemoveAllActiveSkillEffectProperties();

						//reset the opponent's energy
						_opponentCreatureTutorial.battleStats.energy = 100f;

						//clear any skills in play
						_arenaController.matchController.ClearSkillEffects();

						NextPanel(0.5f);

						break;
					}

					_playerCreatureTutorial.FinishAoe();
					_arenaController.matchController.PauseMatchTutorial();
					
					yield return new WaitForSeconds(0.5f);

					_panelCounter++;
					NextPanel(0.5f);
					break;
				}
			// Step 21 is the retry panel for the area skill. Setting the counter to 18 makes the
			// next NextPanel call run step 19 again.
			case 21:
				{
					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					_panelCounter = 18;

					break;
				}
			case 22:
				{
					TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_aoe_complete", "complete");

					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}
			// Step 23 sets up the wall lesson. The opponent is cleared of effects and placed at
			// the wall spawn, and the AI player is enabled and started so the opponent acts on its
			// own. Time is frozen at the end, and step 25's failure path returns here.
			case 23:
				{
					//Clean up the arena
					roundInfoAnimator.Play("FadeToBlackNoLoading");
					_opponentCreatureTutorial.RemoveAllActiveSkillEffectProperties();
					_opponentCreatureTutorial.creatureEffectsVisuals.StopAllEffects();
					yield return new WaitForSeconds(0.75f);

					//Reset the player creature

					_playerCreatureTutorial.ResetToSpawnPoint(_arenaController.playerSpawnPoint.transform.position);
					_arenaController.battleCamera.JumpToCorrectPosition();
					_arenaController.matchController.ClearSkillEffects();

					yield return new WaitForSeconds(0.1f);

					//Move the opponent into place
					_opponentCreatureTutorial.ResetToSpawnPoint(opponentWallSpawn.transform.position, _arenaController.playerSpawnPoint.transform.position);

					//Fade back from black
					roundInfoAnimator.Play("FadeFromBlack");
					yield return new WaitForSeconds(0.5f);

					//ENABLE THE AI PLAYER!
					_arenaController.aiPlayer.AiEnabled = true; _arenaController.matchController.StartRound();
					_arenaController.aiPlayer.StartAiPlayer(_arenaController.currentOpponentCreature);

					//Get the opponent pumped up!
					_opponentCreatureTutorial.PrepareForWall();

					yield return new WaitForSeconds(1.25f);

					tutorialPanels[_currentPanel].SetActive(true);
					Time.timeScale = 0;

					break;
				}
			// Time runs only for PrepareForWall and the panel setup, then freezes again with
			// overlays on buttons 1 to 3 until the wall skill is selected.
			case 24:
				{
					Time.timeScale = 1;
					_playerCreatureTutorial.PrepareForWall();
					tutorialPanels[_currentPanel].SetActive(true);

					handPointerAnimator.Play("HandPointerWall");

					Time.timeScale = 0;

					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(true);

					//Most of the buttons are silenced now...hide them
					silBut1.enabled = true;
					silBut2.enabled = true;
					silBut3.enabled = true;

					while (!_playerCreatureTutorial.hasSelectedWall)
					{
						yield return null;
					}

					handPointerAnimator.Play("New State");

					tutorialPanels[_currentPanel].SetActive(false);

					Time.timeScale = 1;

					NextPanel(0.5f);

					break;
				}
			// Step 25 waits for the wall to be used, lets 3 s of play pass with the AI still
			// running, then pauses the match and checks the player's energy.
			case 25:
				{
					yield return new WaitForSeconds(panelDelay);

					Time.timeScale = 0;

					handPointerAnimator.Play("HandPointerWallMovement");

					tutorialPanels[_currentPanel].SetActive(true);


					while (!_playerCreatureTutorial.hasWalled)
					{
						yield return null;
					}

					
					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(false);
					tutorialPanels[_currentPanel].SetActive(false);
					Time.timeScale = 1;
					yield return new WaitForSeconds(0.1f);
					_playerCreatureTutorial.FinishWall();

					handPointerAnimator.Play("New State");

					yield return new WaitForSeconds(3f);
					_arenaController.matchController.PauseMatchTutorial();

					// Above 99 passes. Otherwise energy is set back to 150, the slider to 150 /
					// 150 = 1, and the AI is switched off; the counter is set to 22 so step 23
					// rebuilds the scene.
					if (_playerCreatureTutorial.battleStats.energy > 99f)
					{
						TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_wall_complete", "complete");
					
						_arenaController.aiPlayer.AiEnabled = false;

						_opponentCreatureTutorial.FinishWall();

						NextPanel(0.5f);
					}
					else
					{
						//reset the player for another attempt
						_playerCreatureTutorial.hasSelectedWall = false;
						_playerCreatureTutorial.hasWalled = false;
						_playerCreatureTutorial.creatureEffectsVisuals.StopAllEffects();
						_playerCreatureTutorial.RemoveAllActiveSkillEffectProperties();
						_playerCreatureTutorial.battleStats.energy = 150f;
						_playerCreatureTutorial.creatureEnergySlider.value = _playerCreatureTutorial.battleStats.energy / 150f;
						_arenaController.matchController.ClearSkillEffects();
						_arenaController.aiPlayer.AiEnabled = false;
						
						_panelCounter = 22;
						NextPanel(0.5f);
					}

					break;
				}
			case 26:
				{
					yield return new WaitForSeconds(panelDelay);

					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}
			// Step 27 swaps tutorial music for arena music and puts both creatures on the arena's
			// normal spawn points. The string "Round" + 1 produces the switch value "Round1". Step
			// 28's loss path returns here.
			case 27:
				{
					_arenaController.cblManager.audioController.ControlTutorialMusic(EventAction.StopAll);

					//Clean up the arena
					roundInfoAnimator.Play("BlackFadePreBattle");
					_opponentCreatureTutorial.RemoveAllActiveSkillEffectProperties();
					_opponentCreatureTutorial.creatureEffectsVisuals.StopAllEffects();
					yield return new WaitForSeconds(0.75f);

					//Reset the player creature
					_playerCreatureTutorial.ResetToSpawnPoint(_arenaController.playerSpawnPoint.transform.position);
					_arenaController.battleCamera.JumpToCorrectPosition();
					_arenaController.matchController.ClearSkillEffects();

					yield return new WaitForSeconds(0.1f);

					//Initialize the opponent
					_opponentCreatureTutorial.ResetToSpawnPoint(_arenaController.opponentSpawnPoint.transform.position, _arenaController.playerSpawnPoint.transform.position);

					EventManager.Instance.PostEvent("ArenaMusic", EventAction.SetSwitch, "Round" + 1, _cblManager.audioManager);
					_arenaController.cblManager.audioController.ControlArenaMusic(EventAction.PlaySound);

					yield return new WaitForSeconds(1.25f);
					tutorialPanels[_currentPanel].SetActive(true);

					break;
				}
			// Step 28 is the practice battle, with the AI at zero aggression and intelligence and
			// a 0.75 reaction time. It polls each frame until either creature is Dead.
			case 28: //battle!
				{
					_arenaController.guiController.ShowBattlePanel();
					_arenaController.cblManager.audioController.AnnouncerBattle();

					int battleAttempts = 1;

					//Get the player pumped up
					_playerCreatureTutorial.PrepareForBattle();
					_opponentCreatureTutorial.PrepareForBattle();

					//let 'em rip!
					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(true);
					_arenaController.aiPlayer.aggression.value = 0f;
					_arenaController.aiPlayer.intelligence.value = 0f;

					_arenaController.aiPlayer.AiEnabled = true;
					_arenaController.aiPlayer.StartAiPlayer(_arenaController.currentOpponentCreature);
					_arenaController.aiPlayer.reactionTime = 0.75f;

					_arenaController.matchController.StartRound();

					System.DateTime start = System.DateTime.Now;

					float musicTimer = 0f;

					while (true)
					{
						//check to see if the battle has ended
						if(_playerCreatureTutorial.creatureState == Creature.CreatureState.Dead) break;
						if(_opponentCreatureTutorial.creatureState == Creature.CreatureState.Dead) break;
						
						//refresh the music controller every so often, in case we're looping
						musicTimer += Time.deltaTime;

						// Time.deltaTime is scaled, so the arena music switch is posted again
						// after every 66 s of game time.
						if (musicTimer > 66)
						{
							EventManager.Instance.PostEvent("ArenaMusic", EventAction.SetSwitch, "Round" + 1, _cblManager.audioManager);
							_arenaController.cblManager.audioController.ControlArenaMusic(EventAction.PlaySound);

							musicTimer = 0f;
						}

						yield return null;
					}

					//kill the audience, player input, and ai
					_arenaController.matchController.PauseMatchTutorial();

					_arenaController.aiPlayer.AiEnabled = false;
					_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(false);

					// The loop above exits when either creature is Dead. The branch below counts
					// player energy above 0 as a win; otherwise the opponent won.
					_playerCreatureTutorial.DisallowDash();

					//play the appropriate fanfare
					if (_playerCreatureTutorial.battleStats.energy > 0)
					{
						//player wins
						_arenaController.cblManager.audioController.AnnouncerYouWin();
						_arenaController.guiController.ShowWinPanel();
						_arenaController.cblManager.audioController.ControlArenaMusic(EventAction.StopSound);
						_arenaController.cblManager.audioController.PlayArenaMusicVictoryLoss(_arenaController.matchController._roundResult);

						// gpTut_battle_time runs from the round start to this moment, before the 2
						// s celebration wait.
						System.DateTime end = System.DateTime.Now;

						yield return new WaitForSeconds(2.0f);

						tutorialPanels[_currentPanel].SetActive(true);

						//player win cam
						_arenaController.battleCamera.SwitchToRoundOverPreset(false);
						_playerCreatureTutorial.celebrateTowardsCamera = true;

						//celebrate animation
						_playerCreatureTutorial.creatureState = Creature.CreatureState.Celebrating;

						TrackActivity.Track("Tutorial_Gameplay_Checkpoint", "gpTut_battle_complete", "complete");

						yield return new WaitForSeconds(1.0f);

						var data = new Dictionary<string, object>();
						data["gpTut_battle_attempts"] = battleAttempts;
						data["gpTut_battle_time"] = end.Subtract(start).TotalSeconds;

						TrackActivity.TrackCustomDictionary("Tutorial_Gameplay_BattleComplete", data);
						
					}
					else
					{
						//opponent wins
						battleAttempts++;

						// On a loss, the player is reset and the counter is set to 26 so step 27
						// restages the battle.
						_playerCreatureTutorial.ResetCreatureForNextRound();

						_panelCounter = 26;
						NextPanel(0.5f);
					}

					break;
				}
		}
		yield return null;
	}

	/// <summary>
	/// Advances one step only if the next index exists in tutorialPanels. For example, with 29
	/// panels and the counter at 28, 29 is not below 29, so it logs an error instead of calling
	/// NextPanel.
	/// </summary>
	public void OnButtonContinue(float panelDelay)
	{
		_cblManager.audioController.PlayButtonPositive();
        
		if ((_panelCounter + 1) < tutorialPanels.Length)
		{
			NextPanel(panelDelay);
		}
		else
		{
			Debug.LogError("No more panels?!");
		}
	}

	#region Tutorial Methods

	/// <summary>
	/// Stops the step coroutine and hides the current panel. It restores timeScale 1 and Unity's
	/// default fixed step of 0.02 s before the exit coroutine starts, because that coroutine's
	/// waits would not elapse with time frozen. The exit runs through StartCoroutine rather than a
	/// Job.
	/// </summary>
	public void EndTutorial()
	{
		_cblManager.audioController.PlayButtonPositive();

		if (_nextPanel != null)
		{
			_nextPanel.kill();
		}

		tutorialPanels[_currentPanel].SetActive(false);
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		StartCoroutine(EndTutorialCoroutine());
	}

	/// <summary>
	/// Marks the tutorial complete and saves before any fade. It then stops tutorial audio, fades
	/// out, slides the pause panel away and loads the lab scene about a second later.
	/// </summary>
	private IEnumerator EndTutorialCoroutine()
	{
		_cblManager.playerInfo.completedTutorial = true;
		_cblManager.returningFromArena = true;

		_cblManager.playerInfo.EncryptedXmlSave();

		_arenaController.cblManager.audioController.ControlTutorialMusic(EventAction.StopAll);

		roundInfoAnimator.Play("FadeToBlack");
		_arenaController.cblManager.audioController.UnloadBattleAudio(_arenaController.arenaType);

		yield return new WaitForSeconds(0.5f);

		_arenaController.guiController.uiPausePanelAnimator.Play("PauseSlideOut");
		
		//Complete hack to reenable this thing
		if (!_arenaController.guiController.uiRoundInfoAnimator.isActiveAndEnabled)
		{
			_arenaController.guiController.uiRoundInfoAnimator.gameObject.SetActive(true);
			_arenaController.guiController.uiRoundInfoAnimator.enabled = true;
		}

		yield return new WaitForSeconds(0.5f);

		SceneManager.LoadScene(_cblManager.sceneDatabase.lab);
		yield return null;
        
	}

	/// <summary>
	/// The skip is tracked and then goes through EndTutorial, so a skipped tutorial is also saved
	/// as completed.
	/// </summary>
	public void SkipTutorialConfirm()
	{
        TrackActivity.Track("Tutorial_Gameplay_Skipped");        
		EndTutorial();
	}

	/// <summary>
	/// Coroutine for restarting the tutorial; callers must start it with StartCoroutine. Time is
	/// restored first because the 1 s wait below uses scaled time. The scene is reloaded by the
	/// name Lab_Tutorial rather than through sceneDatabase.
	/// </summary>
	public IEnumerator ResetTutorial()
	{
		//Reset timescale
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;

		//Slide the pause menu away
		_arenaController.guiController.uiPausePanelAnimator.Play("PauseSlideOut");

		//Complete hack to reenable this thing
		if (!_arenaController.guiController.uiRoundInfoAnimator.isActiveAndEnabled)
		{
			_arenaController.guiController.uiRoundInfoAnimator.gameObject.SetActive(true);
			_arenaController.guiController.uiRoundInfoAnimator.enabled = true;
		}

		//Fade to black
		_arenaController.guiController.uiRoundInfoAnimator.Play("FadeToBlack");

        TrackActivity.Track("Tutorial_Gameplay_Restarted");                

		yield return new WaitForSeconds(1.0f);

		//Reload the scene
		SceneManager.LoadScene("Lab_Tutorial");

	}

	#endregion
}
