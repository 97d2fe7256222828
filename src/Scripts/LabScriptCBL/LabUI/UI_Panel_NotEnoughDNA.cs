/*
 * Handles the two choices shown when the player lacks DNA: buy more or cancel. Callers set
 * TransitionToShop and hasUnlockedItemOnExit before showing the panel. Both flags are cleared
 * after either click, so every showing must set them again.
 */
using UnityEngine;

public class UI_Panel_NotEnoughDNA : UI_Panel
{
    public UI_ScrollView_Customiser scrollViewCreatures;
    public UI_Panel dnaShopPanel;
    public UI_Panel_RealMoneyPurchase realMoneyPurchasePanel;
    public UI_Panel cancelPanel;

    bool _transitionToShop;
    public bool hasUnlockedItemOnExit;
    public bool TransitionToShop {
        get {
            return _transitionToShop;
        }
        set {
            _transitionToShop = value;
        }
    }

    public void OnClickPurchaseDNA()
    {
        mainLabController.cblManager.audioController.PlayButtonDoublePositive();
        // With TransitionToShop set, CloseSpliceOmatic is called and the lab crossfades to the
        // Shop camera with the DNA shop panel. Otherwise the real money panel is told to return to
        // this panel.
        if(TransitionToShop == true){
            scrollViewCreatures.CloseSpliceOmatic();
            mainLabController.CameraCrossFade("Shop");
            mainLabController.ReceiveNextPanel(dnaShopPanel);
            
        }
        else {
            //go to the real money panel;
            realMoneyPurchasePanel.SetPreviousPanel(this);
            mainLabController.ReceiveNextPanel(realMoneyPurchasePanel);
        }
        
        TransitionToShop = false;
        hasUnlockedItemOnExit = false;        
    }

    public void OnClickCancel()
    {
        mainLabController.cblManager.audioController.PlayButtonDoubleNegative();
        // If the exit is flagged with an unlocked item, the appearance values are reverted to the
        // saved ones and saved. The lab then returns to the appearance camera and panel and
        // rebuilds the creature list. Otherwise the generic cancel panel is shown.
        if(hasUnlockedItemOnExit == true){
            mainLabController.appearancePanel.RevertCustomisationValuesFromSave();
            mainLabController.SaveCreatureAppearanceData();
            mainLabController.appearancePanel.AlignRotationCamera = true;
            mainLabController.ReceiveNextCamera("Appearance");
            mainLabController.ReceiveNextPanel(mainLabController.appearancePanel);
            scrollViewCreatures.PrepareRebuildElements();
        }
        else {
            mainLabController.ReceiveNextPanel(cancelPanel);
        }
        TransitionToShop = false;
        hasUnlockedItemOnExit = false;                
    }
}
