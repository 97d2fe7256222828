/*
 * Main menu panel whose visibility is the active state of its GameObject. Each time it is shown,
 * it starts the main theme unless the previous panel was the attract mode panel, and it asks the
 * lab controller to unload unused assets.
 */
using UnityEngine;

public class UI_Panel_MainMenu : UI_Panel
{
    public override bool IsEnabled
    {
        get
        {
            return _isEnabled;
        }

        set
        {
            _isEnabled = value;
            if (_isEnabled)
            {
                this.gameObject.SetActive(true);
                if (mainLabController.previousPanel != mainLabController.attractModePanel)
                {
                    
                    mainLabController.cblManager.audioController.StateEnterMainTheme();
                }
                mainLabController.UnloadUnusedAssets();
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
