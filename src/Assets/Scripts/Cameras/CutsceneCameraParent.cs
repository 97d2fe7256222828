/*
 * Groups small actions that forward to MatchController and GUIController. They show the battle UI,
 * advance and display the round counter, show the time-up panel, start the round, set the cutscene
 * camera's field of view, and mark the intro as finishing.
 */
using UnityEngine;

/// <summary>
/// Acts a intermediary between the camera and the MatchController
/// </summary>
public class CutsceneCameraParent : MonoBehaviour
{
    public MatchController matchController;
    public GUIController guiController;

    private void SlideIn()
    {
        guiController.ToggleGameplayPanel(true);
        guiController.SlideInBattleUI();
    }

    private void DisplayRoundCounter()
    {
        matchController.IncreaseRoundCounter();
        matchController.DisplayRoundInfo();
    }

    private void DisplayTimeUp()
    {
        guiController.ShowTimeUpPanel();
    }

    /// <summary>
    /// The round is started before the cutscene camera is disabled.
    /// </summary>
    private void StartRound()
    {
        matchController.StartRound();
        matchController.DisableCutsceneCamera();
    }

    private void SetFOVTo60()
    {
        matchController.cutsceneSettings.cutsceneCamera.fieldOfView = 60;
    }

    private void SetFOVTo75()
    {
        matchController.cutsceneSettings.cutsceneCamera.fieldOfView = 78;
    }

    private void EndCutsceneIntro()
    {
        matchController.IntroCutscenesIsFinishing();
    }
}
