/*
 * Panel shown around a real-money purchase. It remembers the panel to return to, and when the
 * player reports that payment is finished it sends an analytics custom event with a single
 * true-valued parameter, logs it, and goes back to that panel.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class UI_Panel_RealMoneyPurchase : UI_Panel
{
    public UI_Panel previousPanel;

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
                if (_alignRotationCamera)
                {
                    mainLabController.labCamController.EnableRotationCamera();
                    _alignRotationCamera = false;
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// previousPanel is where OnClickFinishedPayment returns, so it must be set before the player
    /// finishes payment.
    /// </summary>
    public void SetPreviousPanel(UI_Panel panel)
    {
        previousPanel = panel;
    }

    public void OnClickFinishedPayment()
    {
        string purchaseEventKey = "Real Money Purchase";
        Dictionary<string, object> analyticsData = new Dictionary<string, object>();
        analyticsData.Add("Real Money Purchase", true);            // add the value of the custom event parameter
        Analytics.CustomEvent(purchaseEventKey, analyticsData);    //send a custom event
        Debug.Log("Real Money Purchase Analytics called: " + true);


        mainLabController.ReceiveNextPanel(previousPanel);
    }
}
