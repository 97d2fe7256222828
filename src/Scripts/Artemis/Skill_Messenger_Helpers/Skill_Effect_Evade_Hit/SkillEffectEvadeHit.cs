/*
 * Plays an evade hit effect for effectDuration and then clears its particles and despawns. One
 * overload only plays the sound and starts the timer. The other first places the effect under the
 * creature's "Creature Customiser" child, slightly offset on z, and aligns the particles with the
 * creature's yaw.
 */
using System.Collections;
using UnityEngine;

public class SkillEffectEvadeHit : SkillEffect
{
	float _timer;
	public bool rotateParticles;
	public float evadeCreatureAnimationTime;
	Job _evadeHitJob;

	public void StartEvadeHitEffect()
	{
		PlaySkillEffectSFX();

		_evadeHitJob = new Job(HitEvade(), true);
	}

	public void StartEvadeHitEffect(Vector3 particleRotation, Transform _creatureTransform)
	{
		transform.SetParent(_creatureTransform.Find("Creature Customiser"));
		transform.localPosition = new Vector3(0,0,-0.07f);

		for (var a = 0; a < particleSystems.Length; a++)
		{
			// The start rotation comes from the creature's yaw in radians, so a yaw of 180° gives
			// about 3.142.
			particleSystems[a].startRotation = _creatureTransform.eulerAngles.y * Mathf.Deg2Rad;
		}

		PlaySkillEffectSFX();
		_evadeHitJob = new Job(HitEvade(), true);
	}

    IEnumerator HitEvade()
    {
        while (_timer < effectDuration)
        {
            _timer += Time.deltaTime;
            yield return null;
        }

        EndEvadeCastEffect();

        yield return null;
    }

    void EndEvadeCastEffect()
    {
        //Clear all particles
        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].Clear();
        }
        _timer = 0f;
        _evadeHitJob.kill();
        Despawn();
    }
}
