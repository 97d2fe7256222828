using UnityEngine;
using System.Collections;

// A shield cast around a creature for effectDuration: its colliders stop projectiles, an opponent reaching a weak spot
// breaks it, and an opponent touching a separate shield takes the shield's target effect. The caster holds the casting effect meanwhile.
public class SkillEffectShield : SkillEffect {
	public bool parentOnCast = true;
	public float particleHangAroundTime;

	Creature _shieldingCreature;
	bool _shieldActive;
	float _shieldTimer;
	Job _shieldJob;
	Job _endShieldJob;

	Collider[] _shieldColliders;
	ShieldWeakSpot[] _weakSpots;
	ShieldSeperateShield[] _seperateShields;

	protected override void Awake()
	{
		_shieldColliders = GetComponentsInChildren<Collider>(true);
		_weakSpots = GetComponentsInChildren<ShieldWeakSpot>(true);
		_seperateShields = GetComponentsInChildren<ShieldSeperateShield>(true);
		base.Awake();
	}

	public void StartShield(Creature shieldingCreature, Vector3 shieldRotation)
	{
		_shieldingCreature = shieldingCreature;
		_shieldActive = true;
		_shieldTimer = 0f;

		PlaySkillEffectSFX(0);

		targetRotation = Quaternion.Euler(shieldRotation);
		targetRotationSet = true;

		transform.position = shieldingCreature.transform.position;
		if(parentOnCast)
		{
			transform.parent = shieldingCreature.transform;
		}

		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].startRotation = shieldRotation.y * Mathf.Deg2Rad;
			particleSystems[i].Play();
		}
		for(int i = 0; i < _shieldColliders.Length; i ++)
		{
			_shieldColliders[i].enabled = true;
		}
		for(int i = 0; i < _weakSpots.Length; i ++)
		{
			_weakSpots[i].weakSpotCreature = shieldingCreature;
			_weakSpots[i].activated = true;
		}
		for(int i = 0; i < _seperateShields.Length; i ++)
		{
			_seperateShields[i].seperateShieldCreature = shieldingCreature;
		}

		if(castingCreatureProperties.Length > 0)
		{
			shieldingCreature.ReceiveSkillEffect(castingCreatureProperties, null);
		}

		_shieldJob = new Job(MaintainShield(), true);
	}

	IEnumerator MaintainShield()
	{
		while(_shieldTimer < effectDuration)
		{
			if(parentOnCast)
			{
				transform.rotation = targetRotation;
			}
			_shieldTimer += Time.deltaTime;
			yield return null;
		}
		StopShield();
	}

	// An opponent ran into a separate shield: it takes the shield's target effect, pushed away from the shield.
	public void ApplySeperateShieldEffect(Creature creature)
	{
		if(!_shieldActive || targetCreatureProperties.Length == 0)
		{
			return;
		}
		for(int i = 0; i < targetCreatureProperties.Length; i ++)
		{
			targetCreatureProperties[i].skillEffectPosition = transform.position;
		}
		creature.ReceiveSkillEffect(targetCreatureProperties, targetCreatureMovement);
	}

	// Drops the shield at once (time up, weak spot reached, or the caster melees or casts a new shield); the particles fade before it despawns.
	public void StopShield()
	{
		if(!_shieldActive)
		{
			return;
		}
		_shieldActive = false;

		if(_shieldJob != null)
		{
			_shieldJob.kill();
		}
		for(int i = 0; i < _shieldColliders.Length; i ++)
		{
			_shieldColliders[i].enabled = false;
		}
		for(int i = 0; i < _weakSpots.Length; i ++)
		{
			_weakSpots[i].activated = false;
		}
		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].Stop();
		}
		RemoveCastingProperties();

		_endShieldJob = new Job(EndShield(), true);
	}

	IEnumerator EndShield()
	{
		float _hangAroundTimer = 0f;
		while(_hangAroundTimer < particleHangAroundTime)
		{
			_hangAroundTimer += Time.deltaTime;
			yield return null;
		}
		Despawn();
	}

	void RemoveCastingProperties()
	{
		if(_shieldingCreature == null)
		{
			return;
		}
		for(int i = 0; i < castingCreatureProperties.Length; i ++)
		{
			_shieldingCreature.RemoveSkillEffectProperty(castingCreatureProperties[i]);
		}
	}

	protected override void Despawn()
	{
		if(_shieldJob != null)
		{
			_shieldJob.kill();
		}
		if(_endShieldJob != null)
		{
			_endShieldJob.kill();
		}
		if(_shieldActive)
		{
			_shieldActive = false;
			RemoveCastingProperties();
		}
		if(_shieldingCreature != null)
		{
			_shieldingCreature.RemoveActiveShield(this);
		}
		for(int i = 0; i < _weakSpots.Length; i ++)
		{
			_weakSpots[i].weakSpotCreature = null;
			_weakSpots[i].activated = false;
		}
		for(int i = 0; i < _seperateShields.Length; i ++)
		{
			_seperateShields[i].seperateShieldCreature = null;
		}
		_shieldingCreature = null;
		_shieldTimer = 0f;
		base.Despawn();
	}
}
