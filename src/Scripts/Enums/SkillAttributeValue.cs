/*
 * Five-step scale for skill attributes, from VeryLow at 0 to VeryHigh at 4.
 */
using UnityEngine;

public enum SkillAttributeValue
{
	VeryLow,
	Low,
	Medium,
	High,
	VeryHigh
}
