/*
 * Each time the panel is enabled, it logs a menu-entered event and unlocks match type elements by
 * how many creatures the player owns. It also resets the shared match rewards to
 * quickMatchBaseRewards.
 */
using UnityEngine;

public class UI_Panel_QuickBattleMatchType : UI_Panel
{
    public MatchInfo.MatchRewards quickMatchBaseRewards;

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
                TrackActivity.Track("Menu_Entered", "menu", "battle_matchType");
                int numOfCreatures = mainLabController.cblManager.playerInfo.playerCreatures.Count;
                // Element k unlocks once the player has more than k creatures: one creature
                // unlocks only element 0, two unlock elements 0 and 1, and three or more unlock
                // all three. With no creatures the locks are left unchanged. The first scroll view
                // needs at least three elements with UI_Element_QuickBattleMatchType.
                switch (numOfCreatures)
                {
                    case 0:break;
                    case 1: 
                        scrollViews[0].elements[0].GetComponent<UI_Element_QuickBattleMatchType>().locked = false;
                        scrollViews[0].elements[1].GetComponent<UI_Element_QuickBattleMatchType>().locked = true;
                        scrollViews[0].elements[2].GetComponent<UI_Element_QuickBattleMatchType>().locked = true;
                        break;
                    case 2: 
                        scrollViews[0].elements[0].GetComponent<UI_Element_QuickBattleMatchType>().locked = false;
                        scrollViews[0].elements[1].GetComponent<UI_Element_QuickBattleMatchType>().locked = false;
                        scrollViews[0].elements[2].GetComponent<UI_Element_QuickBattleMatchType>().locked = true;
                        break;
                    default:
                        scrollViews[0].elements[0].GetComponent<UI_Element_QuickBattleMatchType>().locked = false;
                        scrollViews[0].elements[1].GetComponent<UI_Element_QuickBattleMatchType>().locked = false;
                        scrollViews[0].elements[2].GetComponent<UI_Element_QuickBattleMatchType>().locked = false;
                        break;
                }
                // Rewards are reset to the base set every time the panel is shown, replacing
                // whatever was in matchInfo before.
                mainLabController.cblManager.matchInfo.matchRewards = quickMatchBaseRewards;
            }
        }
    }
}
