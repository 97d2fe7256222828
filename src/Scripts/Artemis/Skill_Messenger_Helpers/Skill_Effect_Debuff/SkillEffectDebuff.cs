/*
 * Runs one timed debuff that a creature casts on its opponent, with debuffEffect choosing the
 * coroutine. StartDebuff takes the caster, treats its opponentCreature as the target, parents this
 * effect under the caster and a second SkillEffectDebuff, the hit object, under the target. It
 * then zeroes _debuffTimer and starts the matching coroutine as a Job. Each coroutine counts
 * _debuffTimer up to effectDuration, applying targetCreatureProperties or changing the target
 * directly, and then calls EndDebuff, which despawns both the hit object and this effect.
 */
using System.Collections;
using UnityEngine;

public class SkillEffectDebuff : SkillEffect
{

	/// <summary>
	/// Chooses the coroutine in StartDebuff; a value with no case there starts no job.
	/// </summary>
	public DebuffEffect debuffEffect;
	
	float _debuffTimer;
    Job _debuffJob;

    Creature debuffingCreature;
    Creature creatureToDebuff;
    /// <summary>
    /// Companion effect placed on the target; it is despawned together with this one in EndDebuff.
    /// </summary>
    SkillEffectDebuff debuffHitObject;

	readonly WaitForSeconds _growlWait = new WaitForSeconds(1);

    #region Start Debuff
    /// <summary>
    /// Caches the particle systems on this object and its children.
    /// </summary>
    protected override void Awake()
	{
		particleSystems = GetComponentsInChildren<ParticleSystem>();
	}
	
	/// <summary>
	/// incomingCreature and its opponentCreature must both be set, and debuffHit must not be null,
	/// since all three are used before the coroutine starts.
	/// </summary>
	public void StartDebuff(Creature incomingCreature, SkillEffectDebuff debuffHit)
	{
        debuffingCreature = incomingCreature;
		creatureToDebuff = incomingCreature.opponentCreature;
        
		transform.parent = debuffingCreature.transform;

		debuffHitObject = debuffHit;
		debuffHitObject.gameObject.transform.parent = creatureToDebuff.gameObject.transform;

		_debuffTimer = 0f;
		
		switch (debuffEffect)
		{
			case DebuffEffect.Growl:
				_debuffJob = new Job(Growl(), true);
				break;
			case DebuffEffect.WingClip:
				_debuffJob = new Job(WingClip(), true);
				break;
			case DebuffEffect.TreeHugger:
				_debuffJob = new Job(TreeHugger(), true);
				break;
			case DebuffEffect.Blackout:
				_debuffJob = new Job(Blackout(), true);
				break;
			case DebuffEffect.Drainage:
				_debuffJob = new Job(Drainage(), true);
				break;
		    case DebuffEffect.Freeze:
		        _debuffJob = new Job(Freeze(), true);
		        break;
		    case DebuffEffect.HeatStroke:
		        _debuffJob = new Job(HeatStroke(), true);
		        break;
		    case DebuffEffect.RockyGround:
		        _debuffJob = new Job(RockyGround(), true);
		        break;
		}
	}
	#endregion

	#region Growl
	/// <summary>
	/// Waits one second before applying anything. It then sets the first target property's position
	/// to the caster's current position and applies the properties with targetCreatureMovement.
	/// </summary>
	IEnumerator Growl()
	{
        yield return _growlWait;

		targetCreatureProperties[0].skillEffectPosition = debuffingCreature.gameObject.transform.position;
		creatureToDebuff.ReceiveSkillEffect(targetCreatureProperties, targetCreatureMovement);
      
		while (_debuffTimer < effectDuration)
		{
			_debuffTimer += Time.deltaTime;
			yield return null;
		}

		EndDebuff();
		yield return null;
	}
	#endregion

	#region Wing Clip
	/// <summary>
	/// For the duration the target's maximum agility is held at zero and every Evade skill in slots
	/// 1 to 4 is silenced. The agility value read at the start is restored at the end.
	/// </summary>
	IEnumerator WingClip()
    {
        var agility = creatureToDebuff.MaximumAgilityRate;
		creatureToDebuff.WingClipHelperStart();

        var silencedSkillButton = false;

        while (_debuffTimer < effectDuration)
        {
			// Rewritten every frame, so anything that restores agility during the debuff is
			// overridden on the next frame.
			creatureToDebuff.MaximumAgilityRate = 0;
			

            // Slots 1 to 4 are checked and slot 0 is skipped, so creatureInfo.skills needs at
            // least five entries.
            for (var i = 1; i < 5; i++)
            {
                if (creatureToDebuff.creatureInfo.skills[i].medium == SkillMedium.Evade)
                {
                    creatureToDebuff.creatureInfo.skills[i].isSilenced = true;
                    // The flag limits the GUI Silence call to the first Evade slot found, once per
                    // debuff, even though every matching skill is marked silenced.
                    if (creatureToDebuff.isPlayerCreature && silencedSkillButton == false)
                    {
                        silencedSkillButton = true;

                        creatureToDebuff.arenaController.guiController.playerSkillButtons[i].Silence();
                    }
                }
            }

			_debuffTimer += Time.deltaTime;
			yield return null;
        }

        // Restores the value captured before the debuff began.
        creatureToDebuff.MaximumAgilityRate = agility;
		creatureToDebuff.WingClipHelperEnd();

		EndDebuff();
		yield return null;
	}
	#endregion

	#region Tree Hugger
	/// <summary>
	/// Applies the target properties once, then only keeps the effect alive until effectDuration.
	/// </summary>
	IEnumerator TreeHugger()
    {
        creatureToDebuff.ReceiveSkillEffect(targetCreatureProperties);

        while (_debuffTimer < effectDuration)
        {
            _debuffTimer += Time.deltaTime;
            yield return null;
        }

        EndDebuff();
        yield return null;
    }
    #endregion

    #region Blackout
    /// <summary>
    /// Applies the target properties once, then only keeps the effect alive until effectDuration.
    /// </summary>
    IEnumerator Blackout()
    {
        creatureToDebuff.ReceiveSkillEffect(targetCreatureProperties);

        while (_debuffTimer < effectDuration)
        {
            _debuffTimer += Time.deltaTime;
            yield return null;
        }

        EndDebuff();
        yield return null;
    }
    #endregion

    #region Drainage
    IEnumerator Drainage()
    {
        var timer = 0f;

        while (_debuffTimer < effectDuration)
        {
            //Apply the drain roughly every second
            if (timer > 1f)
            {
                // The local timer must exceed 1 and restarts at 0, so at 60 fps a 5 s debuff
                // applies the drain about four times, at roughly 1.02, 2.05, 3.07 and 4.1 s.
                creatureToDebuff.ReceiveSkillEffect(targetCreatureProperties);
                timer = 0f;
            }
            timer += Time.deltaTime;

            _debuffTimer += Time.deltaTime;

            yield return null;
        }

        EndDebuff();
        yield return null;
    }
    #endregion

    #region Freeze
    /// <summary>
    /// Applies the target properties once, then waits out effectDuration before ending.
    /// </summary>
    IEnumerator Freeze()
    {
        creatureToDebuff.ReceiveSkillEffect(targetCreatureProperties);

        while (_debuffTimer < effectDuration)
        {
            _debuffTimer += Time.deltaTime;
            yield return null;
        }

        EndDebuff();
        yield return null;

        yield return null;
    }
    #endregion

    #region Heat Stroke
    /// <summary>
    /// Each time the target starts a dash it loses energy equal to five times the caster's attack
    /// power and receives the target properties. It is hit once per dash, not every frame of it.
    /// </summary>
    IEnumerator HeatStroke()
    {
        var flameApplied = false;

        while (_debuffTimer < effectDuration)
        {
            if (creatureToDebuff.creatureState == Creature.CreatureState.Dashing && !flameApplied)
            {
                // Energy is changed directly, before the properties are applied: an attack power
                // of 2 removes 10 energy per dash.
                creatureToDebuff.battleStats.energy -= 5 * debuffingCreature.battleStats.attackPower;
                creatureToDebuff.ReceiveSkillEffect(targetCreatureProperties);
                flameApplied = true;
            }

            // Clearing the flag when the dash ends lets the next separate dash trigger the damage
            // again.
            if (creatureToDebuff.creatureState != Creature.CreatureState.Dashing && flameApplied)
            {
                flameApplied = false;
            }

            _debuffTimer += Time.deltaTime;
            yield return null;
        }

        EndDebuff();
        yield return null;
    }
    #endregion

    #region Rocky Ground
    /// <summary>
    /// Every frame, Evade, Wall and Shield skills in slots 1 to 4 are marked silenced. For a player
    /// creature, the matching GUI button's Silence is called on every frame too.
    /// </summary>
    IEnumerator RockyGround()
    {
        while (_debuffTimer < effectDuration)
        {
            //if they are found in the creatureInfo.skills = evade/wall/shield
            for (var i = 1; i < 5; i++)
            {
                if (creatureToDebuff.creatureInfo.skills[i].medium == SkillMedium.Evade ||
                    creatureToDebuff.creatureInfo.skills[i].medium == SkillMedium.Wall ||
                    creatureToDebuff.creatureInfo.skills[i].medium == SkillMedium.Shield)
                {
                    creatureToDebuff.creatureInfo.skills[i].isSilenced = true;

                    if (creatureToDebuff.isPlayerCreature)
                    {
                        creatureToDebuff.arenaController.guiController.playerSkillButtons[i].Silence();
                    }
                }
            }

            _debuffTimer += Time.deltaTime;
            yield return null;
        }

        EndDebuff();
        yield return null;
    }
    #endregion

    #region End Debuff
    /// <summary>
    /// Called at the end of every debuff coroutine; it zeroes the timer for reuse and despawns the
    /// hit object before this effect.
    /// </summary>
    void EndDebuff()
	{
		_debuffJob.kill();
		_debuffTimer = 0f;
		debuffHitObject.Despawn();
		Despawn();
	}
    #endregion
}
