/*
 * Plays a dash hit effect on the creature being dashed, for effectDuration. StartDashHitEffect
 * records the current rotation, sets every particle system's start rotation, can move onto and
 * parent under the hit creature, then starts HitDash as a Job. While parented, the stored rotation
 * is written back every frame so the effect does not spin with that creature. EndDashHitEffect
 * clears the particles, zeroes _timer for reuse, kills the job and despawns.
 */
using System.Collections;
using UnityEngine;

public class SkillEffectDashHit : SkillEffect {
    float _timer;
    Job _dashHitJob;
    public bool parentOnHit = true;
    public bool centreOnHit = true;

    public void StartDashHitEffect(float particleRotation, Transform creatureBeingDashed)
    {
        PlaySkillEffectSFX();

        targetRotation = transform.rotation;
        targetRotationSet = true;

        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].startRotation = particleRotation;
        }

        if (centreOnHit)
        {
            transform.position = creatureBeingDashed.position;
        }

        if (parentOnHit)
        {
            transform.parent = creatureBeingDashed;
        }

        _dashHitJob = new Job(HitDash(), true);
    }

    IEnumerator HitDash()
    {
        while (_timer < effectDuration)
        {
            if (parentOnHit)
            {
                transform.rotation = targetRotation;
            }

            _timer += Time.deltaTime;
            yield return null;
        }

        EndDashHitEffect();
        yield return null;
    }

    void EndDashHitEffect()
    {
        //Clear all particles
        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].Clear();
        }

        _timer = 0f;
        _dashHitJob.kill();
        Despawn();
    }
}
