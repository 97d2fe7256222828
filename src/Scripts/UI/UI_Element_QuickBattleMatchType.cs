/*
 * Menu entry that picks a quick-battle creature count and shows an image on a screen mesh while
 * highlighted. OnEnable loads and caches the screen texture, and for scroll view 0 it also tints
 * the multi-screen materials. Highlighting plays monitor static, sets the animator state and the
 * screen tint, then reveals the screen after a quarter second. Un-highlighting or disabling hides
 * the screen again. Selecting an unlocked, enabled entry prepares a normal battle and queues the
 * difficulty camera and next panel.
 */
using System.Collections;
using UnityEngine;
public class UI_Element_QuickBattleMatchType : UI_Element
{
    public UI_Panel onSelectedPanel;
    public UI_Panel notEnoughCreaturesPanel;
    public MainLabController_v2 mainLabController;
    public BattleController battleController;
    public string screenImagePath;
    private UnityEngine.Texture _screenTexture;
    public MeshRenderer screenRenderer;
    public MeshRenderer multiScreenRenderer;
    public MatchCreatureCount creatureCount;
    /// <summary>
    /// Two-thirds grey, used to tint both the screen and multi-screen material slot 0.
    /// </summary>
    private Color _highlightedColor = new Color(0.6666667f, 0.6666667f, 0.6666667f, 1f);
    private void OnEnable()
    {
        this._screenTexture = Resources.Load<UnityEngine.Texture>(this.screenImagePath);
        if (this.scrollViewNumber == 0)
        {
            // Only slots 0, 2 and 3 are set here; slot 1 keeps its current colour.
            this.multiScreenRenderer.materials[0].SetColor("_Colour", this._highlightedColor);
            this.multiScreenRenderer.materials[2].SetColor("_Colour", Color.black);
            this.multiScreenRenderer.materials[3].SetColor("_Colour", Color.black);
        }
    }
    protected override void HighlightActive()
    {
        base.HighlightActive();
        // Without an animator, the sound and tint are skipped, but the texture and delayed reveal
        // below still run.
        if (this._animator != null)
        {
            this.mainLabController.cblManager.audioController.PlayMonitorStatic();
            if (this.locked)
            {
                this._animator.SetBool(this._highlightedLocked, true);
                this.screenRenderer.material.color = Color.grey;
            }
            else
            {
                this._animator.SetBool(this._highlightedHash, true);
                this.screenRenderer.material.color = this._highlightedColor;
            }
        }
        // The coroutine below at once replaces this with the texture cached in OnEnable.
        this.screenRenderer.material.mainTexture = Resources.Load<UnityEngine.Texture>(this.screenImagePath);
        base.StartCoroutine(this.EnableScreenImage());
    }
    private IEnumerator EnableScreenImage()
    {
        this.screenRenderer.material.mainTexture = this._screenTexture;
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
        // A disabled entry fails both branches, so selecting it does nothing.
        if (!this.locked && !this.disabled)
        {
            base.Selected();
            this.battleController.PrepareNormalBattle(this.creatureCount);
            this.mainLabController.ReceiveNextCamera("QuickBattle_Difficulty");
            this.mainLabController.ReceiveNextPanel(this.onSelectedPanel);
            if (this.focusOfTutorial)
            {
                // The tutorial advances only when this entry is its focus.
                this.mainLabController.randomisationTutorial.NextPanel(0f);
            }
        }
        else if (!this.disabled)
        {
            this.mainLabController.ReceiveNextPanel(this.notEnoughCreaturesPanel);
        }
    }
    protected override void OnDisable()
    {
        // Leaves the screen hidden with no texture, and puts multi-screen slot 0 back to black,
        // undoing the tint from OnEnable.
        if (this.screenRenderer != null)
        {
            this.screenRenderer.enabled = false;
            this.screenRenderer.material.SetTexture(0, null);
            this.multiScreenRenderer.materials[0].SetColor("_Colour", Color.black);
        }
    }
}
