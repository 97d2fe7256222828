/*
 * Runs a guided tutorial as a numbered sequence of steps, each performed by one run of the
 * WaitForNextPanel coroutine selected by _panelCounter. NextPanel raises the counter and starts
 * that coroutine in a new Job after killing the previous one; backward moves first subtract two so
 * the increment lands one step earlier. Button and drag callbacks advance or rewind the sequence
 * only while tutorialInProgress is set. _hasBoughtSkill, set by step 18, and _finalisingSkills,
 * set by step 21, decide which callbacks still respond. StartTutorial enters through either the
 * camera intro or SkipAhead, and EndRandomistationTutorial restores disabled buttons, marks the
 * tutorial complete in PlayerInfo and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CreativeSpore.SkinnedMeshCombiner;

public class RandomisationTutorial : MonoBehaviour
{
    public MainLabController_v2 mainLabController;
    public AttachmentCustomiser attachmentCustomiser;
    /// <summary>
    /// Indexed by step number: the step coroutine shows entry _currentPanel, and most steps hide
    /// entry _currentPanel - 1 first.
    /// </summary>
    public GameObject[] randomisationPanels;
    /// <summary>
    /// Set at step 18. After that, OnClickMelee opens buyingExtraSkillsPanel instead of advancing,
    /// OnCancelBuySkill is ignored and OnDragMelee starts to respond.
    /// </summary>
    private bool _hasBoughtSkill;
    /// <summary>
    /// Set by OnDragMelee. OnEndDragSkill checks the skill slots only after a drag has started.
    /// </summary>
    private bool _startedDraggingSkill;
    /// <summary>
    /// Set at step 21. From then on OnBuySkill and OnDragMelee no longer advance, and
    /// OnEndDragSkill waits for four filled slots.
    /// </summary>
    private bool _finalisingSkills;
    public GameObject tutorialCanvas;
    public Animator handPointerAnimator;
    public UI_ScrollView scrollViewMainMenu;
    /// <summary>
    /// The step being shown, copied from _panelCounter when a step coroutine starts. The polling
    /// loops in steps 2, 3, 6, 26, 28 and 29 exit once a later step changes it.
    /// </summary>
    public int _currentPanel;
    /// <summary>
    /// Starts at -1 so the first NextPanel produces step 0.
    /// </summary>
    public int _panelCounter = -1;
    public GameObject buyingExtraSkillsPanel;
    public Button tryBeforeYouBuyButton;
    public Button practiceArenaButton;
    public Button cancelBuySkillButtonl;
    /// <summary>
    /// SkipAhead stores this in the counter and NextPanel then adds one, so a value of 11 resumes
    /// at step 12.
    /// </summary>
    public int skipNumber;
    public UI_Panel_NameCreature nameCreaturePanel;
    public Text creatureNameText;

    public UI_Element doubleUIElement;
    public UI_Element beginnerElement;
    public UI_ScrollView scrollViewBattleMatchType;
    public UI_ScrollView scrollViewBattleDifficulty;

    /// <summary>
    /// The Job wrapping the running WaitForNextPanel coroutine, kept so NextPanel can kill it.
    /// </summary>
    Job _nextPanel;
    public bool tutorialInProgress;
    /// <summary>
    /// Chosen before StartTutorial. It selects SkipAhead over the camera intro and switches steps
    /// 6, 12 and 24 to their direct camera and panel calls.
    /// </summary>
    public bool skipAhead;

    void Start()
    {
        mainLabController = FindObjectOfType<MainLabController_v2>();
    }

    /// <summary>
    /// Moves one step back: minus two, then NextPanel's plus one. For example, a counter of 10
    /// becomes 8 and then 9.
    /// </summary>
    public void GoToPreviousPanel()
    {
        _panelCounter -= 2;
        randomisationPanels[_currentPanel].SetActive(false);
        NextPanel(0.5f);
    }

    public void GoBackOnePanel()
    {
        // Does the same one-step rewind as GoToPreviousPanel, only while the tutorial runs.
        // OnEndDragSkill uses it to repeat the drag step when no slot was filled.
        if (tutorialInProgress)
        {
            if (randomisationPanels[_currentPanel] != null)
            {
                randomisationPanels[_currentPanel].SetActive(false);
            }

            _panelCounter -= 2;
            NextPanel(0f);
        }
    }

    public void NextPanel(float panelDelay = 0f)
    {
        if (tutorialInProgress)
        {
            // Advancing happens before the coroutine starts, because WaitForNextPanel reads
            // _panelCounter on entry.
            _panelCounter++;

            if (_nextPanel != null)
            {
                // Several steps loop until _currentPanel changes, so the previous step's Job is
                // killed before a new one takes over the panels and pointer.
                _nextPanel.kill();
            }

            _nextPanel = new Job(WaitForNextPanel(panelDelay), true);

        }
    }

    public void GoToNextPanel()
    {
        if (tutorialInProgress)
        {
            NextPanel(0f);
        }
    }

    void DisableCurrentTutorialPanel()
    {
        // Checks that the index is not negative before using it.
        if (_currentPanel >= 0 && randomisationPanels[_currentPanel] != null)
        {
            randomisationPanels[_currentPanel].SetActive(false);
        }
    }

    void DisablePreviousTutorialPanel()
    {
        // Hides the entry just before the current step. Every step that calls this is numbered 1
        // or higher, so the index is at least 0.
        if (randomisationPanels[_currentPanel - 1] != null)
        {
            randomisationPanels[_currentPanel - 1].SetActive(false);
        }
    }

    public void StartTutorial()
    {
        tutorialInProgress = true;
        mainLabController.cblManager.audioController.ControlTitleTheme(Fabric.EventAction.PlaySound);
        TrackActivity.Track("Tutorial_Randomisation_Checkpoint", "rdTut_started", "complete");

        // After an OpponentWin outcome, the counter goes from -1 to 0 here, so the first NextPanel
        // lands on step 1 instead of step 0.
        if (mainLabController.cblManager.matchInfo.matchOutcome == MatchOutcome.OpponentWin)
        {
            _panelCounter++;
        }

        if (!skipAhead)
        {
            StartCoroutine(PlayTutorialCamera());
        }
        else
        {
            StartCoroutine(SkipAhead());
        }
    }

    IEnumerator SkipAhead()
    {
        // Waits a frame, then sets the counter so the NextPanel at the end of this coroutine shows
        // step skipNumber + 1.
        yield return new WaitForEndOfFrame();

        _panelCounter = skipNumber;
        tutorialCanvas.SetActive(true);
        mainLabController.labCamController.labCameraMode = LabCameraController.LabCameraMode.FreeRotateMode;
        mainLabController.labCamController.labCameraAnimator.enabled = true;

        // The overview panel and its parent are switched on only around the scroll highlight and
        // ElementChanged calls, then switched off again.
        mainLabController.creatureOverviewPanel.gameObject.transform.parent.gameObject.SetActive(true);
        mainLabController.creatureOverviewPanel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        // The highlighted index equals the number of player creatures, one past the index of the
        // last existing creature.
        mainLabController.scrollViewCustomiser.SetElementHighlighted(mainLabController.cblManager.playerInfo.playerCreatures.Count);
        mainLabController.scrollViewCustomiser.ElementChanged();
        mainLabController.creatureOverviewPanel.gameObject.SetActive(false);
        mainLabController.creatureOverviewPanel.gameObject.transform.parent.gameObject.SetActive(false);
        tutorialCanvas.SetActive(true);
        NextPanel(1.5f);
    }

    IEnumerator PlayTutorialCamera()
    {
        // Moves the view and the audio listener onto newCreatureCamera and parents the listener to
        // it. The lab camera is disabled here and enabled again during step 2.
        mainLabController.newCreatureCamera.enabled = true;
        mainLabController.labCamController.DisableCamera();
        mainLabController.audioListener.transform.parent = mainLabController.newCreatureCamera.transform;
        mainLabController.audioListener.transform.position = mainLabController.newCreatureCamera.transform.position;
        mainLabController.labCamController.labCameraMode = LabCameraController.LabCameraMode.None;
        mainLabController.labCamController.labCameraAnimator.enabled = true;
        mainLabController.professorController.SetProfessorPositionAtDesk();
        mainLabController.newCreatureAnimator.enabled = true;

        yield return new WaitForEndOfFrame();

        mainLabController.newCreatureAnimator.Play("Return From Tutorial");

        // The extra frame lets the animator enter the newly played state before the loop tests its
        // name. Otherwise the test could see the old state and exit at once.
        yield return new WaitForEndOfFrame();

        // Waits for the animation to finish before opening the first step.
        while (mainLabController.newCreatureAnimator.GetCurrentAnimatorStateInfo(0).IsName("Return From Tutorial"))
        {
            yield return null;
        }

        mainLabController.currentPanel = mainLabController.confirmPurchaseShopPanel;
        tutorialCanvas.SetActive(true);
        NextPanel(0f);
    }

    public IEnumerator WaitForNextPanel(float panelDelay)
    {
        // Takes its step number from the counter on entry, so a later NextPanel changes
        // _currentPanel under any loop still running here.
        _currentPanel = _panelCounter;
        HideHandPointer();

        switch (_currentPanel)
        {
            // Raising the counter here means the next NextPanel gives step 2. Trace: -1 → 0 (show
            // panel 0) → 1 → tap → 2. Step 1 is therefore reached only through the OpponentWin
            // start.
            case 0:
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                _panelCounter++;
                break;

            case 1:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 2:
                // Both opening panels are hidden because either step 0 or step 1 may have been the
                // one shown.
                randomisationPanels[0].SetActive(false);
                randomisationPanels[1].SetActive(false);

                mainLabController.cblManager.playerInfo.UpdateYdna(8000);

                yield return new WaitForSeconds(0.25f);
                mainLabController.newCreatureAnimator.Play("DeskToMainMenu");
                yield return new WaitForSeconds(0.75f);

                // Highlights main menu element 3, which the pointer loop below then steers toward.
                scrollViewMainMenu.ChangeElement(3);
                mainLabController.ReceiveNextPanel(mainLabController.mainMenuPanel);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return new WaitForSeconds(0.25f);
                mainLabController.labCamController.EnableCamera();
                yield return new WaitForEndOfFrame();

                // Keeps newCreatureCamera on until the desk-to-menu animation leaves its state.
                while (mainLabController.newCreatureAnimator.GetCurrentAnimatorStateInfo(0).IsName("DeskToMainMenu"))
                {
                    yield return null;
                }

                mainLabController.newCreatureCamera.enabled = false;

                // Points toward element 3: below it the pointer scrolls right, on it the pointer
                // taps, above it the pointer scrolls left. Each animation is replayed only when it
                // is not already playing, so it does not restart every frame.
                while (_currentPanel == 2)
                {
                    if (scrollViewMainMenu.highlightedElement < 3)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
                        {
                            handPointerAnimator.Play("HandPointerScrollRight");
                        }
                    }
                    else if (scrollViewMainMenu.highlightedElement == 3)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
                        {
                            HandPointerTapHere();
                        }
                    }
                    else if (scrollViewMainMenu.highlightedElement > 3)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
                        {
                            handPointerAnimator.Play("HandPointerScrollLeft");
                        }
                    }

                    yield return null;
                }

                break;

            case 3:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(1f);
                randomisationPanels[_currentPanel].SetActive(true);

                // Targets element 2 of the shop's first scroll view. There is no branch for values
                // above 2, so the pointer keeps whatever it last played.
                while (_currentPanel == 3)
                {
                    if (mainLabController.shopMenuPanel.scrollViews[0].highlightedElement < 2)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
                        {
                            handPointerAnimator.Play("HandPointerScrollRight");
                        }
                    }
                    else if (mainLabController.shopMenuPanel.scrollViews[0].highlightedElement == 2)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
                        {
                            HandPointerTapHere();
                        }
                    }

                    yield return null;
                }

                break;

            case 4:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 5:
                // Steps 5 and 6 have no polling loop and end once their panel is shown.
                mainLabController.newCreatureCamera.enabled = false;
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                mainLabController.cblManager.audioController.PlayButtonPositive();
                randomisationPanels[_currentPanel].SetActive(true);
                handPointerAnimator.Play("HandPointerGoToAppearance");
                break;

            case 6:
                mainLabController.appearancePanel.AlignRotationCamera = true;
                mainLabController.ReceiveNextPanel(mainLabController.appearancePanel);
                DisablePreviousTutorialPanel();
                // When skipping, the lab camera animator is played directly rather than going
                // through ReceiveNextCamera.
                if(skipAhead)
                    mainLabController.labCameraAnimator.Play("Appearance");
                else
                    mainLabController.ReceiveNextCamera("Appearance");
                yield return new WaitForSeconds(0.25f);

                randomisationPanels[_currentPanel].SetActive(true);

                yield return new WaitForSeconds(0.5f);

                // Element 10 is flagged as the tutorial focus and the pointer steers toward it.
                // Step 7 clears the flag.
                mainLabController.appearancePanel.scrollViews[0].elements[10].focusOfTutorial = true;

                while (_currentPanel == 6)
                {
                    if (mainLabController.appearancePanel.scrollViews[0].highlightedElement == 10)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
                        {
                            HandPointerTapHere();
                        }
                    }
                    else
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
                        {
                            handPointerAnimator.Play("HandPointerScrollRight");
                        }
                    }
                    yield return null;
                }
                break;

            case 7:
                mainLabController.appearancePanel.scrollViews[0].elements[10].focusOfTutorial = false;
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 8:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 9:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 10:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;
            
            case 11:
                TrackActivity.Track("Tutorial_Randomisation_Checkpoint", "rdTut_randomiseCreature", "complete");
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                handPointerAnimator.Play("HandPointerGoBack");
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 12:
                // When arriving by skip, a new creature is made and the edit panel is opened here,
                // because the earlier steps that lead to it were not run.
                if(skipAhead)
                {
                    attachmentCustomiser.CreatureNewCreature();
                    mainLabController.labCameraAnimator.Play("EditCreature");
                    mainLabController.ReceiveNextPanel(mainLabController.editCreaturePanel);
                }
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                handPointerAnimator.Play("HandPointerGoToSkills");
                randomisationPanels[_currentPanel].SetActive(true);
                // Overwrites slots 0 to 7 of the current creature's starterSkillIndices with fixed
                // indices. The array must hold at least eight entries.
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[0] = 10;
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[1] = 20;
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[2] = 30;
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[3] = 45;
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[4] = 41;
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[5] = 51;
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[6] = 58;
                mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices[7] = 71;
                break;
            
            case 13:
                // Locks horizontal scrolling of the skills panel's first scroll view. Step 23
                // unlocks it.
                mainLabController.skillsPanel.scrollViews[0].GetComponent<ScrollRect>().horizontal = false;
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;
            
            case 14:
                mainLabController.cblManager.audioController.PlayButtonPositive();
                // Passes 1000 to UpdateXdna before the skills panel for this step is shown.
                mainLabController.cblManager.playerInfo.UpdateXdna(1000);
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                TrackActivity.Track("Tutorial_Randomisation_Checkpoint", "rdTut_skillsEntered", "complete");
                break;
            
            case 15:
                // These three buttons stay disabled until EndRandomistationTutorial turns them
                // back on.
                tryBeforeYouBuyButton.interactable = false;
                cancelBuySkillButtonl.interactable = false;
                practiceArenaButton.interactable = false;
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return new WaitForSeconds(0.5f);
                handPointerAnimator.Play("HandPointerSkillTap");
                break;
            
            case 16:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return new WaitForSeconds(0.5f);
                handPointerAnimator.Play("HandPointerPurchaseSkill");
                break;
            
            case 17:
                // Shows no panel of its own: it hides step 16's panel and only plays the pointer
                // animation.
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.5f);
                handPointerAnimator.Play("HandPointerTapRealQB");
                break;
            
            case 18:
                // From this step onward the skill-purchase callbacks take their post-purchase
                // paths.
                _hasBoughtSkill = true;
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return new WaitForSeconds(0.5f);
                handPointerAnimator.Play("HandPointerDragSkill");
                break;
            
            case 19:
                DisablePreviousTutorialPanel();
                randomisationPanels[_currentPanel].SetActive(true);

                break;

            case 20:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 21:
                DisablePreviousTutorialPanel();
                mainLabController.cblManager.audioController.PlayButtonPositive();
                // Switches OnEndDragSkill to its four-slot check and stops OnBuySkill and
                // OnDragMelee from advancing.
                _finalisingSkills = true;
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;
            
            case 22:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;

            case 23:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                handPointerAnimator.Play("HandPointerGoBack");
                TrackActivity.Track("Tutorial_Randomisation_Checkpoint", "rdTut_skillsComplete", "complete");
                mainLabController.skillsPanel.scrollViews[0].GetComponent<ScrollRect>().horizontal = true;
                break;
            
            case 24:
                DisablePreviousTutorialPanel();
                // No tutorial panel is shown here. The lab's current panel is closed and the
                // naming panel is opened through mainLabController.
                mainLabController.DisableCurrentPanel();
                if (skipAhead)
                {
                    attachmentCustomiser.CreatureNewCreature();
                    mainLabController.labCameraAnimator.Play("EditCreature");
                }
                mainLabController.ReceiveNextPanel(nameCreaturePanel);

                break;
            
            case 25:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                handPointerAnimator.Play("HandPointerGoBack");
                TrackActivity.Track("Tutorial_Randomisation_Checkpoint", "rdTut_creatureNamed", "complete");
                break;
            
            case 26:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return new WaitForSeconds(2f);

                // Steers the pointer toward main menu element 1, in the same pattern as step 2.
                while (_currentPanel == 26)
                {
                    if (scrollViewMainMenu.highlightedElement < 1)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
                        {
                            handPointerAnimator.Play("HandPointerScrollRight");
                        }
                    }
                    else if (scrollViewMainMenu.highlightedElement == 1)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
                        {
                            HandPointerTapHere();
                        }
                    }
                    else if (scrollViewMainMenu.highlightedElement > 1)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
                        {
                            handPointerAnimator.Play("HandPointerScrollLeft");
                        }
                    }

                    yield return null;
                }

                // Runs only if this loop exits while the coroutine is still alive.
                NextPanel(0f);
                break;
            
            case 27:
                doubleUIElement.focusOfTutorial = true;
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                TrackActivity.Track("Tutorial_Randomisation_Checkpoint", "rdTut_battleEntered", "complete");
                break;
            
            case 28:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);

                // Steers the pointer toward match type element 1. doubleUIElement was flagged as
                // the focus in step 27.
                while (_currentPanel == 28)
                {
                    if (scrollViewBattleMatchType.highlightedElement < 1)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
                        {
                            handPointerAnimator.Play("HandPointerScrollRight");
                        }
                    }
                    else if (scrollViewBattleMatchType.highlightedElement == 1)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
                        {
                            HandPointerTapHere();
                        }
                    }
                    else if (scrollViewBattleMatchType.highlightedElement > 1)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
                        {
                            handPointerAnimator.Play("HandPointerScrollLeft");
                        }
                    }

                    yield return null;
                }

                break;
            
            case 29:
                doubleUIElement.focusOfTutorial = false;
                beginnerElement.focusOfTutorial = true;
                handPointerAnimator.Play("New State");
                mainLabController.cblManager.audioController.PlayButtonPositive();
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.75f);
                randomisationPanels[_currentPanel].SetActive(true);

                // The target is difficulty element 0, the first one, so any higher highlight makes
                // the pointer scroll left.
                while (_currentPanel == 29)
                {
                    if (scrollViewBattleDifficulty.highlightedElement > 0)
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
                        {
                            handPointerAnimator.Play("HandPointerScrollLeft");
                        }
                    }
                    else
                    {
                        if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
                        {
                            handPointerAnimator.Play("HandPointerTapHere");
                        }
                    }

                    yield return null;
                }

                break;
            
            case 30:
                // Clears the focus flag that step 29 set on beginnerElement.
                beginnerElement.focusOfTutorial = false;
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                break;
            
            case 31:
                mainLabController.cblManager.audioController.PlayButtonPositive();
                DisablePreviousTutorialPanel();
                randomisationPanels[_currentPanel].SetActive(true);
                yield return null;
                break;
            
            case 32:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(1.75f);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return null;
                break;
            
            case 33:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(0.25f);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return null;
                break;
            
            case 34:
                // Shows nothing. RestartDraggingAnimation acts only while this step is current.
                yield return new WaitForSeconds(0.25f);
                yield return null;
                break;
            
            case 35:
                DisablePreviousTutorialPanel();
                yield return new WaitForSeconds(1.75f);
                randomisationPanels[_currentPanel].SetActive(true);
                yield return null;
                break;
        }
        // Cleared when a step's case completes, so only the first step reached after SkipAhead
        // takes the skip branches in steps 6, 12 and 24.
        skipAhead = false;
        yield return null;

    }

    public void HideHandPointer()
    {
        // "New State" acts as the pointer's idle state, so playing it hides the pointer between
        // steps.
        handPointerAnimator.Play("New State");
    }

    public void HandPointerTapHere()
    {
        handPointerAnimator.Play("HandPointerTapHere");
    }

    //Next Panel after tapping buy skill
    public void OnBuySkill()
    {
        // After step 21 buying no longer advances the sequence.
        if (tutorialInProgress && !_finalisingSkills)
        {
            NextPanel(0f);
        }
    }

    //Next panel after tapping cancel buying a skill
    public void OnCancelBuySkill()
    {
        // Before a skill is bought, cancelling at step 32 or 33 steps back one: 32 sets the
        // counter to 30 and NextPanel gives 31; 33 sets 31 and gives 32. At any other step it
        // simply advances.
        if (tutorialInProgress && !_hasBoughtSkill)
        {
            if (_currentPanel == 32)
            {
                _panelCounter = 30;
            }

            if (_currentPanel == 33)
            {
                _panelCounter = 31;
            }

            NextPanel(0f);
        }
    }

    public void OnClickMelee()
    {
        if (tutorialInProgress)
        {

            // Before buying, tapping the melee skill advances the sequence. After buying, it opens
            // buyingExtraSkillsPanel instead.
            if (!_hasBoughtSkill)
            {
                NextPanel(0f);
            }
            else
            {
                handPointerAnimator.Play("New State");
                buyingExtraSkillsPanel.SetActive(true);
            }
        }
    }

    public void OnDragMelee()
    {
        // Responds only between steps 18 and 21, and records that a drag began so OnEndDragSkill
        // will check the slots.
        if (tutorialInProgress && _hasBoughtSkill && !_finalisingSkills)
        {
            _startedDraggingSkill = true;
            NextPanel(0f);
        }
    }

    public void OnEndDragSkill()
    {
        if (tutorialInProgress)
        {
            if (!_finalisingSkills)
            {
                if (_startedDraggingSkill)
                {
                    bool hasSkill = false;

                    // Starts at receiver 1, so receiver 0 never counts. Any filled slot from 1
                    // upward advances; none rewinds one step so the drag is shown again.
                    for (int i = 1; i < mainLabController.skillsPanel.skillDraggerReceivers.Length; i++)
                    {
                        if (mainLabController.skillsPanel.skillDraggerReceivers[i].currentSkillElement != null)
                        {
                            hasSkill = true;
                        }
                    }

                    if (hasSkill)
                    {
                        NextPanel(0f);
                    }
                    else
                    {
                        GoBackOnePanel();
                    }
                }
            }
            else
            {
                if (_finalisingSkills)
                {
                    bool hasTwoSkills = false;

                    // Advances only when receivers 1 to 4 are all filled, which needs at least
                    // five receivers.
                    if (mainLabController.skillsPanel.skillDraggerReceivers[1].currentSkillElement != null && mainLabController.skillsPanel.skillDraggerReceivers[2].currentSkillElement != null && mainLabController.skillsPanel.skillDraggerReceivers[3].currentSkillElement != null && mainLabController.skillsPanel.skillDraggerReceivers[4].currentSkillElement != null)
                    {
                        hasTwoSkills = true;
                    }

                    if (hasTwoSkills)
                    {
                        NextPanel(0.5f);
                    }
                }
            }
        }
    }

    public void RestartDraggingAnimation()
    {
        if (tutorialInProgress)
        {
            // Only step 34 replays the drag hint, one second after the call.
            if (_currentPanel == 34)
            {
                StartCoroutine(RestartAnimation());
            }
        }
    }

    IEnumerator RestartAnimation()
    {
        yield return new WaitForSeconds(1f);
        handPointerAnimator.Play("HandPointerDragSkill");
    }

    public void EndRandomistationTutorial()
    {
        TrackActivity.Track("Tutorial_Randomisation_Checkpoint", "rdTut_tutorialComplete", "complete");
        tutorialInProgress = false;

        // Turns back on the buttons that step 15 disabled.
        tryBeforeYouBuyButton.interactable = true;
        cancelBuySkillButtonl.interactable = true;
        practiceArenaButton.interactable = true;
        mainLabController.newCreatureAnimator.enabled = false;
        tutorialCanvas.SetActive(false);
        // Marks the tutorial complete and saves PlayerInfo.
        mainLabController.cblManager.playerInfo.completedRandomCreatureTutorial = true;
        mainLabController.cblManager.playerInfo.EncryptedXmlSave();
    }

}
