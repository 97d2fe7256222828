/// <summary>
/// A yDNA shop entry that shows its window while highlighted. On selection it calls DNArequested on
/// the DNA panel and skips the base selection entirely.
/// </summary>
public class UI_Element_ShopDna : UI_Element
{
    public UI_Window window;
    public int YdnaAmount;
    public UI_Panel_ShopDNA dnaPanel;
    protected override void HighlightActive()
    {
        base.HighlightActive();
        this.window.IsEnabled = true;
    }
    protected override void HighlightNonActive()
    {
        base.HighlightNonActive();
        this.window.IsEnabled = false;
    }
    protected override void Selected()
    {
        this.dnaPanel.DNArequested();
    }
}
