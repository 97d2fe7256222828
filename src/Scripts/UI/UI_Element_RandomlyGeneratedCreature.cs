/*
 * A purchasable entry for a randomly generated creature; unlocking it grants every part the random
 * panel lists as unpurchased. It has no click or purchase attempt of its own, because
 * OnPointerClick and AttemptPurchase are empty. Within this class, Purchase runs only from
 * UnlockElement. Purchase adds each slot of randomPanel.unpurchasedItems to its matching unlocked
 * list and adds any unpurchased shapes. It then zeroes the items array and saves, unless a
 * tutorial is running.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_Element_RandomlyGeneratedCreature : UI_Element, IPurchasable
{
    public UI_Window_PurchaseInfo purchaseInfo;
    public UI_Panel_Random randomPanel;
    /// <summary>
    /// This empty override means the base Awake is not run for this element.
    /// </summary>
    protected override void Awake()
    {
    }
    /// <summary>
    /// Sets the locked flag and shows lockedImage if it is assigned, without calling the base
    /// LockElement.
    /// </summary>
    public override void LockElement()
    {
        this.locked = true;
        UnityEngine.UI.Image image = this.lockedImage;
        if (image != null)
        {
            image.enabled = true;
        }
    }
    /// <summary>
    /// The base unlock runs first, then Purchase grants the parts.
    /// </summary>
    public override void UnlockElement()
    {
        base.UnlockElement();
        this.Purchase();
    }
    /// <summary>
    /// Empty, so pointer clicks have no effect on this element.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
    }
    public void AttemptPurchase()
    {
    }
    public void Purchase()
    {
        // unpurchasedItems is read by fixed position (0 eye, 1 ear, 2 nose, 3 mouth, 4 arm, 5 leg,
        // 6 back, 7 tail, 8 pattern), so it needs at least nine slots. Each ID is added only if it
        // is missing, so repeated grants leave no duplicates; debug builds log each new part.
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.eyeAttachments.Contains(this.randomPanel.unpurchasedItems[0]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.eyeAttachments.Add(this.randomPanel.unpurchasedItems[0]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("eye purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.earAttachments.Contains(this.randomPanel.unpurchasedItems[1]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.earAttachments.Add(this.randomPanel.unpurchasedItems[1]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("ear purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.noseAttachments.Contains(this.randomPanel.unpurchasedItems[2]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.noseAttachments.Add(this.randomPanel.unpurchasedItems[2]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("nose purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.mouthAttachments.Contains(this.randomPanel.unpurchasedItems[3]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.mouthAttachments.Add(this.randomPanel.unpurchasedItems[3]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("mouth purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.armAttachments.Contains(this.randomPanel.unpurchasedItems[4]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.armAttachments.Add(this.randomPanel.unpurchasedItems[4]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("arm purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.legAttachments.Contains(this.randomPanel.unpurchasedItems[5]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.legAttachments.Add(this.randomPanel.unpurchasedItems[5]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("leg purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.backAttachments.Contains(this.randomPanel.unpurchasedItems[6]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.backAttachments.Add(this.randomPanel.unpurchasedItems[6]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("back purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.tailAttachments.Contains(this.randomPanel.unpurchasedItems[7]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.tailAttachments.Add(this.randomPanel.unpurchasedItems[7]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("tail purchased");
            }
        }
        if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.patterns.Contains(this.randomPanel.unpurchasedItems[8]))
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.patterns.Add(this.randomPanel.unpurchasedItems[8]);
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.Log("pattern purchased");
            }
        }
        // Shapes come from a separate list whose length can vary; each missing shape ID is added,
        // and an empty list adds nothing.
        for (int i = 0; i < this.randomPanel.unpurchasedShapes.Count; i++)
        {
            if (!this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.shapes.Contains(this.randomPanel.unpurchasedShapes[i]))
            {
                this.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.shapes.Add(this.randomPanel.unpurchasedShapes[i]);
                if (UnityEngine.Debug.isDebugBuild)
                {
                    UnityEngine.Debug.Log("shape purchased");
                }
            }
        }
        // Every slot is reset to 0, while unpurchasedShapes is left as it is. A later Purchase
        // with the same panel would therefore add ID 0 to each part list if missing and re-check
        // the same shapes.
        for (int j = 0; j < this.randomPanel.unpurchasedItems.Length; j++)
        {
            this.randomPanel.unpurchasedItems[j] = 0;
        }
        // While either tutorial is in progress the new unlocks are not saved here; the encrypted
        // save runs only outside both tutorials.
        if (!this.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !this.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
        {
            this.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
        }
    }
}
