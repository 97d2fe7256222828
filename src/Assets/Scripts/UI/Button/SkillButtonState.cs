/*
 * States a skill button can be in, from Ready through Silenced.
 */
using UnityEngine;

public enum SkillButtonState
{
	Ready,
	Selected,
	CoolingDown,
	CountdownMode,
	Silenced
}
