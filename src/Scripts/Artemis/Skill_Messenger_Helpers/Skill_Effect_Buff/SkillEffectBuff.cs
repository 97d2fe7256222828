/*
 * Runs one timed buff on a creature, with the buffEffect setting choosing the coroutine when
 * StartBuff is called. StartBuff stores the target, can parent this effect to it, zeroes
 * _buffTimer and wraps the chosen coroutine in a Job held in _buffJob. Each coroutine adds
 * Time.deltaTime to the shared _buffTimer every frame until it reaches effectDuration. Along the
 * way it applies or removes castingCreatureProperties, or properties it builds itself, on the
 * target. Every coroutine ends by calling EndBuff, which kills the job, resets the timer and
 * despawns the object, so the instance can be started again.
 */
using System.Collections;
using UnityEngine;

public class SkillEffectBuff : SkillEffect
{

	/// <summary>
	/// Chooses the coroutine in StartBuff; a value with no case there starts no job at all.
	/// </summary>
	public BuffEffect buffEffect;
	/// <summary>
	/// When true the effect becomes a child of the buffed creature's transform, so it moves with
	/// that creature for the whole buff.
	/// </summary>
	public bool parentOnCast;

	/// <summary>
	/// Seconds elapsed in the running buff. Only one coroutine uses it at a time. FlowerPower and
	/// HeatExcrete overwrite it to end the buff early or set how long is left.
	/// </summary>
	float _buffTimer;
    Job _buffJob;

    Creature creatureToBuff;

	/// <summary>
	/// Waits are built once and reused. The 0.01 s wait is used by AntiFreeze before it removes a
	/// movement speed property, and the 2 s wait by RockSolid before it despawns.
	/// </summary>
	readonly WaitForSeconds _antiFreezeWait = new WaitForSeconds(0.01f);
	readonly WaitForSeconds _rockSolidWait = new WaitForSeconds(2f);

    #region  Start Buffs
    /// <summary>
    /// Caches the particle systems on this object and its children for later use.
    /// </summary>
    protected override void Awake()
	{
		particleSystems = GetComponentsInChildren<ParticleSystem>();		
	}

    /// <summary>
    /// incomingCreature must not be null, since its transform and state are read every frame by the
    /// coroutines. The timer is zeroed here so a repeated start always runs for a full
    /// effectDuration.
    /// </summary>
    public void StartBuff(Creature incomingCreature)
    {
        PlaySkillEffectSFX();
        creatureToBuff = incomingCreature;

        if (parentOnCast)
        {
            transform.parent = creatureToBuff.transform;
        }

        _buffTimer = 0;
        switch (buffEffect)
        {
            case BuffEffect.Sprint:
                _buffJob = new Job(Sprint(), true);
                break;
            case BuffEffect.Swift:
                _buffJob = new Job(Swift(), true);
                break;
            case BuffEffect.FlowerPower:
                _buffJob = new Job(FlowerPower(), true);
                break;
            case BuffEffect.Recharge:
                _buffJob = new Job(Recharge(), true);
                break;
            case BuffEffect.CleansingWater:
                _buffJob = new Job(CleansingWater(), true);
                break;
            case BuffEffect.AntiFreeze:
                _buffJob = new Job(AntiFreeze(), true);
                break;
            case BuffEffect.HeatExcrete:
                _buffJob = new Job(HeatExcrete(), true);
                break;
            case BuffEffect.RockSolid:
                _buffJob = new Job(RockSolid(), true);
                break;
        }
    }
	#endregion

	#region Sprint
	/// <summary>
	/// Applies the casting properties once and then, for the whole duration, shows speed lines only
	/// while the creature's NavMeshAgent moves faster than 1 unit per second.
	/// </summary>
	IEnumerator Sprint()
    {
        creatureToBuff.ReceiveSkillEffect(castingCreatureProperties);

		yield return new WaitForEndOfFrame();

		// Needs a child named exactly "Sprint Lines" that has a ParticleSystem; if it is missing,
		// Find returns null and the gameObject access throws.
		var sprintLines = transform.Find("Sprint Lines").gameObject.GetComponent<ParticleSystem>();
		// Paused at the start, so the lines appear only once movement is detected.
		sprintLines.Pause();
		
		var sprintLinesOn = false;

		while (_buffTimer < effectDuration)
        {
			//Sprint lines
			if (creatureToBuff._navAgent.velocity.magnitude > 1)
			{
				//Rotate the particle
				sprintLines.startRotation = transform.eulerAngles.y * Mathf.Deg2Rad;
				// The start rotation above is the effect's yaw converted to radians, so a yaw of
				// 90° gives about 1.571. The flag makes Play run once each time movement begins,
				// not every frame.
				if (!sprintLinesOn)
				{
					sprintLines.Play();
					sprintLinesOn = true;
				}
			}
			else
			{
				// Pausing resets the flag, so the next stretch of movement plays the lines again.
				if (sprintLines.isPlaying)
				{
					sprintLinesOn = false;
					sprintLines.Pause();
				}
			}
			_buffTimer += Time.deltaTime;
			yield return null;
		}

        EndBuff();
        yield return null;
    }
    #endregion

    #region Swift
    /// <summary>
    /// Applies the casting properties once and keeps the effect alive for effectDuration. Unlike
    /// FlowerPower and Recharge, it removes nothing itself when it ends.
    /// </summary>
    IEnumerator Swift()
    {
        creatureToBuff.ReceiveSkillEffect(castingCreatureProperties);

        while (_buffTimer < effectDuration)
        {
            _buffTimer += Time.deltaTime;
            yield return null;
        }

        EndBuff();
        yield return null;
    }
    #endregion

    #region FlowerPower
    /// <summary>
    /// Applies the casting properties. It ends early when either the buffed creature or its
    /// opponent is in the GettingKnockedBack state, then removes the property.
    /// </summary>
    IEnumerator FlowerPower()
	{
		creatureToBuff.ReceiveSkillEffect(castingCreatureProperties);

		while (_buffTimer < effectDuration)
        {
            _buffTimer += Time.deltaTime;

            //Remove this buff if the caster takes damage
            if (creatureToBuff.opponentCreature.creatureState == Creature.CreatureState.GettingKnockedBack ||
                creatureToBuff.creatureState == Creature.CreatureState.GettingKnockedBack)
            {
                // Setting the timer to the duration makes the loop condition fail on its next
                // check, ending the buff after this frame.
                _buffTimer = effectDuration;
            }
            yield return null;
        }

        // Only the first entry of castingCreatureProperties is removed, so this path assumes the
        // buff holds its effect in that entry.
        creatureToBuff.RemoveSkillEffectProperty(castingCreatureProperties[0]);
        EndBuff();

		yield return null;
	}
    #endregion

    #region Recharge
    /// <summary>
    /// Applies the casting properties only while the creature is Idle, with the battery and spark
    /// children shown. It removes them again as soon as the creature leaves Idle, toggling as often
    /// as the state changes.
    /// </summary>
    IEnumerator Recharge()
	{
		var recharging = false;

        var batteryIcon =  transform.Find("Battery").gameObject;
        var hitSparks = transform.Find("Hit Sparks").gameObject;

		while (_buffTimer < effectDuration)
		{
			if (creatureToBuff.creatureState == Creature.CreatureState.Idle)
			{
				if (!recharging)
				{
					creatureToBuff.ReceiveSkillEffect(castingCreatureProperties);
					recharging = true;
					batteryIcon.SetActive(true);
					hitSparks.SetActive(true);
				}
			}
			else
			{
				if (recharging)
				{
					creatureToBuff.RemoveSkillEffectProperty(castingCreatureProperties[0]);
					recharging = false;
					batteryIcon.SetActive(false);
					hitSparks.SetActive(false);
				}
			}
			_buffTimer += Time.deltaTime;
			yield return null;
		}

		// Removed once more at the end, whether or not the property is applied at that moment.
		creatureToBuff.RemoveSkillEffectProperty(castingCreatureProperties[0]);
        EndBuff();
		yield return null;
	}
    #endregion

    #region Cleansing Water
    /// <summary>
    /// Reapplies the casting properties about once a second, but only while energy is below the
    /// creature's maximum. With 60 fps the first check passes at about 1.02 s, because the local
    /// timer must exceed 1, so a 5 s buff gives about four applications.
    /// </summary>
    IEnumerator CleansingWater()
    {
        var timer = 0f;

        while (_buffTimer < effectDuration)
        {
            if (timer > 1f)
            {
                // When energy is already at maximum this tick is skipped, but the local timer is
                // still reset, so the next chance comes a second later.
                if (creatureToBuff.battleStats.energy < creatureToBuff.creatureInfo.stats.energy)
                {
                    creatureToBuff.ReceiveSkillEffect(castingCreatureProperties);
                }
                timer = 0f;
            }
            timer += Time.deltaTime;

            _buffTimer += Time.deltaTime;

            yield return null;
        }

        EndBuff();
    }
    #endregion

    #region Anti-Freeze
    /// <summary>
    /// For the duration the creature's attributes become a single Ice attribute. Each frame, active
    /// Ice movement speed effects are removed and active Ice energy effects are cancelled. The
    /// original attributes are restored at the end.
    /// </summary>
    IEnumerator AntiFreeze()
	{
		// Copies each attribute into a new object so the restore at the end does not depend on the
		// array being replaced below.
		var initialAttributes = new CreatureTypeAttribute[creatureToBuff.attributes.Length];

		for (var i = 0; i < initialAttributes.Length; i++)
			initialAttributes[i] = new CreatureTypeAttribute(creatureToBuff.attributes[i].type, creatureToBuff.attributes[i].value);

		creatureToBuff.attributes = new CreatureTypeAttribute[1];
		creatureToBuff.attributes[0] = new CreatureTypeAttribute(SkillEffectType.Ice, 1);
		
		
		
		while (_buffTimer < effectDuration)
        {
			// Scans backwards so removing an entry does not shift the entries still to be visited.
			for (var i = creatureToBuff.activeSkillEffectProperties.Count - 1; i >= 0 ; i--)
			{
				if (creatureToBuff.activeSkillEffectProperties[i].skillEffectType == SkillEffectType.Ice)
				{
					//If it's a MOVE SPEED attribute
					if (creatureToBuff.activeSkillEffectProperties[i].attribute == SkillEffectAttribute.MovementSpeed)
					{
						//Wait for next frame since only 1 Move Speed debuff can be applied per frame
						var moveSpeedProperty = creatureToBuff.activeSkillEffectProperties[i];
						// The scan pauses here for 0.01 s, and _buffTimer does not advance during
						// that pause; the property is captured first because the list can change
						// while waiting.
						yield return _antiFreezeWait;

						//remove it
						creatureToBuff.RemoveSkillEffectProperty(moveSpeedProperty);
						// After the wait and removal the list may be shorter than i, so i is
						// pulled back to Count and the loop's decrement lands on the last valid
						// entry.
						if (i > creatureToBuff.activeSkillEffectProperties.Count)
							i = creatureToBuff.activeSkillEffectProperties.Count;
					}
					//If it's a ENERGY attribute
					else if (creatureToBuff.activeSkillEffectProperties[i].attribute == SkillEffectAttribute.Energy)
					{
						//negate it and remove it
						var repairAmount = creatureToBuff.activeSkillEffectProperties[i].energy;
						// The energy change is read before removal, then cancelled with an equal
						// positive Ice energy effect: an entry of -12 produces one of +12.
						creatureToBuff.RemoveSkillEffectProperty(creatureToBuff.activeSkillEffectProperties[i]);


						var skillEffectProperties = new [] { new SkillEffectProperty
						{
							skillEffectType = SkillEffectType.Ice,
							attribute = SkillEffectAttribute.Energy,
							creatureVisualEffect = CreatureEffectVisual.None,
							energy = Mathf.Abs(repairAmount),
						    percentageChange = 0,
							duration = 0,
							timer = 0,
						}};
						creatureToBuff.ReceiveSkillEffect(skillEffectProperties);
						
						// After receiving the repair, whatever entry is now last in the active
						// list is removed.
						creatureToBuff.RemoveSkillEffectProperty(creatureToBuff.activeSkillEffectProperties[creatureToBuff.activeSkillEffectProperties.Count - 1]);
					}
				}
			}

		    _buffTimer += Time.deltaTime;
			yield return null;
        }

		// Restores the attributes from the copies taken at the start, keeping the original count
		// and order.
		creatureToBuff.attributes = new CreatureTypeAttribute[initialAttributes.Length];

		for (var i = 0; i < creatureToBuff.attributes.Length; i++)
			creatureToBuff.attributes[i] = new CreatureTypeAttribute(initialAttributes[i].type, initialAttributes[i].value);

        EndBuff();
        
        yield break;
	}
    #endregion

    #region HeatExcrete
    /// <summary>
    /// Shows the Heat Excrete particles and prepares the pool for the creature. On the first
    /// knockback it drops the pool into the world and cuts the remaining buff time to five seconds.
    /// </summary>
    IEnumerator HeatExcrete()
    {
        var particleEffect = transform.Find("Heat Excrete").gameObject;
        particleEffect.SetActive(true);
        var heatExcretePool = transform.Find("HeatExcretePool").gameObject;
        var heatExcreteHelper = heatExcretePool.GetComponent<HeatExcreteHelper>();
        // The pool is prepared for this creature up front, but its object becomes active only when
        // a knockback happens.
        heatExcreteHelper.EnableHeatExcretePool(creatureToBuff);
        var poolActive = false;

        while (_buffTimer < effectDuration)
        {
            // poolActive limits this to the first knockback of the buff.
            if (creatureToBuff.creatureState == Creature.CreatureState.GettingKnockedBack && !poolActive)
            {
                poolActive = true;
                heatExcretePool.SetActive(true);
                // Detaching leaves the pool where it is in the world, so the moving creature does
                // not drag it along.
                heatExcretePool.transform.parent = null;
                particleEffect.SetActive(false);

                // This leaves exactly five seconds to run. With effectDuration 12 and a knockback
                // at 3 s, the timer jumps to 7 and the buff ends about 5 s later. A knockback
                // after the 7 s mark extends the buff back to five seconds.
                _buffTimer = effectDuration - 5;
            }

            _buffTimer += Time.deltaTime;
            yield return null;
        }

        // The pool is hidden and put back under this effect at its position, ready for the next
        // StartBuff.
        heatExcretePool.SetActive(false);
        heatExcretePool.transform.parent = transform;
        heatExcretePool.transform.position = transform.position;

        EndBuff();
    }
    #endregion

    #region RockSolid
    /// <summary>
    /// For the duration, every active negative energy effect is cancelled by an equal positive one,
    /// and each distinct hit is added to damageTaken. When the buff ends, the total is delivered as
    /// one hit.
    /// </summary>
    IEnumerator RockSolid()
    {
       // IDhash values of hits already counted, so an effect seen on more than one frame adds to
       // damageTaken only once; it is still cancelled each time.
       var hashPropertyList = new System.Collections.Generic.List<int>();
       var damageTaken = 0f;

        while (_buffTimer < effectDuration)
        {
            for (var i = creatureToBuff.activeSkillEffectProperties.Count - 1; i >= 0; i--)
            {
                // Only energy effects below zero count as damage; healing and other attributes
                // pass through untouched.
                if (creatureToBuff.activeSkillEffectProperties[i].attribute == SkillEffectAttribute.Energy && creatureToBuff.activeSkillEffectProperties[i].energy < 0)
                {
                    if (!hashPropertyList.Contains(creatureToBuff.activeSkillEffectProperties[i].IDhash))
                    {
                        hashPropertyList.Add(creatureToBuff.activeSkillEffectProperties[i].IDhash);
                        // Sums negative values: hits of -10 and -15 leave damageTaken at -25.
                        damageTaken += creatureToBuff.activeSkillEffectProperties[i].energy;
                    }

                    //negate it
                    var repairAmount = creatureToBuff.activeSkillEffectProperties[i].energy;
                    creatureToBuff.RemoveSkillEffectProperty(creatureToBuff.activeSkillEffectProperties[i]);

                    // The cancelling effect has the same size with the opposite sign, so the
                    // creature's energy is unchanged while the buff lasts.
                    var skillEffectProperties = new[] { new SkillEffectProperty
						{
							skillEffectType = SkillEffectType.Ice,
							attribute = SkillEffectAttribute.Energy,
							creatureVisualEffect = CreatureEffectVisual.None,
							energy = Mathf.Abs(repairAmount),
						    percentageChange = 0,
							duration = 0,
							timer = 0,
						}};
                    creatureToBuff.ReceiveSkillEffect(skillEffectProperties);
                }
            }

            _buffTimer += Time.deltaTime;
            yield return null;
        }

        // Only runs when at least one hit was absorbed.
        if (damageTaken < 0)
        {
            var skillEffectPropertiesDelayed = new[] { new SkillEffectProperty
						{
							skillEffectType = SkillEffectType.None,
							attribute = SkillEffectAttribute.Energy,
							creatureVisualEffect = CreatureEffectVisual.None,
							energy = damageTaken,
						    percentageChange = 0,
							duration = 0,
							timer = 0,
						}};

            //bypass the shield and wall to hit
            if (creatureToBuff.arenaController.matchController.matchState == MatchState.RoundInProgress)
            {
                // The stored damage is delivered with targetCreatureMovement only while the round
                // is in progress; otherwise it is dropped.
                creatureToBuff.ReceiveSkillEffect(skillEffectPropertiesDelayed, targetCreatureMovement);
            }
        }

        // Holds the effect two seconds after the delayed hit before despawning.
        yield return _rockSolidWait;
        EndBuff();
    }
    #endregion

    #region End Buff
    /// <summary>
    /// Called as the last step of every buff coroutine. The timer is reset so the instance can be
    /// reused.
    /// </summary>
    void EndBuff()
    {
        _buffJob.kill();
        _buffTimer = 0f;
        Despawn();
    }
    #endregion
}
