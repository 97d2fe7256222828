/*
 * A pattern (skin) entry in the customiser. It previews its skin on highlight and buys or applies
 * it on selection. On enable it unlocks itself if the player already owns the pattern ID or is in
 * the club, and locks otherwise. Highlighting sets the customiser's selected skin to the entry's
 * scroll position, shows the purchase window with the cost only for locked entries, and registers
 * the entry as the purchase target. Unlocking records the pattern as owned and saves.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Element_Pattern : UI_Element, IPurchasable
{
    public int patternID;
    public AttachmentCustomiser attachmentCustomiser;
    public Button tweakButton;
    public UI_Window_PurchaseInfo purchaseInfo;
    public void OnEnable()
    {
        if (this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.patterns.Contains(this.patternID) || this.purchaseInfo.mainLabController.cblManager.playerInfo.inClub)
        {
            this.UnlockElement();
            return;
        }
        this.LockElement();
    }
    protected override void HighlightActive()
    {
        base.HighlightActive();
        this.attachmentCustomiser.features.selectedSkin = this.scrollViewNumber;
        this.attachmentCustomiser.UpdateSkin();
        // The first entry, at position 0, cannot be tweaked.
        this.tweakButton.interactable = ((this.scrollViewNumber != 0) ? true : false);
        this.purchaseInfo.IsEnabled = this.locked;
        this.purchaseInfo.currentElement = this;
        this.purchaseInfo.purchaseCostText.text = this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.shapePatterns[this.patternID].DNAcost.ToString();
    }
    protected override void Selected()
    {
        if (this.locked)
        {
            this.AttemptPurchase();
        }
        base.Selected();
    }
    public void AttemptPurchase()
    {
        this.purchaseInfo.noYDnaPanel.cancelPanel = this.purchaseInfo.mainLabController.currentPanel;
        // The cancel target of the not-enough panel is set before the yDNA check, so it points
        // back to the current panel whichever branch runs.
        if (this.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.shapePatterns[this.patternID].DNAcost)
        {
            this.purchaseInfo.ShowConfirmPurchasePanel(this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.shapePatterns[this.patternID]);
            return;
        }
        this.purchaseInfo.ShowNotEnoughYDnaPanel();
    }
    public override void UnlockElement()
    {
        base.UnlockElement();
        this.Purchase();
    }
    public void Purchase()
    {
        // The Contains check keeps the list free of duplicates and skips the save when the pattern
        // is already owned, as happens on every OnEnable for owned patterns.
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.patterns.Contains(this.patternID))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.patterns.Add(this.patternID);
            this.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
        }
    }
}
