/*
 * Plays a melee hit effect on the creature being struck, for effectDuration. StartMeleeHitEffect
 * stores that creature, records the current rotation, sets the particle start rotation, and can
 * move onto and parent under the creature. It then starts HitMelee as a Job, which holds the
 * starting rotation each frame while parented. EndMeleeHitEffect clears the particles, drops the
 * creature reference, zeroes the timer, kills the job and despawns.
 */
using System.Collections;
using UnityEngine;

public class SkillEffectMeleeHit : SkillEffect
{
    float _timer;
    Creature meleedCreature;

    Job _meleeeHitJob;

    public bool parentOnHit = true;
    public bool centreOnHit = true;

    protected override void Awake()
    {
        // Caches the particle systems on this object and its children for the rotation and
        // clearing loops.
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    public void StartMeleeHitEffect(float particleRotation, Creature creatureBeingMeleed)
    {
        meleedCreature = creatureBeingMeleed;

        PlaySkillEffectSFX();

        targetRotation = transform.rotation;
        targetRotationSet = true;

        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].startRotation = particleRotation;
        }

        if (centreOnHit)
        {
            transform.position = meleedCreature.transform.position;
        }

        if (parentOnHit)
        {
            transform.parent = meleedCreature.transform;
        }

        _meleeeHitJob = new Job(HitMelee(), true);
    }

    IEnumerator HitMelee()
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

        EndMeleeHitEffect();
        yield return null;
    }

    void EndMeleeHitEffect()
    {
        //Clear all particles
        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].Clear();
        }

        meleedCreature = null;

        _timer = 0f;

        _meleeeHitJob.kill();

        Despawn();
    }
}
