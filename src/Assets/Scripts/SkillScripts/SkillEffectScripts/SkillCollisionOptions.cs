/*
 * Serializable set of SkillEffectObject entries: one for hitting an opponent, one for hitting
 * nothing, and one per listed type. SkillEffect.Despawn hides every entry using a custom effect.
 */
using UnityEngine;

[System.Serializable]
public class SkillCollisionOptions {
	public SkillEffectObject hitOpponentCreature;
	
	public SkillEffectObject hitNothing;
	
	public SkillEffectObject hitAnimal;
	public SkillEffectObject hitHydro;
	public SkillEffectObject hitAvian;
	public SkillEffectObject hitBotanical;
	public SkillEffectObject hitMagma;
	public SkillEffectObject hitIce;
	public SkillEffectObject hitRock;
	public SkillEffectObject hitElectro;
}
