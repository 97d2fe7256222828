/*
 * Adds scripted hooks for a tutorial to the AI creature: placing it at a spawn point, firing skill
 * 1, preparing skills 2 to 4, setting energy, and an Idle loop. Idle keeps facing the opponent and
 * checks for death. In TryBeforeYouBuy matches it also sends the creature back to the origin once.
 */
using UnityEngine;
using System.Collections;

public class AiCreatureTutorial : AiCreature {

    public void ResetToSpawnPoint(Vector3 spawnPosition, Vector3 lookTarget) {
        // Warp moves the agent straight to the spawn position without following a path.
        _navAgent.Warp(spawnPosition);

        // Faces lookTarget from the new position; any height difference tilts the rotation too.
        Quaternion rotation = Quaternion.LookRotation(lookTarget -  _creatureTransform.position);

        _creatureTransform.rotation = rotation;
    }

    public void FireProjectile() {
        // Projectiling

        _selectedSkill = creatureInfo.skills[1];
        // Always fires the skill in slot 1, which the tutorial treats as its projectile.
        PrepareSkill();
    }

    public void PrepareForWall() {
        exhaustedDash = true;
        // Marks skill 2 ready and sets exhaustedDash before the wall step.
        creatureInfo.skills[2].hasCooledDown = true;
    }

    public void FinishWall() {
        creatureState = CreatureState.Idle;
    }

    public void PrepareForBattle() {
        // Energy starts at 40, while both sliders take their maximum from the creature's stats.
        battleStats.energy = 40.0f;
        creatureEnergySlider.maxValue = creatureInfo.stats.energy;
        creatureEnergyShockSlider.maxValue = creatureInfo.stats.energy;
        creatureEnergySlider.value = battleStats.energy;
        creatureEnergyShockSlider.value = battleStats.energy;

        // Marks skills 1 to 4 ready, so the creature needs at least five skill slots.
        creatureInfo.skills[1].hasCooledDown = true;
        creatureInfo.skills[2].hasCooledDown = true;
        creatureInfo.skills[3].hasCooledDown = true;
        creatureInfo.skills[4].hasCooledDown = true;
    }

    protected override IEnumerator Idle() {
        // Stops the agent and clears its path, then turns the agent off and on again before the
        // idle loop starts.
        _navAgent.enabled = true;
        _navAgent.Stop();
        _navAgent.ResetPath();
        _navAgent.enabled = false;
        _navAgent.enabled = true;

        SetNavMeshLayersValues();

        // Set nav values
        SetCreatureColliderSize(CreatureColliderSize.Normal);

        UnsilenceSkills();

        _creatureAnimator.UpdateMoveSpeed(_navAgent.velocity.magnitude);

        float tryTimer = 0.0f;
        bool movedBack = false;

        // Runs once per frame until the coroutine is stopped from outside.
        while (true) {
            // Look to opponent
            if (_selectedSkill.trackWhilstSelected) {
				Quaternion _idleRotation = Quaternion.LookRotation(opponentCreature.transform.position - _creatureTransform.position);
				// Turns towards the opponent each frame by a fraction of Time.deltaTime times 10
				// of the remaining angle, about 0.17 at 60 frames per second.
				_creatureTransform.rotation = Quaternion.Slerp(_creatureTransform.rotation, _idleRotation, Time.deltaTime * 10.0f);
            }
            
            if (CheckForDeath()) {
                _diedOnTheSpot = true;
                creatureState = CreatureState.Dead;
            }

            // After more than one second of idling this runs only once, and it sets moveTarget to
            // the origin only when the creature is over one unit away from it.
            if (arenaController.matchInfo.matchType == MatchType.TryBeforeYouBuy && !movedBack) {
                tryTimer += Time.deltaTime;
                if (tryTimer > 1.0f) {
                    if (Vector3.Distance(Vector3.zero, _creatureTransform.position) > 1.0f) {
                        moveTarget = new Vector3(0.0f, 0.0f, 0.0f);
                    }

                    movedBack = true;
                }
            }

            yield return null;
        }
    }

    public AiCreatureTutorial() {
    }

}
