/*
 * Plays an evade cast effect and manages the evade objects that go with it. StartEvadeCastEffect
 * can move onto and parent under the creature. When rotateParticles is set, it moves under the
 * creature's "Creature Customiser" child and sets the particle start rotation, then runs CastEvade
 * as a Job for effectDuration. At the end the particles are cleared and each evade object is
 * disabled, which strips its properties from creatures inside it. The overridden Despawn then puts
 * the evade objects back under the "Evade Objects" child before the base despawn.
 */
using System.Collections;
using UnityEngine;

public class SkillEffectEvadeCast : SkillEffect
{
    public enum EvadeType
    {
        Jump,
        Navigation,
        Teleport
    }

	public CBLManager cblManager;
	public bool rotateParticles;
	public Animator evadeAnimationObject;

	public SkillEffectEvadeObject[] evadeObjects;
	public float evadeObjectDistance;

	public EvadeType evadeType;
	public float evadeSpeed;
	public float evadeAcceleration;
	public float evadeDuration;
	public float evadeCreatureAnimationTime;

    float _timer;
    Job _evadeCastJob;

	Transform _evadeObjectsParentTransform;
	public bool parentOnCast = true;
	public bool centreOnCast = true;

	#region Awake
	protected override void Awake ()
	{
		base.Awake();
		cblManager = FindObjectOfType<CBLManager>();

		// The "Evade Objects" child is looked up only when evade objects exist, so without any the
		// parent field stays null and is never used.
		if (evadeObjects.Length > 0)
		{
			_evadeObjectsParentTransform = transform.FindChild("Evade Objects").GetComponent<Transform>();
		}
	}
    #endregion

    #region Start Evade Cast
    public void StartEvadeCastEffect(Transform creatureTransform, float particleRotation)
    {
        PlaySkillEffectSFX();

		if (centreOnCast)
		{
			transform.position = creatureTransform.position;
		}
        if (parentOnCast)
        {
            transform.parent = creatureTransform;
        }
		if (rotateParticles)
		{
		    // Searches the current parent's children, so the effect must already have a parent,
		    // normally from parentOnCast.
		    transform.SetParent(transform.parent.FindChild("Creature Customiser"));
			for (var a = 0; a < particleSystems.Length; a++)
			{
				particleSystems[a].startRotation = particleRotation;
			}
			
		}

		_evadeCastJob = new Job(CastEvade(), true);
    }

    IEnumerator CastEvade()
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

        EndEvadeCastEffect();
		yield return null;
    }

    /// <summary>
    /// Disabling an evade object removes its properties from every creature still inside it, so
    /// this runs before the despawn.
    /// </summary>
    void EndEvadeCastEffect()
    {
        //Clear all particles
        for (var a = 0; a < particleSystems.Length; a++)
        {
            particleSystems[a].Clear();
        }

		//Disable the evade objects
		for (var b = 0; b < evadeObjects.Length; b++)
		{
			evadeObjects[b].DisableEvadeObject();

			//Removing the evade objects as a child of the skill effect
			evadeObjects[b].gameObject.transform.parent = gameObject.transform;
		}

        _timer = 0f;
        _evadeCastJob.kill();

        Despawn();
    }
    #endregion

    #region Despawn
    /// <summary>
    /// Evade objects were moved under this effect's root while ending; this returns them to the
    /// "Evade Objects" child so the next cast finds them where Awake found them.
    /// </summary>
    protected override void Despawn()
	{
		for (var a = 0; a < evadeObjects.Length; a++)
		{
			evadeObjects[a].transform.parent = _evadeObjectsParentTransform;
		}
		base.Despawn();
	}
	#endregion
}
