/*
 * Shield trigger three levels below the SkillEffectShield. It passes any entering creature, other
 * than seperateShieldCreature, to ApplySeperateShieldEffect.
 */
using UnityEngine;

public class ShieldSeperateShield : MonoBehaviour {
	SkillEffectShield skillEffectShield;

	public Creature seperateShieldCreature;

	void Awake()
	{
		skillEffectShield = transform.parent.parent.parent.GetComponent<SkillEffectShield> ();
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Creature")) {
			Creature creature = col.GetComponent<Creature>();
			// Nothing is applied until seperateShieldCreature is assigned.
			if(creature != seperateShieldCreature && seperateShieldCreature != null)
			{
				skillEffectShield.ApplySeperateShieldEffect(creature);
			}
		}
	}
}
