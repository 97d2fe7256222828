/*
 * Categories of translatable text, such as shapes, skills, tutorials and tooltips.
 */
using UnityEngine;

public enum TranslationType
{
	Trans_shape, Trans_pattern, Trans_main, Trans_attachment, Trans_battleUI, Trans_skill, Trans_tutorial, Trans_toolTip, Trans_tutorialCust
}
