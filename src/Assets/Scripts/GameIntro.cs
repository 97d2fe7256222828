/*
 * Runs the first screen after launch and keeps running through scene loads until a scene named
 * "Lab_Tutorial" loads. Players who have not finished the after-tutorial talk pick a language
 * first, and OnClickLanguage then starts ConfirmLanguage, which fixes the resolution, plays the
 * intro screens and starts the title theme. Returning players get the theme after a one-second
 * delay and go straight to the intro screens in their saved language. LoadCurrentLabScene later
 * sends the player either into the tutorial battle, after copying the tutorial match settings into
 * the shared match info, or into the lab.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameIntro : MonoBehaviour
{  
    //COSMETICS
    public Animator mainUIAnimator;
    public CBLManager cblManager;
    public GameObject startScreensPanel;
    public GameObject languageSelectPanel;

    // BATTLE
    public bool enableTutorial;
    public MatchInfo tutorialMatchInfo;

    /*
     * STARTUP AFTER BACKSCENE LAUNCH
     */
    private void Awake()
    {
        // Keeps this object alive across scene changes; only SceneManager_sceneLoaded destroys it.
        DontDestroyOnLoad(this.gameObject);
    }

    /*
     * SCREEN STARTUP AND FADE
     */
    void Start()
    {
        // REGISTER SCENE MANAGER
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;     


        // DETECT FIRST GAME LAUNCH        
        if (!cblManager.playerInfo.completedAfterTutorialTalk)
        {
            if (Debug.isDebugBuild)
                Debug.Log("GAMEPLAY TUTORIAL NOT COMPLETED < !!!");
            // The language panel's buttons call OnClickLanguage, which carries on the startup from
            // here.
            languageSelectPanel.SetActive(true);          
        }
        else
        {
            StartCoroutine(PlayAudioMainTheme());

            if (cblManager.playerInfo.language == Language._WSH)
                PlayIntroScreensWelsh();
            else
                PlayIntroScreensEnglish();

        }
    }

    IEnumerator PlayAudioMainTheme()
    {
        yield return new WaitForSeconds(1.0f);

        cblManager.audioController.LoadAudioSettings(cblManager.playerInfo.optionsData);
        cblManager.audioController.ControlTitleTheme(Fabric.EventAction.PlaySound);
    }

    public void OnClickLanguage(string language)
    {
        languageSelectPanel.SetActive(false);
 
        // Enum.Parse needs the exact enum member name, case-sensitive by default, and throws on
        // any other string, so button arguments must match names such as _WSH.
        Language selectedLanguage = (Language)System.Enum.Parse(typeof(Language), language);
 
            cblManager.playerInfo.UpdateLanguage(selectedLanguage);
            StartCoroutine(ConfirmLanguage());
    }

    public IEnumerator ConfirmLanguage()
    {
        GraphicsQuality.DetectResolution();
    
        if (cblManager.playerInfo.language == Language._WSH)
            PlayIntroScreensWelsh();
        else
            PlayIntroScreensEnglish();

        TrackActivity.Track("Language Selected", "language_selected", cblManager.playerInfo.language.ToString());

        cblManager.audioController.ControlTitleTheme(Fabric.EventAction.PlaySound);
        // The single yield makes this a coroutine that ends on the next frame; all the work above
        // runs before it.
        yield return null;

    }


    

    public void PlayIntroScreensEnglish()
    {
       
            startScreensPanel.SetActive(true);
            mainUIAnimator.Play("StartScreensIntro");
        
    }

    public void PlayIntroScreensWelsh()
    {
        startScreensPanel.SetActive(true);
        mainUIAnimator.Play("StartScreensIntroWelsh");
    }


    /*
     *  LOAD SCENE
     */
    public void LoadCurrentLabScene()
    {
        if (!cblManager.playerInfo.completedTutorial && enableTutorial)
        {
            StartTutorial();
        }     
        else
        {
            if (Debug.isDebugBuild)
                Debug.Log("Tutorial finished or skipped");

            if (!cblManager.playerInfo.completedCustomisingTutorial)
            {
                // When the customising tutorial is unfinished, the creatures and unlocks are wiped
                // before entering the lab, so the lab starts from empty data.
                cblManager.playerInfo.playerCreatures.Clear();
                cblManager.playerInfo.unlockedItemData = new UnlockedItemsData();
            }

            SceneManager.LoadScene(cblManager.sceneDatabase.lab);
        }
     
    }



    /*
     * PLAY TUTORIAL IF NEEDED
     */
    public void StartTutorial()
    {
        if (Debug.isDebugBuild)
            Debug.Log("Starting gameplay tutorial !!!");

        // The shared cblManager.matchInfo is filled before the scene load, so anything that reads
        // matchInfo in the new scene sees the tutorial values.
        cblManager.matchInfo.usePrefabCreatures = tutorialMatchInfo.usePrefabCreatures;
        cblManager.matchInfo.prefabPlayerCreatures = tutorialMatchInfo.prefabPlayerCreatures;
        cblManager.matchInfo.prefabOpponentCreatures = tutorialMatchInfo.prefabOpponentCreatures;
        cblManager.matchInfo.matchType = tutorialMatchInfo.matchType;
        SceneManager.LoadScene(cblManager.sceneDatabase.tutorial);
    }

    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (arg0.name == "Lab_Tutorial")
        {
            Destroy(gameObject);
        }
    }


    private void OnDisable()
    {
        // sceneLoaded is a static event, so the handler must be removed here or it would keep
        // firing on this component after it is disabled or destroyed.
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }
}
