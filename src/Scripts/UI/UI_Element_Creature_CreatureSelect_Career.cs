/// <summary>
/// The career-mode version of the creature select card. Highlighting shows the level text, skill
/// icons and health slider; moving the highlight away hides the level text and skill icons.
/// Selecting an unused card marks it in use and hands it to the career select panel. Unlike the
/// quick battle card, it plays no sounds and has no tutorial step.
/// </summary>
public class UI_Element_Creature_CreatureSelect_Career : UI_Element_Creature
{
    public UI_Panel_CreatureSelect_Career creatureSelectPanel;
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
        // A card already in use ignores further selections, so the panel is not told again until
        // InUse is cleared.
        if (!this.inUse)
        {
            this.InUse = true;
            this.creatureSelectPanel.CreatureSelected(this);
        }
    }
}
