/*
 * Tutorial version of the player creature that limits what the player can do and records in public
 * flags which actions were tried. Each PrepareForX call cancels cooldown jobs, marks skills ready,
 * silences every skill and then reopens one skill slot and its GUI button. The matching FinishX
 * call silences them all again, and PrepareForBattle lifts every limit. PrepareSkill,
 * CanTransitionState and the state coroutines set the flags as skills are picked and used. Move
 * and dash input are gated by needsToMelee and allowDash.
 */
using UnityEngine;
using System.Collections;

public class PlayerCreatureTutorial : PlayerCreature {
	/// <summary>
	/// Progress flags: this class only ever sets them to true, at skill selection (hasSelected*,
	/// hasMeleed), when a state coroutine starts (hasProjectiled, hasAoeed, hasWalled) or on input
	/// (hasStartedMoving, hasDashed).
	/// </summary>
	public bool hasStartedMoving;
	public bool hasDashed;
	public bool needsToMelee;
	public bool hasMeleed;
	public bool hasSelectedProjectiled;
	public bool hasProjectiled;
	public bool hasSelectedAoe;
	public bool hasAoeed;
	public bool hasSelectedWall;
	public bool hasWalled;
	/// <summary>
	/// Gates both the Dashing transition in CanTransitionState and hasDashed; AllowDash and
	/// DisallowDash keep it in step with dash energy.
	/// </summary>
	public bool allowDash;

	public override Vector3 moveTarget {
		get {
			return base.moveTarget;
		}
		// While needsToMelee is true the new target is dropped, but hasStartedMoving is still set,
		// so a move attempt during the melee step counts as movement.
		set {
			if (!needsToMelee) {
				base.moveTarget = value;
			}
			hasStartedMoving = true;
		}
	}

	/// <summary>
	/// Warp moves the nav agent straight to the spawn point; the facing is then computed from the
	/// position after the warp, turning the creature toward the world origin.
	/// </summary>
	public void ResetToSpawnPoint(Vector3 spawnPosition) {
		_navAgent.Warp(spawnPosition);
		Quaternion lookRotation = Quaternion.LookRotation(Vector3.zero - _creatureTransform.position);
		_creatureTransform.rotation = lookRotation;
	}

	/// <summary>
	/// Direction input always reaches the base class; hasDashed only records it once dashing is
	/// allowed.
	/// </summary>
	public override void ReceiveTargetDirection(Vector3 vectorIn) {
		base.ReceiveTargetDirection(vectorIn);
		if (allowDash) {
			hasDashed = true;
		}
	}
	
	/// <summary>
	/// Fills dash energy to 100 and clears the exhausted flag so a dash is possible at once;
	/// DisallowDash drains it to 0 and marks it exhausted.
	/// </summary>
	public void AllowDash() {
		exhaustedDash = false;
		dashEnergyAmount = 100f;
		allowDash = true;
	}

	public void DisallowDash() {
		exhaustedDash = true;
		dashEnergyAmount = 0f;
		allowDash = false;
	}

	/// <summary>
	/// needsToMelee blocks move targets while only skill slot 1 is usable. Skills are marked cooled
	/// down from index 1 up, so index 0 is left as it was. SilenceSkills must run before slot 1 is
	/// unsilenced, or slot 1 would be silenced again. Speed is not zeroed here, unlike the
	/// projectile, AoE and wall steps.
	/// </summary>
	public void PrepareForMelee() {
		needsToMelee = true;
		for (int i = 0; i < runDownCooldown.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
		creatureInfo.skills[1].isSilenced = false;
		arenaController.guiController.playerSkillButtons[1].Unsilence();
		arenaController.guiController.playerSkillButtons[1].SetReady();
	}

	/// <summary>
	/// Clearing needsToMelee only after silencing lets moveTarget accept targets again once the
	/// skills are locked.
	/// </summary>
	public void FinishMelee() {
		for (int i = 0; i < runDownCooldown.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
		needsToMelee = false;
	}

	/// <summary>
	/// Same lockdown as the melee step but opens slot 2 and sets MaximumSpeed to 0; the Finish
	/// methods leave it at 0, and only PrepareForBattle restores it.
	/// </summary>
	public void PrepareForProjectile() {
		for (int i = 0; i < runDownCooldown.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
		creatureInfo.skills[2].isSilenced = false;
		arenaController.guiController.playerSkillButtons[2].Unsilence();
		arenaController.guiController.playerSkillButtons[2].SetReady();
		MaximumSpeed = 0f;
	}

	public void FinishProjectile() {
		for (int i = 0; i < runDownCooldown.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
	}

	/// <summary>
	/// Only the cooldown job at index 3 is killed here; the other jobs keep running.
	/// </summary>
	public void PrepareForAoe() {
		if (runDownCooldown[3] != null) {
			runDownCooldown[3].kill();
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
		creatureInfo.skills[3].isSilenced = false;
		arenaController.guiController.playerSkillButtons[3].Unsilence();
		arenaController.guiController.playerSkillButtons[3].SetReady();
		MaximumSpeed = 0f;
	}

	public void FinishAoe() {
		for (int i = 0; i < runDownCooldown.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
	}

	public void FinishWall() {
		for (int i = 0; i < runDownCooldown.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
	}

	public void PrepareForWall() {
		for (int i = 0; i < runDownCooldown.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
		}
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			creatureInfo.skills[i].hasCooledDown = true;
		}
		SilenceSkills();
		creatureInfo.skills[4].isSilenced = false;
		arenaController.guiController.playerSkillButtons[4].Unsilence();
		arenaController.guiController.playerSkillButtons[4].SetReady();
		MaximumSpeed = 0f;
	}

	/// <summary>
	/// Sets energy to 150 and restores speed as the stat divided by 10 (movementSpeed 40 gives 4).
	/// It enables dash and makes every skill from index 1 up ready and unsilenced, along with its
	/// button. runDownCooldown and playerSkillButtons share index i, so each must be at least as
	/// long as creatureInfo.skills. needsToMelee is not cleared here.
	/// </summary>
	public void PrepareForBattle() {
		battleStats.energy = 150f;
		MaximumSpeed = creatureInfo.stats.movementSpeed / 10f;
		for (int i = 1; i < creatureInfo.skills.Length; i++) {
			if (runDownCooldown[i] != null) {
				runDownCooldown[i].kill();
			}
			creatureInfo.skills[i].hasCooledDown = true;
			creatureInfo.skills[i].isSilenced = false;
			arenaController.guiController.playerSkillButtons[i].Unsilence();
			arenaController.guiController.playerSkillButtons[i].SetReady();
		}
		AllowDash();
	}

	/// <summary>
	/// Records the tutorial flag for the skill's medium. For Auto skills it makes the skill current
	/// and picks the state to enter; super moves only enter ChargingSuper. Dash and Evade do
	/// nothing, and Shield, Buff and Debuff set no flag.
	/// </summary>
	protected override void PrepareSkill() {
		switch (_selectedSkill.medium) {
		case SkillMedium.Dash:
			break;
		case SkillMedium.Melee:
			// Set before the Auto check, so selecting a melee skill counts even if no melee
			// follows.
			hasMeleed = true;
			if (_selectedSkill.activationMethod == SkillActivationMethod.Auto) {
				if (_selectedSkill.isSuperMove) {
					creatureState = CreatureState.ChargingSuper;
				} else {
					MakeSelectedSkillTheCurrentSkill();
					arenaController.battleCamera.ReceiveTargetCameraPreset(arenaController.battleCamera.meleePreset);
					creatureState = CreatureState.Meleeing;
				}
			}
			break;
		case SkillMedium.Evade:
			break;
		case SkillMedium.Projectile:
			hasSelectedProjectiled = true;
			if (_selectedSkill.activationMethod == SkillActivationMethod.Auto) {
				if (_selectedSkill.isSuperMove) {
					creatureState = CreatureState.ChargingSuper;
				} else {
					MakeSelectedSkillTheCurrentSkill();
					creatureState = CreatureState.Projectiling;
				}
			}
			break;
		case SkillMedium.Wall:
			hasSelectedWall = true;
			if (_selectedSkill.activationMethod == SkillActivationMethod.Auto) {
				MakeSelectedSkillTheCurrentSkill();
				// The wall goes halfway between the creatures (factor 0.5: creatures at x 0 and x
				// 10 put it at x 5) and faces the opponent.
				Vector3 vectorToOpponentCreature = opponentCreature.transform.position - _creatureTransform.position;
				currentSkill.transform.position = LerpPercent.GetLerpPercent(_creatureTransform.position, opponentCreature.transform.position, 0.5f);
				currentSkill.transform.rotation = Quaternion.LookRotation(vectorToOpponentCreature);

				// Only the points of the first wall preset are added.
				AutoWall autoWall = _selectedSkill.GetComponent<AutoWall>();	
				for (int i = 0; i < autoWall.wallPresets[0].wallPoints.Length; i++) {
					_creatureWall.Add(autoWall.wallPresets[0].wallPoints[i]);
				}
				creatureState = CreatureState.Walling;
			}

			// Freeform walls are drawn by the player, so input switches to point dragging, with
			// marker timing, count, gap and spacing taken from the wall effect.
			if (_selectedSkill.activationMethod == SkillActivationMethod.Freeform) {
				SkillEffectWall skillEffectWall = _selectedSkill.hitSkillEffect.GetComponent<SkillEffectWall>();
				skillEffectWall.wallType = _selectedSkill.skillType;
				_creatureBattleInput.lineMarkersResetTime = skillEffectWall.initialSpawnTime;
				_creatureBattleInput.maxLineMarkers = skillEffectWall.skillEffectWallObjects.Length;
				_creatureBattleInput.lineMarkerGapSize = skillEffectWall.wallGapDistance;
				_creatureBattleInput.creatureInputDragMode = CreatureBattleInput.CreatureInputDragMode.points;
				_creatureBattleInput._wallGapDelta = skillEffectWall.wallSpacing;
			}
			break;
		case SkillMedium.AreaOfEffect:
			hasSelectedAoe = true;
			if (_selectedSkill.activationMethod == SkillActivationMethod.Auto) {
				MakeSelectedSkillTheCurrentSkill();
				_aoEtarget = _creatureTransform.position;
				creatureState = CreatureState.AreaOfEffecting;
			}
			break;
		case SkillMedium.Shield:
			if (_selectedSkill.activationMethod == SkillActivationMethod.Auto) {
				MakeSelectedSkillTheCurrentSkill();
				creatureState = CreatureState.Shielding;
			}
			break;
		case SkillMedium.Buff:
			if (_selectedSkill.activationMethod == SkillActivationMethod.Auto) {
				MakeSelectedSkillTheCurrentSkill();
				creatureState = CreatureState.Buffing;
			}
			break;
		case SkillMedium.Debuff:
			if (_selectedSkill.activationMethod == SkillActivationMethod.Auto) {
				MakeSelectedSkillTheCurrentSkill();
				creatureState = CreatureState.Debuffing;
			}
			break;
		}
		

		// Any non-freeform selection puts input back in vector mode, undoing an earlier freeform
		// wall setup.
		if (_selectedSkill.activationMethod != SkillActivationMethod.Freeform) {
			_creatureBattleInput.creatureInputDragMode = CreatureBattleInput.CreatureInputDragMode.vector;
		}
	}

	/// <summary>
	/// Rules are tried in order, and the first match returns true; anything unmatched falls through
	/// to false. Skill states need Moving, Idle or Waiting as the old state, and Meleeing also
	/// accepts Celebrating. Example: Dashing from Idle before AllowDash matches no rule and returns
	/// false.
	/// </summary>
	protected override bool CanTransitionState(CreatureState newState, CreatureState oldState) {
		if (newState == CreatureState.Idle && oldState != CreatureState.Dead && oldState != CreatureState.Celebrating) {
			return true;
		}
		if (newState == CreatureState.Waiting) {
			return true;
		}
		if (newState == CreatureState.Celebrating) {
			return true;
		}
		// Moving is refused when the old state is a dash, melee, knockback, evade or death.
		if (newState == CreatureState.Moving && oldState != CreatureState.Dashing && oldState != CreatureState.Meleeing && oldState != CreatureState.GettingKnockedBack && oldState != CreatureState.Evading && oldState != CreatureState.Dead) {
			return true;
		}
		if (newState == CreatureState.Dashing && oldState != CreatureState.GettingKnockedBack && oldState != CreatureState.Dead && allowDash) {
			return true;
		}
		if (newState == CreatureState.Evading) {
			return true;
		}
		if (newState == CreatureState.Meleeing) {
			if (oldState == CreatureState.Moving || oldState == CreatureState.Idle || oldState == CreatureState.Waiting || oldState == CreatureState.Celebrating) {
				return true;
			} else {
				if (Debug.isDebugBuild) Debug.Log("cannot switch creature state");
			}
		}
		if (newState == CreatureState.Projectiling) {
			if (oldState == CreatureState.Moving || oldState == CreatureState.Idle || oldState == CreatureState.Waiting) {
				return true;
			} else {
				if (Debug.isDebugBuild) Debug.Log("cannot switch creature state");
			}
		}
		if (newState == CreatureState.TransitionToMove) {
			return true;
		}
		if (newState == CreatureState.GettingKnockedBack) {
			return true;
		}
		if (newState == CreatureState.Dead) {
			return true;
		}
        if (newState == CreatureState.AreaOfEffecting) {
            if (oldState == CreatureState.Moving || oldState == CreatureState.Idle || oldState == CreatureState.Waiting) {
                return true;
            } else {
				if (Debug.isDebugBuild) Debug.Log("cannot switch creature state");
			}
        }
		if (newState == CreatureState.Walling) {
			if (oldState == CreatureState.Moving || oldState == CreatureState.Idle || oldState == CreatureState.Waiting) {
				return true;
			} else {
				if (Debug.isDebugBuild) Debug.Log("cannot switch creature state");
			}
		}
		if (newState == CreatureState.Shielding) {
			if (oldState == CreatureState.Moving || oldState == CreatureState.Idle || oldState == CreatureState.Waiting) {
				return true;
			} else {
				if (Debug.isDebugBuild) Debug.Log("cannot switch creature state");
			}
		}
		if (newState == CreatureState.Buffing) {
			if (oldState == CreatureState.Moving || oldState == CreatureState.Idle || oldState == CreatureState.Waiting) {
				return true;
			} else {
				if (Debug.isDebugBuild) Debug.Log("cannot switch creature state");
			}
		}
		if (newState == CreatureState.Debuffing) {
			if (oldState == CreatureState.Moving || oldState == CreatureState.Idle || oldState == CreatureState.Waiting) {
				return true;
			} else {
				if (Debug.isDebugBuild) Debug.Log("cannot switch creature state");
			}
		}
		if (newState == CreatureState.Resetting) {
			return true;
		}
        if (newState == CreatureState.ChargingSuper) {
            return true;
        }
		return false;
	}

	/// <summary>
	/// Sets the flag, starts the base coroutine as its own coroutine and yields once, so the base
	/// keeps running after this wrapper ends; the AoE and wall overrides work the same way.
	/// </summary>
	protected override IEnumerator Projectiling () {
		hasProjectiled = true;
		StartCoroutine(base.Projectiling());
		yield return null;
	}

    protected override IEnumerator AreaOfEffecting () {
        hasAoeed = true;
        StartCoroutine(base.AreaOfEffecting());
        yield return null;
    }

	protected override IEnumerator Walling () {
		hasWalled = true;
		StartCoroutine(base.Walling());
		yield return null;
	}
}
