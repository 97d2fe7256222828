/// <summary>
/// A menu entry that, on top of the base highlight behaviour, shows its linked window only while
/// highlighted.
/// </summary>
public class UI_Element_Guide : UI_Element
{
    public UI_Window window;
    public UI_Panel onSelectedPanel;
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
}
