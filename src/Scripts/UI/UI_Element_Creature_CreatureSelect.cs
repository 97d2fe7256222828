/// <summary>
/// A selectable creature card in a scroll list. Highlighting it shows its level text, skill icons
/// and health slider and plays a scroll tick; moving the highlight away hides the level text and
/// skill icons again. Selecting a card that is not yet in use marks it in use, which also turns on
/// its indicator image. It then reports the card to the creature select panel and advances the
/// randomisation tutorial if one is running. The positive button sound plays on every selection, in
/// use or not.
/// </summary>
public class UI_Element_Creature_CreatureSelect : UI_Element_Creature
{
    public UI_Panel_CreatureSelect creatureSelectPanel;
    public UnityEngine.UI.Image inUseIndicator;
    private bool inUse;
    public bool InUse
    {
        get
        {
            return this.inUse;
        }
        set
        {
            // The flag and the indicator image are always set together, so inUseIndicator must be
            // assigned or the setter throws.
            this.inUse = value;
            this.inUseIndicator.enabled = value;
        }
    }
    protected override void HighlightActive()
    {
        if (this._animator != null)
        {
            this._animator.SetBool(this._highlightedHash, true);
        }
        this.creatureLevelText.enabled = true;
        for (int i = 0; i < this.skillIcons.Length; i++)
        {
            this.skillIcons[i].enabled = true;
        }
        this.creatureHealthSlider.enabled = true;
        // The scroll view's cblManager can still be unassigned at the first highlight; the sound
        // is then skipped, and only debug builds log it.
        if (this.scrollView.cblManager != null)
        {
            this.scrollView.cblManager.audioController.PlayScrollTick();
        }
        else if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log("highlighted before cblmanager assigned, need to rework");
        }
    }
    protected override void HighlightNonActive()
    {
        if (this._animator != null)
        {
            this._animator.SetBool(this._highlightedHash, false);
        }
        this.creatureLevelText.enabled = false;
        for (int i = 0; i < this.skillIcons.Length; i++)
        {
            this.skillIcons[i].enabled = false;
        }
    }
    protected override void Selected()
    {
        if (!this.inUse)
        {
            this.InUse = true;
            this.creatureSelectPanel.CreatureSelected(this);
            if (this.mainLabController.randomisationTutorial.tutorialInProgress)
            {
                this.mainLabController.randomisationTutorial.NextPanel(0f);
            }
        }
        if (this.scrollView.cblManager != null)
        {
            this.scrollView.cblManager.audioController.PlayButtonPositive();
        }
        else if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log("selected before cblmanager assigned, need to rework");
        }
    }
}
