/*
 * Shows the player's three DNA totals as text, refreshing on enable and whenever PlayerInfo raises
 * its static onUpdateDna event while this object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_DnaCounters : MonoBehaviour
{
    public MainLabController_v2 mainLabController;

    public Text xDNAcounter;
    public Text yDNAcounter;
    public Text zDNAcounter;

    void OnEnable()
    {
        
        UpdateDNAcounters();

        PlayerInfo.onUpdateDna += PlayerInfo_onUpdateDna;
    }

    void PlayerInfo_onUpdateDna()
    {
        UpdateDNAcounters();
    }

    public void UpdateDNAcounters()
    {
        xDNAcounter.text = mainLabController.cblManager.playerInfo.xDNA.ToString();
        yDNAcounter.text = mainLabController.cblManager.playerInfo.yDNA.ToString();
        zDNAcounter.text = mainLabController.cblManager.playerInfo.zDNA.ToString();
    }

    /// <summary>
    /// Unsubscribing here pairs with the subscription in OnEnable, so repeated enables never add
    /// duplicate handlers.
    /// </summary>
    void OnDisable()
    {
        PlayerInfo.onUpdateDna -= PlayerInfo_onUpdateDna;
    }
}
