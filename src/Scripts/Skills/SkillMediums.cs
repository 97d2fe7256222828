/*
 * Forms a skill can take, with None placed last at value 9 rather than first.
 */
using UnityEngine;

public enum SkillMedium
{
	Dash, Melee, Projectile, Evade, Wall, AreaOfEffect, Shield, Buff, Debuff, None
}
