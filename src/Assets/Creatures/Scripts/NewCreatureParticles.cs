/*
 * Starts the particle system at index id and, if that object has an Animator, enables and plays
 * it.
 */
using UnityEngine;

public class NewCreatureParticles : MonoBehaviour {
	public ParticleSystem[] particles;

	public void PlayNewCreatureParticles(int id)
	{
		particles[id].Play();

		var animator = particles[id].GetComponent<Animator>();

		if(animator)
		{
			animator.enabled = true;
			animator.Play(0);
		}
	}
}
