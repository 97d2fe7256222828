using UnityEngine;
using UnityEngine.UI;

//the lab's purchase window: shows the price of the highlighted locked item, opens the confirm or
//"not enough DNA" panels for it, and on confirmation pays the item's DNA and unlocks it
public class UI_Window_PurchaseInfo : UI_Window
{
	public MainLabController_v2 mainLabController;

	public Text purchaseCostText;

	public UI_Panel_ConfirmPurchase confirmPurchasePanel;
	public UI_Panel_ConfirmPurchase confirmPurchaseShopPanel;
	public UI_Panel_NotEnoughDNA noXDnaPanel;
	public UI_Panel_NotEnoughDNA noYDnaPanel;
	public UI_Panel_NotEnoughDNA noDnaShopPanel;

	//the element being bought (it unlocks itself) and its price
	public UI_Element currentElement;
	public CBL_PurchaseDatabase.Purchaseable purchaseableItem;

	public void ShowConfirmPurchasePanel(CBL_PurchaseDatabase.Purchaseable item)
	{
		purchaseableItem = item;
		confirmPurchasePanel.ReceivePurchaseInfo(this);
		mainLabController.ReceiveNextPanel(confirmPurchasePanel);
	}

	public void ShowConfirmPurchasePanelShop(CBL_PurchaseDatabase.Purchaseable item)
	{
		purchaseableItem = item;
		confirmPurchaseShopPanel.ReceivePurchaseInfo(this);
		mainLabController.ReceiveNextPanel(confirmPurchaseShopPanel);
	}

	public void ShowNotEnoughXDnaPanel()
	{
		mainLabController.ReceiveNextPanel(noXDnaPanel);
	}

	public void ShowNotEnoughYDnaPanel()
	{
		mainLabController.ReceiveNextPanel(noYDnaPanel);
	}

	public void ShowNotEnoughYDnaPanelShop()
	{
		mainLabController.ReceiveNextPanel(noDnaShopPanel);
	}

	//the "buy DNA" button of the not-enough-Y-DNA panel then leads to the lab's DNA shop instead of the real money panel
	public void SetShopTransitionTrue()
	{
		noYDnaPanel.TransitionToShop = true;
	}

	public void PurchaseConfirmed()
	{
		PlayerInfo playerInfo = mainLabController.cblManager.playerInfo;
		int cost = purchaseableItem.DNAcost;

		//skills and arenas cost X DNA, creature upgrades Z DNA, everything for the creature's looks (and new creatures) Y DNA;
		//paying is no earning, so the totals earned stay as they were
		switch (purchaseableItem.type)
		{
			case PurchaseableType.Skill:
			case PurchaseableType.Arena:
				playerInfo.UpdateXdna(-cost);
				playerInfo.totalXDNA += cost;
				break;
			case PurchaseableType.Upgrade:
				playerInfo.UpdateZdna(-cost);
				playerInfo.totalZDNA += cost;
				break;
			default:
				playerInfo.UpdateYdna(-cost);
				playerInfo.totalYDNA += cost;
				break;
		}

		//the element's unlock adds the item to the player's unlocked items and saves
		IsEnabled = false;
		currentElement.UnlockElement();
	}

	//back to the appearance panel after leaving the confirm panel with the creature's unbought changes undone
	public void BackToAppearancePanel()
	{
		mainLabController.SaveCreatureAppearanceData();
		mainLabController.appearancePanel.AlignRotationCamera = true;
		mainLabController.ReceiveNextCamera("Appearance");
		mainLabController.ReceiveNextPanel(mainLabController.appearancePanel);
		mainLabController.scrollViewCustomiser.PrepareRebuildElements();
	}
}
