/*
 * Colour swatch that writes its scroll position as a colour index into the customiser and
 * recolours the creature while it is highlighted. The panel's currentAttachmentType picks which
 * part's colour pair is edited, and isPrimaryColour picks the primary or the secondary slot. One
 * swatch type therefore serves every part and both slots. Highlighting also enlarges the swatch,
 * and losing the highlight restores its scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Element_Colour : UI_Element
{
	/// <summary>
	/// Cached in Awake because HighlightActive and HighlightNonActive rescale it on every highlight
	/// change.
	/// </summary>
	private RectTransform rectTransform;
	public AttachmentCustomiser attachmentCustomiser;
	public UI_Panel_Appearance appearancePanel;
	public bool isPrimaryColour;

	protected override void Awake ()
	{
		rectTransform = GetComponent<RectTransform>();
	}	

	/// <summary>
	/// The swatch's scroll position is the colour index: highlighting the swatch at position 4 with
	/// isPrimaryColour set while Ears is current makes earColours.primaryColourIndex 4.
	/// ColourAttachments runs after the switch, so the preview picks up the new index.
	/// </summary>
	protected override void HighlightActive ()
	{
		base.HighlightActive ();

		rectTransform.localScale = new Vector3(1.3f,1.3f);
		
		switch(appearancePanel.currentAttachmentType)
		{
		case AttachmentType.BaseShape:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.baseShapeColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.baseShapeColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Eyes:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.eyeColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.eyeColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Ears:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.earColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.earColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Noses:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.noseColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.noseColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Mouths:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.mouthColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.mouthColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Arms:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.armColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.armColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Legs:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.legColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.legColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Backs:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.backColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.backColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		case AttachmentType.Tails:
			if(isPrimaryColour)
			{
				attachmentCustomiser.features.tailColours.primaryColourIndex = scrollViewNumber;
			}
			else
			{
				attachmentCustomiser.features.tailColours.secondaryColourIndex = scrollViewNumber;
			}
			break;
		}

		attachmentCustomiser.ColourAttachments();
	}

	protected override void HighlightNonActive ()
	{
		base.HighlightNonActive();

		rectTransform.localScale = new Vector3(1f,1f);
	}
}
