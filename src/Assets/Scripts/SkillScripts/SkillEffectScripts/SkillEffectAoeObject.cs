/*
 * One collider zone of an SkillEffectAoe. While enabled, creatures entering receive the owner's
 * target properties and movement, and lose them on exit. They are tracked in _creatureList so that
 * DisableAoeObject strips the effect from anyone still inside. If overrideEffectDelay is positive,
 * the zone runs its own delay and duration timers and disables itself. Otherwise it turns on
 * immediately and waits for the owner's stop. Awake must run before enabling, so the collider is
 * cached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillEffectAoeObject : MonoBehaviour {
	Collider _aoeObjectCollider;
	
	public SkillEffectAoe skillEffectAoe;

	public GameObject navMeshObstacle;
	public bool navMeshObstacleRemains;

	public float overrideEffectDelay;
	public float overrideEffectDuration;
	
	float _overrideTimerDelay;
	float _overrideTimerDuration;

	List<Creature> _creatureList = new List<Creature>();

	void Awake()
	{
		_aoeObjectCollider = GetComponent<Collider> ();
	}
	
	public void EnableAoeObject()
	{
		// With an override, enabling starts only the delay timer. The collider and obstacle stay
		// off until that delay passes.
		if(overrideEffectDelay > 0)
		{
			StartCoroutine(OverideEffectDelay());
		}
		else
		{
			_aoeObjectCollider.enabled = true;
			navMeshObstacle.SetActive(true);
		}
	}
	IEnumerator OverideEffectDelay()
	{
		_overrideTimerDelay = 0f;
		while(_overrideTimerDelay < overrideEffectDelay)
		{
			_overrideTimerDelay += Time.deltaTime;
			yield return null;
		}
		_aoeObjectCollider.enabled = true;
		navMeshObstacle.SetActive(true);
		StartCoroutine(OverideEffectDuration());
	}
	/// <summary>
	/// After overrideEffectDuration, the zone disables itself independently of the owner's
	/// effectDuration.
	/// </summary>
	IEnumerator OverideEffectDuration()
	{
		_overrideTimerDuration = 0f;
		while(_overrideTimerDuration < overrideEffectDuration)
		{
			_overrideTimerDuration += Time.deltaTime;
			yield return null;
		}
		DisableAoeObject();
	}
	
	
	public void DisableAoeObject()
	{
		_aoeObjectCollider.enabled = false;
		// When navMeshObstacleRemains is set, the obstacle stays active after the zone shuts off.
		if(!navMeshObstacleRemains)
		{
			navMeshObstacle.SetActive(false);
		}
		// Removes every target property from each creature still inside. The list is then cleared,
		// so exits after shutdown remove nothing more.
		for(int i = 0; i < _creatureList.Count; i ++)
		{
			for(int s = 0; s < skillEffectAoe.targetCreatureProperties.Length; s ++)
			{
				_creatureList[i].RemoveSkillEffectProperty(skillEffectAoe.targetCreatureProperties[s]);
			}
		}
		_creatureList.Clear ();
		_overrideTimerDelay = 0f;
		_overrideTimerDuration = 0f;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Creature")) {
			Creature creature = col.GetComponent<Creature>();
			// The creature is tracked even when no owner is set, but it receives effects only when
			// skillEffectAoe is assigned.
			_creatureList.Add(creature);
			if(skillEffectAoe != null)
			{
				creature.ReceiveSkillEffect(skillEffectAoe.targetCreatureProperties, skillEffectAoe.targetCreatureMovement);
			}
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag ("Creature")) {
			Creature creature = col.GetComponent<Creature>();
			// Removing on exit keeps DisableAoeObject from stripping properties from creatures
			// that have already left.
			_creatureList.Remove(creature);
			if(skillEffectAoe != null)
			{
				for(int i = 0; i < skillEffectAoe.targetCreatureProperties.Length; i ++)
				{
					creature.RemoveSkillEffectProperty(skillEffectAoe.targetCreatureProperties[i]);
				}
			}
		}
	}
}
