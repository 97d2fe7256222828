using System.Collections;
using System.Collections.Generic;

// Something the AI player can do (a coroutine of its creature) and the facts that call for it.
// It triggers when every trigger's fact holds one of that trigger's statuses; an event with no trigger always does.
public class AIEvent
{
    public delegate IEnumerator AIDelegate();

    public AIDelegate aiDelegate;
    public int priority;

    class Trigger
    {
        public AIFact fact;
        public string[] statuses;
        public string lastStatus;
    }

    List<Trigger> _triggers = new List<Trigger>();

    public AIEvent(AIDelegate aiDelegate, int priority)
    {
        this.aiDelegate = aiDelegate;
        this.priority = priority;
    }

    public AIEvent(AIEvent other) : this(other.aiDelegate, other.priority)
    {
        for (int i = 0; i < other._triggers.Count; i++)
        {
            AddTrigger(other._triggers[i].fact, other._triggers[i].statuses);
        }
    }

    // statuses: one or more of the fact's statuses, split by '/', e.g. "Very High/High/Medium".
    public void AddTrigger(AIFact fact, string statuses)
    {
        AddTrigger(fact, statuses.Split('/'));
    }

    void AddTrigger(AIFact fact, string[] statuses)
    {
        Trigger trigger = new Trigger();
        trigger.fact = fact;
        trigger.statuses = statuses;
        _triggers.Add(trigger);
    }

    public bool TriggersOn()
    {
        for (int i = 0; i < _triggers.Count; i++)
        {
            bool holds = false;

            for (int s = 0; s < _triggers[i].statuses.Length; s++)
            {
                if (_triggers[i].fact.HasStatus(_triggers[i].statuses[s]))
                {
                    holds = true;
                    break;
                }
            }

            if (!holds)
            {
                return false;
            }
        }

        return true;
    }

    // True when the status of one of this event's facts changed since this event last asked.
    public bool FactsChanged()
    {
        bool changed = false;

        for (int i = 0; i < _triggers.Count; i++)
        {
            string status = _triggers[i].fact.GetStatus();

            if (status != _triggers[i].lastStatus)
            {
                _triggers[i].lastStatus = status;
                changed = true;
            }
        }

        return changed;
    }
}
