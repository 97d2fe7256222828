/*
 * Runs the creature appearance editing panel. It copies the live feature data held by
 * attachmentCustomiser into pattern, tweak and colour controls, can roll those features back to
 * the player's saved creature, and handles the back buttons that return to earlier panels and
 * camera states. Enabling the panel logs an entry event, stamps the edit start time, asks for
 * camera alignment and fills the pattern controls. SetTweakValues records the part being edited in
 * currentAttachmentType, which SetColourValues then switches on. Leaving through
 * OnClickBackAppearancePanel sends an analytics event built from the saved creature's chosen parts
 * and the seconds since the panel was last enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// mainLabController and _isEnabled are used but not declared in this class, so by the language
/// they come from UI_Panel or one of its bases.
/// </summary>
public class UI_Panel_Appearance : UI_Panel{
	/// <summary>
	/// Holds the in-memory features of the creature being edited. Every method here except the
	/// navigation handlers reads or writes its features, and RevertCustomisationValuesFromSave
	/// overwrites some of them from the save.
	/// </summary>
	public AttachmentCustomiser attachmentCustomiser;

	/// <summary>
	/// Pattern controls: the scroll view shows the selected skin index, and the three sliders
	/// mirror skinTiling.x, skinOffset.x and skinOffset.y.
	/// </summary>
	public UI_ScrollView patternScrollView;
	public UI_Slider_PatternTweak sizePatternSlider;
	public UI_Slider_PatternTweak posXPatternSlider;
	public UI_Slider_PatternTweak posYPatternSlider;

	public UI_ScrollView eyesScrollView;
	public UI_ScrollView mouthScrollView;
	public UI_ScrollView noseScrollView;
	public UI_ScrollView earsScrollView;
	public UI_ScrollView armsScrollView;
	public UI_ScrollView legsScrollView;
	public UI_ScrollView backScrollView;
	public UI_ScrollView tailScrollView;

	/// <summary>
	/// The secondary colour view is shown or hidden by SetColourValues, depending on whether the
	/// current part supports a second colour.
	/// </summary>
	public UI_ScrollView primaryColourScrollView;
	public UI_ScrollView secondaryColourScrollView;

	/// <summary>
	/// These four sliders are shared by every attachment type. SetTweakValues retargets them to one
	/// CustomisationElement at a time rather than keeping a set of sliders per part.
	/// </summary>
	public UI_Slider_Tweak sizeTweakSlider;
	public UI_Slider_Tweak depthTweakSlider;
	public UI_Slider_Tweak posXTweakSlider;
	public UI_Slider_Tweak posYTweakSlider;

	/// <summary>
	/// This is the part last passed to SetTweakValues. It is public, so BaseShape, which
	/// SetTweakValues never sets, can only arrive by a direct assignment. A value with no case in
	/// SetColourValues leaves both colour views untouched.
	/// </summary>
	public AttachmentType currentAttachmentType;

	/// <summary>
	/// This field and the one below record where the tweak and colour menus were entered from, so
	/// OnClickBackFromTweakOrColourMenu can return there. Both must be set before that handler
	/// runs.
	/// </summary>
	public string lastCameraStateName;
	public UI_Panel lastAppearancePanelViewed;

	public CustomisationRotationCamera customisationCamera;

	/// <summary>
	/// Set on each enable and read only when building the time_spent property. It uses local
	/// DateTime.Now, so the elapsed time is measured from the most recent time the panel was
	/// opened.
	/// </summary>
	private System.DateTime _startEditTime;

	public override bool IsEnabled 
	{
		get {
			return base.IsEnabled;	
		}
		// The base setter runs first and the check reads _isEnabled afterwards. The block
		// therefore relies on the base storing the new value in that field, and it runs only when
		// the panel is being turned on. Turning the panel off adds nothing here.
		set {
			base.IsEnabled=value;
			if(_isEnabled){
				TrackActivity.Track ("Menu_Entered","menu","creatureAppearance");
				_startEditTime = System.DateTime.Now;
				AlignRotationCamera = true;
				// The pattern controls are refreshed on every open so they match the current
				// features rather than values left from an earlier visit.
				SetCustomisationValues();
			}
		}
	}

	/// <summary>
	/// Only the pattern controls are synced here. Tweak and colour controls are filled separately
	/// by SetTweakValues and SetColourValues once a part is chosen. The size slider reflects only
	/// the x component of skinTiling.
	/// </summary>
	public void SetCustomisationValues(){
		patternScrollView.ChangeElement(attachmentCustomiser.features.selectedSkin);
		sizePatternSlider.slider.value = attachmentCustomiser.features.skinTiling.x;
		posXPatternSlider.slider.value = attachmentCustomiser.features.skinOffset.x;
		posYPatternSlider.slider.value = attachmentCustomiser.features.skinOffset.y;
	}

	/// <summary>
	/// Restores from the saved creature at playerCreatures[currentCreatureID] only the skin index,
	/// skinTiling.x, skinOffset and the eight selected part indices. Scales, depths, raycast
	/// positions and colour indices in features are left as edited. The panel's own controls are
	/// not refreshed here.
	/// </summary>
	public void RevertCustomisationValuesFromSave(){
		attachmentCustomiser.features.selectedSkin = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedSkin;
		attachmentCustomiser.features.skinTiling.x = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.skinTiling.x;
		attachmentCustomiser.features.skinOffset.x = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.skinOffset.x;
		attachmentCustomiser.features.skinOffset.y = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.skinOffset.y;

		attachmentCustomiser.features.selectedEyes = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedEyes;
		attachmentCustomiser.features.selectedMouth = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedMouth;
		attachmentCustomiser.features.selectedNose = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedNose;
		attachmentCustomiser.features.selectedEars = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedEars;

		attachmentCustomiser.features.selectedArms = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedArms;
		attachmentCustomiser.features.selectedLegs = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedLegs;
		attachmentCustomiser.features.selectedBack = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedBack;
		attachmentCustomiser.features.selectedTail = mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedTail;
		// This is called once, after every selection has been copied, so the customiser handles
		// the complete restored set in a single change rather than one part at a time.
		attachmentCustomiser.OnChangeAttachment ();
	}

	/// <summary>
	/// Points all four tweak sliders at the chosen part, loads its stored size and depth, sets the
	/// position ranges, then loads the stored raycast position scaled by 100. For example,
	/// leftEyeRaycastPositionXY.x of 0.25 becomes a slider value of 25, inside the ±60 range.
	/// Ranges are set before the position values, so each value is judged against the new part's
	/// range rather than the previous one.
	/// </summary>
	public void SetTweakValues(AttachmentType attachmentType){
		currentAttachmentType = attachmentType;
		// A type with no case, such as BaseShape, only updates currentAttachmentType and leaves
		// all four sliders as they were.
		switch (attachmentType){
		case AttachmentType.Eyes:
			sizeTweakSlider.SetSliderType(CustomisationElement.Eyes);
			depthTweakSlider.SetSliderType(CustomisationElement.Eyes);
			posXTweakSlider.SetSliderType(CustomisationElement.Eyes);
			posYTweakSlider.SetSliderType(CustomisationElement.Eyes);
			sizeTweakSlider.slider.value = attachmentCustomiser.features.eyesScale;
			depthTweakSlider.slider.value = attachmentCustomiser.features.eyesDepth;
			posXTweakSlider.slider.minValue = -60f;
			posXTweakSlider.slider.maxValue = 60f;
			posYTweakSlider.slider.minValue = -60f;
			posYTweakSlider.slider.maxValue = 60f;
			// Paired eyes read the left eye's stored position and a single eye reads the centre
			// position. With no eyes attached, or any other attachment kind, the position sliders
			// keep the values from the previous part, even though their ranges have already been
			// reset.
			if(attachmentCustomiser.attachedEyes != null){
				if(attachmentCustomiser.attachedEyes.attachmentType == Attachment.AttachmentType.Double){
					float xValue = attachmentCustomiser.features.leftEyeRaycastPositionXY.x*100;
					posXTweakSlider.slider.value = xValue;
					xValue = attachmentCustomiser.features.leftEyeRaycastPositionXY.y*100;
					posYTweakSlider.slider.value = xValue;
				}else if (attachmentCustomiser.attachedEyes.attachmentType == Attachment.AttachmentType.Single){
					float xValue = attachmentCustomiser.features.centreEyeRaycastPositionXY.x*100;
					posXTweakSlider.slider.value = xValue;
					xValue = attachmentCustomiser.features.centreEyeRaycastPositionXY.y*100;
					posYTweakSlider.slider.value = xValue;
				}
			}
			break;
		// Ears load a position only when they are Double, taken from the left ear. Any other kind
		// leaves the previous position values in place.
		case AttachmentType.Ears:
			sizeTweakSlider.SetSliderType(CustomisationElement.Ears);
			depthTweakSlider.SetSliderType(CustomisationElement.Ears);
			posXTweakSlider.SetSliderType(CustomisationElement.Ears);
			posYTweakSlider.SetSliderType(CustomisationElement.Ears);
			sizeTweakSlider.slider.value = attachmentCustomiser.features.earsScale;
			depthTweakSlider.slider.value = attachmentCustomiser.features.earsDepth;
			posXTweakSlider.slider.minValue = -60f;
			posXTweakSlider.slider.maxValue = 60f;
			posYTweakSlider.slider.minValue = -60f;
			posYTweakSlider.slider.maxValue = 60f;
			if(attachmentCustomiser.attachedEars != null 
				&& attachmentCustomiser.attachedEars.attachmentType == Attachment.AttachmentType.Double){
				float xValue = attachmentCustomiser.features.leftEarRaycastPositionXY.x*100;
				posXTweakSlider.slider.value = xValue;
				xValue = attachmentCustomiser.features.leftEarRaycastPositionXY.y*100;
				posYTweakSlider.slider.value = xValue;
			}
			break;
		// Noses load a stored position only for a Single attachment.
		case AttachmentType.Noses:
			sizeTweakSlider.SetSliderType(CustomisationElement.Nose);
			depthTweakSlider.SetSliderType(CustomisationElement.Nose);
			posXTweakSlider.SetSliderType(CustomisationElement.Nose);
			posYTweakSlider.SetSliderType(CustomisationElement.Nose);
			sizeTweakSlider.slider.value = attachmentCustomiser.features.noseScale;
			depthTweakSlider.slider.value = attachmentCustomiser.features.noseDepth;
			posXTweakSlider.slider.minValue = -60f;
			posXTweakSlider.slider.maxValue = 60f;
			posYTweakSlider.slider.minValue = -60f;
			posYTweakSlider.slider.maxValue = 60f;
			if(attachmentCustomiser.attachedNose != null 
				&& attachmentCustomiser.attachedNose.attachmentType == Attachment.AttachmentType.Single){
				float xValue = attachmentCustomiser.features.noseRaycastPositionXY.x*100;
				posXTweakSlider.slider.value = xValue;
				xValue = attachmentCustomiser.features.noseRaycastPositionXY.y*100;
				posYTweakSlider.slider.value = xValue;
			}
			break;
		// Mouths, like noses, load a position only for a Single attachment.
		case AttachmentType.Mouths:
			sizeTweakSlider.SetSliderType(CustomisationElement.Mouth);
			depthTweakSlider.SetSliderType(CustomisationElement.Mouth);
			posXTweakSlider.SetSliderType(CustomisationElement.Mouth);
			posYTweakSlider.SetSliderType(CustomisationElement.Mouth);
			sizeTweakSlider.slider.value = attachmentCustomiser.features.mouthScale;
			depthTweakSlider.slider.value = attachmentCustomiser.features.mouthDepth;
			posXTweakSlider.slider.minValue = -60f;
			posXTweakSlider.slider.maxValue = 60f;
			posYTweakSlider.slider.minValue = -60f;
			posYTweakSlider.slider.maxValue = 60f;
			if(attachmentCustomiser.attachedMouth != null 
				&& attachmentCustomiser.attachedMouth.attachmentType == Attachment.AttachmentType.Single){
				float xValue = attachmentCustomiser.features.mouthRaycastPositionXY.x*100;
				posXTweakSlider.slider.value = xValue;
				xValue = attachmentCustomiser.features.mouthRaycastPositionXY.y*100;
				posYTweakSlider.slider.value = xValue;
			}
			break;
		// Arms use a narrower ±20 range instead of ±60. For example, a stored left-arm x of 0.15
		// gives 15, while 0.3 would give 30, which lies outside this range. Only Double arms load
		// a position, taken from the left arm.
		case AttachmentType.Arms:
			sizeTweakSlider.SetSliderType(CustomisationElement.Arms);
			depthTweakSlider.SetSliderType(CustomisationElement.Arms);
			posXTweakSlider.SetSliderType(CustomisationElement.Arms);
			posYTweakSlider.SetSliderType(CustomisationElement.Arms);
			sizeTweakSlider.slider.value = attachmentCustomiser.features.armsScale;
			depthTweakSlider.slider.value = attachmentCustomiser.features.armsDepth;
			posXTweakSlider.slider.minValue = -20f;
			posXTweakSlider.slider.maxValue = 20f;
			posYTweakSlider.slider.minValue = -20f;
			posYTweakSlider.slider.maxValue = 20f;
			if(attachmentCustomiser.attachedArms != null 
				&& attachmentCustomiser.attachedArms.attachmentType == Attachment.AttachmentType.Double){
				float xValue = attachmentCustomiser.features.leftArmRaycastPositionXY.x*100;
				posXTweakSlider.slider.value = xValue;
				xValue = attachmentCustomiser.features.leftArmRaycastPositionXY.y*100;
				posYTweakSlider.slider.value = xValue;
			}
			break;
		// Legs handle both kinds, as eyes do: Double reads the left leg position and Single reads
		// the centre leg position. The range is ±20, as for arms.
		case AttachmentType.Legs:
			sizeTweakSlider.SetSliderType(CustomisationElement.Legs);
			depthTweakSlider.SetSliderType(CustomisationElement.Legs);
			posXTweakSlider.SetSliderType(CustomisationElement.Legs);
			posYTweakSlider.SetSliderType(CustomisationElement.Legs);
			sizeTweakSlider.slider.value = attachmentCustomiser.features.legsScale;
			depthTweakSlider.slider.value = attachmentCustomiser.features.legsDepth;
			posXTweakSlider.slider.minValue = -20f;
			posXTweakSlider.slider.maxValue = 20f;
			posYTweakSlider.slider.minValue = -20f;
			posYTweakSlider.slider.maxValue = 20f;
			if(attachmentCustomiser.attachedLegs != null){
				if(attachmentCustomiser.attachedLegs.attachmentType == Attachment.AttachmentType.Double){
					float xValue = attachmentCustomiser.features.leftLegRaycastPositionXY.x*100;
					posXTweakSlider.slider.value = xValue;
					xValue = attachmentCustomiser.features.leftLegRaycastPositionXY.y*100;
					posYTweakSlider.slider.value = xValue;
				}else if (attachmentCustomiser.attachedLegs.attachmentType == Attachment.AttachmentType.Single){
					float xValue = attachmentCustomiser.features.centreLegRaycastPositionXY.x*100;
					posXTweakSlider.slider.value = xValue;
					xValue = attachmentCustomiser.features.centreLegRaycastPositionXY.y*100;
					posYTweakSlider.slider.value = xValue;
				}
			}
			break;
		// Backs load a position only for a Single attachment.
		case AttachmentType.Backs:
			sizeTweakSlider.SetSliderType(CustomisationElement.Back);
			depthTweakSlider.SetSliderType(CustomisationElement.Back);
			posXTweakSlider.SetSliderType(CustomisationElement.Back);
			posYTweakSlider.SetSliderType(CustomisationElement.Back);
			sizeTweakSlider.slider.value = attachmentCustomiser.features.backScale;
			depthTweakSlider.slider.value = attachmentCustomiser.features.backDepth;
			posXTweakSlider.slider.minValue = -60f;
			posXTweakSlider.slider.maxValue = 60f;
			posYTweakSlider.slider.minValue = -60f;
			posYTweakSlider.slider.maxValue = 60f;
			if(attachmentCustomiser.attachedBack != null 
				&& attachmentCustomiser.attachedBack.attachmentType == Attachment.AttachmentType.Single){
				float xValue = attachmentCustomiser.features.backRaycastPositionXY.x*100;
				posXTweakSlider.slider.value = xValue;
				xValue = attachmentCustomiser.features.backRaycastPositionXY.y*100;
				posYTweakSlider.slider.value = xValue;
			}
			break;
		// Tails load a position only for a Single attachment, as backs do.
		case AttachmentType.Tails:
				sizeTweakSlider.SetSliderType(CustomisationElement.Tail);
				depthTweakSlider.SetSliderType(CustomisationElement.Tail);
				posXTweakSlider.SetSliderType(CustomisationElement.Tail);
				posYTweakSlider.SetSliderType(CustomisationElement.Tail);
				sizeTweakSlider.slider.value = attachmentCustomiser.features.tailScale;
				depthTweakSlider.slider.value = attachmentCustomiser.features.tailDepth;
				posXTweakSlider.slider.minValue = -60f;
				posXTweakSlider.slider.maxValue = 60f;
				posYTweakSlider.slider.minValue = -60f;
				posYTweakSlider.slider.maxValue = 60f;
			if(attachmentCustomiser.attachedTail != null 
				&& attachmentCustomiser.attachedTail.attachmentType == Attachment.AttachmentType.Single){
					float xValue = attachmentCustomiser.features.tailRaycastPositionXY.x*100;
					posXTweakSlider.slider.value = xValue;
					xValue = attachmentCustomiser.features.tailRaycastPositionXY.y*100;
					posYTweakSlider.slider.value = xValue;
				}
				break;
		}
	}

	/// <summary>
	/// Sets both colour views to the stored palette indices for currentAttachmentType. It then
	/// shows the secondary view only when the attached part reports hasSecondaryColour. The
	/// secondary index is set even when the view is about to be hidden, so it is already in place
	/// if the view is shown later.
	/// </summary>
	public void SetColourValues(){
		switch (currentAttachmentType){
		case AttachmentType.Eyes:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.eyeColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.eyeColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedEyes.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		case AttachmentType.Ears:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.earColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.earColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedEars.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		case AttachmentType.Noses:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.noseColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.noseColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedNose.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		case AttachmentType.Mouths:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.mouthColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.mouthColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedMouth.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		case AttachmentType.Arms:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.armColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.armColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedArms.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		case AttachmentType.Legs:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.legColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.legColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedLegs.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		case AttachmentType.Backs:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.backColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.backColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedBack.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		case AttachmentType.Tails:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.tailColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.tailColours.secondaryColourIndex);
			if(attachmentCustomiser.attachedTail.hasSecondaryColour){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		// The base shape has no attached part to ask. Its secondary colour view is shown whenever
		// selectedSkin is any index other than 0.
		case AttachmentType.BaseShape:
			primaryColourScrollView.ChangeElement(attachmentCustomiser.features.baseShapeColours.primaryColourIndex);
			secondaryColourScrollView.ChangeElement(attachmentCustomiser.features.baseShapeColours.secondaryColourIndex);
			if(attachmentCustomiser.features.selectedSkin != 0){
				secondaryColourScrollView.gameObject.SetActive(true);
			}else{
				secondaryColourScrollView.gameObject.SetActive(false);
			}
			break;
		}
	}

	/// <summary>
	/// Records the camera state to return to. OnClickBackFromTweakOrColourMenu passes this name to
	/// ReceiveNextCamera.
	/// </summary>
	public void SetLastCameraStateName(string stateName){
		lastCameraStateName = stateName;
	}

	/// <summary>
	/// Requests the remembered camera first. It then flags the remembered panel for camera
	/// alignment before making that panel the next one, so the flag is already set when the panel
	/// change is received.
	/// </summary>
	public void OnClickBackFromTweakOrColourMenu(){
		mainLabController.ReceiveNextCamera (lastCameraStateName);
		lastAppearancePanelViewed.AlignRotationCamera = true;
		mainLabController.ReceiveNextPanel (lastAppearancePanelViewed);
	}

	/// <summary>
	/// The camera switch back to "EditCreature" and its alignment flag happen in every case. During
	/// the custom-creature tutorial the method stops after that, so neither the panel change nor
	/// the analytics event happens there.
	/// </summary>
	public void OnClickBackAppearancePanel(){
		mainLabController.editCreaturePanel.AlignRotationCamera = true;
		mainLabController.ReceiveNextCamera ("EditCreature");
		if(mainLabController.customisationTutorial.tutorialInProgress && mainLabController.customisationTutorial.tutorialType == CustomisationTutorial.TutorialType.CustomCreature){
			return;
		}
		mainLabController.ReceiveNextPanel (mainLabController.editCreaturePanel);
		// Each part name is looked up in the purchase database list for that part, using the saved
		// creature's selected index. The event therefore describes the saved creature, not any
		// unsaved edits still held in attachmentCustomiser. Each index must fall within its list.
		Dictionary <string, object> properties = new System.Collections.Generic.Dictionary<string,object>();
		properties ["eyes_used"] = mainLabController.cblManager.purchaseDatabase.eyeAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedEyes].name;
		properties ["mouth_used"] = mainLabController.cblManager.purchaseDatabase.mouthAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedMouth].name;
		properties ["nose_used"] = mainLabController.cblManager.purchaseDatabase.noseAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedNose].name;
		properties ["ears_used"] = mainLabController.cblManager.purchaseDatabase.earAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedEars].name;

		properties ["arms_used"] = mainLabController.cblManager.purchaseDatabase.armAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedArms].name;
		properties ["legs_used"] = mainLabController.cblManager.purchaseDatabase.legAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedLegs].name;
		properties ["back_used"] = mainLabController.cblManager.purchaseDatabase.backAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedBack].name;
		properties ["tail_used"] = mainLabController.cblManager.purchaseDatabase.tailAttachments[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedTail].name;
		// The pattern name comes from shapePatterns, indexed by selectedSkin, the same index the
		// pattern scroll view shows.
		properties ["pattern_used"] = mainLabController.cblManager.purchaseDatabase.shapePatterns[mainLabController.cblManager.playerInfo.playerCreatures[mainLabController.cblManager.playerInfo.currentCreatureID].features.selectedSkin].name;

		// Elapsed seconds since the panel was last enabled, stored as a double. For example, if
		// the panel was enabled 150 seconds before the back click, the value is 150.0.
		properties["time_spent"] = System.DateTime.Now.Subtract (this._startEditTime).TotalSeconds;
		TrackActivity.TrackCustomDictionary ("Edit_Creature_Appearance_Complete", properties);
	}
}
