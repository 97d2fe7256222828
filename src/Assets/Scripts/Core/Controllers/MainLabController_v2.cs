using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

//! The controller that acts as the main logic hub for the main Lab area 

public class MainLabController_v2 : MonoBehaviour
{

    // References to the CBLManager (Core Battle Lab Manager), both variable and prefab version for testing
    [SerializeField]
    public CBLManager cblManagerPrefab;
    [SerializeField]
    public CBLManager cblManager;

    //Animator for the Lab camera
    [SerializeField]
    public Animator labCameraAnimator;

    //Animator for the Main Lab UI
    [SerializeField]
    public Animator mainUIAnimator;

    //Animator for the Splice-O-Matic animations
    [SerializeField]
    public Animator spliceOmaticAnimator;

    //Animator for the New Creature animation
    [SerializeField]
    public Animator newCreatureAnimator;

    //Camera for the New Creature before player selection
    [SerializeField]
    public Camera newCreatureCamera;

    //Animator for Loading Screen animation, to transition between Lab and Battle 
    [SerializeField]
    public Animator loadingScreenAnimator;

    //Gameobject that holds the ShapeCustomiser
    [SerializeField]
    public GameObject creatureCustomiser;

    //variable for the shape customiser
    private ShapeCustomiser _shapeCustomiser;

    //The controller for customisation tutorial
    [SerializeField]
    public CustomisationTutorial customisationTutorial;

    //The controller for the randomisation of creatures tutorial
    [SerializeField]
    public RandomisationTutorial randomisationTutorial;

    //The controller for the after tutorial talk milestone
    [SerializeField]
    public AfterTutorialTalk afterTutorialTalk;

    // the LabCameraController that controls the camera animations and transitions
    [SerializeField]
    public LabCameraController labCamController;

    //controls the professor's position
    [SerializeField]
    public ProfessorController professorController;

    //controls the taking of the creature screenshots
    [SerializeField]
    public CreatureScreenshot creatureScreenshot;

    //Audio Controller - forms the hub for the audio trigger management classes 
    private LabAudioController _labAudioController;

    //boolean for testing, unnecessary to use when playing full game
    private bool _testMode;

    //toggle to control transitions between panels
    private bool _transitioningBetweenPanels;

    //toggle to control transitions between panels
    private bool _transitioningBetweenCameras;

    //Job for attempts at interrupting Camerasponsible for managing camera transitions
    private Job _cameraTransitionJob;

    //GameObject found in BootStrap that destroys itself, for coroutine activation purposes
    private GameObject _gameIntroObject;

    //Controller for the ASD UILayout - constant array of panels allowing access to all modifiable functions
    [SerializeField]
    public UI_Panel initialPanel, currentPanel, previousPanel, emptyPanel, mainMenuPanel, attractModePanel, attractModeWelshPanel, creatureOverviewPanel, confirmPurchaseShopPanel, nameCreaturePanel, shopMenuPanel, careerPanel;

    //panels for each body region
    [SerializeField]
    public UI_Panel_QuickMenu quickMenuPanel;
    [SerializeField]
    public UI_Panel_EditCreature editCreaturePanel;
    [SerializeField]
    public UI_Panel_Appearance appearancePanel;
    [SerializeField]
    public UI_Panel_Attachment shapePanel, patternPanel, patternTweakPanel,eyesPanel, mouthPanel, nosePanel, earsPanel, armsPanel, legsPanel, backPanel, tailPanel, tweakPanel,colourPanel;
    [SerializeField]
    public UI_Panel_Skills skillsPanel;
    [SerializeField]
    public UI_Panel_SkillsOverview skillsOverviewPanel;
    [SerializeField]
    public UI_Panel_SkillDescription skillsDescriptionPanel;
    [SerializeField]
    public UI_Panel_LevelUp levelUpPanel;

    //variables for testing main lab artifacts
    [SerializeField]
    public UI_ScrollView_Customiser scrollViewCustomiser;

    //Audio listener of the lab
    [SerializeField]
    public AudioListener audioListener;

    //toggles for testing the main UI and the tutorial
    [SerializeField]
    public bool testingMainUI;
    [SerializeField]
    public bool testingTutorial;

    ///<summary>
    ///The default Awake Method
    ///</summary> 
    private void Awake()
    {
        cblManager = FindObjectOfType<CBLManager>();
        // Created up front, so that ReceiveNextCamera, which only starts transitions while this
        // field is non-null, has a job to replace on its first call.
        _cameraTransitionJob = new Job(CameraTransition(string.Empty), false);

        if (cblManager == null && cblManagerPrefab != null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("CBL Manager Missing, creating Cbl manager from prefab");
            }
            // A manager built from the prefab means the lab was entered without the normal boot
            // flow, so test mode also makes Start play the title theme itself.
            cblManager = Instantiate(cblManagerPrefab).GetComponent<CBLManager>();
            _testMode = true;
        }
        else if (cblManager == null && cblManagerPrefab == null)
        {
            cblManager = FindObjectOfType<CBLManager>();
            _testMode = true;
        }

        // creatureCustomiser must carry a ShapeCustomiser, because SaveCreatureAppearanceData
        // saves shape and features through it.
        _shapeCustomiser = creatureCustomiser.GetComponent <ShapeCustomiser>();

        //these are used for managing the transitions and events of different sections of the lab

        _labAudioController = transform.Find("LabAudioController").GetComponent<LabAudioController>();
        // This must come after cblManager is resolved above, since it reads that manager's audio
        // controller.
        _labAudioController.audioController = cblManager.audioController;
    }

    ///<summary>
    ///The default Start Method
    ///</summary>  
    private void Start()
    {
        // Starting on the empty panel gives the first ReceiveNextPanel a non-null previousPanel,
        // which PanelTransition disables and reads the canvas of.
        currentPanel = emptyPanel;

        cblManager.audioController.LoadAudioForMainLab();

        // The tutorials run in a fixed order: customising, then random creature, then the
        // after-tutorial talk. Only the first unfinished one starts.
        if (cblManager.playerInfo.completedAfterTutorialTalk == false)
        {
            if (cblManager.playerInfo.completedCustomisingTutorial == false)
            {
                customisationTutorial.StartTutorial();
            }
            else if (cblManager.playerInfo.completedRandomCreatureTutorial == false)
            {
                randomisationTutorial.StartTutorial();
            }
            else
            {
                afterTutorialTalk.StartTutorial();
            }
        }

        // if returning from battle, activate certain panels
        else
        {
            if (cblManager.returningFromArena)
            {
                attractModePanel.IsEnabled = false;
                professorController.SetProfessorPositionRandom();
                // JumpToLabArea clears all four returning flags, so this path runs once per return
                // from the arena.
                if (cblManager.returningToSpendXdna || cblManager.returningToSpendYdna || cblManager.returningToSpendZdna)
                {
                    StartCoroutine(JumpToLabArea());
                }
                else
                {
                    labCamController.EnableFreeRotateMode();

                    scrollViewCustomiser.PrepareRebuildElements();
                    if (cblManager.matchInfo.matchType == MatchType.Career)
                    {
                        
                        PlayNextCamera("MainMenu_Career");
                        ReceiveNextPanel(careerPanel);
                        careerPanel.scrollViews[0].ChangeElement(2);
                    }
                    else
                    {
                        mainMenuPanel.scrollViews[0].ChangeElement(0);
                        ReceiveNextPanel(mainMenuPanel);
                    }
                    
              
                }

                // Saves progress once after coming back from a battle, on either return path.
                cblManager.playerInfo.EncryptedXmlSave();
            }
            else
            {
                professorController.SetProfessorPositionRandom();
                if (!testingMainUI)
                {
                    if (cblManager.playerInfo.language == Language._WSH)
                    {
                        ReceiveNextPanel(attractModeWelshPanel);
                    }
                    else
                    {
                        ReceiveNextPanel(attractModePanel);
                    }
                    
                }
                else
                {
                    ReceiveNextPanel(initialPanel);
                }
            }
            

            
        }

        // The intro object is removed after a short delay instead of at once, as its own comment
        // says, for coroutine activation purposes.
        _gameIntroObject = GameObject.FindGameObjectWithTag("GameIntro");

        if(_gameIntroObject != null)
        {
            StartCoroutine(DestroyGameIntroObject());
        }

        // Only in test mode does the lab start the title theme itself.
        if (_testMode)
        {
            cblManager.audioController.ControlTitleTheme(Fabric.EventAction.PlaySound);
        }
            
    }

    ///<summary>
    ///Debug function that unlocks other creatures depending on the amount of battles
    ///</summary>

    ///Player reaches 5 battles, second creature gets unlocked
    ///Player has a 5th level creature, third creature gets unlocked
    private void CheckForUnlocks()
    {
        // The sum is greater than 4 at five battles, e.g. 2 losses + 1 draw + 2 wins = 5. Once
        // either creature is unlocked, this branch no longer applies.
        if (cblManager.playerInfo.stats.losses + cblManager.playerInfo.stats.draws + cblManager.playerInfo.stats.wins > 4 && cblManager.playerInfo.secondCreatureUnlocked == false && cblManager.playerInfo.thirdCreatureUnlocked == false)
        {
            cblManager.playerInfo.secondCreatureUnlocked = true;


            if (Debug.isDebugBuild)
            {
                Debug.Log("Battles: " + cblManager.playerInfo.stats.losses + cblManager.playerInfo.stats.draws + cblManager.playerInfo.stats.wins + "\nSecond Creature Unlocked: " + cblManager.playerInfo.secondCreatureUnlocked);
            }
        }
        else
        {
            foreach (CreatureInfo creature in cblManager.playerInfo.playerCreatures)
            {
                // This needs a level of exactly 5. The first match sets the flag and stops the
                // loop.
                if (creature.stats.level == 5 && cblManager.playerInfo.thirdCreatureUnlocked == false)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Creature 3 unlocked!!");
                    }
                    cblManager.playerInfo.thirdCreatureUnlocked = true;
                    break;
                }
            }
            if (Debug.isDebugBuild)
            {
                Debug.Log("Battles: " + cblManager.playerInfo.stats.losses + cblManager.playerInfo.stats.draws + cblManager.playerInfo.stats.wins + "\nThird Creature Unlocked: " + cblManager.playerInfo.thirdCreatureUnlocked);
            }
        }
    }

    ///<summary>
    ///Handles initial jump to a certain lab screen after returning from the Arena
    ///</summary>

    private IEnumerator JumpToLabArea()
    {
        // set the free rotate camera mode and enable the LabCameraController's animator, as the animator will start at the main menu
        labCamController.labCameraMode = LabCameraController.LabCameraMode.FreeRotateMode;
        labCamController.labCameraAnimator.enabled = true;

        //enable the monster selector, so that we can select the midole monster
        creatureOverviewPanel.gameObject.transform.parent.gameObject.SetActive(true);
        creatureOverviewPanel.gameObject.SetActive(true);

        //highlight the middle creature, so that the scrollView centres on it
        scrollViewCustomiser.highlightedElement = cblManager.playerInfo.currentCreatureID;
        scrollViewCustomiser.ElementChanged();

        // disable the monster selector UI
        creatureOverviewPanel.gameObject.SetActive(false);
        creatureOverviewPanel.gameObject.transform.parent.gameObject.SetActive(false);

        // jump to the correct camera and update UI appropriately
        if (cblManager.returningToSpendXdna)
        {
            labCameraAnimator.Play("EditCreature");
            skillsPanel.ClearAndFillEquippedSkills = true;
            ReceiveNextPanel(skillsPanel);
        }
        if (cblManager.returningToSpendYdna)
        {
            labCameraAnimator.Play("Appearance");
            ReceiveNextPanel(appearancePanel);
        }
        if (cblManager.returningToSpendZdna)
        {
            labCameraAnimator.Play("EditCreature");
            ReceiveNextPanel(levelUpPanel);
        }
        cblManager.audioController.StateEnterCustomisingTheme();

        //disable the returning flags
        cblManager.returningFromArena = false;
        cblManager.returningToSpendXdna = false;
        cblManager.returningToSpendYdna = false;
        cblManager.returningToSpendZdna = false;

        yield return null;
    }

    ///<summary>
    ///Handles destroying GameObject for Main Lab when coming from main intro scene
    ///</summary>
    private IEnumerator DestroyGameIntroObject()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(_gameIntroObject);
    }


    ///<summary>
    ///Handles transition order for UI layouts and animations (final form, with all elements)
    ///</summary>
    private IEnumerator PanelTransition()
    {
        // While this is set, ReceiveNextPanel ignores new requests, so a panel change is never
        // interrupted part way.
        _transitioningBetweenPanels = true;

        //Handle the first set of instructions - what to do with the current panel

        //if our current panel uses an exit animation
        if (previousPanel.exitAnimation)
        {
            //collect it's name, acknowledging the fact that all our panels follow the same naming convention
            //we follow "panel_" + the panel name
            var animationName = GetPanelName(previousPanel) + "Exit";

            //play the exit animation
            mainUIAnimator.Play(animationName);
            // Waiting one frame lets the animator enter the state set by Play, or the IsName loop
            // below would exit at once.
            yield return new WaitForEndOfFrame();

            //wait until the exit animation has finished before continuing
            while (mainUIAnimator.GetCurrentAnimatorStateInfo(0).IsName(animationName))
            {
                yield return null;
            }
        }

        //disable previous panel, regardless of whether it had an exit animation
        previousPanel.IsEnabled = false;

        //Handle the second set of instructions - starting a new panel
        //if the panels are on different canvases...
        if (previousPanel.canvas != currentPanel.canvas)
        {
            //activate the new panel's canvas
            currentPanel.canvas.gameObject.SetActive(true);
        }

        //wait until camera transition if over until continuing...
        while (_transitioningBetweenCameras)
        {
            yield return null;
        }

        //activate the new panel
        currentPanel.IsEnabled = true;

        // if the panels are on different canvases...
        if (previousPanel.canvas != currentPanel.canvas)
        {
            //deactivate the previous panel's canvas
            previousPanel.canvas.gameObject.SetActive(false);
        }

        //if our new panel is using an intro animation, do so...
        if (currentPanel.introAnimation)
        {
            //collect it's name, acknowledging the fact that all our panels follow the same naming convention
            //we follow "panel_" + the panel name
            var animationName = GetPanelName(currentPanel) + "Intro";

            //play the intro animation
            mainUIAnimator.Play(animationName);
            yield return new WaitForEndOfFrame();

            //wait until intro is complete, but allow panel to run itself, so that animation 
            //can fade in while panel updates
            //during this time, we allow the panel to update
            while (mainUIAnimator.GetCurrentAnimatorStateInfo(0).IsName(animationName))
            {
                yield return null;
            }
        }

        //signal that we're no longer moving between panels
        _transitioningBetweenPanels = false;

        yield return null;
    }

    public void DisableCurrentPanel()
    {
        currentPanel.IsEnabled = false;
    }

    public void EnableCurrentPanel()
    {
        currentPanel.IsEnabled = true;
    }

    ///<summary>
    ///Incoming command that handles camera transitions
    ///</summary>
    public void ReceiveNextCamera(string triggerName)
    {
        //collect our new camera and set toggle for ensuring correct timings for panel transitions
        _transitioningBetweenCameras = true;

        //if we already have a job
        if (_cameraTransitionJob != null)
        {
            //does the job say we're still doing the old camera transition? kill it
            if (_cameraTransitionJob.running)
            {
                _cameraTransitionJob.kill();
            }
            //if we're not dealing with the old transition, start a new one and allow coroutine
            if (!labCameraAnimator.GetCurrentAnimatorStateInfo(0).IsName(triggerName))
            {
                _cameraTransitionJob = new Job(CameraTransition(triggerName), true);
            }
            else
            {
                _transitioningBetweenCameras = false;
            }
        }
    }

    ///<summary>
    ///Hanldes camera transition game logic corrsponding to an incoming animation name
    ///</summary>
    private IEnumerator CameraTransition(string stateName)
    {
        //if we had the rotation camera enabled, disable it and wait for return motion to finish...
        if (labCamController.customisationRotationCamera.rotationCamera.enabled)
        {
            labCamController.DisableRotationCamera();
            while (labCamController.customisationRotationCamera.transitioningIntoPosition)
            {
                yield return null;
            }

        }

        //regardless, re-activate the main camera for its animations to work
        labCamController.EnableCamera();

        //using string which is correspondent to the state that we've asked our camera to transition into...
        labCameraAnimator.SetTrigger(stateName);
        //wait until the camera has completed it's transition
        while (!labCameraAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
            yield return null;
        }

        //signal the transition is complete, so that panel transitions can happen when called
        _transitioningBetweenCameras = false;

        yield return null;
    }

    public void PlayNextCamera(string cameraStateName)
    {
        _transitioningBetweenCameras = true;
        // This job is not stored in _cameraTransitionJob, so ReceiveNextCamera cannot stop it.
        new Job(CameraPlay(cameraStateName),true);
    }
    private IEnumerator CameraPlay(string stateName)
    {
        labCameraAnimator.Play(stateName);
        yield return new WaitForEndOfFrame();

        while (labCameraAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
            yield return null;
        }

        _transitioningBetweenCameras = false;

        yield return null;
    }

    public void CameraCrossFade(string cameraStateName)
    {
        _transitioningBetweenCameras = true;
        StartCoroutine(CrossFadeCamera(cameraStateName));
    }

    private IEnumerator CrossFadeCamera(string stateName)
    {
        //if we had the rotation camera enabled, disable it and wait for return motion to finish...
        if (labCamController.customisationRotationCamera.rotationCamera.enabled)
        {
            labCamController.DisableRotationCamera();
            while (labCamController.customisationRotationCamera.transitioningIntoPosition)
            {
                yield return null;
            }

        }

        //regardless, re-activate the main camera for its animations to work
        labCamController.EnableCamera();

        // The second argument of Animator.CrossFade is a normalized duration, so 1 blends over one
        // full length of the target state.
        labCameraAnimator.CrossFade(stateName, 1f);

        yield return new WaitForEndOfFrame();


        while (!labCameraAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
            yield return null;
        }
        _transitioningBetweenCameras = false;

        yield return null;
    }

    ///<summary>
    ///Incoming command that handles panel transitions
    ///</summary>
    public void ReceiveNextPanel(UI_Panel nextPanel)
    {
        //only accept panels that we don't currently have displayed
        if (nextPanel != currentPanel && !_transitioningBetweenPanels)
        {
            
                //set panels ...
            previousPanel = currentPanel;
            currentPanel = nextPanel;

            new Job(PanelTransition());
        }
    }

    public void BackToPreviousPanel()
    {
        // previousPanel swaps on each change, so repeated calls toggle between the last two
        // panels.
        ReceiveNextPanel(previousPanel);
    }

    public void PlayerCreatureCreated()
    {
        cblManager.audioController.PlayNewCreatureTheme();
        scrollViewCustomiser.StopSplicOMaticClosing();
        // The new creature is taken to be the last entry in the list. With 3 creatures that is
        // index 2. With none, the index would be -1.
        cblManager.playerInfo.currentCreatureID = cblManager.playerInfo.playerCreatures.Count - 1;
        scrollViewCustomiser.highlightedElement = cblManager.playerInfo.playerCreatures.Count - 1;
        //clear weapons, as new creature generated
        SaveCreatureAppearanceData();
        skillsPanel.ClearSkillsPanel();
        if (!customisationTutorial.tutorialInProgress)
            scrollViewCustomiser.RebuildCreatureElements(true);
        // Matches the GameObject name exactly, so renaming that panel stops the new creature
        // camera from playing.
        if (currentPanel.name == "Panel PurchaseConfirmShop")
            StartCoroutine(PlayNewCreatureCamera());
    }

    ///<summary>
    ///Handles the camera transition before adding a new creature
    ///</summary>
    private IEnumerator PlayNewCreatureCamera()
    {
        // The animator is enabled one frame before Play so that the state change takes effect.
        newCreatureAnimator.enabled = true;
        yield return new WaitForEndOfFrame();
        newCreatureAnimator.Play("New Creature");
        newCreatureCamera.enabled = true;
        labCamController.DisableCamera();

        // The Splice-O-Matic animation starts 1 second into the new creature animation. The lab
        // camera returns only once "New Creature" has stopped playing.
        yield return new WaitForSeconds(1f);
        spliceOmaticAnimator.enabled = true;
        spliceOmaticAnimator.Play("Splice_O_Matic_New_Creature");

        yield return new WaitForEndOfFrame();

        while (newCreatureAnimator.GetCurrentAnimatorStateInfo(0).IsName("New Creature"))
        {
            
            yield return null;
        }

        labCameraAnimator.Play("EditCreature");
        labCamController.EnableCamera();
        ReceiveNextPanel(editCreaturePanel);
        newCreatureAnimator.enabled = false;

        if (cblManager.playerInfo.completedCustomisingTutorial == false)
        {
            customisationTutorial.NextPanel(0);
        }

        if (randomisationTutorial.tutorialInProgress)
        {
            randomisationTutorial.NextPanel(.5f);
        }

        yield return null;
    }

    ///<summary>
    ///Handles the camera transition before choosing a new creature
    ///</summary>
    /// 
    public void PlayerChooseCreature()
    {
        StartCoroutine(ChooseCreatureCamera());

    }

    private IEnumerator ChooseCreatureCamera()
    {
        newCreatureAnimator.enabled = true;
        yield return new WaitForEndOfFrame();
        newCreatureAnimator.Play("Choose Creature");
        newCreatureCamera.enabled = true;
        labCamController.DisableCamera();

        yield return new WaitForSeconds(1f);
        spliceOmaticAnimator.enabled = true;

        yield return new WaitForEndOfFrame();

        while (newCreatureAnimator.GetCurrentAnimatorStateInfo(0).IsName("Choose Creature"))
        {
            yield return null;
        }
        labCameraAnimator.Play("Customiser");
        labCamController.EnableCamera();
        ReceiveNextPanel(creatureOverviewPanel);
        newCreatureAnimator.enabled = false;

        if (cblManager.playerInfo.completedCustomisingTutorial == false)
        {
        customisationTutorial.NextPanel(0);
        }

        yield return null;
    }

    public void SaveCreatureAppearanceData()
    {
        // Both saves index playerCreatures by currentCreatureID, so it must be a valid index when
        // this is called.
        _shapeCustomiser.SaveShape(cblManager.playerInfo.playerCreatures[cblManager.playerInfo.currentCreatureID]);
        _shapeCustomiser.attachmentCustomiser.SaveFeatures(cblManager.playerInfo.playerCreatures[cblManager.playerInfo.currentCreatureID]);
        if (customisationTutorial.tutorialInProgress || randomisationTutorial.tutorialInProgress)
        {
        creatureScreenshot.TakeScreenShotPlayerCreature(false);
        }
        else
        {
        creatureScreenshot.TakeScreenShotPlayerCreature(true);
        }
    }

    public void SaveCreatureSkills()
    {
        // Skills are not written to disk while either tutorial is running.
        if (!customisationTutorial.tutorialInProgress && !randomisationTutorial.tutorialInProgress)
            cblManager.playerInfo.EncryptedXmlSave();
    }

    ///<summary>
    ///Handles what happens when you confirm you want to do battle - currently just a fade out effect
    ///</summary>
    public void EnterTheArena()
    {
        cblManager.audioController.PlayBattleSetUpComplete();
        new Job(TransitionToArena());
    }

    private IEnumerator TransitionToArena()
    {
        // Order matters here. The theme stops and the loading screen drops before the camera heads
        // to the arena door, and assets are only unloaded once that state is reached.
        cblManager.audioController.ControlTitleTheme(Fabric.EventAction.StopAll);
        loadingScreenAnimator.Play("LoadingScreenDown");
        labCameraAnimator.SetTrigger("ArenaDoor");

        while (!labCameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("ArenaDoor"))
        {
            yield return null;
        }

        //signal the transition is complete, so that panel transitions can happen when called
        _transitioningBetweenCameras = false;

        yield return null;

        cblManager.audioController.UnloadCustomisationAndBattleThemes();
        UnloadUnusedAssets();
        // Unused assets and garbage are collected before the next scene loads, so the memory is
        // free for the arena.
        System.GC.Collect();


        if (cblManager.matchInfo.matchType == MatchType.TryBeforeYouBuy)
        {
            SceneManager.LoadSceneAsync("Lab_Tutorial");
        }
        else
        {
            // arenaToLoad must be a valid index into battleArenas.
            int battleArena = cblManager.matchInfo.arenaToLoad;

            SceneManager.LoadSceneAsync(cblManager.sceneDatabase.battleArenas[battleArena]);
        }


        yield return null;
    }

    ///Load functions for main lab header, use these on button press 
    public void OnClickFeedbackButton()
    {
        cblManager.sceneDatabase.LoadFeedbackScene();
    }

    public void OnClickBetaButton()
    {
        cblManager.sceneDatabase.LoadBetaScene();
    }

    ///Debug Button functions for Main Lab header, use these on button press 
    public void OnClickRestartDemo()
    {
        cblManager.audioController.ControlBattleCareerTheme(Fabric.EventAction.StopSound);
        cblManager.audioController.ControlCustomisationTheme(Fabric.EventAction.StopSound);
        cblManager.playerInfo.DeletePlayerInfo();
    }

    public void OnClickMoreDNA()
    {
        // This grants 1000 of each DNA type and sets club membership in one call.
        cblManager.playerInfo.UpdateXdna(1000);
        cblManager.playerInfo.UpdateYdna(1000);
        cblManager.playerInfo.UpdateZdna(1000);
        cblManager.playerInfo.inClub = true;
    }

    public void UnloadUnusedAssets()
    {
        cblManager.UnloadUnusedAssets();
    }


    private static string GetPanelName(UI_Panel panel)
    {
        //Gets the name of the panel/animation block, so we can get the name of the animator state to play
        //We remove the first 6 characters, which correspond to "Panel_" part of the Animation state name
        return panel.name.Substring(6);
    }
}
