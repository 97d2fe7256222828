/*
 * Applies the parent SkillEffectBuff's target properties to every creature entering this trigger,
 * except the caster recorded by EnableHeatExcretePool.
 */
using UnityEngine;

public class HeatExcreteHelper : MonoBehaviour {
	SkillEffectBuff _skillEffectBuff;
	Creature _castingCreature;
	
	void Awake()
	{
		_skillEffectBuff = transform.parent.GetComponent<SkillEffectBuff> ();
	}


	public void EnableHeatExcretePool(Creature creature)
	{
		_castingCreature = creature;
	}


	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Creature")) {
			// If EnableHeatExcretePool was never called, _castingCreature is null, so the caster
			// is hit too.
			Creature creature = col.GetComponent<Creature>();

			if(creature != _castingCreature)
			{
				creature.ReceiveSkillEffect(_skillEffectBuff.targetCreatureProperties, null);
			}
		}
	}
}
