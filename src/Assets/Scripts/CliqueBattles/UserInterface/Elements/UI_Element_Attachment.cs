/*
 * Shows one body attachment as a selectable, lockable entry in the attachment panel, previews it
 * on the creature and drives its purchase. OnEnable sets the entry to locked or unlocked by
 * checking the player's per-type unlocked ID lists. HighlightActive writes the selection into the
 * customiser and fills the shared purchase window with this item's cost and stat text. Selected
 * starts AttemptPurchase while the entry is still locked. UnlockElement is overridden so that
 * unlocking also calls Purchase, which records the ID in the matching unlocked list and saves.
 * Each attachment carries two IDs: attachmentID_TypeSpecific keys the unlocked lists and the
 * customiser selection, while attachmentID_GameOrder indexes the purchase database arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Implements IPurchasable through AttemptPurchase and Purchase. BaseShape has no case in any of
/// the switches below, so for a BaseShape entry only the steps outside the switches run.
/// </summary>
public class UI_Element_Attachment : UI_Element, IPurchasable
{
	/// <summary>
	/// Supplies both IDs and the two stat description strings that are shown while the entry is
	/// highlighted.
	/// </summary>
	public Attachment attachment;
	/// <summary>
	/// Owning panel; every route to the player data, the purchase database and the lab controller
	/// below goes through its purchaseInfo.
	/// </summary>
	public UI_Panel_Attachment attachmentPanel;
	/// <summary>
	/// Receives the selected type-specific ID in HighlightActive and is then told to rebuild
	/// through OnChangeAttachment.
	/// </summary>
	public AttachmentCustomiser attachmentCustomiser;
	/// <summary>
	/// Chooses which unlocked list, customiser field and purchase database array every switch uses,
	/// so it must match the slot the attachment's IDs belong to.
	/// </summary>
	public AttachmentType attachmentType;


	/// <summary>
	/// Recomputes the lock state each time the element becomes active, so unlocks made while it was
	/// hidden show on the next enable. When the ID is already in the list, UnlockElement runs
	/// Purchase, which finds the ID present and neither adds it nor saves.
	/// </summary>
	public void OnEnable()
	{
		switch(attachmentType)
		{
		case AttachmentType.Eyes:
			// This is the same list that Purchase appends to, so a bought item passes this check
			// the next time the element is enabled.
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.eyeAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		case AttachmentType.Ears:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.earAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		case AttachmentType.Noses:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.noseAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		case AttachmentType.Mouths:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.mouthAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		case AttachmentType.Arms:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.armAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		case AttachmentType.Legs:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.legAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		case AttachmentType.Backs:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.backAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		case AttachmentType.Tails:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.tailAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				UnlockElement();
			}
			else
			{
				LockElement();
			}
			break;
		}

		// Club membership overrides the list check and unlocks the entry even if the switch just
		// locked it. Because UnlockElement runs Purchase, an ID missing from the list is added
		// here, and it is saved unless a tutorial is in progress.
		if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.inClub)
		{
			UnlockElement();
		}
	}

	/// <summary>
	/// Runs when this entry becomes the highlighted one and updates both the live preview and the
	/// shared purchase window. The call to OnChangeAttachment comes last, after the selection field
	/// has been written.
	/// </summary>
	protected override void HighlightActive()
	{
		base.HighlightActive();

		// For every type except BaseShape, tweak and colour are disabled on the entry at scroll
		// position 0 and enabled on any other entry. BaseShape leaves both buttons as they were.
		if(attachmentType != AttachmentType.BaseShape)
		{
			attachmentPanel.tweakButton.interactable = scrollViewNumber == 0 ? false : true;
			attachmentPanel.colourButton.interactable = scrollViewNumber == 0 ? false : true;
		}

		// The purchase window is shown only for a locked entry. currentElement is replaced on each
		// highlight, so the shared window refers to whichever entry was highlighted last.
		attachmentPanel.purchaseInfo.IsEnabled = locked;
		attachmentPanel.purchaseInfo.currentElement = this;

		switch(attachmentType)
		{
		case AttachmentType.Eyes:
			// The selection uses the type-specific ID, but the cost lookup indexes by game-order
			// ID: an entry with attachmentID_GameOrder 2 reads eyeAttachments[2].DNAcost, whatever
			// its type-specific ID is. The cost text is written even for unlocked entries, whose
			// purchase window is hidden.
			attachmentCustomiser.features.selectedEyes = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.eyeAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		case AttachmentType.Ears:
			attachmentCustomiser.features.selectedEars = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.earAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		case AttachmentType.Noses:
			attachmentCustomiser.features.selectedNose = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.noseAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		case AttachmentType.Mouths:
			attachmentCustomiser.features.selectedMouth = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.mouthAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		case AttachmentType.Arms:
			attachmentCustomiser.features.selectedArms = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.armAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		case AttachmentType.Legs:
			attachmentCustomiser.features.selectedLegs = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.legAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		case AttachmentType.Backs:
			attachmentCustomiser.features.selectedBack = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.backAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		case AttachmentType.Tails:
			attachmentCustomiser.features.selectedTail = attachment.attachmentID_TypeSpecific;
			attachmentPanel.purchaseInfo.purchaseCostText.text = attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.tailAttachments[attachment.attachmentID_GameOrder].DNAcost.ToString();

			break;
		}

		// Both description lines are copied, but only the first decides visibility, so an empty
		// first line hides the stat window even when the second has text.
		attachmentPanel.statDescription1.text = attachment.uI_Description_1;
		attachmentPanel.statDescription2.text = attachment.uI_Description_2;

		attachmentPanel.statWindow.IsEnabled = attachmentPanel.statDescription1.text == string.Empty ? false : true;

		// The customiser rebuilds from the selected ID written in the switch above.
		attachmentCustomiser.OnChangeAttachment();
	}

	/// <summary>
	/// A locked entry that is not disabled starts the purchase flow before the base selection
	/// handling runs. Unlocked or disabled entries go straight to base.Selected.
	/// </summary>
	protected override void Selected()
	{
		if(locked && !disabled)
		{
			AttemptPurchase();
		}

		base.Selected();
	}

	/// <summary>
	/// Only routes to a panel: it compares the player's yDNA with this item's DNAcost and never
	/// deducts currency or unlocks anything itself. The check is inclusive, so yDNA 50 against a
	/// cost of 50 opens the confirm panel, while yDNA 49 opens the not-enough panel.
	/// </summary>
	public void AttemptPurchase()
	{
		// Set before the switch, so a BaseShape entry, which matches no case, still updates the
		// not-enough panel's cancelPanel to the controller's current panel.
		attachmentPanel.purchaseInfo.noYDnaPanel.cancelPanel = attachmentPanel.purchaseInfo.mainLabController.currentPanel;

		switch(attachmentType)
		{
		case AttachmentType.Eyes:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.eyeAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				// The confirm panel receives the database entry itself, the same object the cost
				// was read from.
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.eyeAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				// In every branch of this switch, SetShopTransitionTrue is called before the
				// not-enough panel is shown.
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		case AttachmentType.Ears:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.earAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.earAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		case AttachmentType.Noses:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.noseAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.noseAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		case AttachmentType.Mouths:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.mouthAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.mouthAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		case AttachmentType.Arms:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.armAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.armAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		case AttachmentType.Legs:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.legAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.legAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		case AttachmentType.Backs:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.backAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.backAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		case AttachmentType.Tails:
			if(attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.yDNA >= attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.tailAttachments[attachment.attachmentID_GameOrder].DNAcost)
			{
				attachmentPanel.purchaseInfo.ShowConfirmPurchasePanel(attachmentPanel.purchaseInfo.mainLabController.cblManager.purchaseDatabase.tailAttachments[attachment.attachmentID_GameOrder]);
			}
			else
			{
				attachmentPanel.purchaseInfo.SetShopTransitionTrue();
				attachmentPanel.purchaseInfo.ShowNotEnoughYDnaPanel();
			}
			break;
		}

	}

	/// <summary>
	/// Unlocking always records the purchase as well, so every call to UnlockElement updates the
	/// player's unlocked data, including the calls from OnEnable and the club check.
	/// </summary>
	public override void UnlockElement()
	{
		base.UnlockElement();

		Purchase();
	}

	/// <summary>
	/// The Contains guard keeps duplicate IDs out of the unlocked list and means a save happens
	/// only when an ID is newly added. While either the customisation or the randomisation tutorial
	/// is in progress, the ID is still added in memory but EncryptedXmlSave is skipped.
	/// </summary>
	public void Purchase()
	{
		switch(attachmentType)
		{
		case AttachmentType.Eyes:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.eyeAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.eyeAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		case AttachmentType.Ears:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.earAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.earAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		case AttachmentType.Noses:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.noseAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.noseAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		case AttachmentType.Mouths:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.mouthAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.mouthAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		case AttachmentType.Arms:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.armAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.armAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		case AttachmentType.Legs:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.legAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.legAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		case AttachmentType.Backs:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.backAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.backAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		case AttachmentType.Tails:
			if(!attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.tailAttachments.Contains(attachment.attachmentID_TypeSpecific))
			{
				attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.unlockedItemData.tailAttachments.Add(attachment.attachmentID_TypeSpecific);

				if(!attachmentPanel.purchaseInfo.mainLabController.customisationTutorial.tutorialInProgress && !attachmentPanel.purchaseInfo.mainLabController.randomisationTutorial.tutorialInProgress)
				{
					attachmentPanel.purchaseInfo.mainLabController.cblManager.playerInfo.EncryptedXmlSave();
				}
			}
			break;
		}

	}
}
