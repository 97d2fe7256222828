/*
 * Logs a menu-entry event each time this panel is enabled, and otherwise behaves like the base
 * panel.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_CreatureOverview : UI_Panel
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

            if(_isEnabled)
            {
                TrackActivity.Track("Menu_Entered", "menu", "creatureOverview");
            }
        }
    }


}
