/*
 * Upgrade entry that raises one stat level of the player's current creature when unlocked, then
 * recomputes the creature's overall level and saves. Clicks are ignored and AttemptPurchase has no
 * body, so the upgrade runs through UnlockElement, which calls Purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Element_CreatureUpgrade : UI_Element, IPurchasable
{
	public UpgradeType upgradeType;
	public UI_Window_PurchaseInfo purchaseInfo;

	protected override void Awake ()
	{
	}

	/// <summary>
	/// Empty override, so the base click handling is replaced with nothing for this element.
	/// </summary>
	public override void OnPointerClick (PointerEventData eventData)
	{
		
	}
	
	/// <summary>
	/// Sets the lock without calling base.LockElement, and shows lockedImage only if it is
	/// assigned.
	/// </summary>
	public override void LockElement()
	{
		locked = true;
		
		if(lockedImage != null)
		{
			lockedImage.enabled = true;
		}
	}

	public override void UnlockElement()
	{
		base.UnlockElement();

		Purchase();
	}

	public void AttemptPurchase()
	{
	}

	/// <summary>
	/// Acts on playerCreatures[currentCreatureID]. Level is the sum of the four stat levels,
	/// recomputed after the increment: attack 2, energy 1, defence 3 and speed 1 with an Attack
	/// upgrade give 3+1+3+1 = 8. The overview scroll view is then flagged to rebuild its creature
	/// elements, and the data is saved with no tutorial check.
	/// </summary>
	public void Purchase()
	{
		switch(upgradeType)
		{
			
		case UpgradeType.Attack:
			purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.attackLevel ++;
			break;
		case UpgradeType.Health:
			purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.energyLevel ++;
			break;
		case UpgradeType.Defence:
			purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.defenceLevel ++;
			break;
		case UpgradeType.Speed:
			purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.speedAndAccelerationLevel ++;
			break;
		}

		int newLevel = 0;
		newLevel = purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.attackLevel;
		newLevel += purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.energyLevel;
		newLevel += purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.defenceLevel;
		newLevel += purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.speedAndAccelerationLevel;

		purchaseInfo.mainLabController.cblManager.playerInfo.playerCreatures[purchaseInfo.mainLabController.cblManager.playerInfo.currentCreatureID].stats.level = newLevel;



		purchaseInfo.mainLabController.creatureOverviewPanel.scrollViews[0].GetComponent<UI_ScrollView_Customiser>().rebuildCreatureElements = true;
		purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
	}
}
