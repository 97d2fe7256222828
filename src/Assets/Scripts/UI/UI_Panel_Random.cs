/*
 * Randomised-creature panel that, when the player leaves it, works out which of the creature's
 * current parts, skin pattern and shapes are not yet unlocked, totals their DNA cost and routes to
 * a confirm, save or destination panel. Three exit flags record which way out was chosen (back,
 * quick menu or shop), and enabling the panel clears them. OnClickConfirmRandomCreature buys the
 * creature priced by that check through purchaseInfo. OnClickSaveChangesButton either saves and
 * returns to the appearance panel or reverts the creature. The randomisation tutorial overrides
 * both the price and the navigation throughout.
 */
using UnityEngine;

public class UI_Panel_Random : UI_Panel
{
    public UI_Panel_Appearance appearancePanel;
    public UI_ScrollView_Customiser customiserScrollView;
    public UI_Panel quickMenuPanel;
    public UI_Panel saveChangesPanel;
    public UI_Panel_ConfirmPurchase confirmChangesHasDNApanel;
    public UI_Panel_ConfirmPurchase confirmChangesNoDNApanel;
    public AttachmentCustomiser creatureCustomiser;
    public UI_Element_RandomlyGeneratedCreature randomlyGeneratedCreatureElement;

    /// <summary>
    /// Exit flags that CheckForUnpurchasedItems reads to pick the next panel when there is nothing
    /// to pay for; enabling the panel resets all three to false.
    /// </summary>
    private bool _quickMenuSelected;
    private bool _shopButtonSelected;
    private bool _backButtonSelected;

    public bool QuickMenuSelected
    {
        get { return _quickMenuSelected; }
        set { _quickMenuSelected = value; }
    }
    public bool ShopButtonSelected
    {
        get { return _shopButtonSelected; }
        set { _shopButtonSelected = value; }
    }
    public bool BackButtonSelected
    {
        get { return _backButtonSelected; }
        set { _backButtonSelected = value; }
    }

    public UI_Window_PurchaseInfo purchaseInfo;

    /// <summary>
    /// Total DNA cost, recomputed from zero on each CheckForUnpurchasedItems call.
    /// </summary>
    public int costOfUnpurchasedItems;
    /// <summary>
    /// One slot per item kind: 0 eyes, 1 ears, 2 nose, 3 mouth, 4 arms, 5 legs, 6 back, 7 tail, 8
    /// skin pattern. A slot is written only when that item is unowned, so an owned item leaves
    /// whatever value the slot held before.
    /// </summary>
    public int[] unpurchasedItems = new int[9];
    /// <summary>
    /// Indices of shapes that are in use but not yet unlocked; the list is cleared and rebuilt on
    /// each check.
    /// </summary>
    public System.Collections.Generic.List<int> unpurchasedShapes = new System.Collections.Generic.List<int>();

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
                QuickMenuSelected = false;
                BackButtonSelected = false;
                ShopButtonSelected = false;
                // One-shot request: the rotation camera is enabled on this enable only, and then
                // the flag is cleared.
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
    /// Each item check looks for the attached item's type-specific ID in the player's unlocked list
    /// for that kind. If the ID is absent, the check records it and adds its DNAcost from the
    /// purchase database, which is indexed by that same ID. Example: unowned eyes costing 100 and
    /// an unowned tail costing 40 give a total of 140.
    /// </summary>
    public void CheckForUnpurchasedItems()
    {
        costOfUnpurchasedItems = 0;
        if (!mainLabController.cblManager.playerInfo.unlockedItemData.eyeAttachments.Contains(creatureCustomiser.attachedEyes.attachmentID_TypeSpecific))
        {
            unpurchasedItems[0] = creatureCustomiser.attachedEyes.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.eyeAttachments[creatureCustomiser.attachedEyes.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.earAttachments.Contains(creatureCustomiser.attachedEars.attachmentID_TypeSpecific))
        {
            unpurchasedItems[1] = creatureCustomiser.attachedEars.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.earAttachments[creatureCustomiser.attachedEars.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.noseAttachments.Contains(creatureCustomiser.attachedNose.attachmentID_TypeSpecific))
        {
            unpurchasedItems[2] = creatureCustomiser.attachedNose.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.noseAttachments[creatureCustomiser.attachedNose.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.mouthAttachments.Contains(creatureCustomiser.attachedMouth.attachmentID_TypeSpecific))
        {
            unpurchasedItems[3] = creatureCustomiser.attachedMouth.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.mouthAttachments[creatureCustomiser.attachedMouth.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.armAttachments.Contains(creatureCustomiser.attachedArms.attachmentID_TypeSpecific))
        {
            unpurchasedItems[4] = creatureCustomiser.attachedArms.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.armAttachments[creatureCustomiser.attachedArms.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.legAttachments.Contains(creatureCustomiser.attachedLegs.attachmentID_TypeSpecific))
        {
            unpurchasedItems[5] = creatureCustomiser.attachedLegs.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.legAttachments[creatureCustomiser.attachedLegs.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.backAttachments.Contains(creatureCustomiser.attachedBack.attachmentID_TypeSpecific))
        {
            unpurchasedItems[6] = creatureCustomiser.attachedBack.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.backAttachments[creatureCustomiser.attachedBack.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.tailAttachments.Contains(creatureCustomiser.attachedTail.attachmentID_TypeSpecific))
        {
            unpurchasedItems[7] = creatureCustomiser.attachedTail.attachmentID_TypeSpecific;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.tailAttachments[creatureCustomiser.attachedTail.attachmentID_TypeSpecific].DNAcost;
        }

        if (!mainLabController.cblManager.playerInfo.unlockedItemData.patterns.Contains(creatureCustomiser.features.selectedSkin))
        {
            unpurchasedItems[8] = creatureCustomiser.features.selectedSkin;
            costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.shapePatterns[creatureCustomiser.features.selectedSkin].DNAcost;
        }

        System.Collections.Generic.List<int> usedShapesToCheck = new System.Collections.Generic.List<int>();
        // creatureCustomiser's GameObject must carry a ShapeCustomiser, because its baseShapes are
        // read directly.
        ShapeCustomiser shapeCustomiserToCheck = creatureCustomiser.gameObject.GetComponent<ShapeCustomiser>();
        for (int i = 0; i < shapeCustomiserToCheck.baseShapes.Length; i++)
        {
            // A base shape counts as used only when its scroll bar value is above zero, so shapes
            // left at zero are never charged for.
            if(shapeCustomiserToCheck.baseShapes[i].scrollBarValue > 0)
            {
                usedShapesToCheck.Add(i);
            }
        }

        unpurchasedShapes.Clear();
        for (int i = 0; i < usedShapesToCheck.Count; i++)
        {
            if (!mainLabController.cblManager.playerInfo.unlockedItemData.shapes.Contains(usedShapesToCheck[i]))
            {
                unpurchasedShapes.Add(usedShapesToCheck[i]);
                costOfUnpurchasedItems += mainLabController.cblManager.purchaseDatabase.shapeTypes[usedShapesToCheck[i]].DNAcost;
            }
        }
        // The randomly generated creature is the item purchaseInfo will buy. Its price is set to
        // the computed total except during the tutorial, where it keeps the price it already has.
        // Its name always follows the element's label.
        purchaseInfo.currentElement = randomlyGeneratedCreatureElement;
        if (!mainLabController.randomisationTutorial.tutorialInProgress)
        {
            mainLabController.cblManager.purchaseDatabase.randomlyGeneratedCreature.DNAcost = costOfUnpurchasedItems;
        }
        mainLabController.cblManager.purchaseDatabase.randomlyGeneratedCreature.name = randomlyGeneratedCreatureElement.elementText.text;

        // Routing: the tutorial shows the has-DNA confirm with a displayed price of "0". A zero
        // total or club membership skips payment and goes to the exit the flags chose. Otherwise
        // the player's yDNA decides between the has-DNA and no-DNA confirm panels. Example: a
        // total of 150 with 200 yDNA shows the has-DNA panel, and with 100 yDNA the no-DNA one.
        if(mainLabController.randomisationTutorial.tutorialInProgress)
        {
            confirmChangesHasDNApanel.purchasePriceText.text = "0";
            confirmChangesHasDNApanel.SetCreaturePreviewImage();
            mainLabController.ReceiveNextPanel(confirmChangesHasDNApanel);
        }
        else if (costOfUnpurchasedItems == 0 || mainLabController.cblManager.playerInfo.inClub)
        {
            // Each set flag issues its own ReceiveNextPanel call, in the order back, quick menu,
            // shop; with no flag set, no panel change happens here.
            if (_backButtonSelected)
            {
                mainLabController.ReceiveNextPanel(saveChangesPanel);
            }
            if (_quickMenuSelected)
            {
                mainLabController.ReceiveNextPanel(quickMenuPanel);
            }
            if (_shopButtonSelected)
            {
                // Before switching to the shop, CloseSpliceOmatic is called on the creature
                // overview's first scroll view and the camera cross-fades to the shop view.
                mainLabController.creatureOverviewPanel.scrollViews[0].GetComponent<UI_ScrollView_Customiser>().CloseSpliceOmatic();
                mainLabController.CameraCrossFade("Shop");
                mainLabController.ReceiveNextPanel(mainLabController.shopMenuPanel);
            }
        }
        //check if player has enough dna for cost of unpurchased options
        else if (purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= costOfUnpurchasedItems)
        {
            confirmChangesHasDNApanel.SetCreaturePreviewImage();
            confirmChangesHasDNApanel.purchasePriceText.text = costOfUnpurchasedItems.ToString();
            mainLabController.ReceiveNextPanel(confirmChangesHasDNApanel);
        }
        else
        {
            confirmChangesNoDNApanel.SetCreaturePreviewImage();
            confirmChangesNoDNApanel.purchasePriceText.text = costOfUnpurchasedItems.ToString();
            mainLabController.ReceiveNextPanel(confirmChangesNoDNApanel);
            // Only this branch clears the no-yDNA panel's TransitionToShop flag.
            purchaseInfo.noYDnaPanel.TransitionToShop = false;
        }
    }

    /// <summary>
    /// In the tutorial, the changes are saved first, then the creature is bought at whatever
    /// DNAcost it already carries, and the tutorial advances with NextPanel(0.5f). With hasDNA, the
    /// purchase runs and the save-changes panel follows. Without it, this panel becomes the no-yDNA
    /// panel's cancelPanel before that panel is shown.
    /// </summary>
    public void OnClickConfirmRandomCreature(bool hasDNA)
    {
        if(mainLabController.randomisationTutorial.tutorialInProgress)
        {
            OnClickSaveChangesButton(true);
            purchaseInfo.purchaseableItem = mainLabController.cblManager.purchaseDatabase.randomlyGeneratedCreature;
            purchaseInfo.PurchaseConfirmed();
            mainLabController.randomisationTutorial.NextPanel(0.5f);
        }
        else if(hasDNA)
        {
            purchaseInfo.purchaseableItem = mainLabController.cblManager.purchaseDatabase.randomlyGeneratedCreature;
            purchaseInfo.PurchaseConfirmed();
            mainLabController.ReceiveNextPanel(saveChangesPanel);
        }
        else
        {
            purchaseInfo.noYDnaPanel.cancelPanel = this;
            purchaseInfo.ShowNotEnoughYDnaPanel();
        }
    }

    /// <summary>
    /// save=true persists the appearance, reloads the appearance values and switches to the
    /// appearance camera and panel. save=false during the tutorial re-sends this panel, so the
    /// player stays here. Otherwise the customiser reverts the creature before the player returns
    /// to appearance.
    /// </summary>
    public void OnClickSaveChangesButton(bool save)
    {
        if (save)
        {
            mainLabController.SaveCreatureAppearanceData();
            //force a rebuild of creatures to show new creature tiles with new dna requirement
            mainLabController.creatureOverviewPanel.scrollViews[0].GetComponent<UI_ScrollView_Customiser>().PrepareRebuildElements();
            appearancePanel.SetCustomisationValues();
            mainLabController.ReceiveNextCamera("Appearance");
            mainLabController.ReceiveNextPanel(appearancePanel);            
        }
        else if (mainLabController.randomisationTutorial.tutorialInProgress)
        {
            mainLabController.ReceiveNextPanel(this);
        }
        else
        {
            RevertCreature();
            mainLabController.ReceiveNextCamera("Appearance");
            mainLabController.ReceiveNextPanel(appearancePanel);
        }
    }

    private void RevertCreature()
    {
        customiserScrollView.RevertCreature();
    }

    /// <summary>
    /// Colours the element highlighted in the first scroll view; that element must carry a
    /// UI_Element_Random component.
    /// </summary>
    public void OnClickRandomiseColour()
    {
        scrollViews[0].elements[scrollViews[0].highlightedElement].GetComponent<UI_Element_Random>().ColourCustomisationElement();
    }
}
