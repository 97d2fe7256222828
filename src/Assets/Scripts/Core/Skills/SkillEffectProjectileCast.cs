/*
 * Plays a projectile cast effect: starting it runs a per-frame routine that holds the rotation
 * captured at start while parented. Once effectDuration has elapsed, it clears the particles,
 * resets the timer and despawns.
 */
using UnityEngine;
using System.Collections;

public class SkillEffectProjectileCast : SkillEffect 
{
    /// <summary>
    /// Seconds accumulated by the cast routine; reset to zero at the end so a reused effect starts
    /// fresh.
    /// </summary>
    float _timer = 0f;

    Job _projectileCastJob;

    public bool parentOnCast = true;
    public bool centreOnCast = true;

    public SkillEffectProjectileCast()
    {

    }

    public void StartProjectileCastEffect(float particleRotation, Transform castingCreatureTransform)
    {
        _projectileCastJob = new Job(CastProjectile(), true);
        PlaySkillEffectSFX(0);

        // Captured before reparenting, so the cast loop can undo any turning inherited from the
        // creature.
        targetRotation = transform.rotation;
        targetRotationSet = true;

        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].startRotation = particleRotation;
        }
        if (parentOnCast)
        {
            transform.parent = castingCreatureTransform;
        }
    }


    IEnumerator CastProjectile()
    {
        // For example, an effectDuration of 0.5 at 60 fps runs about 30 frames.
        while (_timer < effectDuration)
        {

            if (parentOnCast)
            {
                transform.rotation = targetRotation;
            }

            _timer += Time.deltaTime;
            yield return null;
        }

        EndProjectileCastEffect();

        yield return null;
    }

    void EndProjectileCastEffect()
    {
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Clear();
        }
        _timer = 0f;

        if (_projectileCastJob != null)
        {
            _projectileCastJob.kill();
        }

        Despawn();
    }
}
