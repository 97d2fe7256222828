/*
 * Mixes skill forms and element kinds, plus Available and All, in a single enum.
 */
using UnityEngine;

public enum SkillElementType
{
	Available, Melee, Projectile, AOE, Wall, Shield, Evade, Buff, Debuff,
	Animal, Avian, Botanical, Electro, Hydro, Ice, Magma, Rock, All
}
