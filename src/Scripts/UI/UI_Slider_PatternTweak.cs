/*
 * Feeds one slider into a skin pattern setting on an attachment customiser, with tweakType
 * choosing tiling size, x offset or y offset. Each slide plays the slider sound, writes the value
 * and then calls UpdateSkin so the change shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Slider_PatternTweak: UI_Slider
{
	public enum PatternTweakType
	{
		Size,
		PosX,
		PosY,
	}

	public AttachmentCustomiser attachmentCustomiser;
	public PatternTweakType tweakType;

	public void OnEnable()
	{
	}

	public void SlidingTweakSlider()
	{
		attachmentCustomiser.mainLabController.cblManager.audioController.PlaySlider();

		switch (tweakType)
		{
			case PatternTweakType.Size:
				// Size sets both tiling axes to the same value so the pattern scales evenly. The
				// offset cases keep the other axis unchanged.
				attachmentCustomiser.features.skinTiling = new Vector2(slider.value, slider.value);
				break;
			case PatternTweakType.PosX:
				attachmentCustomiser.features.skinOffset = new Vector2(slider.value, attachmentCustomiser.features.skinOffset.y);
				break;
			case PatternTweakType.PosY:
				attachmentCustomiser.features.skinOffset = new Vector2(attachmentCustomiser.features.skinOffset.x, slider.value);
				break;
			default:
				break;

		}

		attachmentCustomiser.UpdateSkin();
	}
}
