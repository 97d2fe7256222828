/*
 * Records a menu-entered tracking event for the new creatures shop each time this panel is
 * enabled.
 */
using UnityEngine;

public class UI_Panel_NewCreatures : UI_Panel
{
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
                TrackActivity.Track("Menu_Entered", "menu", "shop_newCreatures");
            }
        }
    }
}
