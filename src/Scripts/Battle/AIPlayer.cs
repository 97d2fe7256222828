/*
 * Drives the opponent creature in a battle with a weighted, fact-based choice of actions.
 * StartAiPlayer builds AIFact objects whose values are compared with named ranges. It then builds
 * a list of AIEvents, each pairing an action delegate on the AiCreature with a priority and fact
 * triggers, sets a reaction time from aggression and starts the MakeDecisions coroutine. Each
 * frame during a round the coroutine refreshes the distance and danger facts and cancels the
 * current job on a sudden threat or a knockback. Once the creature's job is finished and the
 * reaction time has passed, it picks one triggered event at random, weighted by priority, and runs
 * it as the creature's new job.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AIPlayer : MonoBehaviour
{
    /// <summary>
    /// Read every frame for the match state and match type, so it must be assigned before
    /// StartAiPlayer runs.
    /// </summary>
    public ArenaController arenaController;
    /// <summary>
    /// Rebuilt by InitialiseEvents; CheckAndFireEvents tests every entry on each decision.
    /// </summary>
    private List<AIEvent> aiEvents;

    // AI State and configuration
    public bool AiEnabled;
    /// <summary>
    /// Unlike the cached facts below, aggression and intelligence are not created here;
    /// InitialiseFacts only adds their thresholds, and ArenaController writes their values before
    /// StartAiPlayer.
    /// </summary>
    public AIFact aggression;
    public AIFact intelligence;

    // Cached Facts
    private AIFact distance;
    private AIFact nearestPositivePlinth;
    private AIFact nearestNegativePlinth;
    private AIFact dangerDistance;
    private AIFact health;
    private AIFact typeAdvantage;

    // Stored info
    public AiCreature currentCreature;
    /// <summary>
    /// Decision pool: each triggered event appears here once per point of priority, so a random
    /// index picks events in proportion to their priority. The capacity of 50 is only an initial
    /// size.
    /// </summary>
    private List<AIEvent> _eventsToFire = new List<AIEvent>(50);
    /// <summary>
    /// Distinct delegates in the current pool, used to tell whether a choice other than
    /// lastFunction exists.
    /// </summary>
    private List<AIEvent.AIDelegate> _varietyOfEvents = new List<AIEvent.AIDelegate>(10);

    /// <summary>
    /// Delegate run by the previous decision; CheckAndFireEvents avoids repeating it when it can.
    /// </summary>
    private AIEvent.AIDelegate lastFunction;

    // Reaction time
    public float reactionTime;
    public bool displayAIdecisions;
    /// <summary>
    /// Seconds accumulated while the creature has no job; reset after each decision and during
    /// knockback.
    /// </summary>
    private float _reactionTimer;

    /// <summary>
    /// Creates the fact objects and their named ranges, then fixes the type advantage fact once for
    /// the whole fight. It needs currentCreature, its opponentCreature and both creatures' skills
    /// to be set already, which is why StartAiPlayer assigns currentCreature first.
    /// </summary>
    private void InitialiseFacts()
    {
        distance = new AIFact();
        nearestPositivePlinth = new AIFact();
        nearestNegativePlinth = new AIFact();
        dangerDistance = new AIFact();
        health = new AIFact();
        typeAdvantage = new AIFact();

        /*  FACT SPECIFICATION
         *  We add each fact with properties.  The values are merely places holders, the system will look for changes to the status
         *  based on value. */

        // Facts of AI
        aggression.AddThreshold("Very Low", 0, 1);
        aggression.AddThreshold("Low", 0, 1);
        aggression.AddThreshold("Medium", 0, 1);
        aggression.AddThreshold("High", 0, 1);
        aggression.AddThreshold("Very High", 1, 2);

        intelligence.AddThreshold("Very Low", 0, 1);
        intelligence.AddThreshold("Low", 1, 2);
        intelligence.AddThreshold("Medium", 3, 4);
        intelligence.AddThreshold("High", 4, 5);
        intelligence.AddThreshold("Very High", 5, 5);

        // Distance from Opponent
        distance.AddThreshold("Very Low", 0, 0.75f);
        distance.AddThreshold("Low", 0.75f, 1.5f);
        distance.AddThreshold("Medium", 1.5f, 3);
        distance.AddThreshold("High", 3, 4.5f);
        distance.AddThreshold("Very High", 4.5f, 10);

        dangerDistance.AddThreshold("Low", 0, 1f);
        dangerDistance.AddThreshold("High", 1f, 7f);

        // health.value is the creature's energy stat, so these bands cover energy from 0 to 100.
        health.AddThreshold("Very Low" ,0, 10);
        health.AddThreshold("Low", 10, 30);
        health.AddThreshold("Medium", 30, 50);
        health.AddThreshold("High", 50, 70);
        health.AddThreshold("Very High", 70, 100);

        typeAdvantage.AddThreshold("Disadvantage", 0, 1);
        typeAdvantage.AddThreshold("Neutral", 1, 2);
        typeAdvantage.AddThreshold("Advantage", 2, 3);

        // Type Advantage - skip earth
        float opponentTypeAdvantage = 0;
        // Sums the opponent's multiplier against each of the AI creature's skills at indexes 1 to
        // 4, so skills needs at least five entries. The second loop does the same the other way
        // round.
        for (int i = 1; i < 5; i++)
        {
            opponentTypeAdvantage += currentCreature.opponentCreature.CalculateSkillMultiplier(currentCreature.creatureInfo.skills[i].skillType);
        }

        float aiTypeAdvantage = 0;
        for (int i = 1; i < 5; i++)
        {
            aiTypeAdvantage += currentCreature.CalculateSkillMultiplier(currentCreature.opponentCreature.creatureInfo.skills[i].skillType);
        }

        // The three outcomes set 2, 0 and 1, the low ends of the "Advantage", "Disadvantage" and
        // "Neutral" bands. With multiplier sums of 5 for the opponent and 4 for the AI, the value
        // becomes 2.
        if (opponentTypeAdvantage > aiTypeAdvantage)
        {
            typeAdvantage.value = 2;
        }
        else if (opponentTypeAdvantage < aiTypeAdvantage)
        {
            typeAdvantage.value = 0;
        }
        else
        {
            typeAdvantage.value = 1;
        }
    }

    /// <summary>
    /// Builds the candidate actions. AddTrigger ties an event to a fact and a slash-separated list
    /// of that fact's status names. Skill-based actions are added only when the creature has a
    /// skill of that medium, so a creature without melee skills never gets melee events. Repeated
    /// entries for the same action add weight: event1 and event2 together give moving towards the
    /// opponent 10 pool slots when distance is Medium or more.
    /// </summary>
    private void InitialiseEvents()
    {
        if(aiEvents != null)
        {
            aiEvents.Clear();
        }

        aiEvents = new List<AIEvent>();

        // Move Towards Opponent
        AIEvent event1 = new AIEvent(currentCreature.MoveTowardsOpponentEvent, 5);
        event1.AddTrigger(distance, "Very High/High/Medium");
        aiEvents.Add(new AIEvent(event1));

        // Dash towards Opponent
        AIEvent event11 = new AIEvent(currentCreature.DashTowardsEvent, 3);
        event11.AddTrigger(distance, "Very High/High/Medium");
        aiEvents.Add(new AIEvent(event11));

        // Move Towards Opponent
        AIEvent event2 = new AIEvent(currentCreature.MoveTowardsOpponentEvent, 5);
        event2.AddTrigger(distance, "Very High/High/Medium");
        aiEvents.Add(new AIEvent(event2));

        if(currentCreature.HasSkillOfType(SkillMedium.Melee))
        {
            AIEvent event3 = new AIEvent(currentCreature.MoveTowardsOpponentEvent, 5);
            event3.AddTrigger(distance, "Very High/High/Medium/Low");
            event3.AddTrigger(aggression, "Very High/High/Medium");
            aiEvents.Add(new AIEvent(event3));

            AIEvent event4 = new AIEvent(currentCreature.MoveTowardsOpponentEvent, 5);
            event4.AddTrigger(typeAdvantage, "Advantage");
            aiEvents.Add(new AIEvent(event4));

            AIEvent event5 = new AIEvent(currentCreature.MoveTowardsOpponentEvent, 5);
            event5.AddTrigger(aggression, "Very High");
            aiEvents.Add(new AIEvent(event5));

            // Melee Attack events
            AIEvent event6 = new AIEvent(currentCreature.MeleeEvent, 5);
            event6.AddTrigger(distance, "Very Low");
            event6.AddTrigger(aggression, "Very High");
            aiEvents.Add(new AIEvent(event6));

            // Priority 10 gives this close-range attack the same weight as the dodge events below.
            // If it and event21 are the only triggered events, each is picked half the time.
            AIEvent event9 = new AIEvent(currentCreature.MeleeEvent, 10);
            event9.AddTrigger(distance, "Very Low");
            aiEvents.Add(new AIEvent(event9));

            AIEvent event10 = new AIEvent(currentCreature.MeleeEvent, 5);
            event10.AddTrigger(distance, "Very Low");
            event10.AddTrigger(aggression, "Very High/High");
            aiEvents.Add(new AIEvent(event10));

            AIEvent event33 = new AIEvent(currentCreature.MeleeEvent, 5);
            event33.AddTrigger(distance, "Low");
            event33.AddTrigger(intelligence, "Very Low");
            aiEvents.Add(new AIEvent(event33));
        }

        // Projectile Events
        if (currentCreature.HasSkillOfType(SkillMedium.Projectile))
        {
            AIEvent event7 = new AIEvent(currentCreature.ProjectileEvent, 5);
            event7.AddTrigger(distance, "Very High/High/Medium");
            aiEvents.Add(new AIEvent(event7));

            AIEvent event9 = new AIEvent(currentCreature.ProjectileEvent, 5);
            event9.AddTrigger(distance, "Very High/High/Medium/Low");
            event9.AddTrigger(aggression, "Very High/High");
            aiEvents.Add(new AIEvent(event9));
        }

        // Area of effect skills
        if (currentCreature.HasSkillOfType(SkillMedium.AreaOfEffect))
        {
            AIEvent event39 = new AIEvent(currentCreature.AreaOfEffectEvent, 5);
            event39.AddTrigger(distance, "Low/Very Low");
            aiEvents.Add(new AIEvent(event39));

            AIEvent event40 = new AIEvent(currentCreature.AreaOfEffectEvent, 5);
            event40.AddTrigger(distance, "Very High/High/Medium/Low");
            event40.AddTrigger(aggression, "Very High/High");
            aiEvents.Add(new AIEvent(event40));
        }

        // Wall Events
        if (currentCreature.HasSkillOfType(SkillMedium.Wall))
        {
            AIEvent event13a = new AIEvent(currentCreature.WallEvent, 5);
            event13a.AddTrigger(distance, "High/Medium");
            aiEvents.Add(new AIEvent(event13a));

            AIEvent event13 = new AIEvent(currentCreature.WallEvent, 5);
            event13.AddTrigger(aggression, "Medium/Low/Very Low");
            event13.AddTrigger(distance, "High/Medium");
            aiEvents.Add(new AIEvent(event13));

            AIEvent event14 = new AIEvent(currentCreature.WallEvent, 5);
            event14.AddTrigger(typeAdvantage, "Disadvantage");
            event14.AddTrigger(distance, "High/Medium");
            aiEvents.Add(new AIEvent(event14));
        }

        // Evade events
        if (currentCreature.HasSkillOfType(SkillMedium.Evade))
        {
            AIEvent event15 = new AIEvent(currentCreature.EvadeEvent, 5);
            event15.AddTrigger(distance, "Low");
            aiEvents.Add(new AIEvent(event15));

            AIEvent event16 = new AIEvent(currentCreature.EvadeEvent, 5);
            event16.AddTrigger(dangerDistance, "Low");
            aiEvents.Add(new AIEvent(event16));

            AIEvent event17 = new AIEvent(currentCreature.EvadeEvent, 5);
            event17.AddTrigger(aggression, "Medium/Low/Very Low");
            aiEvents.Add(new AIEvent(event17));
        }

        // Buff Events
        if (currentCreature.HasSkillOfType(SkillMedium.Buff))
        {
            AIEvent event18 = new AIEvent(currentCreature.BuffEvent, 5);
            aiEvents.Add(new AIEvent(event18));
        }

        // Debuff Events
        if (currentCreature.HasSkillOfType(SkillMedium.Debuff))
        {
            AIEvent event19 = new AIEvent(currentCreature.DebuffEvent, 5);
            aiEvents.Add(new AIEvent(event19));
        }

        // Waiting carries only 3 slots. At long range with low aggression it competes with the 10
        // slots from event1 and event2 and the 3 from dashing, so it is picked 3 times in 16.
        AIEvent event20 = new AIEvent(currentCreature.WaitEvent, 3);
        event20.AddTrigger(distance, "Very High/High/Medium");
        event20.AddTrigger(aggression, "Very Low/Low");
        aiEvents.Add(new AIEvent(event20));

        // Avoid/Dodge Events
        AIEvent event21 = new AIEvent(currentCreature.DodgeEvent, 10);
        event21.AddTrigger(dangerDistance, "Low");
        aiEvents.Add(new AIEvent(event21));

        AIEvent event321 = new AIEvent(currentCreature.DodgeEvent, 10);
        event321.AddTrigger(dangerDistance, "Low");
        event321.AddTrigger(intelligence, "Very High/High/Medium");
        aiEvents.Add(new AIEvent(event321));

        AIEvent event30 = new AIEvent(currentCreature.RandomLocationEvent, 3); // The priority for this isn't high enough to override a melee attack, even if there is one available.
        event30.AddTrigger(nearestNegativePlinth, "Low/Very Low");
        aiEvents.Add(new AIEvent(event30));

        AIEvent event31 = new AIEvent(currentCreature.RandomLocationEvent, 3);
        event31.AddTrigger(aggression, "Very Low/Low");
        aiEvents.Add(new AIEvent(event31));

        AIEvent event311 = new AIEvent(currentCreature.WaitEvent, 3);
        event311.AddTrigger(distance, "Medium/Low");
        event311.AddTrigger(intelligence, "Low/Very Low");
        aiEvents.Add(new AIEvent(event311));

        AIEvent event32 = new AIEvent(currentCreature.WaitEvent, 3);
        event32.AddTrigger(nearestPositivePlinth, "Very Low");
        event32.AddTrigger(intelligence, "High/Very High");
        aiEvents.Add(new AIEvent(event32));
    }


    /// <summary>
    /// Entry point called by ArenaController with the opponent creature. The order matters: facts
    /// read currentCreature, events reference the fact objects, and SetReactionTime reads
    /// aggression.value. Each call starts another MakeDecisions coroutine.
    /// </summary>
    public void StartAiPlayer(Creature nextAICreature)
    {
        currentCreature = nextAICreature.GetComponent<AiCreature>();
        InitialiseFacts();
        InitialiseEvents();
        SetReactionTime();

        StartCoroutine(MakeDecisions());
    }

    /// <summary>
    /// Maps aggression to the delay between decisions. A value of 1 or less gives 0.3 s, above 1
    /// gives 0.2 s and above 1.1 gives 0.1 s, so 1.05 yields 0.2 and 1.5 yields 0.1.
    /// </summary>
    void SetReactionTime()
    {
        reactionTime = 0.3f;

        if (aggression.value > 1)
        {
            reactionTime = 0.2f;
        }

        if (aggression.value > 1.1f)
        {
            reactionTime = 0.1f;
        }
    }

    /// <summary>
    /// Runs once per frame for as long as AiEnabled stays true. If it is false when the coroutine
    /// starts, the coroutine ends at once, and only a new StartAiPlayer call restarts it.
    /// </summary>
    IEnumerator MakeDecisions()
    {

        _reactionTimer = 0;

        while (AiEnabled)
        {
            if (arenaController.matchController.matchState == MatchState.RoundInProgress)
            {
                // Facts are refreshed every frame, even in TryBeforeYouBuy matches where no
                // decision is made, so the interrupt check below sees current distances.
                UpdateFacts();

                // A knockback always ends the current job, while a threat reported by
                // CheckInterrupt does so only when the creature is interruptable. Setting
                // jobFinished lets the decision branch below run again.
                if ((CheckInterrupt() && currentCreature.interruptable) || currentCreature.creatureState == Creature.CreatureState.GettingKnockedBack)
                {
                    currentCreature.jobFinished = true;

                    if (currentCreature.currentJob != null) currentCreature.currentJob.kill();
                }

                // Restarting the timer makes the AI wait a full reaction time after the knockback
                // ends before it chooses again.
                if(currentCreature.creatureState == Creature.CreatureState.GettingKnockedBack) _reactionTimer = 0;

                if (arenaController.matchInfo.matchType != MatchType.TryBeforeYouBuy)
                {
                    // The timer grows only while the creature is idle, and it is tested before
                    // this frame's time is added. At 60 frames per second, a 0.1 s reaction time
                    // fires on roughly the seventh or eighth idle frame.
                    if (currentCreature.jobFinished && currentCreature.creatureState != Creature.CreatureState.GettingKnockedBack)
                    {
                        if (_reactionTimer > reactionTime)
                        {
                            CheckAndFireEvents();
                            _reactionTimer = 0;
                        }

                        _reactionTimer += Time.deltaTime;
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Builds a weighted pool from every event whose triggers currently hold, then draws from it.
    /// For example, one triggered priority 5 event and one triggered priority 10 event give a pool
    /// of 15, with chances of 1 in 3 and 2 in 3. If nothing triggers, no job is assigned and the
    /// creature stays idle until a later decision.
    /// </summary>
    void CheckAndFireEvents()
    {
        _eventsToFire.Clear();

        for (int i = 0; i < aiEvents.Count; i++)
        {
            if (aiEvents[i].TriggersOn())
            {
                for (int j = 0; j < aiEvents[i].priority; j++)
                {
                    _eventsToFire.Add(aiEvents[i]);
                }
            }
        }

        if(displayAIdecisions)
        {
            UnityEngine.Debug.Log("Potential events:");
        }        

        _varietyOfEvents.Clear();

        for(int i = 0; i < _eventsToFire.Count; i++)
        {
            // IndexOf compares delegates by equality, and two delegates for the same method on the
            // same creature are equal, so every MoveTowardsOpponentEvent entry counts as one kind.
            if (_varietyOfEvents.IndexOf(_eventsToFire[i].aiDelegate) == -1)
            {
                _varietyOfEvents.Add(_eventsToFire[i].aiDelegate);
                if (displayAIdecisions)
                {
                    UnityEngine.Debug.Log(_eventsToFire[i].aiDelegate.Method.ToString());
                }                
            }
        }

        if (_eventsToFire.Count > 0)
        {
            // We loop through in case the fire twice in a row, this helps variety.
            AIEvent selectedEvent;

            // Redraws while the pick repeats the previous action, but only when the pool holds
            // some other action. That other action is in the pool, so the loop ends. With a single
            // kind of action, the repeat is accepted.
            do
            {
                selectedEvent = _eventsToFire[Random.Range(0, _eventsToFire.Count)];
            }
            while (selectedEvent.aiDelegate == lastFunction && _varietyOfEvents.Count > 1);

            if(displayAIdecisions)
            {
                UnityEngine.Debug.Log("<color=red>" + selectedEvent.aiDelegate.Method.ToString() + " " + intelligence.value + " " + aggression.value + "</color>");
            }

            // Invokes the chosen action and hands its result to a new Job, which becomes the
            // creature's current job; MakeDecisions kills that job on an interrupt.
            currentCreature.currentJob = new Job(selectedEvent.aiDelegate.Invoke(), true);

            lastFunction = selectedEvent.aiDelegate;
        }
    }

    void UpdateFacts()
    {
        // Squared distance, which skips the square root; dangerDistance below is measured the same
        // way.
        distance.value = (currentCreature.transform.position - currentCreature.opponentCreature.transform.position).sqrMagnitude;
        health.value = currentCreature.creatureInfo.stats.energy;

        // Only the first entry after sorting is measured, so the order SortOpponentSkills leaves
        // decides which threat counts.
        currentCreature.SortOpponentSkills();

        if (currentCreature.opponentSkills.Count > 0)
        {
            dangerDistance.value = (currentCreature.transform.position - currentCreature.opponentSkills[0].transform.position).sqrMagnitude;
        }
        else
        {
            // With no opponent skills, 8 places the danger fact well outside the 0 to 1 "Low"
            // band, so the danger-based dodge and evade events stay off.
            dangerDistance.value = 8;
        }
    }

    /// <summary>
    /// Reports whether any event's facts changed, stopping at the first one that did.
    /// </summary>
    bool FactsChanged()
    {
        for (int i = 0; i < aiEvents.Count; i++)
        {
            if (aiEvents[i].FactsChanged())
            {
                return true;
            }
        }

        return false;
    }



    /// <summary>
    /// Signals an interrupt only when CheckStatusChange reports a change and the new status is the
    /// most urgent band: a threat in the "Low" danger band or the opponent in the "Very Low"
    /// distance band. When the danger check returns true, distance.CheckStatusChange is not called
    /// that frame.
    /// </summary>
    bool CheckInterrupt()
    {
        if (dangerDistance.CheckStatusChange())
        {
            if (dangerDistance.GetStatus() == "Low")
            {
                return true;
            }
        }

        if (distance.CheckStatusChange())
        {
            if (distance.GetStatus() == "Very Low")
            {
                return true;
            }
        }

        return false;
    }
}
