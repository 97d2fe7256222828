/*
 * A shape entry in the customiser that can be bought with yDNA. Club members get it unlocked on
 * enable; for anyone else it keeps whatever lock state it already has. While highlighted and not
 * disabled, it shows the purchase window with its cost only if locked, and registers itself as the
 * purchase target. Selecting a locked, enabled entry starts a purchase attempt. Unlocking records
 * the shape ID as owned and saves.
 */
using UnityEngine;
public class UI_Element_Shape : UI_Element, IPurchasable
{
    public int shapeID;
    public float shapeValue;
    public UnityEngine.UI.Image fillImage;
    public UI_Window_PurchaseInfo purchaseInfo;
    public void OnEnable()
    {
        if (this.purchaseInfo.mainLabController.cblManager.playerInfo.inClub)
        {
            this.UnlockElement();
        }
    }
    protected override void HighlightActive()
    {
        base.HighlightActive();
        if (!this.disabled)
        {
            this.purchaseInfo.IsEnabled = this.locked;
            this.purchaseInfo.currentElement = this;
            this.purchaseInfo.purchaseCostText.text = this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.shapeTypes[this.shapeID].DNAcost.ToString();
        }
    }
    public override void UnlockElement()
    {
        base.UnlockElement();
        this.Purchase();
    }
    public void Purchase()
    {
        // Adds and saves only when the ID is missing, so a club member's entry that is re-enabled
        // later causes no repeat save.
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.shapes.Contains(this.shapeID))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.shapes.Add(this.shapeID);
            this.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
        }
    }
    protected override void Selected()
    {
        if (this.locked && !this.disabled)
        {
            this.AttemptPurchase();
        }
        base.Selected();
    }
    public void AttemptPurchase()
    {
        this.purchaseInfo.noYDnaPanel.cancelPanel = this.purchaseInfo.mainLabController.currentPanel;
        if (this.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.shapeTypes[this.shapeID].DNAcost)
        {
            this.purchaseInfo.ShowConfirmPurchasePanel(this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.shapeTypes[this.shapeID]);
            return;
        }
        // Unlike the pattern entry, an unaffordable shape also flags a shop transition before the
        // not-enough panel is shown.
        this.purchaseInfo.SetShopTransitionTrue();
        this.purchaseInfo.ShowNotEnoughYDnaPanel();
    }
}
