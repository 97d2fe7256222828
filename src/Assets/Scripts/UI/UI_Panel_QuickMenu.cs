/*
 * Quick menu panel that plays a confirm sound and logs a menu-entry event each time it is enabled.
 * Its back button returns to a one-shot override panel if one is set, and otherwise to the
 * controller's previous panel.
 */
using UnityEngine;

public class UI_Panel_QuickMenu : UI_Panel
{
    public UI_ScrollView_MainMenu scrollViewMainMenu;
    public UI_Panel previousPanelOverride;
    public UI_ScrollView_Customiser customiserScrollview;
    public UI_Panel_OptionsMenu optionsPanel;


    public override bool IsEnabled
    {
        get
        {
            return base.IsEnabled;
        }
        set
        {
            base.IsEnabled = value;
            if (_isEnabled)
            {
                mainLabController.cblManager.audioController.PlayButtonPositive();
                TrackActivity.Track("Menu_Entered", "menu", "quickMenu");
            }
        }
    }
        

    #region buttonPresses
    public void OnClickQuickMenuBackButton()
    {
        mainLabController.cblManager.audioController.PlayButtonNegative();
        if(previousPanelOverride == null)
        {
            mainLabController.ReceiveNextPanel(mainLabController.previousPanel);
        }
        else
        {
            mainLabController.ReceiveNextPanel(previousPanelOverride);
            // The override is used only once: clearing it makes the next back press fall back to
            // the controller's previous panel.
            previousPanelOverride = null;
        }
        
    }
    #endregion

}
