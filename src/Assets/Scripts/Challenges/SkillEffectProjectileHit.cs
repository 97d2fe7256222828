/*
 * Moves a pooled skill-effect projectile from its caster toward a target, works out what it
 * struck, and shows the matching impact effect before returning itself to the pool.
 * PrepareProjectile starts one of two movement coroutines and keeps it in _projectileJob: a
 * straight LeanTween flight capped by range and effectDuration, or a homing "bonerang" path that
 * curves to the target creature and then back to the caster. OnTriggerEnter, or the movement
 * coroutine itself, replaces _projectileJob with EndProjectile. EndProjectile calls
 * ProcessProjectileCollision to choose an effect from the stored collision type and the
 * projectile's element, waits particleHangAroundTime, and despawns. Despawn runs ResetProjectile
 * first, which reverses the flight's state changes so the same object can be prepared again.
 */
using UnityEngine;

public class SkillEffectProjectileHit : SkillEffect
{
	/// <summary>
	/// When the target creature is hit, the projectile is made a child of that creature's
	/// transform, so it and any generic hit effect parented to it move with the creature until
	/// despawn.
	/// </summary>
	public bool parentOnHit = true;

	/// <summary>
	/// When the target creature is hit, the projectile snaps to the creature's pivot before the
	/// impact effect is placed. That pivot is also the position SendEffectToCreature has already
	/// stamped.
	/// </summary>
	public bool centreOnHit = true;

	/// <summary>
	/// Units per second. The straight flight uses it to derive the tween duration. The bonerang
	/// path uses it as the per-frame MoveTowards step for both the homing point and the projectile.
	/// </summary>
	public float speed;

	/// <summary>
	/// Largest path length, summed frame by frame from actual movement, before the flight is cut
	/// short. A straight flight then ends early, and a bonerang skips the rest of its outbound leg
	/// and turns back toward the caster.
	/// </summary>
	public float range;

	/// <summary>
	/// Seconds EndProjectile keeps the projectile alive after impact, holding its rotation, before
	/// calling Despawn.
	/// </summary>
	public float particleHangAroundTime = 1f;

	/// <summary>
	/// Easing curve handed to LeanTween for the straight flight only. Bonerang movement ignores it.
	/// </summary>
	public LeanTweenType projectileMovementStyle;

	public bool autoLead;

	/// <summary>
	/// Read in Awake to fetch the blur child and in PrepareProjectile to choose the homing
	/// coroutine. It has to be set before Awake runs, or _bonerRangBlurEffect stays null while the
	/// bonerang path uses it every frame.
	/// </summary>
	public bool bonerang;

	public float bonerangLerpAmount;

	/// <summary>
	/// Child transform at "Trail/Blurs". It is rotated each bonerang frame to face the moving
	/// homing point.
	/// </summary>
	private GameObject _bonerRangBlurEffect;

	public bool stickOnArrival;

	/// <summary>
	/// Together with startAOEonEnd, makes a custom hit-nothing effect object also call PrepareAoe
	/// on its SkillEffectAoe component when it is shown.
	/// </summary>
	public bool containsAOE;

	public bool startAOEonEnd;

	/// <summary>
	/// Disabled when the projectile ends and re-enabled in ResetProjectile, so the trail only shows
	/// during flight.
	/// </summary>
	public GameObject projectileTrail;

	/// <summary>
	/// The effect object shown for the current impact. It is either a pooled spawn from TrashMan or
	/// a custom object owned by the skill, and _customHitEffect records which, so ResetProjectile
	/// knows whether to despawn it or deactivate it.
	/// </summary>
	private GameObject _hitEffect;

	/// <summary>
	/// When set, custom hit effects are dropped onto the nearest NavMesh point instead of being
	/// placed at the projectile's exact position.
	/// </summary>
	public bool groundOnHit;

	/// <summary>
	/// Set by OnTriggerEnter and read by ProcessProjectileCollision. ResetProjectile restores it to
	/// HitNothing, so an ending with no recognised collision falls into the hit-nothing branch.
	/// </summary>
	private SkillEffectCollisionType _skillEffectCollisionType;

	private Animator _animator;

	private Collider _collider;

	/// <summary>
	/// Taken from the target's opponentCreature. OnTriggerEnter ignores it, and the bonerang return
	/// leg homes on it.
	/// </summary>
	private GameObject _castingCreatureGameObject;

	private Creature _targetCreature;

	private Transform _projectileTransform;

	private Vector3 _startingPosition;

	private Vector3 _targetPosition;

	/// <summary>
	/// Straight-line distance at launch. It sets the tween duration for the straight flight and is
	/// recorded for the bonerang.
	/// </summary>
	private float _distanceToFinalProjectileLocation;

	/// <summary>
	/// The single coroutine currently driving this projectile. Each stage kills it before assigning
	/// the next one, so only one movement or ending routine is active at a time.
	/// </summary>
	private Job _projectileJob;

	/// <summary>
	/// Shared between stages. SendProjectile counts flight time against effectDuration, and
	/// EndProjectile zeroes it and then counts hang-around time against particleHangAroundTime.
	/// </summary>
	private float _timer;

	/// <summary>
	/// Accumulated in every movement loop and zeroed in EndProjectile and ResetProjectile.
	/// </summary>
	private float _collisionTimer;

	/// <summary>
	/// True only when SetSkillEffectObjectActive has shown a skill-owned object. That object is
	/// deactivated on reset instead of being returned to the TrashMan pool.
	/// </summary>
	private bool _customHitEffect;

	/// <summary>
	/// Path length of the straight flight so far, compared against range. The bonerang coroutine
	/// keeps its own local counter of the same name instead.
	/// </summary>
	private float _distanceCovered;

	/// <summary>
	/// Last homing point of the bonerang path. It is exposed so OnDrawGizmos can mark it in the
	/// scene view.
	/// </summary>
	public Vector3 _gizmoTarget { get; set; }

	/// <summary>
	/// Caches components once per instance, since the object is pooled and reused. _animator and
	/// _collider may be null, and every later use checks for that.
	/// </summary>
	protected override void Awake()
	{
		_projectileTransform = GetComponent<Transform>();
		if (bonerang)
		{
			// Find returns null for a missing child, and reading gameObject from it throws here,
			// so a bonerang prefab must contain "Trail/Blurs".
			_bonerRangBlurEffect = base.transform.Find("Trail/Blurs").gameObject;
		}
		_animator = GetComponent<Animator>();
		_collider = GetComponent<Collider>();
	}

	/// <summary>
	/// Launch entry point, called after the object is positioned at its spawn point.
	/// creatureToAimFor must be non-null and have opponentCreature set, because that opponent is
	/// taken to be the caster. The current transform position becomes the start of the distance
	/// counting.
	/// </summary>
	public void PrepareProjectile(Vector3 targetPosition, Creature creatureToAimFor)
	{
		_startingPosition = _projectileTransform.position;
		_targetPosition = targetPosition;
		_targetCreature = creatureToAimFor;
		_castingCreatureGameObject = _targetCreature.opponentCreature.gameObject;
		if (bonerang)
		{
			// A bonerang measures to the creature's current transform rather than to
			// targetPosition, since its outbound leg homes on the creature.
			_distanceToFinalProjectileLocation = Vector3.Distance(base.gameObject.transform.position, _targetCreature.transform.position);
			_projectileJob = new Job(SendBonerangProjectile(), true);
		}
		else
		{
			// For example, a projectile 20 units from targetPosition with speed 10 gives a
			// 2-second tween in SendProjectile.
			_distanceToFinalProjectileLocation = Vector3.Distance(base.gameObject.transform.position, _targetPosition);
			_projectileJob = new Job(SendProjectile(), true);
		}
	}

	/// <summary>
	/// Hands the movement to LeanTween and only watches it each frame. It adds up how far the
	/// transform actually moved since the last frame and stops the flight once that total passes
	/// range. If effectDuration runs out first, the loop exits without starting EndProjectile, so
	/// the flight ends only through a collision or Despawn.
	/// </summary>
	private System.Collections.IEnumerator SendProjectile()
	{
		// Duration is distance / speed. With speed 10 and 20 units to go, the object arrives in 2
		// seconds along the chosen ease curve. EndProjectile cancels this tween with
		// LeanTween.cancel.
		LeanTween.move(base.gameObject, _targetPosition, _distanceToFinalProjectileLocation / speed).setEase(projectileMovementStyle);
		_distanceCovered = 0f;
		Vector3 _lastPosition = _startingPosition;
		while (_timer < effectDuration)
		{
			_timer += Time.deltaTime;
			_collisionTimer += Time.deltaTime;
			// Measures real frame-to-frame movement, so eased tweens that slow near the end add
			// smaller amounts. Starting from _startingPosition keeps the first frame's step
			// correct.
			_distanceCovered += Vector3.Distance(base.transform.position, _lastPosition);
			_lastPosition = base.transform.position;
			// Below range, wait one frame and check again. Past range, fall through to end the
			// flight in place.
			if (!(_distanceCovered > range))
			{
				yield return null;
				continue;
			}
			// Kills the job that is running this very coroutine, starts EndProjectile as the new
			// job, and breaks so no further frame of this loop runs.
			_projectileJob.kill();
			_projectileJob = new Job(EndProjectile(), true);
			break;
		}
		yield return null;
	}

	/// <summary>
	/// Two-leg homing flight driven by MoveTowards each frame. The outbound leg closes on the
	/// target creature's launch position, and the return leg chases the caster's live position. The
	/// custom hit-nothing effect is switched off for the whole flight and switched back on only
	/// when the projectile gets back to the caster. Otherwise ProcessProjectileCollision falls back
	/// to generic hit effects.
	/// </summary>
	private System.Collections.IEnumerator SendBonerangProjectile()
	{
		skillCollisionOptions.hitNothing.useCustomEffect = false;
		float _distToTarget = Vector3.Distance(base.transform.position, _targetCreature.transform.position);
		float _distanceCovered = 0f;
		Vector3 _lastPosition = _startingPosition;
		// Ray takes a direction as its second argument, so GetPoint(2.5f) gives the point 2.5
		// units from _startingPosition along the normalized _targetPosition vector. The homing
		// point starts there.
		Ray _homingRay = new Ray(_startingPosition, _targetPosition);
		// Captured once. The outbound leg aims at where the creature stood at launch, not where it
		// moves to later.
		Vector3 _homingDestination = _targetCreature.transform.position;
		Vector3 _homingStartpoint = _homingRay.GetPoint(2.5f);
		Vector3 _homingTarget = _homingStartpoint;
		Quaternion _blurEffectRotation = Quaternion.LookRotation(_homingTarget - _bonerRangBlurEffect.transform.position);
		// Each frame the homing point moves speed*dt toward the destination and the projectile
		// moves speed*dt toward the homing point. The projectile therefore trails a point that
		// slides from the start point onto the destination, which bends the path. With speed 10 at
		// 50 fps both step 0.2 units per frame. The exit distance is measured before the step, so
		// the leg ends a frame after the projectile comes within 0.05 units.
		while (_distToTarget > 0.05f)
		{
			_collisionTimer += Time.deltaTime;
			_distanceCovered += Vector3.Distance(base.transform.position, _lastPosition);
			_lastPosition = base.transform.position;
			_distToTarget = Vector3.Distance(base.transform.position, _homingDestination);
			_homingTarget = Vector3.MoveTowards(_homingTarget, _homingDestination, speed * Time.deltaTime);
			base.transform.position = Vector3.MoveTowards(base.transform.position, _homingTarget, speed * Time.deltaTime);
			// Past range, the outbound leg is abandoned and the projectile turns back toward the
			// caster from where it is.
			if (_distanceCovered > range)
			{
				break;
			}
			_gizmoTarget = _homingTarget;
			_blurEffectRotation = Quaternion.LookRotation(_homingTarget - _bonerRangBlurEffect.transform.position);
			// Slerp factor dt*10 turns the blur about a tenth of the way toward the homing
			// direction per 0.01 s of frame time, smoothing sharp turns.
			_bonerRangBlurEffect.transform.rotation = Quaternion.Slerp(_bonerRangBlurEffect.transform.rotation, _blurEffectRotation, Time.deltaTime * 10f);
			yield return null;
		}
		// The return leg targets the caster, refreshed every frame so a moving caster is followed.
		// The homing point carries over from the outbound leg, so the turn is curved as well.
		_homingDestination = _castingCreatureGameObject.transform.position;
		_distToTarget = Vector3.Distance(base.transform.position, _homingDestination);
		while (_distToTarget > 0.05f)
		{
			_collisionTimer += Time.deltaTime;
			_homingDestination = _castingCreatureGameObject.transform.position;
			_distToTarget = Vector3.Distance(base.transform.position, _homingDestination);
			_homingTarget = Vector3.MoveTowards(_homingTarget, _homingDestination, speed * Time.deltaTime);
			base.transform.position = Vector3.MoveTowards(base.transform.position, _homingTarget, speed * Time.deltaTime);
			// Arrival at the caster uses a looser 0.1-unit test than the loop's 0.05. It
			// re-enables the custom hit-nothing effect so the catch shows it, then swaps this job
			// for EndProjectile.
			if (Vector3.Distance(base.transform.position, _castingCreatureGameObject.transform.position) < 0.1f)
			{
				skillCollisionOptions.hitNothing.useCustomEffect = true;
				_projectileJob.kill();
				_projectileJob = new Job(EndProjectile(), true);
				break;
			}
			_gizmoTarget = _homingTarget;
			_blurEffectRotation = Quaternion.LookRotation(_homingTarget - _bonerRangBlurEffect.transform.position);
			_bonerRangBlurEffect.transform.rotation = Quaternion.Slerp(_bonerRangBlurEffect.transform.rotation, _blurEffectRotation, Time.deltaTime * 10f);
			yield return null;
		}
		// Applies the same arrival test once more after the loop ends, whichever way it ended.
		if (Vector3.Distance(base.transform.position, _castingCreatureGameObject.transform.position) < 0.1f)
		{
			skillCollisionOptions.hitNothing.useCustomEffect = true;
			_projectileJob.kill();
			_projectileJob = new Job(EndProjectile(), true);
		}
		yield return null;
	}

	/// <summary>
	/// Hits on the caster are ignored entirely. A hit on the target creature applies the skill. A
	/// hit on a wall segment records the wall's element. A hit on another projectile's collider
	/// ends the flight with the stored collision type unchanged. Any other collider is ignored.
	/// EndProjectile disables this object's collider, when one exists, so later overlaps stop
	/// arriving.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject != _castingCreatureGameObject)
		{
			if (col.gameObject == _targetCreature.gameObject)
			{
				_skillEffectCollisionType = SkillEffectCollisionType.HitOpponentCreature;
				// Applied before the projectile is moved, so the impact position stamped into
				// targetCreatureProperties is where the collision actually happened.
				SendEffectToCreature(col.gameObject.GetComponent<Creature>());
				// Saved so EndProjectile and generic hit effects keep the facing the projectile
				// had at impact.
				targetRotation = base.transform.rotation;
				if (centreOnHit)
				{
					base.transform.position = _targetCreature.transform.position;
				}
				if (parentOnHit)
				{
					base.transform.parent = col.gameObject.transform;
				}
				_projectileJob.kill();
				_projectileJob = new Job(EndProjectile(), true);
			}
			else if (col.gameObject.CompareTag("WallSegment"))
			{
				// The tagged segment's parent has to carry SkillEffectWallObject, or the switch
				// throws on a null component.
				SkillEffectWallObject component = col.gameObject.transform.parent.GetComponent<SkillEffectWallObject>();
				// Maps the wall's element to a collision type. Rock segments survive the hit, and
				// every other listed element destroys the segment. A wall type not listed leaves
				// the collision type as it was.
				switch (component.skillEffectWall.wallType)
				{
				case SkillEffectType.Rock:
					_skillEffectCollisionType = SkillEffectCollisionType.HitRock;
					break;
				case SkillEffectType.Electro:
					_skillEffectCollisionType = SkillEffectCollisionType.HitElectro;
					component.WallSegmentDestroyed();
					break;
				case SkillEffectType.Ice:
					_skillEffectCollisionType = SkillEffectCollisionType.HitIce;
					component.WallSegmentDestroyed();
					break;
				case SkillEffectType.Botanical:
					_skillEffectCollisionType = SkillEffectCollisionType.HitBotanical;
					component.WallSegmentDestroyed();
					break;
				case SkillEffectType.Animal:
					_skillEffectCollisionType = SkillEffectCollisionType.HitAnimal;
					component.WallSegmentDestroyed();
					break;
				case SkillEffectType.Hydro:
					_skillEffectCollisionType = SkillEffectCollisionType.HitHydro;
					component.WallSegmentDestroyed();
					break;
				case SkillEffectType.Avian:
					_skillEffectCollisionType = SkillEffectCollisionType.HitAvian;
					component.WallSegmentDestroyed();
					break;
				case SkillEffectType.Magma:
					_skillEffectCollisionType = SkillEffectCollisionType.HitMagma;
					component.WallSegmentDestroyed();
					break;
				}
				targetRotation = base.transform.rotation;
				_projectileJob.kill();
				_projectileJob = new Job(EndProjectile(), true);
			}
			else if (col.gameObject.CompareTag("Projectile Collider"))
			{
				targetRotation = base.transform.rotation;
				_projectileJob.kill();
				_projectileJob = new Job(EndProjectile(), true);
			}
		}
	}

	/// <summary>
	/// Stamps the current projectile position into every property as the impact point, then
	/// delivers the properties and the movement data together. For a non-player creature it also
	/// takes this effect out of its AiCreature's opponentSkills list, which assumes such creatures
	/// carry that component.
	/// </summary>
	private void SendEffectToCreature(Creature creatureToEffect)
	{
		for (int i = 0; i < targetCreatureProperties.Length; i++)
		{
			targetCreatureProperties[i].skillEffectPosition = base.transform.position;
		}
		creatureToEffect.ReceiveSkillEffect(targetCreatureProperties, targetCreatureMovement);
		if (!creatureToEffect.isPlayerCreature)
		{
			AiCreature component = creatureToEffect.GetComponent<AiCreature>();
			component.opponentSkills.Remove(this);
		}
	}

	/// <summary>
	/// Chooses and shows the impact effect from the collision type and the element of
	/// targetCreatureProperties[0], so that array must have at least one entry. Hit-nothing and
	/// creature hits both consult the hitNothing custom option, and otherwise take the element's
	/// generic hitNothing or hitCreature effect. Wall hits can show the custom hit-nothing object
	/// and then also pick one effect from the element-by-wall table.
	/// </summary>
	private void ProcessProjectileCollision()
	{
		if (_skillEffectCollisionType == SkillEffectCollisionType.HitNothing)
		{
			if (skillCollisionOptions.hitNothing.useCustomEffect)
			{
				SetSkillEffectObjectActive(skillCollisionOptions.hitNothing.skillEffectObject);
				if (containsAOE && startAOEonEnd)
				{
					SkillEffectAoe component = skillCollisionOptions.hitNothing.skillEffectObject.GetComponent<SkillEffectAoe>();
					component.PrepareAoe();
				}
			}
			else
			{
				// Generic fallback per element. An element outside these eight shows nothing.
				switch (targetCreatureProperties[0].skillEffectType)
				{
				case SkillEffectType.Rock:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitNothing);
					break;
				case SkillEffectType.Electro:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitNothing);
					break;
				case SkillEffectType.Ice:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitNothing);
					break;
				case SkillEffectType.Botanical:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitNothing);
					break;
				case SkillEffectType.Animal:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitNothing);
					break;
				case SkillEffectType.Hydro:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitNothing);
					break;
				case SkillEffectType.Avian:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitNothing);
					break;
				case SkillEffectType.Magma:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitNothing);
					break;
				}
			}
		}
		else if (_skillEffectCollisionType == SkillEffectCollisionType.HitOpponentCreature)
		{
			// A creature hit uses the same hitNothing custom object as a miss. Only the generic
			// fallback differs, using hitCreature.
			if (skillCollisionOptions.hitNothing.useCustomEffect)
			{
				SetSkillEffectObjectActive(skillCollisionOptions.hitNothing.skillEffectObject);
				if (containsAOE && startAOEonEnd)
				{
					SkillEffectAoe component2 = skillCollisionOptions.hitNothing.skillEffectObject.GetComponent<SkillEffectAoe>();
					component2.PrepareAoe();
				}
			}
			else
			{
				switch (targetCreatureProperties[0].skillEffectType)
				{
				case SkillEffectType.Rock:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitCreature);
					break;
				case SkillEffectType.Electro:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitCreature);
					break;
				case SkillEffectType.Ice:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitCreature);
					break;
				case SkillEffectType.Botanical:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitCreature);
					break;
				case SkillEffectType.Animal:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitCreature);
					break;
				case SkillEffectType.Hydro:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitCreature);
					break;
				case SkillEffectType.Avian:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitCreature);
					break;
				case SkillEffectType.Magma:
					SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitCreature);
					break;
				}
			}
		}
		else
		{
			// For wall hits this custom object is not exclusive. The table below still runs, so
			// both effects can appear, and _hitEffect keeps whichever was set last.
			if (skillCollisionOptions.hitNothing.useCustomEffect)
			{
				SetSkillEffectObjectActive(skillCollisionOptions.hitNothing.skillEffectObject);
				if (containsAOE && startAOEonEnd)
				{
					SkillEffectAoe component3 = skillCollisionOptions.hitNothing.skillEffectObject.GetComponent<SkillEffectAoe>();
					component3.PrepareAoe();
				}
			}
			// Rows are the projectile's element and columns are the wall element hit. Each cell
			// uses the wall-type custom option if enabled, otherwise the element's generic pool
			// entry for that wall. For example, an Ice projectile hitting a Magma wall with
			// hitMagma.useCustomEffect off spawns iceProjectileHits.hitMagma.
			switch (targetCreatureProperties[0].skillEffectType)
			{
			case SkillEffectType.Rock:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.rockProjectileHits.hitRock);
					}
					break;
				}
				break;
			case SkillEffectType.Electro:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.electroProjectileHits.hitRock);
					}
					break;
				}
				break;
			case SkillEffectType.Ice:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.iceProjectileHits.hitRock);
					}
					break;
				}
				break;
			case SkillEffectType.Botanical:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.botanicalProjectileHits.hitRock);
					}
					break;
				}
				break;
			case SkillEffectType.Animal:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.animalProjectileHits.hitRock);
					}
					break;
				}
				break;
			case SkillEffectType.Hydro:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.hyrdroProjectileHits.hitRock);
					}
					break;
				}
				break;
			case SkillEffectType.Avian:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.avianProjectileHits.hitRock);
					}
					break;
				}
				break;
			case SkillEffectType.Magma:
				switch (_skillEffectCollisionType)
				{
				case SkillEffectCollisionType.HitAnimal:
					if (skillCollisionOptions.hitAnimal.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAnimal.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitAnimal);
					}
					break;
				case SkillEffectCollisionType.HitAvian:
					if (skillCollisionOptions.hitAvian.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitAvian.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitAvian);
					}
					break;
				case SkillEffectCollisionType.HitBotanical:
					if (skillCollisionOptions.hitBotanical.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitBotanical.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitBotanical);
					}
					break;
				case SkillEffectCollisionType.HitElectro:
					if (skillCollisionOptions.hitElectro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitElectro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitElectro);
					}
					break;
				case SkillEffectCollisionType.HitHydro:
					if (skillCollisionOptions.hitHydro.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitHydro.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitHydro);
					}
					break;
				case SkillEffectCollisionType.HitIce:
					if (skillCollisionOptions.hitIce.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitIce.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitIce);
					}
					break;
				case SkillEffectCollisionType.HitMagma:
					if (skillCollisionOptions.hitMagma.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitMagma.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitMagma);
					}
					break;
				case SkillEffectCollisionType.HitRock:
					if (skillCollisionOptions.hitRock.useCustomEffect)
					{
						SetSkillEffectObjectActive(skillCollisionOptions.hitRock.skillEffectObject);
					}
					else
					{
						SetGenericSkillEffectObjectActive(GenericArenaObjects.genericArenaObjectsInstance.magmaProjectileHits.hitRock);
					}
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Shows a skill-owned effect object in place rather than spawning a copy, and marks it custom
	/// so ResetProjectile only deactivates it.
	/// </summary>
	private void SetSkillEffectObjectActive(GameObject skillEffectObject)
	{
		_hitEffect = skillEffectObject;
		if (groundOnHit)
		{
			NavMeshHit hit;
			// Finds the nearest NavMesh point within 100 units of the projectile, for any area,
			// and uses it as the ground position. The sample's success flag is not checked.
			NavMesh.SamplePosition(_projectileTransform.position, out hit, 100f, NavMesh.AllAreas);
			_hitEffect.transform.position = hit.position;
		}
		else
		{
			_hitEffect.transform.position = _projectileTransform.position;
		}
		// Unity's bool conversion is false for both null and destroyed objects. An unassigned
		// effect is then only logged.
		if ((bool)skillEffectObject)
		{
			skillEffectObject.SetActive(value: true);
			_customHitEffect = true;
		}
		else
		{
			Debug.LogError("skill effect not assigned");
		}
	}

	/// <summary>
	/// Spawns a pooled copy at the projectile with the impact rotation and parents it to the
	/// projectile, so it rides along if the projectile was parented to a creature. The 5-second
	/// pool timeout returns it even if ResetProjectile never runs.
	/// </summary>
	private void SetGenericSkillEffectObjectActive(GameObject genericSkillEffectObject)
	{
		_hitEffect = TrashMan.spawn(genericSkillEffectObject, _projectileTransform.position, targetRotation);
		_hitEffect.transform.parent = _projectileTransform;
		TrashMan.despawnAfterDelay(_hitEffect, 5f);
	}

	/// <summary>
	/// Shared ending for every path. It silences motion, shows the impact, and makes the projectile
	/// inert by clearing particles, disabling the collider and trail, and dropping the AI threat
	/// flag. It then keeps the object alive for particleHangAroundTime seconds before Despawn. It
	/// starts only after the previous job has been killed.
	/// </summary>
	private System.Collections.IEnumerator EndProjectile()
	{
		// Plays the first sound entry of the skill's SFX set.
		PlaySkillEffectSFX(0);
		if (_animator != null)
		{
			_animator.enabled = false;
		}
		// Stops the straight-flight tween so the projectile stays where the collision or range
		// cut-off happened.
		LeanTween.cancel(base.gameObject);
		ProcessProjectileCollision();
		// The timers are zeroed after the effect is chosen, and _timer is then reused for the
		// hang-around countdown below.
		_timer = 0f;
		_collisionTimer = 0f;
		for (int i = 0; i < particleSystems.Length; i++)
		{
			particleSystems[i].Clear();
		}
		if (_collider != null)
		{
			_collider.enabled = false;
		}
		if (projectileTrail != null)
		{
			projectileTrail.SetActive(value: false);
		}
		// Set back to true in ResetProjectile, so the flag is false only between impact and
		// despawn.
		threatForAIplayer = false;
		// Rotation is reapplied every frame so the impact facing holds even while parented to a
		// rotating creature. With particleHangAroundTime 1 at 60 fps this runs about 60 frames.
		while (_timer < particleHangAroundTime)
		{
			base.transform.rotation = targetRotation;
			_timer += Time.deltaTime;
			yield return null;
		}
		Despawn();
		yield return null;
	}

	/// <summary>
	/// Returns every piece of per-flight state to its launch-ready value. Despawn calls it,
	/// including when it is reached from inside EndProjectile, where it first kills the job that is
	/// running that coroutine.
	/// </summary>
	private void ResetProjectile()
	{
		_projectileJob.kill();
		if (_collider != null)
		{
			_collider.enabled = true;
		}
		if (projectileTrail != null)
		{
			projectileTrail.SetActive(value: true);
		}
		// Pooled generic effects are detached from this transform, left at the projectile's
		// position, and returned to TrashMan. Custom effects belong to the skill and are only
		// hidden.
		if (_hitEffect != null && !_customHitEffect)
		{
			_hitEffect.transform.parent = null;
			_hitEffect.transform.position = _projectileTransform.position;
			TrashMan.despawn(_hitEffect);
		}
		else if (_hitEffect != null)
		{
			_hitEffect.SetActive(value: false);
		}
		if (_animator != null)
		{
			_animator.enabled = true;
		}
		// Returning the collision type to HitNothing means the next flight counts as a miss unless
		// OnTriggerEnter records something else.
		_skillEffectCollisionType = SkillEffectCollisionType.HitNothing;
		_hitEffect = null;
		_timer = 0f;
		_collisionTimer = 0f;
		_distanceCovered = 0f;
		_customHitEffect = false;
		threatForAIplayer = true;
	}

	/// <summary>
	/// Resets first so the pooled object goes back clean, with collider, trail, animator, and
	/// threat flag restored, before the base class releases it.
	/// </summary>
	protected override void Despawn()
	{
		ResetProjectile();
		base.Despawn();
	}

	/// <summary>
	/// Draws a thin, 5-unit-tall box at the latest bonerang homing point in the scene view. A zero
	/// vector counts as not yet set and draws nothing.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (_gizmoTarget != Vector3.zero)
		{
			Gizmos.DrawCube(_gizmoTarget, new Vector3(0.1f, 5f, 0.1f));
		}
	}
}
