/*
 * Skill effect element kinds, from None at 0 through a Random option last.
 */
using UnityEngine;

public enum SkillEffectType
{
	None, Animal, Avian, Botanical, Electro,
	Hydro, Ice, Magma, Rock, Random
}
