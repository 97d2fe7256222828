/*
 * Shows the club shop panel. Each enable logs a menu-entry event, shows either the join image or
 * the in-club image based on playerInfo.inClub, and shows the purchase button only to non-members.
 * The purchaser is found once in Awake and is used for the club purchase.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_CBLclub : UI_Panel
{
    public GameObject cblClubPurchaseButton;
    public GameObject joinClubImage;
    public GameObject inClubImage;
    /// <summary>
    /// The first InAppPurchaser found in the scene during Awake; it is used without a null check.
    /// </summary>
    private InAppPurchaser purchaser;

    void Awake()
    {
        purchaser = FindObjectOfType<InAppPurchaser>();
    }

    public override bool IsEnabled
    {
        get { return base.IsEnabled; }
        set
        {
            base.IsEnabled = value;
            if(value)
            {
                TrackActivity.Track("Menu_Entered", "menu", "shop_cblClub");

                if(mainLabController.cblManager.playerInfo.inClub)
                {
                    joinClubImage.SetActive(false);
                    inClubImage.SetActive(true);
                    cblClubPurchaseButton.SetActive(false);
                }
                else
                {
                    joinClubImage.SetActive(true);
                    inClubImage.SetActive(false);
                    cblClubPurchaseButton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Starts the club purchase, then swaps to the member view only if inClub is already true when
    /// BuyCBLClub returns; otherwise the panel is left unchanged.
    /// </summary>
    public void UnlockCBLclub()
    {
        purchaser.BuyCBLClub();
        if (mainLabController.cblManager.playerInfo.inClub)
        {
            joinClubImage.SetActive(false);
            inClubImage.SetActive(true);
            cblClubPurchaseButton.SetActive(false);
        }
    }

    /// <summary>
    /// Logs the exit along with whether the player is in the club at that moment; it does not
    /// change the panel itself.
    /// </summary>
    public void OnClickBackToShop()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["menu"] = "cbl_club";
        parameters["persuaded_To_Join_club"] = mainLabController.cblManager.playerInfo.inClub;
        TrackActivity.TrackCustomDictionary("Menu_Exited", parameters);
    }
}
