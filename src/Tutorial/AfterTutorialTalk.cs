/*
 * Runs the short lab talk shown after the tutorial. StartTutorial plays the title theme and a
 * camera coroutine that waits for the return animation, shows the canvas and asks for panel 0.
 * Each NextPanel call advances _panelCounter and replaces the held Job with WaitForNextPanel. That
 * coroutine hides the hand pointer, closes the previous panel and opens the next. Panel 3 moves to
 * the main menu and calls EndAfterTutorialTalk, which saves completion.
 */
using UnityEngine;
using System.Collections;

public class AfterTutorialTalk : MonoBehaviour {
	public MainLabController_v2 mainLabController;
	public GameObject[] panels;
	public GameObject tutorialCanvas;
	public UI_ScrollView scrollViewMainMenu;
	public Animator handPointerAnimator;
	public bool tutorialInProgress;

	private Job _nextPanel;
	public int _currentPanel;
	private WaitForSeconds _tutorialWait = new WaitForSeconds(0.25f);

	/// <summary>
	/// Starts at -1 so the first NextPanel call shows panel 0.
	/// </summary>
	public int _panelCounter = -1;

	void Start () {
		mainLabController = FindObjectOfType<MainLabController_v2>();
	}

	public void StartTutorial() {
		tutorialInProgress = true;
		mainLabController.cblManager.audioController.ControlTitleTheme(Fabric.EventAction.PlaySound);
		StartCoroutine(PlayTutorialCamera());
	}

	private IEnumerator PlayTutorialCamera() {
		mainLabController.newCreatureCamera.enabled = true;
		mainLabController.labCamController.DisableCamera();
		// The audio listener follows the tutorial camera while the lab camera is disabled.
		mainLabController.audioListener.transform.parent = mainLabController.newCreatureCamera.transform;
		mainLabController.audioListener.transform.position = mainLabController.newCreatureCamera.transform.position;
		mainLabController.labCamController.labCameraMode = LabCameraController.LabCameraMode.None;
		mainLabController.labCamController.labCameraAnimator.enabled = true;
		mainLabController.professorController.SetProfessorPositionAtDesk();
		mainLabController.newCreatureAnimator.enabled = true;
		yield return new WaitForEndOfFrame();
		mainLabController.newCreatureAnimator.Play("Return From Tutorial");
		// A frame passes after Play so the state query sees the new state; the loop then polls
		// each frame until the animation leaves it.
		yield return new WaitForEndOfFrame();
		while (mainLabController.newCreatureAnimator.GetCurrentAnimatorStateInfo(0).IsName("Return From Tutorial")) {
			yield return null;
		}
		mainLabController.currentPanel = mainLabController.confirmPurchaseShopPanel;
		tutorialCanvas.SetActive(true);
		NextPanel(0f);
	}

	public void NextPanel(float panelDelay) {
		if (tutorialInProgress) {
			_panelCounter++;
			// The previous job is killed before being replaced, keeping one panel job in
			// _nextPanel.
			if(_nextPanel != null) {
				_nextPanel.kill();
			}
			_nextPanel = new Job(WaitForNextPanel(panelDelay), true);
		}
	}

	private void DisablePreviousTutorialPanel() {
		// Only called for panels 1 to 3, so the index is at least 0.
		if (panels[_currentPanel-1] != null) {
			panels[_currentPanel-1].SetActive (false);
		}
	}

	public IEnumerator WaitForNextPanel(float panelDelay) {
		_currentPanel = _panelCounter;
		HideHandPointer();
		// Counter values above 3 match no case and only hide the hand pointer.
		switch (_currentPanel) {
		case 0:
			yield return _tutorialWait;
			panels [_currentPanel].SetActive (true);
			break;
		case 1:
			mainLabController.cblManager.audioController.PlayButtonPositive();
			DisablePreviousTutorialPanel();
			yield return _tutorialWait;
			panels [_currentPanel].SetActive (true);
			break;
		case 2:
			mainLabController.cblManager.audioController.PlayButtonPositive();
			DisablePreviousTutorialPanel();
			yield return _tutorialWait;
			panels [_currentPanel].SetActive (true);
			break;
		case 3:
			mainLabController.cblManager.audioController.PlayButtonPositive();
			DisablePreviousTutorialPanel();
			yield return _tutorialWait;
			// Three 0.25 s waits (0.75 s) pass after the desk-to-menu animation starts, then the
			// menu scrolls to element 3 and the main menu panel opens.
			mainLabController.newCreatureAnimator.Play("DeskToMainMenu");
			yield return _tutorialWait;
			yield return _tutorialWait;
			yield return _tutorialWait;
			scrollViewMainMenu.ChangeElement(3);
			mainLabController.ReceiveNextPanel(mainLabController.mainMenuPanel);
			yield return _tutorialWait;
			mainLabController.labCamController.EnableCamera();
			yield return new WaitForEndOfFrame();
			while (mainLabController.newCreatureAnimator.GetCurrentAnimatorStateInfo(0).IsName("DeskToMainMenu")) {
				yield return null;
			}
			mainLabController.newCreatureCamera.enabled = false;
			EndAfterTutorialTalk();
			break;
		}
	}

	public void HideHandPointer() {
		handPointerAnimator.Play ("New State");
	}

	public void EndAfterTutorialTalk() {
		TrackActivity.Track("Tutorial_AfterTutorialTalkComplete");
		tutorialInProgress = false;
		mainLabController.newCreatureAnimator.enabled = false;
		tutorialCanvas.SetActive(false);
		// Completion is stored on playerInfo and saved right away.
		mainLabController.cblManager.playerInfo.completedAfterTutorialTalk = true;
		mainLabController.cblManager.playerInfo.EncryptedXmlSave();
	}
}
