/*
 * Plays a melee cast effect for effectDuration and can deal the melee hit from an animation event.
 * StartMeleeCastEffect stores the attacking creature and its currentSkill, sets the particle start
 * rotation, and can move onto and parent under the attacker. It then runs CastMelee as a Job.
 * While parented, the starting rotation is written back each frame. EndMeleeCastEffect clears the
 * particles, drops both stored references, zeroes _timer, kills the job and despawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectMeleeCast : SkillEffect
{
    float _timer;
    public bool customMeleeCollision;
    public float customMeleeOffset;

    public Creature meleeingCreature;
	Skill meleeingCreatureSkill;

    Job _meleeeCastJob;
	public bool parentOnCast = true;
	public bool centreOnCast = true;

    public void StartMeleeCastEffect(float particleRotation, Creature creatureThatMeleed)
    {
        meleeingCreature = creatureThatMeleed;
		// The skill is captured at cast time, so ApplyCustomCollision uses the skill that started
		// this effect even if currentSkill changes later.
		meleeingCreatureSkill = creatureThatMeleed.currentSkill;
		
		PlaySkillEffectSFX();

        targetRotation = transform.rotation;
        targetRotationSet = true;

        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].startRotation = particleRotation;
        }

        if (centreOnCast)
        {
            transform.position = meleeingCreature.transform.position;
        }

        if (parentOnCast)
        {
            transform.parent = meleeingCreature.transform;
        }

        _meleeeCastJob = new Job(CastMelee(), true);
    }

    IEnumerator CastMelee()
    {
        while (_timer < effectDuration)
        {
			if (parentOnCast)
			{
				transform.rotation = targetRotation;
			}
            _timer += Time.deltaTime;
            yield return null;
        }

        EndMeleeCastEffect();

        yield return null;
    }

    //THIS IS CALLED FROM THE ANIMATION EVENT
    public void ApplyCustomCollision()
    {
        // Reports a hit on the opponent through the attacker's collision handling, using the
        // stored skill; it needs meleeingCreature, which is set only between start and end.
        meleeingCreature.ApplySkillCollision(meleeingCreatureSkill, SkillEffectCollisionType.HitOpponentCreature); 
    }

    void EndMeleeCastEffect()
    {
        //Clear all particles
        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].Clear();
        }
        meleeingCreature = null;
		meleeingCreatureSkill = null;
        _timer = 0f;
        _meleeeCastJob.kill();

        Despawn();
    }
}
