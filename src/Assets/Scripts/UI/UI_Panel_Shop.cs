/*
 * Shop panel that shows or hides its GameObject with its enabled state and logs a shop menu-entry
 * event. When the player is returning from the first battle, it also advances the randomisation
 * tutorial with NextPanel(0.5f).
 */
using UnityEngine;

public class UI_Panel_Shop : UI_Panel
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
                TrackActivity.Track("Menu_Entered", "menu", "shop");
                if (mainLabController.cblManager.returningFromFirstBattle)
                {
                    mainLabController.randomisationTutorial.NextPanel(0.5f);
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
