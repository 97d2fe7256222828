/*
 * Weak-spot trigger directly under the SkillEffectShield. Any creature other than weakSpotCreature
 * entering it stops the shield. It does nothing while weakSpotCreature is unassigned.
 */
using UnityEngine;

public class ShieldWeakSpot : MonoBehaviour {
	SkillEffectShield skillEffectShield;

	public Creature weakSpotCreature;

	public bool activated;

	void Awake()
	{
		skillEffectShield = transform.parent.GetComponent<SkillEffectShield> ();
		activated = false;
	}


	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Creature")) {
			Creature creature = col.GetComponent<Creature>();
			if(creature != weakSpotCreature && weakSpotCreature != null)
			{
				activated = false;
				skillEffectShield.StopShield();
			}
		}
	}
}
