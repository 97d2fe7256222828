/*
 * Drives a computer-controlled creature through a set of coroutine "events" such as dodging,
 * dashing, moving, using a skill of one medium, waiting or wandering, and also builds its look
 * randomly or from saved data. Each event clears the public jobFinished flag on entry and sets it
 * again on exit, so a caller can start one coroutine and poll the flag to know when it has run to
 * its end. Each event also sets interruptable. Most events wait while the matching creature state
 * holds and the round is in progress. Every skill loop starts at index 1, so skills[0] is never
 * picked here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AiCreature : Creature {
    /// <summary>
    /// Set by each event on entry: true for move, buff, wait, avoid and random-location events,
    /// false for the rest.
    /// </summary>
    public bool interruptable { get; private set; }

    public bool jobFinished;
    public Job currentJob;

    /// <summary>
    /// Built once in Awake with a random length of 0 to 3 seconds, so this creature's three wait
    /// lengths stay fixed and WaitEvent only chooses among them.
    /// </summary>
    protected WaitForSeconds _waitEventWait1;
    protected WaitForSeconds _waitEventWait2;
    protected WaitForSeconds _waitEventWait3;

    /// <summary>
    /// Incoming skill effects to react to; SortOpponentSkills prunes it and DodgeEvent reads its
    /// first entry.
    /// </summary>
    public List<SkillEffect> opponentSkills { get; private set; }
    
    protected override void Awake() {
        base.Awake();

        isPlayerCreature = false;

        opponentSkills = new List<SkillEffect>();

        opponentCreature = arenaController.currentPlayerCreature;

        _waitEventWait1 = new WaitForSeconds(Random.Range(0.0f, 3.0f));
        _waitEventWait2 = new WaitForSeconds(Random.Range(0.0f, 3.0f));
        _waitEventWait3 = new WaitForSeconds(Random.Range(0.0f, 3.0f));
    }

    protected override void OnEnable() {
        base.OnEnable();
    }

    protected override void Start() {
        base.Start();

        // The opponent reference is taken again here as well as in Awake.
        opponentCreature = arenaController.currentPlayerCreature;

        // Setup skills
        // Ensure skills set as auto
        for (int i = 1; i < creatureInfo.skills.Length; i++) {
            // Forces skill activation to automatic, and for projectile skills turns on autoLead on
            // the hit effect's SkillEffectProjectileHit.
            creatureInfo.skills[i].activationMethod = SkillActivationMethod.Auto;

            if (creatureInfo.skills[i].medium == SkillMedium.Projectile) {
                creatureInfo.skills[i].hitSkillEffect.GetComponent<SkillEffectProjectileHit>().autoLead = true;
            }
        }

        jobFinished = true;
    }

    /// <summary>
    /// Prunes stale entries and then orders the rest nearest first, so DodgeEvent, which takes
    /// entry 0, reacts to the closest threat.
    /// </summary>
    public void SortOpponentSkills() {
        ClearFinishedAndNullSkills();

        if (opponentSkills.Count > 1)
            opponentSkills.Sort(SkillSorter);
    }

    /// <summary>
    /// Compares squared distances to this creature, which gives the same order as true distances:
    /// effects 2 and 3 units away give 4 and 9, so the 2-unit one sorts first.
    /// </summary>
    int SkillSorter(SkillEffect a, SkillEffect b) {
        return Vector3.SqrMagnitude(a.transform.position - transform.position).CompareTo(Vector3.SqrMagnitude(b.transform.position - transform.position));
    }

    void ClearFinishedAndNullSkills() {
        // Walks backwards so RemoveAt only shifts entries already visited.
        for (int i = opponentSkills.Count - 1; i >= 0; i--) {
            if (opponentSkills[i] != null) {
                // Drops entries that are inactive in the hierarchy or no longer flagged as a
                // threat; null entries, including destroyed objects, are dropped by the else
                // branch.
                if (opponentSkills[i].gameObject.activeInHierarchy == false) {
                    opponentSkills.RemoveAt(i);
                }
                else if (opponentSkills[i].threatForAIplayer == false) {
                    opponentSkills.RemoveAt(i);
                }
            }
            else {
                opponentSkills.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Orders plinths nearest first by squared distance, in the same way as SkillSorter.
    /// </summary>
    int PlinthSorter(Plinth a, Plinth b) {
        return Vector3.SqrMagnitude(a.transform.position - transform.position).CompareTo(Vector3.SqrMagnitude(b.transform.position - transform.position));
    }

    public IEnumerator DodgeEvent() {
        interruptable = false;
        jobFinished = false;
        
        SkillEffect effectToDodge = null;
        
        // With no tracked effects nothing is dodged and the job ends at once.
        if (opponentSkills.Count > 0) {
            effectToDodge = opponentSkills[0];
        }
        
        if (effectToDodge != null) {
            Vector3 opponentToSkillNormal = (effectToDodge.transform.position - opponentCreature.transform.position).normalized;

            // Turns the opponent-to-effect direction by a random 45 to 135 degrees about the
            // vertical axis, so the dash runs roughly across the line of fire: a direction (0,0,1)
            // turned 90 degrees becomes (1,0,0).
            Vector3 dodgeVector = Quaternion.Euler(0.0f, Random.Range(45.0f, 135.0f), 0.0f) * opponentToSkillNormal;

            // Random.Range with ints excludes the upper bound, so this is a 50% chance to dash to
            // the other side.
            if (Random.Range(0, 2) == 1)
                dodgeVector = -dodgeVector;

            _dashDirection = dodgeVector;
            ReceiveTargetDirection(_dashDirection);

            while (_creatureState == CreatureState.Dashing && arenaController.matchController.matchState == MatchState.RoundInProgress) {
                yield return null;
            }
        }
        
        if (effectToDodge != null) {
            // Clearing the flag lets the next ClearFinishedAndNullSkills drop this effect, so the
            // same effect is not dodged twice.
            effectToDodge.threatForAIplayer = false;
        }

        jobFinished = true;
    }

    public IEnumerator DashTowardsEvent() {
        interruptable = false;
        jobFinished = false;
        
        Vector3 dashDir = (opponentCreature.transform.position - transform.position).normalized;
        
        // Half the time the dash goes directly away from the opponent instead of towards it.
        if (Random.Range(0, 2) == 1)
            dashDir = -dashDir;

        _dashDirection = dashDir;
        ReceiveTargetDirection(_dashDirection);

        while (_creatureState == CreatureState.Dashing && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }

        jobFinished = true;
    }

    public IEnumerator MoveTowardsOpponentEvent() {
        jobFinished = false;

        interruptable = true;

        ReceiveTargetPosition(opponentCreature.transform.position);
        
        // Loops until within the square root of 0.5, about 0.71 units, of the opponent or until
        // the round is no longer in progress.
        while (Vector3.SqrMagnitude(transform.position - opponentCreature.transform.position) > 0.5f && arenaController.matchController.matchState == MatchState.RoundInProgress) {

            NavMeshHit hit;

            // The destination is moved to the opponent's new position only when that position lies
            // within 0.2 units of the nav mesh and the agent is enabled; otherwise the previous
            // destination stays.
            if (NavMesh.SamplePosition(opponentCreature.transform.position, out hit, 0.2f, NavMesh.AllAreas) && _navAgent.enabled) { 
                _navAgent.destination = opponentCreature.transform.position;
            }
            
            yield return null;
        }

        jobFinished = true;
    }
    
    public IEnumerator MeleeEvent() {
        jobFinished = false;
        
        interruptable = false;
        
        // Melee is skipped while the opponent is meleeing or shielding, and the job just finishes.
        if (opponentCreature.creatureState != CreatureState.Meleeing && opponentCreature.creatureState != CreatureState.Shielding) {
            List<int> potentialSkills = new List<int>();
            
            // Find melee skills
            for (int i = 1; i < creatureInfo.skills.Length; i++) { 
                if (creatureInfo.skills[i].medium == SkillMedium.Melee) {
                    if (creatureInfo.skills[i].hasCooledDown)
                        potentialSkills.Add(i);
                }
            }
            
            // Picks one cooled-down melee skill at random; when no such skill exists nothing is
            // tried, and the wait loop below ends at once unless the creature is already meleeing.
            if (potentialSkills.Count != 0)
                CheckSkillCanBeUsed(potentialSkills[Random.Range(0, potentialSkills.Count)]);
            
            while (creatureState == CreatureState.Meleeing && arenaController.matchController.matchState == MatchState.RoundInProgress) {
                yield return null;
            }
        }
        
        jobFinished = true;
    }
    
    public IEnumerator ProjectileEvent() {
        jobFinished = false;

        interruptable = false;
        
        List<int> potentialSkills = new List<int>();
        
        // Find projectile skills
        for (int i = 1; i < creatureInfo.skills.Length; i++) { 
            if (creatureInfo.skills[i].medium == SkillMedium.Projectile) {
                if (creatureInfo.skills[i].hasCooledDown)
                    potentialSkills.Add(i);
            }
        }
        
        // Same random pick among cooled-down projectile skills; the loop below then waits while
        // the creature is projectiling.
        if (potentialSkills.Count != 0)
            CheckSkillCanBeUsed(potentialSkills[Random.Range(0, potentialSkills.Count)]);

        while (creatureState == CreatureState.Projectiling && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }

        jobFinished = true;
    }

    public IEnumerator AreaOfEffectEvent() {
        jobFinished = false;

        interruptable = false;
        
        List<int> potentialSkills = new List<int>();
        
        // Find area of effect skills
        for (int i = 1; i < creatureInfo.skills.Length; i++) {
            if (creatureInfo.skills[i].medium == SkillMedium.AreaOfEffect) {
                if (creatureInfo.skills[i].hasCooledDown)
                    potentialSkills.Add(i);
            }
        }
        
        // Same random pick among cooled-down area-of-effect skills.
        if (potentialSkills.Count != 0)
            CheckSkillCanBeUsed(potentialSkills[Random.Range(0, potentialSkills.Count)]);
        
        while (creatureState == CreatureState.AreaOfEffecting && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }
        
        jobFinished = true;
    }

    public IEnumerator WallEvent() {
        jobFinished = false;

        interruptable = false;
        
        List<int> potentialSkills = new List<int>();
        
        // Find wall skills
        for (int i = 1; i < creatureInfo.skills.Length; i++) {
            if (creatureInfo.skills[i].medium == SkillMedium.Wall) {
                if (creatureInfo.skills[i].hasCooledDown)
                    potentialSkills.Add(i);
            }
        }
        
        // Same random pick among cooled-down wall skills.
        if (potentialSkills.Count != 0)
            CheckSkillCanBeUsed(potentialSkills[Random.Range(0, potentialSkills.Count)]);
        
        while (creatureState == CreatureState.Walling && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }
        
        jobFinished = true;
    }

    public IEnumerator EvadeEvent() {
        jobFinished = false;

        interruptable = false;
        
        // Evading is skipped while the opponent is meleeing.
        if (opponentCreature.creatureState != CreatureState.Meleeing) {
            List<int> potentialSkills = new List<int>();
            
            // Find evade skills
            for (int i = 1; i < creatureInfo.skills.Length; i++) {
                if (creatureInfo.skills[i].medium == SkillMedium.Evade) {
                    if (creatureInfo.skills[i].hasCooledDown)
                        potentialSkills.Add(i);
                }
            }
            
            if (potentialSkills.Count != 0)
                CheckSkillCanBeUsed(potentialSkills[Random.Range(0, potentialSkills.Count)]);
            
            while (creatureState == CreatureState.Evading && arenaController.matchController.matchState == MatchState.RoundInProgress) {
                yield return null;
            }
        }
        
        jobFinished = true;
    }

    public IEnumerator BuffEvent() {
        jobFinished = false;

        interruptable = true;
        
        List<int> potentialSkills = new List<int>();
        
        // Find buff skills
        for (int i = 1; i < creatureInfo.skills.Length; i++) {
            if (creatureInfo.skills[i].medium == SkillMedium.Buff) {
                if (creatureInfo.skills[i].hasCooledDown)
                    potentialSkills.Add(i);
            }
        }

        if (potentialSkills.Count != 0) {
            int chosenSkill = Random.Range(0, potentialSkills.Count);
            CheckSkillCanBeUsed(potentialSkills[chosenSkill]);
            
            // A skill named "Recharge" makes the coroutine wait its full skillDuration before
            // checking the buffing state.
            if (creatureInfo.skills[potentialSkills[chosenSkill]].skillName == "Recharge") {
                yield return new WaitForSeconds(creatureInfo.skills[potentialSkills[chosenSkill]].skillDuration);
            }
        }

        while (creatureState == CreatureState.Buffing && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }
        
        jobFinished = true;
    }

    public IEnumerator DebuffEvent() {
        jobFinished = false;

        interruptable = false;
        
        List<int> potentialSkills = new List<int>();
        
        // Find debuff skills
        for (int i = 1; i < creatureInfo.skills.Length; i++) {
            // Same random pick among cooled-down debuff skills.
            if (creatureInfo.skills[i].medium == SkillMedium.Debuff) {
                if (creatureInfo.skills[i].hasCooledDown)
                    potentialSkills.Add(i);
            }
        }
        
        if (potentialSkills.Count != 0)
            CheckSkillCanBeUsed(potentialSkills[Random.Range(0, potentialSkills.Count)]);
        
        while (creatureState == CreatureState.Debuffing && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }
        
        jobFinished = true;
    }

    public IEnumerator WaitEvent() {
        jobFinished = false;

        interruptable = true;
        
        // Picks one of the three cached waits with equal odds, since the upper bound 3 is
        // excluded.
        switch (Random.Range(0, 3)) {
            case 0:
                yield return _waitEventWait1;
                break;
            case 1:
                yield return _waitEventWait2;
                break;
            case 2:
                yield return _waitEventWait3;
                break;
        }

        jobFinished = true;
    }
    
    public IEnumerator AvoidEvent() {
        jobFinished = false;

        interruptable = true;
        
        // Targets a point one unit directly away from the opponent: with this creature at (0,0,0)
        // and the opponent at (3,0,4), the target is (-0.6,0,-0.8).
        Vector3 moveToPos = transform.position - (opponentCreature.transform.position - transform.position).normalized;

        ReceiveTargetPosition(moveToPos);
        
        // Arrival is measured against the agent's current destination, not moveToPos.
        while (Vector3.SqrMagnitude(transform.position - _navAgent.destination) > 0.5f && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }

        jobFinished = true;
    }
    
    public IEnumerator RandomLocationEvent() {
        jobFinished = false;

        interruptable = true;

        // Picks a random point within a 4-unit sphere around the creature, then takes the nearest
        // nav mesh point within 4 units of it using area mask 1.
        Vector3 randomDirection = Random.insideUnitSphere * 4;
        randomDirection += transform.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomDirection, out hit, 4, 1);
        Vector3 finalPosition = hit.position;
        
        // Deselects the current skill before moving to the chosen point.
        DeselectCurrentSkill();
        ReceiveTargetPosition(finalPosition);

        while (Vector3.SqrMagnitude(transform.position - finalPosition) > 0.5f && arenaController.matchController.matchState == MatchState.RoundInProgress) {
            yield return null;
        }
        
        jobFinished = true;
    }

    /// <summary>
    /// Ignores skills[0], like the event loops.
    /// </summary>
    public bool HasSkillOfType(SkillMedium medium) {
        for (int i = 1; i < creatureInfo.skills.Length; i++) { 
            if (creatureInfo.skills[i].medium == medium) {
                return true;
            }
        }

        return false;
    }

    public void Randomise() {
        // Set creature collider to false
        GetComponent<Collider>().enabled = false;

        // Randomise shape
        shapeCustomiser.RandomiseShape();
        
        // Randomise attachments
        shapeCustomiser.attachmentCustomiser.RandomiseSkin();
        shapeCustomiser.attachmentCustomiser.RandomiseColours();
        shapeCustomiser.attachmentCustomiser.RandomiseAttachments();
        
        // Update the Creature Info
        creatureInfo.features = shapeCustomiser.attachmentCustomiser.features;
        
        // Clear customiser 
        shapeCustomiser.ClearCustomiser();
    }

    public void LoadCreature(CreatureInfo creatureToLoad) {
        SkillDatabase skillDatabase = FindObjectOfType<SkillDatabase>();

        // Turns off pooling for attachments before features are loaded.
        shapeCustomiser.attachmentCustomiser.pooling = false;

        // Fills creatureToLoad.skills with fresh copies of the database skills named by
        // skillIndices, so the skills array must be at least as long as skillIndices; the copies
        // carry per-creature state such as cooldowns.
        for (int i = 0; i < creatureToLoad.skillIndices.Length; i++) {
            int ind = creatureToLoad.skillIndices[i];
            creatureToLoad.skills[i] = Instantiate(skillDatabase.FindSkill(ind));
        }

        // Set creature collider to false
        GetComponent<Collider>().enabled = false;

        // Load shape
        shapeCustomiser.LoadShape(creatureToLoad);

        // Load attachments
        shapeCustomiser.attachmentCustomiser.LoadFeatures(creatureToLoad, arenaController.cblManager.attachmentDatabase);

        // Set Creature Info
        creatureInfo = creatureToLoad;

        // Clear customiser 
        shapeCustomiser.ClearCustomiser();

        // Load skills
        creatureInfo.skills = creatureToLoad.skills;

        shapeCustomiser.GetComponent<Collider>().enabled = false;
        // GetAttributes runs last, after creatureInfo and its skills have been replaced.
        GetAttributes();
    }
}
