/*
 * A shop menu entry. It finds the lab controller by tag in Awake and shows its window while
 * highlighted. When selected, unless disabled, it opens onSelectedPanel and advances the
 * randomisation tutorial if that tutorial is running.
 */
using UnityEngine;
public class UI_Element_Shop : UI_Element
{
    public UI_Window window;
    public UI_Panel onSelectedPanel;
    private MainLabController_v2 _mainLabContoller;
    protected override void Awake()
    {
        base.Awake();
        this._mainLabContoller = GameObject.FindWithTag("MainLabController").GetComponent<MainLabController_v2>();
    }
    protected override void HighlightActive()
    {
        base.HighlightActive();
        this.window.IsEnabled = true;
        // The sprite is loaded from Resources on the first highlight and cleared in OnDisable, so
        // it is loaded again after each re-enable.
        if (this.window.image.sprite == null)
        {
            this.window.image.sprite = Resources.Load<Sprite>(this.window.imageFilePath);
        }
    }
    protected override void HighlightNonActive()
    {
        base.HighlightNonActive();
        this.window.IsEnabled = false;
    }
    protected override void Selected()
    {
        if (!this.disabled)
        {
            base.Selected();
            this._mainLabContoller.ReceiveNextPanel(this.onSelectedPanel);
            if (this._mainLabContoller.randomisationTutorial.tutorialInProgress)
            {
                this._mainLabContoller.randomisationTutorial.NextPanel(0.5f);
            }
        }
    }
    protected override void OnDisable()
    {
        this.window.image.sprite = null;
    }
}
