/*
 * Lives under an evade cast and applies that cast's target properties to creatures that enter its
 * trigger. It removes them again when a creature leaves or when the object is disabled.
 * EnableEvadeObject plays the particles and turns on the collider only after evadeObjectDelay.
 * Every creature hit is tracked in _creatureList so DisableEvadeObject can strip the properties
 * from any creature still inside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectEvadeObject : MonoBehaviour {

	[HideInInspector]
	public SkillEffectEvadeCast skillEffectEvadeCast;

	Collider _evadeObjectCollider;
	ParticleSystem _evadeObjectParticleSystem;

	List<Creature> _creatureList = new List<Creature>();
	WaitForSeconds _evadeObjectWait;

	public float evadeObjectDelay;

	#region Awake
	void Awake()
	{
		_evadeObjectCollider = gameObject.GetComponent<Collider>();
		_evadeObjectParticleSystem = gameObject.GetComponent<ParticleSystem>();
		// The wait is built from evadeObjectDelay at Awake, so changing the delay later does not
		// affect it.
		_evadeObjectWait = new WaitForSeconds(evadeObjectDelay);
	}
	#endregion

	#region Enable Evade Object
	public void EnableEvadeObject()
	{
		_evadeObjectParticleSystem.Play();
		StartCoroutine(EvadeObjectDelay());
	}
	#endregion

	#region Evade Object Delay
	IEnumerator EvadeObjectDelay()
	{
		yield return _evadeObjectWait;
		_evadeObjectCollider.enabled = true;
	}
	#endregion

	#region Disable Evade Object
	public void DisableEvadeObject()
	{
		_evadeObjectParticleSystem.Stop();
		_evadeObjectParticleSystem.Clear();

		// The collider is turned off before the cleanup, so no new creature is added while the
		// tracked list is being processed.
		_evadeObjectCollider.enabled = false;

		//remove any hitprops
		for (var i = 0; i < _creatureList.Count; i++)
		{
			for (var a = 0; a < skillEffectEvadeCast.targetCreatureProperties.Length; a++)
			{
				_creatureList[i].RemoveSkillEffectProperty(skillEffectEvadeCast.targetCreatureProperties[a]);
			}
		}

		_creatureList.Clear();
	}
	#endregion

	#region On Trigger Enter
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Creature"))
		{
			var collidingCreature = col.GetComponent<Creature>();
			// The list allows duplicates; a creature that enters twice is added twice, and each
			// exit removes one entry.
			_creatureList.Add(collidingCreature);
			collidingCreature.ReceiveSkillEffect(skillEffectEvadeCast.targetCreatureProperties, skillEffectEvadeCast.targetCreatureMovement);
		}
	}
	#endregion

	#region On Trigger Exit
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag("Creature"))
		{
			var collidingCreature = col.GetComponent<Creature>();
			// Removes the creature from tracking first, then strips every target property this
			// object applied.
			_creatureList.Remove(collidingCreature);

			for (var a = 0; a < skillEffectEvadeCast.targetCreatureProperties.Length; a++)
			{
				collidingCreature.RemoveSkillEffectProperty(skillEffectEvadeCast.targetCreatureProperties[a]);
			}
		}
	}
    #endregion
}
