/*
 * Creature count options for a match: Single, Double or Team.
 */
using UnityEngine;

public enum MatchCreatureCount
{
    Single, Double, Team
}
