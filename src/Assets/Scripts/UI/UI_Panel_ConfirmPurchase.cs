/*
 * Confirmation dialog for buying an item. ReceivePurchaseInfo must run first: it shows the item's
 * name and DNA cost and stores the info that the confirm and cancel buttons act on. It also starts
 * a consumable or club purchase sized to the player's DNA shortfall, and can show a creature
 * screenshot as the item image.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_ConfirmPurchase : UI_Panel
{
    public Text purchaseNameText;
    public Text purchasePriceText;
    public Image purchaseImage;
    public CreatureScreenshot creatureScreenshot;

    public UI_Panel onClickDimPanel;

    /// <summary>
    /// Set only by ReceivePurchaseInfo; the confirm and cancel handlers use it without a null
    /// check.
    /// </summary>
    private UI_Window_PurchaseInfo _purchaseInfo;

    /// <summary>
    /// When true, cancelling reverts the appearance to its saved values and returns to the
    /// appearance panel instead of the previous panel; the flag is then reset to false.
    /// </summary>
    public bool hasUnlockedItemOnExit = false;

    private InAppPurchaser purchaser;

    public UI_Panel_Random randomPanel;

    void Awake()
    {
        purchaser = FindObjectOfType<InAppPurchaser>();
    }

    public void ReceivePurchaseInfo(UI_Window_PurchaseInfo info)
    {
        purchaseNameText.text = info.purchaseableItem.name;
        purchasePriceText.text = info.purchaseableItem.DNAcost.ToString();
        _purchaseInfo = info;
    }

    /// <summary>
    /// Closes the dialog before confirming the purchase, then goes back one panel unless the
    /// purchased element is a skill or a new shop creature.
    /// </summary>
    public void OnClickConfirmButton()
    {
        mainLabController.cblManager.audioController.PlayButtonDoublePositive();

        IsEnabled = false;
        _purchaseInfo.PurchaseConfirmed();

        if (_purchaseInfo.currentElement.GetComponent<UI_Element_Skill>() == null && _purchaseInfo.currentElement.GetComponent<UI_Element_ShopNewCreature>() == null)
        {
            mainLabController.BackToPreviousPanel();
        }
    }

    public void OnClickCancelButton()
    {
        mainLabController.cblManager.audioController.PlayButtonDoubleNegative();

        IsEnabled = false;

        // While returning from the first battle with the randomisation tutorial on step 4,
        // cancelling also steps the tutorial back.
        if(mainLabController.cblManager.returningFromFirstBattle && mainLabController.randomisationTutorial._currentPanel == 4)
        {
            mainLabController.randomisationTutorial.GoToPreviousPanel();
        }

        if (!hasUnlockedItemOnExit)
        {
            mainLabController.BackToPreviousPanel();
        }
        else
        {
            mainLabController.appearancePanel.RevertCustomisationValuesFromSave();
            _purchaseInfo.BackToAppearancePanel();
            hasUnlockedItemOnExit = false;
        }
    }

    public void OnClickDim()
    {
        if (onClickDimPanel == null)
            return;
        mainLabController.ReceiveNextPanel(onClickDimPanel);
    }

    public void DNAPurchaseFromCustomiser(UI_Window_PurchaseInfo info)
    {
        // compare is the shortfall: the cost of unpurchased items minus the player's yDNA. It
        // picks a pack by size: up to 8000 small, up to 20000 medium, up to 40000 big, and above
        // that the club. For example, a cost of 30000 with 5000 yDNA gives 25000, which buys the
        // big pack.
        int compare = randomPanel.costOfUnpurchasedItems - info.mainLabController.cblManager.playerInfo.yDNA;
        if (compare <= 8000)
        {
            purchaser.BuySmallConsumable();
        }
        else if (compare <= 20000)
        {
            purchaser.BuyMediumConsumable();
        }
        else if (compare <= 40000)
        {
            purchaser.BuyBigConsumable();
        }
        else
        {
            purchaser.BuyCBLClub();
        }

        mainLabController.BackToPreviousPanel();
    }

    /// <summary>
    /// Runs only when both the image and the screenshot source are set; it takes a screenshot and
    /// wraps TempScreenshot in a sprite with a centred pivot.
    /// </summary>
    public void SetCreaturePreviewImage()
    {
        if (purchaseImage != null && creatureScreenshot != null)
        {
            creatureScreenshot.TakeScreenShotAI(0);
            purchaseImage.sprite = Sprite.Create(creatureScreenshot.TempScreenshot, new Rect(0, 0, creatureScreenshot.TempScreenshot.width, creatureScreenshot.TempScreenshot.height), new Vector2(0.5f, 0.5f));
        }
    }

}
