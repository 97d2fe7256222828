/*
 * A quick battle difficulty option shown on an in-world monitor. Enabling it loads its screen
 * texture; the first option also sets the multi-screen material colours and tracks entry into the
 * difficulty menu. Highlighting plays monitor static and shows the screen image after a 0.25
 * second wait; un-highlighting or disabling hides it again. Selecting sets the battle difficulty
 * and moves to arena selection. During the randomisation tutorial, only the option the tutorial
 * focuses on does this.
 */
using System.Collections;
using UnityEngine;
public class UI_Element_QuickBattleDifficulty : UI_Element
{
    public UI_Panel onSelectedPanel;
    public MainLabController_v2 mainLabController;
    public BattleController battleController;
    public string screenImagePath;
    private UnityEngine.Texture _screenTexture;
    public MeshRenderer screenRenderer;
    public MeshRenderer multiScreenRenderer;
    public MatchDifficulty difficulty;
    /// <summary>
    /// The grey used to light this step's slot on the multi-screen: slot 3 here, while the match
    /// type entry uses slot 0.
    /// </summary>
    private Color _highlightedColor = new Color(0.6666667f, 0.6666667f, 0.6666667f, 1f);
    private void OnEnable()
    {
        this._screenTexture = Resources.Load<UnityEngine.Texture>(this.screenImagePath);
        if (this.scrollViewNumber == 0)
        {
            this.multiScreenRenderer.materials[0].SetColor("_Colour", Color.black);
            this.multiScreenRenderer.materials[2].SetColor("_Colour", Color.black);
            this.multiScreenRenderer.materials[3].SetColor("_Colour", this._highlightedColor);
            TrackActivity.Track("Menu_Entered", "menu", "battle_difficulty");
        }
    }
    protected override void HighlightActive()
    {
        base.HighlightActive();
        this.mainLabController.cblManager.audioController.PlayMonitorStatic();
        this.screenRenderer.material.mainTexture = Resources.Load<UnityEngine.Texture>(this.screenImagePath);
        base.StartCoroutine(this.EnableScreenImage());
    }
    private IEnumerator EnableScreenImage()
    {
        this.screenRenderer.material.mainTexture = this._screenTexture;
        // The renderer is turned on only after the 0.25 s wait, so the screen stays blank until
        // then.
        yield return new WaitForSeconds(0.25f);
        this.screenRenderer.enabled = true;
        yield break;
    }
    protected override void HighlightNonActive()
    {
        base.HighlightNonActive();
        this.screenRenderer.enabled = false;
    }
    protected override void Selected()
    {
        base.Selected();
        if (this.mainLabController.randomisationTutorial.tutorialInProgress)
        {
            // During the tutorial, selecting any other option does nothing, and tutorial
            // selections are not tracked.
            if (this.focusOfTutorial)
            {
                this.mainLabController.randomisationTutorial.NextPanel(0f);
                this.battleController.SetBattleDifficulty(this.difficulty);
                this.mainLabController.ReceiveNextCamera("QuickBattle_ArenaSelect");
                this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
            }
        }
        else
        {
            this.battleController.SetBattleDifficulty(this.difficulty);
            this.mainLabController.ReceiveNextCamera("QuickBattle_ArenaSelect");
            this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
            TrackActivity.Track("Battle_Difficulty_Selected", "difficulty", this.difficulty.ToString());
            TrackActivity.Track("Menu_Entered", "menu", "battle_arenaSelect");
        }
    }
    protected override void OnDisable()
    {
        // Skipped when screenRenderer is unassigned or destroyed; otherwise the texture is cleared
        // and multi-screen slot 3 is reset to black.
        if (this.screenRenderer != null)
        {
            this.screenRenderer.enabled = false;
            this.screenRenderer.material.SetTexture(0, null);
            this.multiScreenRenderer.materials[3].SetColor("_Colour", Color.black);
        }
    }
}
