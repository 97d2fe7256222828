using System.Collections.Generic;

// A fact the AI player knows about the battle: a value and named ranges of it (thresholds).
// The fact holds every status whose range (ends included) holds the value; a value outside all ranges counts as the nearest one.
[System.Serializable]
public class AIFact
{
    public float value;

    class Threshold
    {
        public string status;
        public float min;
        public float max;
    }

    List<Threshold> _thresholds = new List<Threshold>();
    string _lastStatus;

    // Adding a status again only moves its range, so facts set up before each creature don't pile up.
    public void AddThreshold(string status, float min, float max)
    {
        for (int i = 0; i < _thresholds.Count; i++)
        {
            if (_thresholds[i].status == status)
            {
                _thresholds[i].min = min;
                _thresholds[i].max = max;
                return;
            }
        }

        Threshold threshold = new Threshold();
        threshold.status = status;
        threshold.min = min;
        threshold.max = max;
        _thresholds.Add(threshold);
    }

    public bool HasStatus(string status)
    {
        bool inAnyRange = false;

        for (int i = 0; i < _thresholds.Count; i++)
        {
            if (value >= _thresholds[i].min && value <= _thresholds[i].max)
            {
                if (_thresholds[i].status == status)
                {
                    return true;
                }
                inAnyRange = true;
            }
        }

        return !inAnyRange && NearestStatus() == status;
    }

    // The first status (in the order added) whose range holds the value; null when the fact has no thresholds.
    public string GetStatus()
    {
        for (int i = 0; i < _thresholds.Count; i++)
        {
            if (value >= _thresholds[i].min && value <= _thresholds[i].max)
            {
                return _thresholds[i].status;
            }
        }

        return NearestStatus();
    }

    // True when the status differs from the one seen at the last check.
    public bool CheckStatusChange()
    {
        string status = GetStatus();
        bool changed = status != _lastStatus;
        _lastStatus = status;
        return changed;
    }

    string NearestStatus()
    {
        string nearest = null;
        float nearestDistance = float.MaxValue;

        for (int i = 0; i < _thresholds.Count; i++)
        {
            float distance = value < _thresholds[i].min ? _thresholds[i].min - value : value - _thresholds[i].max;

            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearest = _thresholds[i].status;
            }
        }

        return nearest;
    }
}
