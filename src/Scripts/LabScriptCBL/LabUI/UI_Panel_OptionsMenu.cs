/*
 * Options screen for sound, graphics quality, battery saving, shadows, Everyplay auto-recording,
 * language, tutorial replay and shop access. The sound sliders change Fabric channel volumes live;
 * BackToPreviousPanel writes them to the player's optionsData and saves. Graphics controls only
 * change this panel's fields until ApplyGraphicsSettings applies them through GraphicsQuality and
 * saves. The Set...ToCorrectValues methods copy saved options into the controls. The slider
 * handlers use channels that are looked up in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UI_Panel_OptionsMenu : UI_Panel
{
    /// <summary>
    /// Decides whether BackToPreviousPanel goes back through the controller's history or to the
    /// main menu; it is cleared on every back.
    /// </summary>
    public bool enabledFromQuickMenu;

    public UI_Panel mainMenuPanel;
    /// <summary>
    /// Cached in Awake from the main menu panel's first scroll view, which must carry a
    /// UI_ScrollView_MainMenu component.
    /// </summary>
    UI_ScrollView_MainMenu _mainMenuScrollView;
    public UI_Panel previousPanelQuickMenu;

	public Slider musicAudioSlider;
	public Slider sfxAudioSlider;
	
	//assign these in on start...
	Fabric.Component ambientChannel;
    Fabric.Component musicChannel;
    Fabric.Component sfxChannel;
    
    public Slider graphicsQualitySlider;
    public Text[] graphicsQualityLabels;
    public GraphicsQuailtySetting graphicsQuailtySetting;
    
    public Toggle batterySavingToggle;
    public Toggle disableShadowsToggle;
    public Toggle autoRecordEveryplayBattlesToggle;

    /// <summary>
    /// Pending values mirrored from the toggles; they reach optionsData only in
    /// ApplyGraphicsSettings.
    /// </summary>
    public bool batterySavingMode;
    public bool disableShadows;
    public bool autoRecordEveryplayBattles;
    
    public GameObject everyplayWindow;
    
    public Image batterySavingCross;
    public Image disableShadowsCross;
    public Image autoRecordEveryplayBattlesCross;
    
    public MatchInfo tutorialMatchInfo;
    
    void Awake()
    {
        _mainMenuScrollView = mainMenuPanel.scrollViews[0].GetComponent<UI_ScrollView_MainMenu>();
    }

	// Use this for initialization
	public void Start () {
		ambientChannel = Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience");
        musicChannel = Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music");
        sfxChannel = Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX");
	}
	
	
    public void BackToPreviousPanel()
    {
        // Sound values are saved before any navigation, on both paths.
        SaveSoundOptions();
        if(enabledFromQuickMenu)
        {
            // Both quick menu branches go back through the controller's history; the quick menu
            // reference is only cleared when it was set.
            if(previousPanelQuickMenu != null)
            {
                mainLabController.BackToPreviousPanel();
                previousPanelQuickMenu = null;
            }
            else{
                mainLabController.BackToPreviousPanel();
            }   
        }
        else{
            mainLabController.ReceiveNextCamera("Options_MainMenu");
            mainLabController.ReceiveNextPanel(mainMenuPanel);
            _mainMenuScrollView.ChangeElement(6);
        }
        enabledFromQuickMenu = false;
    }
	
	
	/// <summary>
	/// Copies the saved volumes into the sliders.
	/// </summary>
	public void SetSoundSlidersToCorrectValues()
    {
        //first set the slider to the current setting;
        musicAudioSlider.value = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
        sfxAudioSlider.value = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;

        
    }

    public void SaveSoundOptions()
    {
		// Stores the slider values in optionsData and writes the player save; BackToPreviousPanel
		// calls this on every back.
		mainLabController.cblManager.playerInfo.optionsData.musicVolume = musicAudioSlider.value;
        mainLabController.cblManager.playerInfo.optionsData.sfxVolume = sfxAudioSlider.value;
        mainLabController.cblManager.playerInfo.EncryptedXmlSave();
    }


    public void OnSlideMusicVolume(){
        musicChannel.Volume = musicAudioSlider.value;
    }

    public void OnSlideSFXVolume()
    {
        // Ambience follows the SFX slider, so one slider controls both channels.
        ambientChannel.Volume = sfxAudioSlider.value;
        sfxChannel.Volume = sfxAudioSlider.value;
    }
	

    /// <summary>
    /// Loads the saved graphics options into the slider, the labels and the toggles. It then calls
    /// each Toggle method so that the fields and cross images match the toggle states.
    /// </summary>
    public void SetGraphicsOptionsToCorrectValues()
    {
        // The Everyplay window is only ever activated here, never deactivated.
        if(mainLabController.cblManager.customEveryplay.everyplayAvailable){
            everyplayWindow.SetActive(true);
        }
        graphicsQuailtySetting = mainLabController.cblManager.playerInfo.optionsData.graphicsQualitySetting;
        graphicsQualitySlider.value = (float)mainLabController.cblManager.playerInfo.optionsData.graphicsQualitySetting;
        for (int i = 0; i < graphicsQualityLabels.Length; i++)
        {
            graphicsQualityLabels[i].enabled = false;
        }
        // The slider value picks the single visible label, so graphicsQualityLabels needs an entry
        // for every slider value. A saved setting of 2 shows only label 2.
        graphicsQualityLabels[(int)graphicsQualitySlider.value].enabled = true;


        batterySavingMode = mainLabController.cblManager.playerInfo.optionsData.batterySavingMode;
        batterySavingToggle.isOn = batterySavingMode;
        ToggleBatterySavingMode();

        disableShadows = mainLabController.cblManager.playerInfo.optionsData.disableShadows;
        disableShadowsToggle.isOn = disableShadows;
        ToggleDisableShadows();

        autoRecordEveryplayBattles = mainLabController.cblManager.playerInfo.optionsData.autoRecordEveryplayBattles;
        autoRecordEveryplayBattlesToggle.isOn = autoRecordEveryplayBattles;
        ToggleEveryplayAutoRecordBattles();
        
    }




    public void OnValueChangeGraphicsSlider()
    {
        // The slider value is truncated to int and cast to the quality enum; a value of 1 becomes
        // setting 1 and shows label 1.
        graphicsQuailtySetting = (GraphicsQuailtySetting)((int)graphicsQualitySlider.value);
        for (int i = 0; i < graphicsQualityLabels.Length; i++)
        {
            graphicsQualityLabels[i].enabled = false;
        }
        graphicsQualityLabels[(int)graphicsQualitySlider.value].enabled = true;
    }

    /// <summary>
    /// The cross image is shown when the option is off and hidden when it is on; the two other
    /// toggles follow the same rule.
    /// </summary>
    public void ToggleBatterySavingMode()
    {
        batterySavingMode = batterySavingToggle.isOn;
        if (batterySavingMode)
        {
            batterySavingCross.enabled = false;
        }
        else
        {
            batterySavingCross.enabled = true;
        }
    }

    public void ToggleDisableShadows()
    {
        disableShadows = disableShadowsToggle.isOn;
        if (disableShadows)
        {
            disableShadowsCross.enabled = false;
        }
        else
        {
            disableShadowsCross.enabled = true;
        }
    }

    public void ToggleEveryplayAutoRecordBattles()
    {
        autoRecordEveryplayBattles = autoRecordEveryplayBattlesToggle.isOn;
        if (autoRecordEveryplayBattles)
        {
            autoRecordEveryplayBattlesCross.enabled = false;
        }
        else
        {
            autoRecordEveryplayBattlesCross.enabled = true;
        }
    }

    /// <summary>
    /// Applies each pending setting through GraphicsQuality, stores it in optionsData, then saves
    /// once. Auto-record is stored but not applied here.
    /// </summary>
    public void ApplyGraphicsSettings()
    {
        GraphicsQuality.ChangeGraphicsQuality((int)graphicsQuailtySetting);
        mainLabController.cblManager.playerInfo.optionsData.graphicsQualitySetting = graphicsQuailtySetting;

        GraphicsQuality.SetBatterySavingMode(batterySavingMode);
        mainLabController.cblManager.playerInfo.optionsData.batterySavingMode = batterySavingMode;

        GraphicsQuality.ToggleShadows(disableShadows);
        mainLabController.cblManager.playerInfo.optionsData.disableShadows = disableShadows;
        mainLabController.cblManager.playerInfo.optionsData.autoRecordEveryplayBattles = autoRecordEveryplayBattles;

        mainLabController.cblManager.playerInfo.EncryptedXmlSave();
    }
    
    public void ReplayBattleTutorial()
    {
        if(Debug.isDebugBuild == true){
            Debug.Log("replaying tutorial");
        }
        // Stops the three theme tracks, then copies the tutorial's prefab creature settings and
        // match type into the shared matchInfo. The scene load comes last, after matchInfo is
        // filled.
        mainLabController.cblManager.audioController.ControlCustomisationTheme(Fabric.EventAction.StopSound);
        mainLabController.cblManager.audioController.ControlBattleCareerTheme(Fabric.EventAction.StopSound);
        mainLabController.cblManager.audioController.ControlTitleTheme(Fabric.EventAction.StopSound);
        
        
        mainLabController.cblManager.matchInfo.usePrefabCreatures = tutorialMatchInfo.usePrefabCreatures;
        mainLabController.cblManager.matchInfo.prefabPlayerCreatures = tutorialMatchInfo.prefabPlayerCreatures;
        mainLabController.cblManager.matchInfo.prefabOpponentCreatures = tutorialMatchInfo.prefabOpponentCreatures;
        mainLabController.cblManager.matchInfo.matchType = tutorialMatchInfo.matchType;       
        SceneManager.LoadScene(mainLabController.cblManager.sceneDatabase.tutorial);
    }
    
    public void OnClickShopButtonMainMenu(UI_Panel shopPanel)
    {
        //this has been called from the qm button, choose the right transition based on this
        if(mainLabController.previousPanel == mainMenuPanel)
        {
            mainLabController.PlayNextCamera("QM_Options_Shop");
        }
        else{
            mainLabController.labCameraAnimator.Play("Shop");
        }
        
        mainLabController.ReceiveNextPanel(shopPanel);
    }
    
    public void OnClickLanguage(string language)
    {
        
        // Enum.Parse is case sensitive and throws ArgumentException when the string names no
        // Language member.
        Language newLanguage = (Language)System.Enum.Parse(typeof(Language), language);
        
        mainLabController.cblManager.playerInfo.UpdateLanguage(newLanguage);
    }


}
