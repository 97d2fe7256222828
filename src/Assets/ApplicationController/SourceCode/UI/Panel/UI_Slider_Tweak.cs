/*
 * A slider of the attachment tweak panel. SetSliderType records which customisation element the
 * slider edits and, for a size slider, takes its range from that attachment's scale limits. Each
 * drag runs SlidingTweakSlider, which plays the slider sound and then either writes the value into
 * that element's scale or depth in the customiser's features and calls OnChangeAttachment, or
 * turns it into a shift of the element's raycast point. GetAttachment, GetRaycastPoint and
 * SetScaleOrDepth all switch on the stored element, so SetSliderType has to run before the first
 * drag.
 */
using UnityEngine;

//a slider of the tweak panel: scales, sinks or moves the attachment that the appearance panel points it at
public class UI_Slider_Tweak : UI_Slider
{
	public enum TweakType
	{
		Size,
		Depth,
		PosX,
		PosY,
	}

	public AttachmentCustomiser attachmentCustomiser;
	public TweakType tweakType;

	private CustomisationElement _sliderType;

	public void SetSliderType(CustomisationElement sliderType)
	{
		_sliderType = sliderType;

		//a size slider runs from the attachment's smallest to its biggest scale
		Attachment attachment = GetAttachment();
		// a depth or position slider keeps the range it already had, and so does a size slider
		// whose element has no attachment.
		if (tweakType == TweakType.Size && attachment != null)
		{
			slider.minValue = attachment.minScale;
			slider.maxValue = attachment.maxScale;
		}
	}

	//called by the slider when the player drags it
	public void SlidingTweakSlider()
	{
		attachmentCustomiser.mainLabController.cblManager.audioController.PlaySlider();

		if (tweakType == TweakType.Size || tweakType == TweakType.Depth)
		{
			// the value is written straight into the features, and OnChangeAttachment is only
			// called once they hold it.
			SetScaleOrDepth(slider.value);
			attachmentCustomiser.OnChangeAttachment();
			return;
		}

		//the position sliders show the attachment point's offset times 100
		AttachmentRaycastPoint point = GetRaycastPoint();
		if (point != null)
		{
			// ShiftRaycastPoint gets the difference between the target and the current offset, not
			// the target itself: slider value 25 with xyPos.x at 0.1 gives a target of 0.25 and a
			// shift of (0.15, 0, 0). Only this slider's axis moves.
			Vector3 shift = tweakType == TweakType.PosX ? new Vector3(slider.value / 100f - point.xyPos.x, 0f, 0f) : new Vector3(0f, slider.value / 100f - point.xyPos.y, 0f);
			attachmentCustomiser.ShiftRaycastPoint(_sliderType, shift);
		}
	}

	private void SetScaleOrDepth(float value)
	{
		CreatureFeatures f = attachmentCustomiser.features;
		bool size = tweakType == TweakType.Size;
		// an element outside these eight leaves the features unchanged.
		switch (_sliderType)
		{
			case CustomisationElement.Eyes: if (size) f.eyesScale = value; else f.eyesDepth = value; break;
			case CustomisationElement.Ears: if (size) f.earsScale = value; else f.earsDepth = value; break;
			case CustomisationElement.Nose: if (size) f.noseScale = value; else f.noseDepth = value; break;
			case CustomisationElement.Mouth: if (size) f.mouthScale = value; else f.mouthDepth = value; break;
			case CustomisationElement.Arms: if (size) f.armsScale = value; else f.armsDepth = value; break;
			case CustomisationElement.Legs: if (size) f.legsScale = value; else f.legsDepth = value; break;
			case CustomisationElement.Back: if (size) f.backScale = value; else f.backDepth = value; break;
			case CustomisationElement.Tail: if (size) f.tailScale = value; else f.tailDepth = value; break;
		}
	}

	private Attachment GetAttachment()
	{
		switch (_sliderType)
		{
			case CustomisationElement.Eyes: return attachmentCustomiser.attachedEyes;
			case CustomisationElement.Ears: return attachmentCustomiser.attachedEars;
			case CustomisationElement.Nose: return attachmentCustomiser.attachedNose;
			case CustomisationElement.Mouth: return attachmentCustomiser.attachedMouth;
			case CustomisationElement.Arms: return attachmentCustomiser.attachedArms;
			case CustomisationElement.Legs: return attachmentCustomiser.attachedLegs;
			case CustomisationElement.Back: return attachmentCustomiser.attachedBack;
			case CustomisationElement.Tail: return attachmentCustomiser.attachedTail;
			// with no attachment, SetSliderType leaves the range alone and GetRaycastPoint treats
			// the element as a pair.
			default: return null;
		}
	}

	//the point the attachment sits on: the left one of a pair (the right one mirrors it), else the single one
	private AttachmentRaycastPoint GetRaycastPoint()
	{
		Attachment attachment = GetAttachment();
		// a missing attachment counts as a pair, so the left point is used. Nose, mouth, arms,
		// back and tail ignore the flag and always have the same point.
		bool single = attachment != null && attachment.attachmentType == Attachment.AttachmentType.Single;
		switch (_sliderType)
		{
			case CustomisationElement.Eyes: return single ? attachmentCustomiser.centreEyeRaycast : attachmentCustomiser.leftEyeRaycast;
			case CustomisationElement.Ears: return single ? attachmentCustomiser.centreEarRaycast : attachmentCustomiser.leftEarRaycast;
			case CustomisationElement.Nose: return attachmentCustomiser.noseRaycast;
			case CustomisationElement.Mouth: return attachmentCustomiser.mouthRaycast;
			case CustomisationElement.Arms: return attachmentCustomiser.leftArmRaycast;
			case CustomisationElement.Legs: return single ? attachmentCustomiser.centreLegRaycast : attachmentCustomiser.leftLegRaycast;
			case CustomisationElement.Back: return attachmentCustomiser.backRaycast;
			case CustomisationElement.Tail: return attachmentCustomiser.tailRaycast;
			default: return null;
		}
	}
}
