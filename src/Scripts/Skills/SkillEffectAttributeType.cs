/*
 * Attributes a skill effect can target; None, at value 0, is the default.
 */
using UnityEngine;

public enum SkillEffectAttribute
{
	None,
	Energy,
	AttackPower,
	DefencePower,
	MovementSpeed,
	MovementAcceleration,
	CamouflagePercentage,
	AgilityRate,
	CooldownRate,
    Silence,
    Custom,
    Exhausted,
    Confused
}
