/*
 * Runs the customisation tutorial as a numbered sequence of panels, driven by the counter
 * `_panelCounter`. NextPanel advances that counter and restarts WaitForNextPanel as a Job. The
 * coroutine copies the counter into `_currentPanel` and runs the case for that number: it hides
 * the previous panel, shows the next one, moves the lab camera or panel, and steers the
 * hand-pointer animator. Button and slider callbacks move the counter forward, back one step
 * (subtract two, then NextPanel), or jump to fixed numbers. The CustomCreature flavour shows
 * `tutorialPanels`, while PresetCreature shows `tutorialChoosePanels` and builds six starter
 * creatures, then keeps only the chosen one. StartTutorial must run first so the flag and starter
 * data are set, and EndCustomisationTutorial clears the state and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// Every public advancing entry point checks `tutorialInProgress` directly or through NextPanel, so
/// calls made before StartTutorial or after EndCustomisationTutorial do nothing.
/// </summary>
public class CustomisationTutorial : MonoBehaviour
{
	public MainLabController_v2 mainLabController;
	public AttachmentCustomiser attachmentCustomiser;
	/// <summary>
	/// Gate for NextPanel, GoToNextPanel and GoBackOnePanel; set in StartTutorial and cleared in
	/// EndCustomisationTutorial.
	/// </summary>
	public bool tutorialInProgress = false;
	public GameObject tutorialCanvas;
	/// <summary>
	/// Indexed by panel number; a null slot means that panel has no object for the custom flavour,
	/// and the disable helpers skip nulls.
	/// </summary>
	public GameObject[] tutorialPanels;
	/// <summary>
	/// Parallel to `tutorialPanels` and indexed by the same panel number, used by the
	/// PresetCreature flavour; DisablePreviousTutorialPanel reads both arrays at the same index, so
	/// each must be at least as long as the highest panel shown.
	/// </summary>
	public GameObject[] tutorialChoosePanels;
	public ShapeCustomiser shapeCustomiser;
	public CreatureScreenshot creatureScreenshot;
	public UI_Element shapeUIelement;
	public UI_Element mouthUIelement;
	public UI_Element armsUIelement;

	/// <summary>
	/// Each looping panel case plays one of its named states on this animator and only replays a
	/// state when it is not already current, so the animation is not restarted every frame.
	/// </summary>
	public Animator handPointerAnimator;
	private GameObject[] _tempShapeElements;

	public UI_Slider_Shape shapeGooSlider;
	/// <summary>
	/// Set once the first goo drag passes 20 shape points; together with `_secondShapeMorphed` it
	/// picks which branch ShapeGooPointerUp takes.
	/// </summary>
	private bool _firstShapeMorphed = false;
	/// <summary>
	/// Set when panel 12 runs, after which ShapeGooPointerUp no longer advances the tutorial.
	/// </summary>
	private bool _secondShapeMorphed = false;
	public UI_ScrollView shapeScrollview;
	public ScrollRect shapeScrollRect;
	public UI_ScrollView scrollViewAppearance;
	public UI_ScrollView scrollViewMouth;
	public UI_ScrollView scrollViewArms;
	public GameObject mouthPanelWindow;
	public GameObject mouthTweakButton;
	public GameObject mouthColourButton;
	public GameObject armsPanelWindow;
	public GameObject armsTweakButton;
	public GameObject armsColourButton;

	public GameObject buyingExtraSkillsPanel;
	public Button tryBeforeYouBuyButton;
	public Button practiceArenaButton;
	public Button cancelBuySkillButtonl;

	public Button newCreatureButton;
	public UI_Panel_NameCreature nameCreaturePanel;
	public Text creatureNameText;
	public Text chooseCreatureText;

	public UI_ScrollView scrollViewMainMenu;

	/// <summary>
	/// Handle to the coroutine now running WaitForNextPanel; NextPanel calls kill on it before
	/// creating a new one.
	/// </summary>
	private Job _nextPanel;
	private Job _waitForShapeChange;

	/// <summary>
	/// Panel whose case is running; the looping cases test it every frame and leave their loop once
	/// a newer run of WaitForNextPanel overwrites it.
	/// </summary>
	private int _currentPanel;
	/// <summary>
	/// Starts at -1 so the first NextPanel makes it 0 and shows panel 0; jumps write it to one less
	/// than the target, because NextPanel adds one.
	/// </summary>
	private int _panelCounter = -1;

	/// <summary>
	/// When true, camera moves use direct animator Play instead of ReceiveNextCamera; it is reset
	/// to false at the end of each WaitForNextPanel run.
	/// </summary>
	public bool skipAhead = false;
	/// <summary>
	/// SkipAhead copies this into `_panelCounter`, so the first panel shown is skipNumber + 1 (for
	/// example 8 when this is 7).
	/// </summary>
	public int skipNumber = 0;

	/// <summary>
	/// Picks which panel array and which branch of each panel case is used; StartTutorial sets
	/// CustomCreature and OnClickPickCreature switches to PresetCreature.
	/// </summary>
	public enum TutorialType { CustomCreature, PresetCreature }

	public TutorialType tutorialType;

	/// <summary>
	/// Only the CreatureInfo of each prefab is used; StartTutorial copies it into
	/// `_starterCreatures` at the same index.
	/// </summary>
	public Creature[] starterCreaturePrefabs = new Creature[6];
	/// <summary>
	/// Filled by StartTutorial and read by GeneratePremadeCreatures, which adds each entry to the
	/// player's creature list and sets its icon.
	/// </summary>
	CreatureInfo[] _starterCreatures = new CreatureInfo[6];

	/// <summary>
	/// Advances the counter and replaces any running panel coroutine with a new one for the new
	/// number; the argument is passed to WaitForNextPanel.
	/// </summary>
	public void NextPanel(float panelDelay)
	{
		if (tutorialInProgress)
		{
			// The counter moves here, but `_currentPanel` only follows once the new coroutine
			// starts, so callers that adjust the counter first (GoBackOnePanel, jumps) must do so
			// before this call.
			_panelCounter++;
		
			if (_nextPanel != null)
				_nextPanel.kill();

			_nextPanel = new Job(WaitForNextPanel(panelDelay), true);
		}
	}

	/// <summary>
	/// Copies the counter into `_currentPanel`, resets the hand pointer to its idle state, then
	/// runs the case for that panel; most cases hide the previous panel, wait a quarter second and
	/// show the new one.
	/// </summary>
	public IEnumerator WaitForNextPanel(float panelDelay)
	{
		_currentPanel = _panelCounter;

		handPointerAnimator.Play("New State");
		// Numbers with no case (for example 34 and above) fall through to the reset of `skipAhead`
		// and show nothing.
		switch (_currentPanel)
		{
			#region Panel 0
			// Panel 0 has no previous panel, so it must not call DisablePreviousTutorialPanel,
			// which reads index `_currentPanel - 1`.
			case 0:
			{
				tutorialPanels[_currentPanel].SetActive(true);

				break;
			}
			#endregion

			#region Panel 1
			case 1:
			{
				// The previous panel is disabled both before and after the wait, so it is hidden
				// even if it was re-enabled during the quarter second.
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				mainLabController.cblManager.audioController.PlayButtonPositive();

				DisablePreviousTutorialPanel();

				tutorialPanels[_currentPanel].SetActive(true);

				break;
			}
			#endregion

			#region Panel 2
			case 2:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				mainLabController.cblManager.audioController.PlayButtonPositive();
				tutorialPanels[_currentPanel].SetActive(true);

				break;
			}
			#endregion

			#region Panel 3
			case 3:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				mainLabController.cblManager.audioController.PlayButtonPositive();
				tutorialPanels[_currentPanel].SetActive(true);

				break;
			}
			#endregion

			#region Panel 4
			case 4:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				mainLabController.cblManager.audioController.PlayButtonPositive();
				tutorialPanels[_currentPanel].SetActive(true);

				break;
			}
			#endregion

			#region Panel 5
			case 5:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				mainLabController.cblManager.audioController.PlayButtonPositive();
				tutorialPanels[_currentPanel].SetActive(true);

				break;
			}
			#endregion

			#region Panel 6
			case 6:
			{
				DisablePreviousTutorialPanel();
				mainLabController.cblManager.audioController.PlayButtonPositive();

				// Custom flavour: creates a new creature, then writes a fixed set of eight starter
				// skill indices into player creature 0, unlocks the first four, and fills its five
				// equipped slots with 1 followed by those four.
				if (tutorialType == TutorialType.CustomCreature)
				{
					attachmentCustomiser.CreatureNewCreature();
					
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[0] = 13;
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[1] = 20;
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[2] = 31;
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[3] = 39;
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[4] = 43;
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[5] = 56;
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[6] = 58;
					mainLabController.cblManager.playerInfo.playerCreatures[0].starterSkillIndices[7] = 70;

					int[] skills = new int[4] { 13, 20, 31, 39 };
					// AddRange appends, so any skills already in the unlocked list stay in it.
					mainLabController.cblManager.playerInfo.playerCreatures[0].unlockedSkillsData.unlockedSkills.AddRange(skills);

					mainLabController.cblManager.playerInfo.playerCreatures[0].skillIndices[0] = 1;
					mainLabController.cblManager.playerInfo.playerCreatures[0].skillIndices[1] = 13;
					mainLabController.cblManager.playerInfo.playerCreatures[0].skillIndices[2] = 20;
					mainLabController.cblManager.playerInfo.playerCreatures[0].skillIndices[3] = 31;
					mainLabController.cblManager.playerInfo.playerCreatures[0].skillIndices[4] = 39;

					// The customiser's scroll view is asked to rebuild so it reflects the creature
					// just created.
					mainLabController.scrollViewCustomiser.PrepareRebuildElements();
				}


				// Preset flavour: selects element 0 of the customiser scroll view, rebuilds it,
				// moves the camera to the customiser and lets the player choose among the
				// generated starters.
				if (tutorialType == TutorialType.PresetCreature)
				{
					mainLabController.scrollViewCustomiser.ChangeElement(0);
					mainLabController.scrollViewCustomiser.PrepareRebuildElements();
					mainLabController.labCameraAnimator.Play("Customiser");
					mainLabController.PlayerChooseCreature();
				}

				break;
			}
			#endregion

			#region Panel 7
			case 7:
			{
				// Both flavours turn off the new-creature camera used by the intro started in
				// PlayTutorialCamera.
				mainLabController.newCreatureCamera.enabled = false;

				if (tutorialType == TutorialType.CustomCreature)
				{
					mainLabController.cblManager.audioController.PlayButtonPositive();
					tutorialPanels[_currentPanel].SetActive(true);
					handPointerAnimator.Play("HandPointerGoToAppearance");
					TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_creature_received", "complete");
				}


				if (tutorialType == TutorialType.PresetCreature)
				{
					tutorialChoosePanels[_currentPanel].SetActive(true);
					newCreatureButton.interactable = false;

					// Until the player scrolls the customiser away from element 0, the pointer
					// keeps showing a scroll-right gesture; on any other element the tutorial
					// advances by itself to panel 8.
					while (_currentPanel == 7)
					{
						if (mainLabController.scrollViewCustomiser.highlightedElement == 0)
						{
							if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
								handPointerAnimator.Play("HandPointerScrollRight");
						}
						else
						{
							NextPanel(0.0f);
						}
						yield return null;
					}
				}
				break;
			}
			#endregion

			#region Panel 8
			case 8:
			{
				if (tutorialType == TutorialType.CustomCreature)
				{
					// Custom flavour: opens the appearance panel with camera alignment on and
					// marks the shape element as the tutorial focus.
					mainLabController.appearancePanel.AlignRotationCamera = true;
					mainLabController.ReceiveNextPanel(mainLabController.appearancePanel);
					DisablePreviousTutorialPanel();

					if (skipAhead)
						mainLabController.labCameraAnimator.Play("Appearance");
					else
						mainLabController.ReceiveNextCamera("Appearance");

					
					shapeUIelement.focusOfTutorial = true;

					yield return new WaitForSeconds(0.25f);
					
					tutorialPanels[_currentPanel].SetActive(true);

					yield return new WaitForSeconds(0.5f);

					TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_appearance", "complete");

					// The pointer taps when the appearance list highlights element 0 and otherwise
					// gestures to scroll left back to it, until a tap or click advances the
					// tutorial.
					while (_currentPanel == 8)
					{
						if (scrollViewAppearance.highlightedElement == 0)
						{
							if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
								handPointerAnimator.Play("HandPointerTapHere");
						}
						else
						{
							if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
								handPointerAnimator.Play("HandPointerScrollLeft");
						}
					
						yield return null;
					}
				}

				if (tutorialType == TutorialType.PresetCreature)
				{
					tutorialChoosePanels[_currentPanel].SetActive(true);
				}
				break;
			}
			#endregion

			#region Panel 9
			case 9:
			{
				if (tutorialType == TutorialType.CustomCreature)
				{
					shapeUIelement.focusOfTutorial = false;

					// The goo slider is put in tutorial mode and horizontal scrolling of the shape
					// list is locked, so the player can only drag the goo; scrolling is unlocked
					// again in panel 11.
					shapeGooSlider.tutorialMode = true;
					shapeScrollRect.horizontal = false;

					if (skipAhead) 
						mainLabController.labCameraAnimator.Play("Shape");
					else
						mainLabController.ReceiveNextCamera("Shape");
					
					mainLabController.ReceiveNextPanel(mainLabController.shapePanel);

					DisablePreviousTutorialPanel();

					yield return new WaitForSeconds(0.25f);

					tutorialPanels[_currentPanel].SetActive(true);
					
					yield return new WaitForSeconds(1.0f);

					handPointerAnimator.Play("HandPointerShapeGoo");
				}

				if (tutorialType == TutorialType.PresetCreature)
				{
					tutorialChoosePanels[_currentPanel].SetActive(true);
				}

				break;
			}
			#endregion

			#region Panel 10
			case 10:
			{
				DisablePreviousTutorialPanel();

				// Reassigns the first four shape elements so their shape IDs and scroll-view
				// numbers run 3, 2, 1, 0 in element order.
				if (tutorialType == TutorialType.CustomCreature)
				{
					shapeScrollview.elements[0].GetComponent<UI_Element_Shape>().shapeID = 3;
					shapeScrollview.elements[0].GetComponent<UI_Element_Shape>().scrollViewNumber = 3;			
					
					shapeScrollview.elements[1].GetComponent<UI_Element_Shape>().shapeID = 2;
					shapeScrollview.elements[1].GetComponent<UI_Element_Shape>().scrollViewNumber = 2;			
					
					shapeScrollview.elements[2].GetComponent<UI_Element_Shape>().shapeID = 1;
					shapeScrollview.elements[2].GetComponent<UI_Element_Shape>().scrollViewNumber = 1;			
					
					shapeScrollview.elements[3].GetComponent<UI_Element_Shape>().shapeID = 0;
					shapeScrollview.elements[3].GetComponent<UI_Element_Shape>().scrollViewNumber = 0;
				}


				if (tutorialType == TutorialType.PresetCreature)
				{
					yield return new WaitForSeconds (0.25f);
					tutorialChoosePanels[_currentPanel].SetActive(true);
				}

				break;
			}
			#endregion

			#region Panel 11
			case 11:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				// Custom flavour: after a one-second pause the shape list can scroll again, and
				// the pointer follows whether the list highlights element 69.
				if (tutorialType == TutorialType.CustomCreature)
				{
					tutorialPanels[_currentPanel].SetActive(true);

					yield return new WaitForSeconds(1.0f);

					shapeScrollRect.horizontal = true;
					TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_shapeOne", "complete");
					while (_currentPanel == 11)
					{
						if (shapeScrollview.highlightedElement == 69)
						{
							if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
								handPointerAnimator.Play("HandPointerScrollLeft");
						}
						else
						{
							if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerShapeGoo"))
								handPointerAnimator.Play("HandPointerShapeGoo");
						}

						yield return null;
					}
				}

				// Preset flavour skips the shape, mouth and arms steps: the counter is set to 27
				// so NextPanel shows panel 28, the naming step.
				if (tutorialType == TutorialType.PresetCreature)
				{
					_panelCounter = 27;
					NextPanel(0.0f);
				}

				break;
			}
			#endregion

			#region Panel 12
			case 12:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);

				// Once this is set, further goo releases in ShapeGooPointerUp no longer advance
				// the tutorial.
				_secondShapeMorphed = true;

				break;
			}
			#endregion

			#region Panel 13
			case 13:
			{
				mainLabController.cblManager.audioController.PlayButtonPositive();
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);

				break;
			}
			#endregion

			#region Panel 14
			case 14:
			{
				// Overwrites the scroll-view numbers of the same four shape elements with 60, 59,
				// 58 and 57, replacing the values set in panel 10.
				shapeScrollview.elements[0].GetComponent<UI_Element_Shape>().scrollViewNumber = 60;
				shapeScrollview.elements[1].GetComponent<UI_Element_Shape>().scrollViewNumber = 59;
				shapeScrollview.elements[2].GetComponent<UI_Element_Shape>().scrollViewNumber = 58;
				shapeScrollview.elements[3].GetComponent<UI_Element_Shape>().scrollViewNumber = 57;

				mouthUIelement.focusOfTutorial = true;

				DisablePreviousTutorialPanel();
				tutorialPanels[_currentPanel].SetActive(true);

				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_shapeTwo", "complete");


				yield return new WaitForSeconds(1.0f);

				while (_currentPanel == 14)
				{
					
					// Guides the appearance list towards element 3: scroll right below it, tap on
					// it and scroll left above it; the same pattern with element 6 is used in
					// panel 24.
					if (scrollViewAppearance.highlightedElement < 3)
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
							handPointerAnimator.Play("HandPointerScrollRight");
					}
					else if (scrollViewAppearance.highlightedElement == 3)
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
							handPointerAnimator.Play("HandPointerTapHere");
					}
					else if (scrollViewAppearance.highlightedElement > 3)
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
							handPointerAnimator.Play("HandPointerScrollLeft");
					}
					
					yield return null;
				}

				break;
			}
			#endregion

			#region Panel 15
			case 15:
			{
				// Records the mouth panel as the last appearance panel viewed and hides its tweak
				// and colour buttons until panels 16 and 20 show them.
				mainLabController.appearancePanel.lastAppearancePanelViewed = mainLabController.mouthPanel;
				mouthTweakButton.SetActive(false);
				mouthColourButton.SetActive(false);

				mouthUIelement.focusOfTutorial = false;
				
				if (skipAhead)
				{
					mouthTweakButton.SetActive(true);
					mouthTweakButton.GetComponentInChildren<Button>().interactable = true;
					
					mainLabController.labCameraAnimator.Play("Mouth");
				}
				else
					mainLabController.ReceiveNextCamera("Mouth");

				DisablePreviousTutorialPanel();
				mainLabController.ReceiveNextPanel(mainLabController.mouthPanel);

				// Passes 400 to the player's UpdateYdna before the mouth step is shown.
				mainLabController.cblManager.playerInfo.UpdateYdna(400);
				tutorialPanels[_currentPanel].SetActive(true);
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_enteredMouth", "complete");
				yield return new WaitForSeconds(1.0f);

				// While the mouth list highlights an element from 1 to 6 inclusive the mouth
				// window is hidden and the pointer idles; below 1 or above 6 the window is shown
				// and the pointer gestures back towards that range.
				while (_currentPanel == 15)
				{
					if (scrollViewMouth.highlightedElement < 1)
					{
						mouthPanelWindow.SetActive(true);
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
						{
							handPointerAnimator.Play("HandPointerScrollRight");
						}
					}
					else if (scrollViewMouth.highlightedElement > 6)
					{
						mouthPanelWindow.SetActive(true);
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
						{
							handPointerAnimator.Play("HandPointerScrollLeft");
						}
					}
					else
					{
						mouthPanelWindow.SetActive(false);
						
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("New State"))
						{
							handPointerAnimator.Play("New State");
						}
					}

					yield return null;
				}
				break;
			}
			#endregion

			#region Panel 16
			case 16:
			{
				// Shows the tweak button that panel 15 hid, then points at it after half a second.
				mouthTweakButton.SetActive(true);
				DisablePreviousTutorialPanel();
				tutorialPanels[_currentPanel].SetActive(true);

				yield return new WaitForSeconds(0.5f);

				handPointerAnimator.Play("HandPointerTweakTap");
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_mouthComplete", "complete");
				break;
			}
			#endregion

			#region Panel 17
			case 17:
			{
				handPointerAnimator.Play("New State");
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_tweakEntered", "complete");
				break;
			}
			#endregion

			#region Panel 18
			case 18:
			{
				mainLabController.cblManager.audioController.PlayButtonPositive();
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				break;
			}
			#endregion

			#region Panel 19
			case 19:
			{
				mainLabController.cblManager.audioController.PlayButtonPositive();
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				break;
			}
			#endregion

			#region Panel 20
			case 20:
			{
				// Hides the tweak button and shows and enables the colour button for the colour
				// step.
				mouthTweakButton.SetActive(false);
				mouthColourButton.SetActive(true);
				mouthColourButton.GetComponentInChildren<Button>().interactable = true;
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				yield return new WaitForSeconds(0.5f);

				handPointerAnimator.Play("HandPointerColourTap");
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_tweakComplete", "complete");
				break;
			}
			#endregion

			#region Panel 21
			case 21:
			{
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_colourEntered", "complete");
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				break;
			}
			#endregion

			#region Panel 22
			case 22:
			{
				mainLabController.cblManager.audioController.PlayButtonPositive();
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				break;
			}
			#endregion

			#region Panel 23
			case 23:
			{
				mouthTweakButton.SetActive(true);
				DisablePreviousTutorialPanel();
				
				yield return new WaitForSeconds(0.25f);
				
				tutorialPanels[_currentPanel].SetActive(true);
				handPointerAnimator.Play("HandPointerGoBack");
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_colourComplete", "complete");
				break;
			}
			#endregion

			#region Panel 24
			case 24:
			{
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_enteredArms", "complete");
				// Marks the arms element as the tutorial focus; panel 25 clears it again.
				armsUIelement.focusOfTutorial = true;
				DisablePreviousTutorialPanel();
					
				tutorialPanels[_currentPanel].SetActive(true);
		
				yield return new WaitForSeconds(1.0f);

				while (_currentPanel == 24)
				{
					if (scrollViewAppearance.highlightedElement < 6)
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
							handPointerAnimator.Play("HandPointerScrollRight");
					}
					else if (scrollViewAppearance.highlightedElement == 6)
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
							handPointerAnimator.Play("HandPointerTapHere");
					}
					else if (scrollViewAppearance.highlightedElement > 6)
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
							handPointerAnimator.Play("HandPointerScrollLeft");
					}
					
					yield return null;
				}

				break;
			}
			#endregion

			#region Panel 25
			case 25:
			{
				handPointerAnimator.Play("New State");
				armsUIelement.focusOfTutorial = false;
				// Records the arms panel as the last appearance panel viewed and hides its tweak
				// and colour buttons.
				mainLabController.appearancePanel.lastAppearancePanelViewed = mainLabController.armsPanel;
				armsTweakButton.SetActive(false);
				armsColourButton.SetActive(false);

				if (skipAhead)
				{
					mouthTweakButton.SetActive(true);
					mouthTweakButton.GetComponentInChildren<Button>().interactable = true;

					mainLabController.labCameraAnimator.Play("Arms");
				}
				else
					mainLabController.ReceiveNextCamera("Arms");
					
				
				DisablePreviousTutorialPanel();
				mainLabController.ReceiveNextPanel(mainLabController.armsPanel);

				// Passes 1100 to UpdateYdna before the arms step is shown.
				mainLabController.cblManager.playerInfo.UpdateYdna(1100);
				yield return new WaitForSeconds(0.5f);

				tutorialPanels[_currentPanel].SetActive(true);

				// Below arms element 4 the arms window is shown and the pointer gestures right;
				// from 4 upwards the window is hidden and the pointer idles.
				while (_currentPanel == 25)
				{
					if (scrollViewArms.highlightedElement < 4)
					{
						armsPanelWindow.SetActive(true);
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollRight"))
						{
							handPointerAnimator.Play("HandPointerScrollRight");
						}
					}
					else
					{
						armsPanelWindow.SetActive(false);
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("New State"))
						{
							handPointerAnimator.Play("New State");
						}
					}
					
					yield return null;
				}

				break;
			}
			#endregion
			
			#region Panel 26
			case 26:
			{
				handPointerAnimator.Play("HandPointerGoBack");

				DisablePreviousTutorialPanel();
				
				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_armsComplete", "complete");
				break;
			}
			#endregion
			
			#region Panel 27
			case 27:
			{
				handPointerAnimator.Play("New State");
				DisablePreviousTutorialPanel();
				
				yield return new WaitForSeconds(0.5f);
				
				handPointerAnimator.Play("HandPointerGoBack");

				tutorialPanels[_currentPanel].SetActive(true);
				break;
			}
			#endregion

			#region Panel 28
			case 28:
			{
				DisablePreviousTutorialPanel();
				// Closes the lab controller's current panel before the naming panel opens.
				mainLabController.DisableCurrentPanel();

				yield return new WaitForSeconds(0.25f);

				// Preset flavour narrows the player's creature list down to the chosen starter in
				// a separate coroutine, which this case does not wait for.
				if (tutorialType == TutorialType.PresetCreature)
				{
					StartCoroutine(RemoveUndeededCreatures());
				}

				if (skipAhead)
				{
					attachmentCustomiser.CreatureNewCreature();
					mainLabController.labCameraAnimator.Play("EditCreature");
				}

				// Opens the naming panel; the tutorial only moves on when a later call to
				// NextPanel or one of its callers is made.
				mainLabController.ReceiveNextPanel(nameCreaturePanel);

				break;
			}
			#endregion
			
			#region Panel 29
			case 29:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				// Prepends the current creature's name in quotes to the label's existing text;
				// with name Blob and text "is ready" the result is "Blob" in quotes followed by
				// "is ready".
				creatureNameText.text = "\"" + mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].creatureName + "\" " + creatureNameText.text;
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_creatureNamed", "complete");
				break;
			}
			#endregion

			#region Panel 30
			case 30:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				// Panel 30 exists in both arrays, and the tutorial type picks which one is shown.
				if (tutorialType == TutorialType.CustomCreature)
				{
					tutorialPanels[_currentPanel].SetActive(true);
				}

				if (tutorialType == TutorialType.PresetCreature)
				{
					tutorialChoosePanels[_currentPanel].SetActive(true);
				}

				break;
			}
			#endregion

			#region Panel 31
			case 31:
			{
				DisablePreviousTutorialPanel();
				mainLabController.cblManager.audioController.PlayButtonPositive();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				handPointerAnimator.Play("HandPointerGoBack");
				break;
			}
			#endregion

			#region Panel 32
			case 32:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				yield return new WaitForSeconds(2.0f);


				// Points left while the main menu list highlights anything past element 0 and taps
				// at 0, until a newer panel run replaces `_currentPanel`.
				while (_currentPanel == 32)
				{
					if (scrollViewMainMenu.highlightedElement > 0)
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerScrollLeft"))
							handPointerAnimator.Play("HandPointerScrollLeft");
					}
					else
					{
						if (!handPointerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandPointerTapHere"))
							handPointerAnimator.Play("HandPointerTapHere");
					}
					yield return null;
				}

				NextPanel (0.0f);
				break;
			}
			#endregion

			#region Panel 33
			case 33:
			{
				DisablePreviousTutorialPanel();

				yield return new WaitForSeconds(0.25f);

				tutorialPanels[_currentPanel].SetActive(true);
				handPointerAnimator.Play("HandPointerTapRealQB");
				TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_battleEntered", "complete");
				break;
			}
			#endregion
		}
				
		// Runs after whichever case finished, so direct camera jumps only apply to the first panel
		// shown after SkipAhead.
		skipAhead = false;
		yield return null;
	}

	/// <summary>
	/// Hides the panel for the current number in both arrays; the check for 0 or above covers the
	/// starting counter value of -1.
	/// </summary>
	void DisableCurrentTutorialPanel()
	{
		if (_currentPanel >= 0)
		{
			if (tutorialPanels[_currentPanel] != null)
			{
				tutorialPanels[_currentPanel].SetActive(false);
			}

			if (tutorialChoosePanels[_currentPanel] != null)
			{
				tutorialChoosePanels[_currentPanel].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Has no lower-bound check: it reads index `_currentPanel - 1`, so it must only run for panel
	/// 1 and above.
	/// </summary>
	void DisablePreviousTutorialPanel()
	{
		if (tutorialPanels[_currentPanel - 1] != null)
		{
			tutorialPanels[_currentPanel - 1].SetActive(false);
		}

		if (tutorialChoosePanels[_currentPanel - 1] != null)
		{
			tutorialChoosePanels[_currentPanel - 1].SetActive(false);
		}
	}

	/// <summary>
	/// Marks the tutorial as running with the custom flavour, starts the title theme, copies the
	/// starter creature data, then opens either through the camera intro or straight at `skipNumber
	/// + 1`.
	/// </summary>
	public void StartTutorial()
	{
		tutorialInProgress = true;
		tutorialType = TutorialType.CustomCreature;
		mainLabController.cblManager.audioController.ControlTitleTheme(Fabric.EventAction.PlaySound);

		for (int i = 0; i < starterCreaturePrefabs.Length; i++)
		{
			_starterCreatures[i] = starterCreaturePrefabs[i].GetComponent<Creature>().creatureInfo;
		}

		if (!skipAhead)
		{
			StartCoroutine(PlayTutorialCamera());
		}
		else
		{
			StartCoroutine(SkipAhead());
		}

		TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_started", "complete");
	}

	/// <summary>
	/// Waits one frame, sets the counter, and briefly activates the creature overview and its
	/// parent so the customiser scroll view can highlight the element at the index equal to the
	/// creature count; both are then hidden again before the first panel is requested after 1.5.
	/// </summary>
	IEnumerator SkipAhead()
	{
		yield return new WaitForEndOfFrame();

		_panelCounter = skipNumber;

		tutorialCanvas.SetActive(true);
		mainLabController.labCamController.labCameraMode = LabCameraController.LabCameraMode.FreeRotateMode;
		mainLabController.labCamController.labCameraAnimator.enabled = true;
			
		mainLabController.creatureOverviewPanel.gameObject.transform.parent.gameObject.SetActive(true);
		mainLabController.creatureOverviewPanel.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		mainLabController.scrollViewCustomiser.SetElementHighlighted(mainLabController.cblManager.playerInfo.playerCreatures.Count);
		mainLabController.scrollViewCustomiser.ElementChanged();

		mainLabController.creatureOverviewPanel.gameObject.SetActive(false);
		mainLabController.creatureOverviewPanel.gameObject.transform.parent.gameObject.SetActive(false);

		tutorialCanvas.SetActive(true);

		NextPanel(1.5f);
	}

	/// <summary>
	/// Hides the current custom panel and subtracts two from the counter so that NextPanel lands
	/// one step back; from counter 10 this goes to 8 and then to 9, replaying panel 9.
	/// </summary>
	public void GoBackOnePanel()
	{
		if (tutorialInProgress)
		{
			if (tutorialPanels[_currentPanel] != null)
			{
				tutorialPanels[_currentPanel].SetActive(false);
			}
			_panelCounter = _panelCounter - 2;
			NextPanel(0.0f);
		}
	}

	
	/// <summary>
	/// Advances only while a tutorial is running; NextPanel makes the same check.
	/// </summary>
	public void GoToNextPanel()
	{
		if (tutorialInProgress)
		{
			NextPanel(0.0f);
		}
	}

	/// <summary>
	/// Plays the new-creature camera animation before the tutorial: the lab camera is disabled and
	/// the audio listener moves onto the new-creature camera for the sequence.
	/// </summary>
	IEnumerator PlayTutorialCamera()
	{
		mainLabController.newCreatureCamera.enabled = true;
		mainLabController.labCamController.DisableCamera();
		mainLabController.audioListener.transform.parent = mainLabController.newCreatureCamera.transform;
		mainLabController.audioListener.transform.position = mainLabController.newCreatureCamera.transform.position;
		mainLabController.labCamController.labCameraMode = LabCameraController.LabCameraMode.None;
		mainLabController.labCamController.labCameraAnimator.enabled = true;
		
		
		mainLabController.professorController.SetProfessorPositionAtDesk();
		mainLabController.newCreatureAnimator.enabled = true;


		// Waiting one frame before Play and one after means the state check in the loop below sees
		// the state that Play requested.
		yield return new WaitForEndOfFrame();

		mainLabController.newCreatureAnimator.Play("Return From Tutorial");

		yield return new WaitForEndOfFrame();

		// Loops once per frame while the animator is still in the return state, then opens panel
		// 0, since NextPanel moves the counter from -1 to 0.
		while (mainLabController.newCreatureAnimator.GetCurrentAnimatorStateInfo(0).IsName("Return From Tutorial"))
		{
			yield return null;
		}

		mainLabController.currentPanel = mainLabController.confirmPurchaseShopPanel;

		tutorialCanvas.SetActive(true);
		NextPanel(0.0f);
	}

	/// <summary>
	/// Advances the shared counter and records the create-creature choice.
	/// </summary>
	public void OnClickCreateCreature()
	{
		GoToNextPanel();
		TrackActivity.Track("Tutorial_Customisation_CreateCreature");
	}

	/// <summary>
	/// Switches to the preset flavour and empties the player's creature list before the starters
	/// are added back by GeneratePremadeCreatures.
	/// </summary>
	public void OnClickPickCreature()
	{
		tutorialType = TutorialType.PresetCreature;
		mainLabController.cblManager.playerInfo.playerCreatures.Clear();
		DisableCurrentTutorialPanel();
		StartCoroutine(GeneratePremadeCreatures());
	}

	/// <summary>
	/// For each starter in order, adds it to the player's list, loads its shape and features into
	/// the customiser, and waits for the screenshot to finish before storing it as the icon.
	/// `currentCreatureID` rises with each starter, so after i starters it equals i, and it is
	/// reset to 0 at the end.
	/// </summary>
	IEnumerator GeneratePremadeCreatures()
	{
		yield return new WaitForEndOfFrame();

		mainLabController.cblManager.playerInfo.currentCreatureID = 0;

		for (int i = 0; i < _starterCreatures.Length; i++)
		{
			mainLabController.cblManager.playerInfo.playerCreatures.Add(_starterCreatures[i]);
			shapeCustomiser.LoadShape(_starterCreatures[i]);
			shapeCustomiser.attachmentCustomiser.LoadFeatures(_starterCreatures[i], mainLabController.cblManager.attachmentDatabase);
			creatureScreenshot.TakeScreenShotPlayerCreature(false);

			while (creatureScreenshot.capturing.running)
			{
				yield return null;
			}

			_starterCreatures[i].icon = creatureScreenshot.TempScreenshot;
			mainLabController.cblManager.playerInfo.currentCreatureID++;
		}

		mainLabController.cblManager.playerInfo.currentCreatureID = 0;
		mainLabController.scrollViewCustomiser.highlightedElement = 0;

		GoToNextPanel();
		TrackActivity.Track("Tutorial_Customisation_ChooseCreature");
		yield return null;
	}

	/// <summary>
	/// Pressing the goo before the first morph is recorded moves on one panel (for example from 9
	/// to 10).
	/// </summary>
	public void ShapeGooPointerDown()
	{
		if (!_firstShapeMorphed)
		{
			NextPanel(0.0f);
		}
	}

	/// <summary>
	/// On release before the first morph, more than 20 shape points advances (10 to 11) and records
	/// the morph; otherwise GoBackOnePanel replays the prompt (counter 10 becomes 8, then 9). After
	/// that, more than 120 points advances once more, until panel 12 sets `_secondShapeMorphed`.
	/// </summary>
	public void ShapeGooPointerUp()
	{
		if (!_firstShapeMorphed)
		{			
			if (shapeGooSlider.shapeCustomiser.totalCurrentShapePointsUsed > 20)
			{
				NextPanel (0.0f);
				_firstShapeMorphed = true;
			}
			else
			{
				GoBackOnePanel();
			}
		}
		else if (_firstShapeMorphed && !_secondShapeMorphed)
		{	
			if (shapeGooSlider.shapeCustomiser.totalCurrentShapePointsUsed > 120)
			{
				NextPanel(0.0f);
			}
		}
	}
	
	public void SkipToMouthSection()
	{
		NextPanel(0.0f);
	}

	public void SkipToArmsSection()
	{
		NextPanel(0.0f);
	}

	/// <summary>
	/// Sets the counter to 32 so that NextPanel shows panel 33.
	/// </summary>
	public void SkipToQuickBattleSection ()
	{
		_panelCounter = 32;
		NextPanel (0);
	}

	/// <summary>
	/// Hides the current panel in both arrays first; on panel 7 the counter is moved up an extra
	/// step, so a counter of 7 becomes 8 and then 9, skipping panel 8, while on panel 8 it only
	/// advances by one.
	/// </summary>
	public void OnClickCreatureProfile()
	{
		DisableCurrentTutorialPanel();

		if (_currentPanel == 7)
		{
			_panelCounter++;
			GoToNextPanel();
		}
		else if (_currentPanel == 8)
		{
			GoToNextPanel();
		}
			
	}
			

	/// <summary>
	/// Builds a new creature from the chosen creature's features, shapes, skill data and indices,
	/// then replaces the whole list with it at index 0; the fields are read before Clear because
	/// the chosen entry is removed by it. If starter 3 of 6 was picked, the list becomes one entry
	/// built from starter 3.
	/// </summary>
	IEnumerator RemoveUndeededCreatures()
	{
		CreatureInfo creature = new CreatureInfo();
		creature.creatureIndex = 0;
		creature.features = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features;
		creature.shapes = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].shapes;
		creature.unlockedSkillsData = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].unlockedSkillsData;
		creature.skillIndices = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].skillIndices;
		creature.starterSkillIndices = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].starterSkillIndices;
		creature.isPlayerCreature = true;
        
		mainLabController.cblManager.playerInfo.playerCreatures.Clear();
		mainLabController.cblManager.playerInfo.playerCreatures.Add(creature);
		mainLabController.cblManager.playerInfo.playerCreatures[0].creatureIndex = 0;
		mainLabController.cblManager.playerInfo.currentCreatureID = 0;

		creatureScreenshot.TakeScreenShotPlayerCreature(false);

        // Add these to unlocked attachements
        mainLabController.cblManager.playerInfo.unlockedItemData.eyeAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedEyes);
        mainLabController.cblManager.playerInfo.unlockedItemData.earAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedEars);
        mainLabController.cblManager.playerInfo.unlockedItemData.noseAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedNose);
        mainLabController.cblManager.playerInfo.unlockedItemData.mouthAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedMouth);
        mainLabController.cblManager.playerInfo.unlockedItemData.armAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedArms);
        mainLabController.cblManager.playerInfo.unlockedItemData.legAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedLegs);
        mainLabController.cblManager.playerInfo.unlockedItemData.backAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedBack);
        mainLabController.cblManager.playerInfo.unlockedItemData.tailAttachments.Add(mainLabController.cblManager.playerInfo.playerCreatures[0].features.selectedTail);

		// The screenshot was requested before the unlock step; the icon is only read once
		// capturing stops, and only then is the customiser scroll view rebuilt.
		while (creatureScreenshot.capturing.running)
		{
			yield return null;
		}
        
		mainLabController.cblManager.playerInfo.playerCreatures[0].icon = creatureScreenshot.TempScreenshot;
        
        
		mainLabController.scrollViewCustomiser.PrepareRebuildElements();

		yield return null;
	}

	/// <summary>
	/// Returns the camera to the customiser, re-enables the creature overview, hides the current
	/// choose panel and steps back one panel, as in GoBackOnePanel.
	/// </summary>
	public void OnClickCancelCreature()
	{
		mainLabController.ReceiveNextCamera("Customiser");
		mainLabController.creatureOverviewPanel.IsEnabled = true;

		if (tutorialChoosePanels[_currentPanel] != null)
			tutorialChoosePanels[_currentPanel].SetActive(false);

		_panelCounter = _panelCounter - 2;
		NextPanel(0.0f);
	}

	/// <summary>
	/// Records completion and the time spent in the customiser, marks the tutorial complete on the
	/// player data, and clears the running flag and both morph flags so a later StartTutorial
	/// starts fresh.
	/// </summary>
	public void EndCustomisationTutorial()
	{
		TrackActivity.Track("Tutorial_Customisation_Checkpoint", "csTut_battleComplete", "complete");
        handPointerAnimator.Play("New State");
		Dictionary<string, object> timeTaken = new Dictionary<string, object>();
		timeTaken["csTut_timeTaken"] = mainLabController.cblManager.playerInfo.stats.timeSpentInCustomiser;
		TrackActivity.TrackCustomDictionary("Tutorial_Customisation_CustomisationComplete", timeTaken);
		mainLabController.cblManager.playerInfo.completedCustomisingTutorial = true;
		mainLabController.newCreatureAnimator.enabled = false;
        tutorialInProgress = false;
		_firstShapeMorphed = false;
		_secondShapeMorphed = false;
		// Re-enables the buy-skill, practice and new-creature buttons, which stay non-interactive
		// during the tutorial.
		tryBeforeYouBuyButton.interactable = true;
		practiceArenaButton.interactable = true;
		cancelBuySkillButtonl.interactable = true;

		newCreatureButton.interactable = true;
		
		tutorialCanvas.SetActive(false);
		
		// Hides every non-null entry of `tutorialPanels` before the canvas is switched off.
		for (int i = 0; i < tutorialPanels.Length; i++)
		{
			if (tutorialPanels[i] != null)
			{
				tutorialPanels[i].SetActive(false);
			}
			
		}

		mainLabController.newCreatureCamera.enabled = false;
		handPointerAnimator.enabled = false;

		mainLabController.skillsPanel.scrollViews[0].GetComponent<ScrollRect>().horizontal = true; // turn skill scrollview back on

		// Saves the player data last, after the completion flag and every other change above are
		// in place.
		mainLabController.cblManager.playerInfo.EncryptedXmlSave();
	}
}
