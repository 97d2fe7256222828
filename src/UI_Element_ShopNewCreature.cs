/*
 * A shop entry for buying a new creature. It locks on enable once the player has 99 or more
 * creatures, and otherwise unlocks through the base class. Highlighting shows its window,
 * registers the entry as the purchase target and, during the randomisation tutorial, shows the
 * hand pointer on it. Selecting an unlocked entry checks yDNA against the creature price at its
 * scroll position and shows either the confirm panel or the not-enough panel. Its own
 * UnlockElement instead creates the creature, rebuilds the customiser list and closes the current
 * panel.
 */
using UnityEngine;
public class UI_Element_ShopNewCreature : UI_Element
{
    public UI_Window window;
    public UI_Window_PurchaseInfo purchaseInfo;
    public UI_Panel newCreatureShopPanel;
    public void OnEnable()
    {
        // Count > 98 means 99 or more: 98 creatures leaves the entry open, and 99 locks it.
        // base.UnlockElement is called directly so that the override below, which creates a
        // creature, does not run.
        if (this.purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures.Count > 98)
        {
            this.LockElement();
            return;
        }
        base.UnlockElement();
    }
    protected override void HighlightActive()
    {
        base.HighlightActive();
        this.window.IsEnabled = true;
        this.purchaseInfo.currentElement = this;
        if (this.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
        {
            this.purchaseInfo.mainLabController.randomisationTutorial.HandPointerTapHere();
        }
    }
    protected override void HighlightNonActive()
    {
        base.HighlightNonActive();
        this.window.IsEnabled = false;
    }
    protected override void Selected()
    {
        base.Selected();
        if (!this.locked)
        {
            this.AttemptPurchase();
        }
        if (this.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
        {
            this.purchaseInfo.mainLabController.randomisationTutorial.HideHandPointer();
        }
    }
    public void AttemptPurchase()
    {
        if (this.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.creatures[this.scrollViewNumber].DNAcost)
        {
            this.purchaseInfo.confirmPurchaseShopPanel.onClickDimPanel = this.newCreatureShopPanel;
            this.purchaseInfo.ShowConfirmPurchasePanelShop(this.purchaseInfo.mainLabController.cblManager.purchaseDatabase.creatures[this.scrollViewNumber]);
            return;
        }
        this.purchaseInfo.noDnaShopPanel.TransitionToShop = true;
        this.purchaseInfo.ShowNotEnoughYDnaPanelShop();
    }
    public override void UnlockElement()
    {
        this.Purchase();
    }
    public void Purchase()
    {
        this.purchaseInfo.mainLabController.creatureCustomiser.GetComponent<AttachmentCustomiser>().CreatureNewCreature();
        this.purchaseInfo.mainLabController.scrollViewCustomiser.PrepareRebuildElements();
        this.purchaseInfo.mainLabController.DisableCurrentPanel();
    }
}
