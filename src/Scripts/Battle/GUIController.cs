/*
 * Drives the battle screen UI: it links energy sliders and name texts to the arena's current
 * creatures, plays round and result animations, and shows pooled status toasts that stack and
 * slide down beside each fighter. Toasts enter through ToastIn, DoXToastsNeedToMove and
 * MoveXToastsDown, and leave through ToastOut and EndToast, with two parallel lists per side.
 * Pausing zeroes Time.timeScale and fixedDeltaTime, and each way out restores 1 and 0.02 before it
 * waits or changes scene. After the match it steps through the share, DNA winnings, ad offer and
 * DNA distribution panels, then hands off to MatchController and ArenaController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GUIController : MonoBehaviour
{
	#region Variables
	
	/// <summary>
	/// Fetched in Awake from the parent transform. Nearly every method reads match type, creatures,
	/// audio or player data through it, so the GUI must sit directly under the arena object.
	/// </summary>
	private ArenaController _arenaController = null;
	
	#endregion
	
	#region Round Timer UI
	
	public Slider 											roundTimer = null; 	// Reference to the round timer slider UI
	public Text 											roundTimerText = null;   // Reference to the round timer slider UI number
	
	#endregion
	
	#region Round Indicator UI
	
	/// <summary>
	/// Only the third indicator of each side is switched on by code, and only for team matches (see
	/// ConfigureGUIController).
	/// </summary>
	public Image 											playerRound1Indicator = null;		
	public Image 											playerRound2Indicator = null;
	public Image 											playerRound3Indicator = null;
	
	public Image 											opponentRound1Indicator = null;
	public Image 											oppoentnRound2Indicator = null;
	public Image 											oppoentnRound3Indicator	= null;
	
	#endregion
	
	#region Creature UI
	
	public Text 											playerCreatureNameText = null;
	public Slider 											playerCreatureEnergySlider = null;					
	public Slider 											playerCreatureEnergyShockSlider = null;
	public Slider 											playerDashBarRightSlider = null;
	public Slider 											playerDashBarLeftSlider = null;
	
	#endregion
	
	#region Toast UI
	
	/// <summary>
	/// Preset table taken from a ToastPresets component on this same GameObject. GetToastPreset
	/// picks from it by skill effect.
	/// </summary>
	private ToastPresets									_gameplayToastPresets = null;
	/// <summary>
	/// Kept in step with _playerToastGameObjects: ToastIn adds to both and EndToast removes from
	/// both, so index 0 of each is the oldest live player toast.
	/// </summary>
	private List<GameplayToast>								_playerToasts = new List<GameplayToast>();
	/// <summary>
	/// Index 0 is the anchor that DoPlayerToastsNeedToMove stacks new toasts above.
	/// </summary>
	private List<GameObject>								_playerToastGameObjects = new List<GameObject>();
	public GameObject										playerToastPrefab = null;
	/// <summary>
	/// Moved as a whole to slide all player toasts down at once. It goes back to local zero when
	/// the side empties or a round ends.
	/// </summary>
	public GameObject										playerToastParent = null;
	/// <summary>
	/// World point where each new player toast is spawned and placed.
	/// </summary>
	public Transform										playerStartingPosition = null;
	/// <summary>
	/// Holds the slide coroutine wrapper. It is replaced by a new Job each time a second or later
	/// toast arrives.
	/// </summary>
	private Job												_slidePlayerToasts = null;
	/// <summary>
	/// Opponent twin of _playerToasts, kept in step with _opponentToastGameObjects in the same way.
	/// </summary>
	private List<GameplayToast>								_opponentToasts = new List<GameplayToast>();
	private List<GameObject>								_opponentToastGameObjects = new List<GameObject>();
	public GameObject										opponentToastPrefab = null;
	public GameObject										opponentToastParent = null;
	public Transform										opponentStartingPosition = null;
	/// <summary>
	/// Opponent twin of _slidePlayerToasts.
	/// </summary>
	private Job												_slideOpponentToasts = null;
	#endregion
	
	#region Skill UI
	
	/// <summary>
	/// Indexed by skill slot in ReceiveSkillGUIinfo, SetSkillButtonReady and
	/// SetSkillButtonCoolingDown, so valid slots are 0 to 3 unless the Inspector resizes the array.
	/// </summary>
	public SkillButton[] 									playerSkillButtons = new SkillButton[4];
	public PlayerMovementIcon								playerMovementIndicator = null;
	
	#endregion
	
	#region Opponent UI
	
	public Text 											opponentCreatureNameText = null;
	public Slider 											opponentEnergySlider = null;					
	public Slider 											opponentCreatureEnergyShockSlider = null;
	
	#endregion
	
	#region Pause & Game Exit Behaviour
	
	public GameObject 										uiPausePanel = null;
	public Animator 										uiPausePanelAnimator = null;
	public GameObject										uiGraphicsOptionsPanel = null;
	public GameObject										returnToLabPanel = null;
	
	public GameObject 										skipTutorialPanel = null;
	public GameplayTutorial 								gameplayTutorial = null;
	
	public GameObject										tutorialPanel = null;
	public GameObject										tutorialPauseButton = null;
	/// <summary>
	/// Recorded on pause in tutorial matches so ResumeGame can bring the gameplay panel back only
	/// if it was showing before the pause.
	/// </summary>
	private bool 											_wasGameplayUIactiveInTutorial = false;
	
	public GameObject 										TryBeforeYouBuyPanel = null;
	public GameObject										TryBeforeYouBuyPauseButton = null;
	
	public Text 											returnToLabText = null;
	public Text												skipTutorialText = null;
	
	#endregion
	
	#region Reset Behaviour
	
	public GameObject 										resetBattlePanel = null;
	public GameObject 										resetTutorialPanel = null;
	
	#endregion
	
	#region Audio Control

	public Slider											musicVolumeSlider = null;
	public Slider											sfxVolumeSlider = null;	
	
	#endregion
	
	#region Graphics Control
	
	/// <summary>
	/// Pending quality choice from the slider. It is written to the player's options only in
	/// ProcessGraphicsChanges.
	/// </summary>
	public GraphicsQuailtySetting							graphicsQuailtySetting = GraphicsQuailtySetting.VeryLow;
	/// <summary>
	/// One label per quality level. The label at the slider's integer value is the only one
	/// enabled, so the array must cover every slider value.
	/// </summary>
	public Text[] 											graphicsQualityLabels = null;
	public Slider											graphicsQualitySlider = null;
	public Text												grapicsSwitchQualityLoading = null;	
	
	/// <summary>
	/// Pending toggle state, loaded from options on pause and saved only when graphics settings are
	/// applied.
	/// </summary>
	public bool												batterySavingMode = true;
	public bool												disableShadows = true;
	
	public Toggle											batterySavingToggle = null;
	public Toggle											disableShadowsToggle = null;
	
	/// <summary>
	/// Shown when battery saving is off and hidden when it is on, as ToggleBatterySavingMode sets
	/// it.
	/// </summary>
	public Image											batterySavingCross = null;
	public Image											disableShadowsCross = null;	
	
	#endregion
	
	#region Post-Match Behaviour
	
	public GameObject										uiGameplayPanel = null;
	
	public GameObject 										uiSharePanel = null;
	public GameObject 										uiSharWindow = null;
	public GameObject 										uiEveryplayShareWindow = null;
	public GameObject 										uiEveryplayThumbnailImage = null;
	/// <summary>
	/// Taken from this GameObject in Awake. PrepareSocialShare gives it the creature mesh and
	/// battle camera before sharing.
	/// </summary>
	private SocialShare										_socialShare = null;
	
	public GameObject 										uiDNAWinningsPanel = null;
	public Text[] 											uiDNAWinningsTexts = null;
	public Slider[]											uiDNAWinningsSliders = null;
	public GameObject										uiDNAWinningsContinueButton = null;
	
	public GameObject										uiDNADistriubtionPanel = null;
	public Text[] 											uiDNADistriubtionTexts = null;
	public GameObject										uiDNAAdOfferPanel = null;
	/// <summary>
	/// Set once an ad is requested. After that ShowDNADistributionPanel no longer offers the ad
	/// panel for the rest of this component's life.
	/// </summary>
	private bool											_hasDoubled = false;
	public GameObject										uiDNADistributionContinueButton = null;
	
	#endregion
	
	#region GUI Animations
	
	public Animator											uiRoundInfoAnimator = null;
	public Camera 											_battleUICamera = null;
	
	#endregion
	
	#region POST-BATTLE
	
	public GameObject 										uiPostBattlePanel = null;	
	public Button 											spendXdnaButton = null;
	public Button											spendYdnaButton = null;
	public Button											spendZdnaButton = null;
	public Button 											nextBattleActualButton = null;
	public GameObject										restartBattleButton = null;
	public GameObject										nextBattleButton = null;

	#endregion
	
	/// <summary>
	/// Any Inspector value is overwritten in Start by a scene search.
	/// </summary>
	public BattleController 								battleController = null;
	/// <summary>
	/// Becomes true when the DNA distribution panel is shown, and is passed to TransitionToCareer
	/// when leaving a career match.
	/// </summary>
	private bool 											battleCompleted = false;
	
	//! =================================================================================================================================
    //! Awake.
    //! =================================================================================================================================
    private void Awake()
    {
		// Needs the parent object to carry an ArenaController. Every later use of _arenaController
		// depends on this lookup.
		_arenaController = transform.parent.GetComponent<ArenaController>();
		_gameplayToastPresets = GetComponent<ToastPresets>();
		_socialShare = GetComponent<SocialShare>();
	}
	
	//! =================================================================================================================================
    //! Use this for initialization.
    //! =================================================================================================================================
    private void Start () 
	{
		// Preallocates 10 pooled instances of each toast prefab, so ToastIn can spawn from the
		// pool and EndToast can return to it.
		TrashMan.manageRecycleBin(new TrashManRecycleBin() {prefab = playerToastPrefab, instancesToPreallocate = 10});
		TrashMan.manageRecycleBin(new TrashManRecycleBin() {prefab = opponentToastPrefab, instancesToPreallocate = 10});
		
		// These first jobs are built with false and wrap coroutines whose target position is only
		// computed once they run. DoXToastsNeedToMove builds new ones with true when a slide is
		// wanted.
		_slidePlayerToasts = new Job(MovePlayerToastsDown(), false);
		_slideOpponentToasts = new Job(MoveOpponentToastsDown(), false);
		
		battleController = FindObjectOfType<BattleController>();
		
		battleCompleted = false;
    }
	
	#region In-Game UI Behaviour
	
	//! =================================================================================================================================
    //! Show Gameplay Panel.
    //! =================================================================================================================================
    public void ToggleGameplayPanel(bool state)
	{
		uiGameplayPanel.SetActive(state);
	}
	
	//! =================================================================================================================================
	//  OnSlideRoundTimer.
	//! =================================================================================================================================
	public void OnRoundTimerSliderValueChange()
	{
		// Only the text is null-checked here. The slider is read as it stands.
		if(roundTimerText != null)
		{
			// Shows the slider value as plain text, using float.ToString with no rounding or
			// format.
			roundTimerText.text = roundTimer.value.ToString();
		}
	}

	//! =================================================================================================================================
    //! Subscribers.
    //! =================================================================================================================================
    private void OnEnable()
    {
        // Match Controller
        MatchController.onEndRound += MatchController_onEndRound;
    }

	//! =================================================================================================================================
    //! Unsubscribers.
    //! =================================================================================================================================
    private void OnDisable()
    {
        // Match Controller
        MatchController.onEndRound -= MatchController_onEndRound;
    }

    //! =================================================================================================================================
    //! Configure GUI Controller
    //! =================================================================================================================================
    public void ConfigureGUIController()
	{
		// Gives each current creature its own UI references, so the creature code updates the bars
		// directly. Call this only once currentPlayerCreature and currentOpponentCreature exist,
		// and again after a swap changes them.
		_arenaController.currentPlayerCreature.creatureEnergySlider = playerCreatureEnergySlider;
		// The fill Image is read from the slider's fillRect, so each energy slider needs a fill
		// rect with an Image on it.
		_arenaController.currentPlayerCreature.creatureEnergyFill = _arenaController.currentPlayerCreature.creatureEnergySlider.fillRect.GetComponent<Image>();
		_arenaController.currentPlayerCreature.creatureEnergyShockSlider = playerCreatureEnergyShockSlider;
		
		_arenaController.currentOpponentCreature.creatureEnergySlider = opponentEnergySlider;
		_arenaController.currentOpponentCreature.creatureEnergyFill = _arenaController.currentOpponentCreature.creatureEnergySlider.fillRect.GetComponent<Image>();
		_arenaController.currentOpponentCreature.creatureEnergyShockSlider = opponentCreatureEnergyShockSlider;
		
		_arenaController.currentPlayerCreature.creatureNameText = playerCreatureNameText;			
		_arenaController.currentOpponentCreature.creatureNameText = opponentCreatureNameText;
		
		// Team matches use three indicators per side, so the third ones are switched on only here.
		if(_arenaController.matchInfo.matchCreatureCount == MatchCreatureCount.Team)
		{
			playerRound3Indicator.enabled = true;
			oppoentnRound3Indicator.enabled = true;
		}

		// Setup the Creature Input
		
		for (int i = 1; i < playerSkillButtons.Length; i++)
		{
			// Hands the shared audio controller to the skill buttons in the range this loop
			// covers.
			playerSkillButtons[i].audioController = _arenaController.cblManager.audioController;
		}
	}
	
	//! =================================================================================================================================
    //! Receive Skill GUI Information.
    //! =================================================================================================================================
    public void ReceiveSkillGUIinfo (Skill skill, int skillSlot)
	{
		// The slot number picks the button, so it must be inside playerSkillButtons. The same
		// sprite fills both the icon and the background, and the ring takes the skill type colour.
		playerSkillButtons[skillSlot].skillButtonImage.sprite = skill.skillSprite;
		
		playerSkillButtons[skillSlot].skillButtonBackground.sprite = skill.skillSprite;
		playerSkillButtons[skillSlot].skillButtonOuterRing.color = skill.skillTypeColour;
	}
	
	//! =================================================================================================================================
    //! Set Skill Button Ready.
    //! =================================================================================================================================
    public void SetSkillButtonReady (int skillSlot)
	{
		playerSkillButtons[skillSlot].SetReady();
	}
	
	//! =================================================================================================================================
    //! Set Skill Button Cooling Down.
    //! =================================================================================================================================
    public void SetSkillButtonCoolingDown (int skillSlot)
	{
		playerSkillButtons[skillSlot].CoolingDown();			
	}
	
	//! =================================================================================================================================
    //! Skill Button Pressed.
    //! =================================================================================================================================
    public void SkillButtonPressed(int skillSlot)
	{
		// This only asks the creature whether the skill in this slot can be used. The creature
		// decides and reports back, for example through SetSkillButtonCoolingDown.
		_arenaController.currentPlayerCreature.CheckSkillCanBeUsed(skillSlot);
	}
	
	#endregion 
	
	#region Round & Battle UI
	
	//! =================================================================================================================================
    //! Slide in The BattleUI.
    //! =================================================================================================================================
    public void SlideInBattleUI ()
	{
	}
	
    //! =================================================================================================================================
    //! Show Round Panel.
    //! =================================================================================================================================
    public void ShowRoundPanel(int roundCounter)
	{
		// Rounds 1 and 2 always get their own intro. Any other number falls through to the checks
		// below.
		switch (roundCounter) 
		{
			case 1:
				uiRoundInfoAnimator.Play("RoundIntro1");
				break;
			case 2:
				uiRoundInfoAnimator.Play("RoundIntro2");
				break;
			default:
				break;
		}
		
		// Determine new round for 1v1 or Team
		
		if(_arenaController.matchInfo.matchCreatureCount == MatchCreatureCount.Team)
		{
			// Team matches play RoundIntro3 only from round 5 on, so rounds 3 and 4 play no intro.
			// For one-on-one, round 3 or later plays it. For example, round 4 shows nothing in a
			// team match but RoundIntro3 in a one-on-one match.
			if(roundCounter >= 5)
			{
				uiRoundInfoAnimator.Play("RoundIntro3");
			}
		}
		else if (roundCounter >= 3)
		{
			uiRoundInfoAnimator.Play("RoundIntro3");
		}
	}
	
	//! =================================================================================================================================
	//! Show Battle Panel.
	//! =================================================================================================================================
	public void ShowBattlePanel()
	{
		uiRoundInfoAnimator.Play("BattleIntro");	
	}
	
    //! =================================================================================================================================
    //! Show TimeUp Panel.
    //! =================================================================================================================================
    public void ShowTimeUpPanel()
	{
		uiRoundInfoAnimator.Play("TimeUp");
	}
	
	//! =================================================================================================================================
    //! Show KO Panel.
    //! =================================================================================================================================
    public void ShowKOPanel()
	{
		uiRoundInfoAnimator.Play("KO");
	}
	
	//! =================================================================================================================================
    //! Show Win Panel.
    //! =================================================================================================================================
    public void ShowWinPanel()
	{
		uiRoundInfoAnimator.Play("YouWin");
	}
	
	//! =================================================================================================================================
    //! Show Lose Panel.
    //! =================================================================================================================================
    public void ShowLosePanel()
	{
		uiRoundInfoAnimator.Play("YouLose");
	}
	
	//! =================================================================================================================================
    //! Show Draw Animation.
    //! =================================================================================================================================
    public void ShowDrawPanel()
	{
		uiRoundInfoAnimator.Play("Draw");
	}
	
	//! =================================================================================================================================
    //! Showcreatureswap Panel.
    //! =================================================================================================================================
    public void ShowCreatureSwapPanel()
	{
		uiRoundInfoAnimator.Play("CreatureSwap");
	}

	//! =================================================================================================================================
    //! Increase Player Indicator.
    //! =================================================================================================================================
    public void IncreasePlayerIndicator(int roundsWon)
	{
	}

	//! =================================================================================================================================
    //! Increase Opponent Indicator.
    //! =================================================================================================================================
    public void IncreaseOpponentIndicator(int roundsWon)
	{
	}

	#endregion

	#region Toast UI

	//! =================================================================================================================================
    //! Toast In
    //! =================================================================================================================================
    public void ToastIn(bool playerCreature, SkillEffectProperty skillEffectProperty)
	{
		// The preset is chosen before the side is known. The playerToast flag set below is what
		// EndToast later uses to pick the lists to remove from.
		ToastInfo toastInfo = GetToastPreset(skillEffectProperty);
		
		if (playerCreature)
		{
			toastInfo.playerToast = true;
			
			GameObject newToast = TrashMan.spawn(playerToastPrefab, playerStartingPosition.position);
			// SetParent with worldPositionStays false keeps the pooled object's local values,
			// which can move it away from the start point. The next line puts it back at the world
			// start position.
			newToast.transform.SetParent(playerToastParent.transform, false);
			newToast.transform.position = playerStartingPosition.position;
			_playerToastGameObjects.Add(newToast);
			
			GameplayToast gameplayToast = newToast.GetComponent<GameplayToast>();
			gameplayToast.toastInfo = toastInfo;			
			_playerToasts.Add(gameplayToast);
			
			// Must come after the Add, since it reads the new toast as the last entry and the list
			// count decides whether a slide is needed.
			DoPlayerToastsNeedToMove();
		}
		else
		{
			toastInfo.playerToast = false;
			
			// Same spawn, parent and place steps as the player side, using the opponent prefab and
			// anchors.
			GameObject newToast = TrashMan.spawn(opponentToastPrefab, opponentStartingPosition.position);
			newToast.transform.SetParent(opponentToastParent.transform, false);
			newToast.transform.position = opponentStartingPosition.position;
			_opponentToastGameObjects.Add(newToast);
			
			GameplayToast gameplayToast = newToast.GetComponent<GameplayToast>();
			gameplayToast.toastInfo = toastInfo;			
			_opponentToasts.Add(gameplayToast);
			
			// Runs after the Add for the same reason as the player side.
			DoOpponentToastsNeedToMove();
		}
	}
	
	//! =================================================================================================================================
    //! Move Player Toasts Down.
    //! =================================================================================================================================
    private IEnumerator MovePlayerToastsDown()
	{
		bool inPosition = false;
		// The target is 4 units below the parent's position when the coroutine first runs, not
		// when the Job was built.
		Vector3 targetPos = new Vector3(playerToastParent.transform.position.x, playerToastParent.transform.position.y - 4f, playerToastParent.transform.position.z);
		
		while(inPosition == false)
		{
			// Moves at 10 units per second of scaled time, so the slide stops while the game is
			// paused.
			playerToastParent.transform.position = Vector3.MoveTowards(playerToastParent.transform.position, targetPos, 10f * Time.deltaTime);
			
			// Stops once it is within 1 unit of the target, so the parent drops about 3 units, the
			// same spacing DoPlayerToastsNeedToMove uses between stacked toasts. At 60 frames per
			// second each step is about 0.17, so it stops between 0.83 and 1 unit short of the
			// target.
			if (Vector3.Distance(playerToastParent.transform.position, targetPos) < 1f)
			{
				inPosition = true;
			}
			
			yield return null;
		}

		// After the slide, every toast not yet marked inUse is started. This includes the toast
		// whose arrival began the slide.
		for (int i = 0 ; i <= _playerToasts.Count - 1 ; i++)
		{
			if(_playerToasts[i].toastInfo.inUse == false)
			{
				_playerToasts[i].StartToast(_playerToasts[i].toastInfo);
			}
		}
		
		// Stops this job's wrapper once its work is done.
		_slidePlayerToasts.kill();

		yield return null;
	}
	
	//! =================================================================================================================================
    //! Move Opponent Toasts Down.
    //! =================================================================================================================================
    private IEnumerator MoveOpponentToastsDown()
	{
		bool inPosition = false;
		// Same 4-unit target and 1-unit stop as the player slide, so the opponent parent also
		// drops about 3 units.
		Vector3 targetPos = new Vector3(opponentToastParent.transform.position.x, opponentToastParent.transform.position.y - 4f, opponentToastParent.transform.position.z);
		
		while(inPosition == false)
		{
			opponentToastParent.transform.position = Vector3.MoveTowards(opponentToastParent.transform.position, targetPos, 10f * Time.deltaTime);
			
			if (Vector3.Distance(opponentToastParent.transform.position, targetPos) < 1f)
			{
				inPosition = true;
			}

			yield return null;
		}

		// Starts each opponent toast not yet in use, after the slide ends.
		for (int i = 0 ; i <= _opponentToasts.Count - 1 ; i++)
		{
			if(_opponentToasts[i].toastInfo.inUse == false)
			{
				_opponentToasts[i].StartToast(_opponentToasts[i].toastInfo);
			}
		}
				
		_slideOpponentToasts.kill();
		
		yield return null;
	}

	//! =================================================================================================================================
    //! Do Player Toasts Need To Move.
    //! =================================================================================================================================
    private void DoPlayerToastsNeedToMove()
	{
		// With one toast there is nothing to push down, so it starts at once. ToastIn always adds
		// first, so Count is at least 1 here and the index is valid.
		if(_playerToasts.Count <= 1)
		{
			_playerToasts[_playerToasts.Count - 1].StartToast(_playerToasts[_playerToasts.Count - 1].toastInfo); 
		}
		else
		{
			// New toasts are stacked 3 units per existing toast above the oldest one. For example,
			// with 3 toasts the newest goes 6 units above index 0, and the slide then lowers the
			// whole parent by about 3.
			float y = 3 * (_playerToasts.Count - 1);
			Vector3 targetPos = new Vector3(_playerToastGameObjects[0].transform.position.x, _playerToastGameObjects[0].transform.position.y + y, _playerToastGameObjects[0].transform.position.z);
			// The new toast is found through the GameplayToast list and moved through its
			// component's transform, which is the same object held in the GameObject list.
			_playerToasts[_playerToasts.Count - 1].transform.position = targetPos; 
		
			// A new Job is made for every arrival after the first, so each arrival starts its own
			// slide.
			_slidePlayerToasts = new Job(MovePlayerToastsDown(), true);
		}
	}
	
	//! =================================================================================================================================
    //! Do Opponent Toasts Need To Move.
    //! =================================================================================================================================
    private void DoOpponentToastsNeedToMove()
	{
		// Same rule as the player side: one toast starts at once, more toasts cause a stack and
		// slide.
		if(_opponentToasts.Count <= 1)
		{
			_opponentToasts[_opponentToasts.Count - 1].StartToast(_opponentToasts[_opponentToasts.Count - 1].toastInfo); 
		}
		else
		{
			// For example, a second opponent toast is placed 3 units above the first.
			float y = 3 * (_opponentToasts.Count - 1);
			Vector3 targetPos = new Vector3(_opponentToastGameObjects[0].transform.position.x, _opponentToastGameObjects[0].transform.position.y + y, _opponentToastGameObjects[0].transform.position.z);
			_opponentToasts[_opponentToasts.Count - 1].transform.position = targetPos; 
		
			_slideOpponentToasts = new Job(MoveOpponentToastsDown(), true);
		}
	}
	
	//! =================================================================================================================================
    //! Get Toast Preset.
    //! =================================================================================================================================
    private ToastInfo GetToastPreset(SkillEffectProperty skillEffectProperty)
	{
		// Any case that does not set toastPreset returns the default preset value. This covers
		// Custom, unknown attributes, and Energy with a visual effect other than the three listed.
		ToastInfo toastInfo = new ToastInfo();
		
		switch(skillEffectProperty.attribute)
		{
			case SkillEffectAttribute.Energy:
				// Energy effects are told apart by their visual effect, not by percentageChange.
				// The three ifs cannot match at once because they test one value.
				if(skillEffectProperty.creatureVisualEffect == CreatureEffectVisual.MagmaBurning)
				{
					toastInfo.toastPreset = _gameplayToastPresets.burning;
				}
				if(skillEffectProperty.creatureVisualEffect == CreatureEffectVisual.ElectroFrying)
				{
					toastInfo.toastPreset = _gameplayToastPresets.electroFrying;
				}
				if(skillEffectProperty.creatureVisualEffect == CreatureEffectVisual.Freezing)
				{
					toastInfo.toastPreset = _gameplayToastPresets.freezing;
				}	
				break;
			
			case SkillEffectAttribute.AttackPower:
				// Only a strictly positive change picks the Plus preset, so exactly 0 picks Minus.
				// For example, +10 gives attackPlus, while 0 or -10 gives attackMinus.
				if(skillEffectProperty.percentageChange > 0f)
				{
					toastInfo.toastPreset = _gameplayToastPresets.attackPlus;
				}
				else
				{
					toastInfo.toastPreset = _gameplayToastPresets.attackMinus;
				}
				break;
			
			case SkillEffectAttribute.DefencePower:
				if(skillEffectProperty.percentageChange > 0f)
				{
					toastInfo.toastPreset = _gameplayToastPresets.defencePlus;
				}
				else
				{
					toastInfo.toastPreset = _gameplayToastPresets.defenceMinus;
				}
				break;
			
			case SkillEffectAttribute.MovementSpeed:
				if(skillEffectProperty.percentageChange > 0f)
				{
					toastInfo.toastPreset = _gameplayToastPresets.speedPlus;
				}
				else
				{
					toastInfo.toastPreset = _gameplayToastPresets.speedMinus;
				}
				break;

			case SkillEffectAttribute.MovementAcceleration:
				if(skillEffectProperty.percentageChange > 0f)
				{
					toastInfo.toastPreset = _gameplayToastPresets.accelerationPlus;
				}
				else
				{
					toastInfo.toastPreset = _gameplayToastPresets.accelerationMinus;
				}
				break;
			
			// Camouflage, Silence, Exhausted and Confused each have a single preset, whatever the
			// sign of the change.
			case SkillEffectAttribute.CamouflagePercentage:
				toastInfo.toastPreset = _gameplayToastPresets.camouflague;
				break;
			
			case SkillEffectAttribute.AgilityRate:
				if(skillEffectProperty.percentageChange > 0f)
				{
					toastInfo.toastPreset = _gameplayToastPresets.agilityPlus;
				}
				else
				{
					toastInfo.toastPreset = _gameplayToastPresets.agilityMinus;
				}
				break;
			
			case SkillEffectAttribute.CooldownRate:
				if(skillEffectProperty.percentageChange > 0f)
				{
					toastInfo.toastPreset = _gameplayToastPresets.cooldownPlus;
				}
				else
				{
					toastInfo.toastPreset = _gameplayToastPresets.cooldownMinus;
				}
				break;
			
			
			case SkillEffectAttribute.Silence:
				toastInfo.toastPreset = _gameplayToastPresets.silenced;			
				break;
			
			case SkillEffectAttribute.Custom:
				break;
			
			case SkillEffectAttribute.Exhausted:
				toastInfo.toastPreset = _gameplayToastPresets.exhausted;			
				break;
			
			case SkillEffectAttribute.Confused:
				toastInfo.toastPreset = _gameplayToastPresets.confused;			
				break;
			
			default:
				break;
		}
		
		return toastInfo;
	}
	
	//! =================================================================================================================================
	//! Toast Out
	//! =================================================================================================================================
	public void ToastOut(bool playerCreature, SkillEffectProperty skillEffectProperty)
	{
		// The preset is rebuilt from the same effect so it can be matched against live toasts.
		// Every toast on that side with an equal preset is ended, not just one.
		ToastInfo toastInfo = GetToastPreset(skillEffectProperty);
		
		if (playerCreature)
		{
			toastInfo.playerToast = true;
			
			// The loop runs backwards because StartCoroutine runs EndToast up to its first yield
			// at once, which removes the toast from this list during the loop. Going forward would
			// skip entries.
			for(int i = _playerToasts.Count - 1 ; i >= 0 ; i--)
			{
				if(_playerToasts[i].toastInfo.toastPreset == toastInfo.toastPreset)
				{
					StartCoroutine(EndToast(_playerToasts[i]));
				}
			}
		}
		else
		{
			toastInfo.playerToast = false;
			
			for(int i = _opponentToasts.Count - 1 ; i >= 0 ; i--)
			{
				if(_opponentToasts[i].toastInfo.toastPreset == toastInfo.toastPreset)
				{
					StartCoroutine(EndToast(_opponentToasts[i]));	
				}
			}	
		}
	}
	
	//! =================================================================================================================================
	//! End Toast
	//! =================================================================================================================================
	private IEnumerator EndToast(GameplayToast gameplayToast)
	{
		// The toast's own end step runs first. Removal from the lists happens before the first
		// yield, so ToastOut's backwards loop and later stacking see the lists already updated.
		gameplayToast.EndToast();
		
		if (gameplayToast.toastInfo.playerToast) 
		{
			_playerToasts.Remove(gameplayToast);
			
			// Removed from both parallel lists so index 0 stays the same toast in each.
			_playerToastGameObjects.Remove(gameplayToast.gameObject);
		}
		else
		{
			_opponentToasts.Remove(gameplayToast);
			
			_opponentToastGameObjects.Remove(gameplayToast.gameObject);
		}
		
		// Waits half a second of scaled time before going back to the pool, which lets the toast's
		// end run. While paused this wait does not move on.
		yield return new WaitForSeconds(0.5f);

		TrashMan.despawn(gameplayToast.gameObject);
		// The pooled instance's scale is reset to 1 so it is whole the next time it is spawned.
		gameplayToast.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// Both sides are checked whichever side this toast was on. An emptied stack drops its
		// slide offset so new toasts start from the original anchor.
		if(_playerToasts.Count <= 0)
		{
			playerToastParent.transform.localPosition = Vector3.zero;
		}

		if(_opponentToasts.Count <= 0)
		{
			opponentToastParent.transform.localPosition = Vector3.zero;
		}
		
		yield return null;
	}
	
	//! =================================================================================================================================
    //! Match Controller - On End Round. - Subscriber.
    //! =================================================================================================================================
    private void MatchController_onEndRound()
	{	
		// At each round end both stacks go back to their home position, whatever toasts are still
		// listed.
		playerToastParent.transform.localPosition = Vector3.zero;
		opponentToastParent.transform.localPosition = Vector3.zero;
	}
	
	#endregion
	
	#region Pause/Game Exit - Triggered If Pause Button Is Clicked - Scene Exit (Lab or Career) Is Triggered If Return Is Pressed
	
	//! =================================================================================================================================
    //! On Click Pause Button.
    //! =================================================================================================================================
    public void OnClickPauseButton()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		
		// The match is told to pause before the UI changes and before time is frozen below.
		_arenaController.matchController.PauseMatch();
		
		if (_arenaController.matchInfo.matchType == MatchType.Tutorial) // We can skip in the tutorial
		{
			// Saves whether the gameplay panel was visible, because tutorial steps can hide it.
			// ResumeGame uses this to decide whether to show it again.
			if(_arenaController.guiController.uiGameplayPanel.activeInHierarchy == true)
			{
				_wasGameplayUIactiveInTutorial = true;
			}
			else
			{
				_wasGameplayUIactiveInTutorial = false;
			}
			tutorialPanel.SetActive(false);
			tutorialPauseButton.SetActive(false);
			skipTutorialText.enabled = true;
			uiPausePanel.SetActive(true);
		}
		else
		{
			returnToLabText.enabled = true;
			uiPausePanel.SetActive(true);
		}
		uiGameplayPanel.SetActive(false);

		// Zeroing timeScale and fixedDeltaTime stops scaled time and physics steps. Every exit
		// path must set them back to 1 and 0.02.
		Time.timeScale = 0f;	
		Time.fixedDeltaTime = 0;		
	
		// Loaded after the panel opens so the sliders and toggles show the saved options, not
		// whatever was left from a previous pause.
		SetSoundSliderValues();
		SetGraphicsOptionsToCorrectValues();
	}
	
	#endregion
	
	#region Gameplay Button Behaviour
	
	//! =================================================================================================================================
    //! On Click Resume.
    //! =================================================================================================================================
    public void OnClickResume()
    {
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		StartCoroutine(ResumeGame());
	}

	//! =================================================================================================================================
    //! Resume Game.
    //! =================================================================================================================================
    private IEnumerator ResumeGame()
	{	
		// Time is restored before the wait below, because WaitForSeconds uses scaled time and
		// would never finish while timeScale is 0.
		uiPausePanelAnimator.Play("PauseSlideOut");

		Time.timeScale = 1f;	
		Time.fixedDeltaTime = 0.02f;			

		yield return new WaitForSeconds(0.5f);
		// The match resumes only after the 0.5 second slide-out, while the pause panel is still
		// active.
		_arenaController.matchController.ResumeMatch();
		if (_arenaController.matchInfo.matchType == MatchType.Tutorial)
		{
			// In tutorials the gameplay panel is shown again only if it was visible when the game
			// was paused.
			if(_wasGameplayUIactiveInTutorial == true)
			{
				_arenaController.guiController.uiGameplayPanel.gameObject.SetActive(true);
			}
			tutorialPauseButton.SetActive(true);
			tutorialPanel.SetActive(true);
		}
		else
		{
			uiGameplayPanel.SetActive(true);
		}
		uiPausePanel.SetActive(false);
	}
	
	//! =================================================================================================================================
    //! Set Sound Slider Values.
    //! =================================================================================================================================
    private void SetSoundSliderValues()
	{
		// Fills the sliders from saved options. OnSlide handlers may then fire and send the same
		// values back to the audio controller.
		musicVolumeSlider.value = _arenaController.cblManager.playerInfo.optionsData.musicVolume;
		sfxVolumeSlider.value = _arenaController.cblManager.playerInfo.optionsData.sfxVolume;
	}
	
	//! =================================================================================================================================
    //! On Slide Music Volume.
    //! =================================================================================================================================
    public void OnSlideMusicVolume()
	{
		// Goes straight to the audio controller. Nothing here writes the volume into optionsData.
		_arenaController.cblManager.audioController.SetMusicVolume(musicVolumeSlider.value);
	}
	
	//! =================================================================================================================================
    //! On Slide SFX Volume.
    //! =================================================================================================================================
    public void OnSlideSFXVolume()
	{
		// One slider drives both SFX and ambient volume.
		_arenaController.cblManager.audioController.SetSFXVolume(sfxVolumeSlider.value);
		_arenaController.cblManager.audioController.SetAmbientVolume(sfxVolumeSlider.value);
	}
	
	//! =================================================================================================================================
    //! Set Graphics Options To Correct Values.
    //! =================================================================================================================================
    public void SetGraphicsOptionsToCorrectValues()
	{
		graphicsQuailtySetting = _arenaController.cblManager.playerInfo.optionsData.graphicsQualitySetting;
		// The saved enum is cast to int for the slider. The same number then picks the label
		// below, so enum order, slider range and label order must agree.
		graphicsQualitySlider.value = (int)_arenaController.cblManager.playerInfo.optionsData.graphicsQualitySetting;
		
		// Set All Graphics Labels To Off
		for ( int i = 0 ; i < graphicsQualityLabels.Length ; i++ ) 
		{
			// All labels are turned off first so exactly one shows after the next line.
			graphicsQualityLabels[i].enabled = false;
		}
		
		graphicsQualityLabels[(int)graphicsQualitySlider.value].enabled = true;
					
		batterySavingMode = _arenaController.cblManager.playerInfo.optionsData.batterySavingMode;
		// Setting isOn to the value it already has does not fire the toggle's change event, so the
		// cross is updated by calling the handler directly.
		batterySavingToggle.isOn = batterySavingMode;
		ToggleBatterySavingMode();
		
		disableShadows = _arenaController.cblManager.playerInfo.optionsData.disableShadows;
		disableShadowsToggle.isOn = disableShadows;
		ToggleDisableShadows();
	}
	
	//! =================================================================================================================================
    //! On Slide Graphics Quality.
    //! =================================================================================================================================
    public void OnSlideGraphicsQuality()
	{
		// Only the pending choice and the labels change here. Nothing is applied or saved until
		// ApplyGraphicsSettings.
		graphicsQuailtySetting = (GraphicsQuailtySetting)(int)graphicsQualitySlider.value;
		
		for ( int i = 0 ; i < graphicsQualityLabels.Length ; i++ ) 
		{
			graphicsQualityLabels[i].enabled = false;
		}
		
		graphicsQualityLabels[(int)graphicsQualitySlider.value].enabled = true;
	}
	
	//! =================================================================================================================================
    //! Toggle Battery Saving Mode.
    //! =================================================================================================================================
    public void ToggleBatterySavingMode()
	{
		// Reads the toggle into the pending field, then shows the cross when the mode is off.
		batterySavingMode = batterySavingToggle.isOn;

		if(batterySavingMode == true)
		{
			batterySavingCross.enabled = false;
		}
		else
		{
			batterySavingCross.enabled = true;
		}
	}
	
	//! =================================================================================================================================
    //! Toggle Disable Shadows.
    //! =================================================================================================================================
    public void ToggleDisableShadows()
	{
		// Same pattern as battery saving: the field follows the toggle and the cross shows when
		// the toggle is off.
		disableShadows = disableShadowsToggle.isOn;
		
		if(disableShadows == true)
		{
			disableShadowsCross.enabled = false;
		}
		else
		{
			disableShadowsCross.enabled = true;
		}
	}
	
	//! =================================================================================================================================
    //! On Click Apply Graphics Settings.
    //! =================================================================================================================================
    public void ApplyGraphicsSettings()
	{
		// Time is unfrozen so the WaitForSeconds in ProcessGraphicsChanges can run out. The
		// coroutine freezes time again afterwards.
		Time.timeScale = 1f;	
		Time.fixedDeltaTime = 0.02f;	

		StartCoroutine(ProcessGraphicsChanges());
	}
	
	//! =================================================================================================================================
    //! ProcessGraphicsChanges.
    //! =================================================================================================================================
    private IEnumerator ProcessGraphicsChanges()
	{
		// Shows the loading text, then waits 0.05 seconds of scaled time so some frames can be
		// drawn before the quality change.
		grapicsSwitchQualityLoading.enabled = true;	
		
		yield return new WaitForSeconds (0.05f);
		
		// Time is frozen again since the game is still paused behind the options panel.
		Time.timeScale = 0f;	
		Time.fixedDeltaTime = 0;	
		
    	// Apply Graphics Quality Change
		GraphicsQuality.ChangeGraphicsQuality((int)graphicsQuailtySetting);			
		
		// Each setting is applied first and then copied into optionsData, so the save below writes
		// all three together.
		_arenaController.cblManager.playerInfo.optionsData.graphicsQualitySetting = graphicsQuailtySetting;
		
		// Apply Battery Saving Mode Change
		GraphicsQuality.SetBatterySavingMode(batterySavingMode);	

		_arenaController.cblManager.playerInfo.optionsData.batterySavingMode = batterySavingMode;
		
		// Apply Shadows Change
		GraphicsQuality.ToggleShadows(disableShadows);

		_arenaController.cblManager.playerInfo.optionsData.disableShadows = disableShadows;
		
		// Save Changes To PLayer Data File
		_arenaController.cblManager.playerInfo.EncryptedXmlSave();
		
		// Return To Pause Screen
		uiGraphicsOptionsPanel.SetActive(false);
		
		// Enables the animator and reactivates the pause panel after the options panel closes. The
		// loading text is not hidden here.
		uiPausePanelAnimator.enabled = true;				
		uiPausePanel.SetActive(true);
		
		yield return null;
	}

	//! =================================================================================================================================
    //! On Click Return Or Skip.
    //! =================================================================================================================================
    public void OnClickReturnOrSkip()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		// In tutorials the button offers to skip. Elsewhere it offers to return to the lab, and
		// each opens its own confirm panel.
		if (_arenaController.matchInfo.matchType == MatchType.Tutorial)
		{
			skipTutorialPanel.SetActive(true);
		}
		else
		{
			returnToLabPanel.SetActive(true);
		}
	}
	
	//! =================================================================================================================================
    //! On Click Reset.
    //! =================================================================================================================================
    public void OnClickReset()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		
		// Only opens a confirm panel. The reset itself happens in OnClickResetConfirm.
		if (_arenaController.matchInfo.matchType == MatchType.Tutorial)
		{
			resetTutorialPanel.SetActive(true);
		}
		else
		{
			resetBattlePanel.SetActive(true);
		}	
	}
	
	//! =================================================================================================================================
    //! On Click Reset Confirm.
    //! =================================================================================================================================
    public void OnClickResetConfirm()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		// Time is restored first so the reset coroutine's timed steps can run.
		Time.timeScale = 1f;	
		Time.fixedDeltaTime = 0.02f;
		if (_arenaController.matchInfo.matchType == MatchType.Tutorial)
		{
			StartCoroutine(gameplayTutorial.ResetTutorial());
		}
		else
		{	
			StartCoroutine(_arenaController.ArenaTransition(ArenaController.TransitionType.Restart));
		}
	}
	
	//! =================================================================================================================================
    //! On Click Return To Lab.
    //! =================================================================================================================================
    public void OnClickReturnToLab()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		
		// Force Time Back On
		Time.timeScale = 1f;	
		Time.fixedDeltaTime = 0.02f;
		
		// Battle audio for this arena type is unloaded before any path below changes scene.
		_arenaController.cblManager.audioController.UnloadBattleAudio(_arenaController.arenaType);

		switch (_arenaController.matchInfo.matchType)
		{
			case MatchType.Tutorial:
				// Skips only when a tutorial object is set. With none, nothing happens here after
				// time and audio are reset.
				if(gameplayTutorial != null) // We can skip on the tutorial gameplay 
				{
					gameplayTutorial.SkipTutorialConfirm();
				}
				break;
			case MatchType.Career:
				// Passes battleCompleted, which is true only once the DNA distribution panel has
				// been shown.
				StartCoroutine(_arenaController.TransitionToCareer(battleCompleted));
				break;
			case MatchType.TryBeforeYouBuy:
				// Try-before-you-buy leaves through the distribution path with type 0, which sets
				// the X flag and ends the match without giving DNA. That path plays the button
				// sound and unloads the battle audio again.
				OnClickDNATypeDistribution(0); // This can handle return to lab
				break;
			default:
				StartCoroutine(_arenaController.ArenaTransition(ArenaController.TransitionType.Lab));
				break;
		}
	}

	//! =================================================================================================================================
    //! Show Share Panel.
    //! =================================================================================================================================
    public void ShowSharePanel()
	{
		// The share window is activated before the social share is set up, and the outer panel is
		// shown after that.
		uiSharWindow.SetActive(true);
		PrepareSocialShare();
		uiSharePanel.SetActive(true);
	}

	//! =================================================================================================================================
    //! Prepare Social Share
    //! =================================================================================================================================
    public void PrepareSocialShare()
	{	
		// The share component takes the player creature's mesh and the battle camera.
		_socialShare.creatureCustomiser = _arenaController.currentPlayerCreature.creatureMesh;
		_socialShare.screenshotCamera = _arenaController.battleCamera.GetComponent<Camera>();
	}
	
	//! =================================================================================================================================
    //! On Click Share Continue.
    //! =================================================================================================================================
    public void OnClickShareContinue()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		// Moves the thumbnail down by a fixed amount on each call, so a second click moves it
		// again.
		uiEveryplayThumbnailImage.transform.position = uiEveryplayThumbnailImage.transform.position-new Vector3(0,176.89471f,0);
		// MatchController takes over from here and goes on to the DNA steps.
		_arenaController.matchController.StartDNAdistribution();
	}
	
	//! =================================================================================================================================
    //! On Click Show Ad
    //! =================================================================================================================================
    public void OnClickWatchAd()
	{
		// Set before the ad is shown, so the ad offer stays hidden on later distribution panels
		// whatever the ad's result.
		_hasDoubled = true;
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		_arenaController.cblManager.adManager.ShowAd();
	}
	
	//! =================================================================================================================================
    //! On Click Decline Ad
    //! =================================================================================================================================
    public void OnClickDeclineAd()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		// Declining opens the post-battle options after a 0.5 second scaled-time wait.
		StartCoroutine(ShowPostBattleOptionsPanel());
	}
	
	//! =================================================================================================================================
    //! Show Post-Battle Options Panel
    //! =================================================================================================================================
    public IEnumerator ShowPostBattleOptionsPanel()
	{
		// Uses scaled time, so it waits only while timeScale is above 0.
		yield return new WaitForSeconds(0.5f);
		uiPostBattlePanel.SetActive(true);
	}
	
	//! =================================================================================================================================
    //! Show DNA Winnings Panel.
    //! =================================================================================================================================
    public void ShowDNAWinningsPanel()
	{
		uiDNAWinningsPanel.SetActive(true);
	}

	//! =================================================================================================================================
    //! Show DNA Distribution Panel.
    //! =================================================================================================================================
    public void ShowDNADistributionPanel()
	{
		// Tutorials hide restart and next-battle before the distribution panel appears.
		if (_arenaController.matchInfo.matchType == MatchType.Tutorial)
		{
			restartBattleButton.SetActive(false);
			nextBattleButton.SetActive(false);
		}
		
		uiDNAWinningsPanel.SetActive(false);
		uiDNADistriubtionPanel.SetActive(true);
		
		// The ad offer takes the place of the post-battle panel only when an ad is available and
		// none has been requested yet. Otherwise the post-battle options show at once.
		if (_arenaController.cblManager.adManager.CheckAdAvailability(true, _arenaController) && _hasDoubled == false)
		{
			uiDNAAdOfferPanel.SetActive(true);
		}
		else
		{
			uiPostBattlePanel.SetActive(true);
		}
		
		// Marks the battle done for a later return to career through OnClickReturnToLab.
		battleCompleted = true;
	}
	
	//! =================================================================================================================================
    //! On Click DNA Winnings Button.
    //! =================================================================================================================================
    public void OnClickDNAWinningsButton()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		// The distribution is calculated before the tutorial check, which may then lock the spend
		// and next-battle buttons.
		_arenaController.matchController.CalculateDNADistribution();
		CheckRandomCreatureTutorialFinished();
	}

	//! =================================================================================================================================
	//! Check Random Creature Tutorial Finished
	//! =================================================================================================================================
	private void CheckRandomCreatureTutorialFinished()
	{
		// Until the player has finished the after-tutorial talk, all three spend buttons and the
		// real next-battle button are made non-interactable.
		if (_arenaController.cblManager.playerInfo.completedAfterTutorialTalk == false)
		{
			spendXdnaButton.interactable = false;
			spendYdnaButton.interactable = false;
			spendZdnaButton.interactable = false;
			nextBattleActualButton.interactable = false;
		}	
	}
	
	//! =================================================================================================================================
	//! On Click DNA Type Distribution Button
	//! =================================================================================================================================
	public void OnClickDNATypeDistribution (int type)
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		
		_arenaController.cblManager.audioController.UnloadBattleAudio(_arenaController.arenaType);
		// Type 0, 1 and 2 set the matching return flag on the manager, for the scene that loads
		// next. Any other value sets none and just leaves the match.
		switch (type) 
		{
			case 0:
				_arenaController.cblManager.returningToSpendXdna = true;
				break;

			case 1:
				_arenaController.cblManager.returningToSpendYdna = true;
				break;

			case 2:
				_arenaController.cblManager.returningToSpendZdna = true;
				break;
			default:
				break;
		}
		
		// Leaves through the common distribution path, which plays the button sound again.
		OnClickDNADistributionButton();
	}
	
	//! =================================================================================================================================
    //! On Click DNA Distribution Button.
    //! =================================================================================================================================
    public void OnClickDNADistributionButton()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		
		// DNA is given in every match type except try-before-you-buy. That type only hides its own
		// panel.
		if (_arenaController.matchInfo.matchType != MatchType.TryBeforeYouBuy)
		{
			_arenaController.matchController.GivePlayerDNA ();
		}
		else
		{
			TryBeforeYouBuyPanel.SetActive (false);
		}

		uiDNADistriubtionPanel.SetActive(false);
		
		// The match ends after the panel is hidden, in every case.
		_arenaController.matchController.EndMatch();
	}

	//! =================================================================================================================================
    //! On Click Next Battle.
    //! =================================================================================================================================
    public void OnClickNextBattle()
	{
		_arenaController.cblManager.audioController.PlayButtonDoublePositive();
		// DNA is given here too, before the battle audio is unloaded and the transition to the
		// next battle starts.
		_arenaController.matchController.GivePlayerDNA();
		_arenaController.cblManager.audioController.UnloadBattleAudio(_arenaController.arenaType);
		StartCoroutine(_arenaController.ArenaTransition(ArenaController.TransitionType.NextBattle));
	}
	
	#endregion
}
