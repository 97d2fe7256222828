/*
 * Plays a dash cast effect for effectDuration. StartDashCastEffect records the current rotation as
 * targetRotation and sets every particle system's start rotation. It can also move the effect onto
 * the caster and parent it there, then runs CastDash as a Job. While parented, CastDash writes
 * targetRotation back each frame, so the effect keeps its starting facing instead of turning with
 * the caster. At effectDuration, EndDashCastEffect clears the particles, resets _timer, kills the
 * job and despawns.
 */
using System.Collections;
using UnityEngine;

public class SkillEffectDashCast : SkillEffect{

	float _timer;
    Job _dashCastJob;
    public bool parentOnCast = true;
    public bool centreOnCast = true;
    public CreatureMovement castingCreatureExhaustedMovement;


    public void StartDashCastEffect(float particleRotation, Transform castingCreatureTransform)
    {
        PlaySkillEffectSFX();

        targetRotation = transform.rotation;
        targetRotationSet = true;

        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].startRotation = particleRotation;
        }

        if (centreOnCast)
        {
            transform.position = castingCreatureTransform.position;
        }

        if (parentOnCast)
        {
            transform.parent = castingCreatureTransform;
        }

		_dashCastJob = new Job(CastDash(), true);
    }

    IEnumerator CastDash()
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

        EndDashCastEffect();
        yield return null;
    }

    void EndDashCastEffect()
    {
        //Clear all particles
        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].Clear();
        }

        _timer = 0f;
        _dashCastJob.kill();
        Despawn();
    }

}
