/*
 * Skill menu button kinds: one per skill form plus an Available button.
 */
using UnityEngine;

public enum SkillMenuButtonType
{
	Melee, Projectile, Evade, Wall, AreaOfEffect, Shield, Buff, Debuff, Available
}
