/*
 * What a skill effect hit: nothing, the opponent creature, or one of eight typed targets.
 */
using UnityEngine;

public enum SkillEffectCollisionType
{
	HitNothing,
	HitOpponentCreature,
	HitAnimal,
	HitHydro,
	HitAvian,
	HitBotanical,
	HitMagma,
	HitIce,
	HitRock,
	HitElectro
}
