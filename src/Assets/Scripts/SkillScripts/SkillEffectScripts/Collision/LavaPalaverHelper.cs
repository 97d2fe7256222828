/*
 * Places pooled AOE objects at particle collision points. Each collision moves the next unused
 * object in skillEffectAOEobjects, until every object has been placed once since the last disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class LavaPalaverHelper : MonoBehaviour {

	public GameObject[] skillEffectAOEobjects;
	int _AOEcounter;
	List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>();

	void OnParticleCollision(GameObject other)
	{
		int collisionSafeSize = GetComponent<ParticleSystem>().GetSafeCollisionEventSize();
		// Grows the buffer to at least the safe size so GetCollisionEvents can report every event.
		if (collisionEvents.Count < collisionSafeSize)
		{
			collisionEvents = new List<ParticleCollisionEvent>(collisionSafeSize);
		}
		int numCollision = GetComponent<ParticleSystem>().GetCollisionEvents(other, collisionEvents);
		for(int i = 0; i < numCollision; i++)
		{
			// Example: with 3 AOE objects, a first call with 2 hits places objects 0 and 1. A
			// later call can then place only object 2.
			if(i < skillEffectAOEobjects.Length && _AOEcounter < skillEffectAOEobjects.Length)
			{
				skillEffectAOEobjects[_AOEcounter].transform.position = collisionEvents[i].intersection;
				_AOEcounter ++;
			}
		}
	}
	
	/// <summary>
	/// Resets the counter so a pooled reuse starts placing from the first object again.
	/// </summary>
	void OnDisable()
	{
		_AOEcounter = 0;
	}
}
