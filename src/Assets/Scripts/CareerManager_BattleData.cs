/*
 * Defines the team records used by league, cup and super cup play, plus the state of a tournament.
 * The base Team sets its AI aggression and intelligence from a difficulty level, and every
 * subclass inherits that.
 */
using UnityEngine;

public class Team
{
    public string name;

    public float intelligence;
    public float aggression;

    /// <summary>
    /// Beginner gets aggression 0 and intelligence from 0 to 1; SemiPro gets aggression 1 and
    /// intelligence from 3 to 4; Pro gets aggression from 1 to 2 and intelligence from 4.1 to 5.
    /// Any other difficulty leaves both values as they were.
    /// </summary>
    public void SetDifficulty(MatchDifficulty difficulty)
    {
        switch (difficulty)
        {
            case MatchDifficulty.Beginner:
                aggression = 0;
                intelligence = Random.Range(0f, 1f);
                break;
            case MatchDifficulty.SemiPro:
                aggression = 1;
                intelligence = Random.Range(3f, 4f);
                break;
            case MatchDifficulty.Pro:
                aggression = Random.Range(1f, 2f);
                intelligence = Random.Range(4.1f, 5f);
                break;
        }
    }
}
[System.Serializable]
public class LeagueTeam : Team
{
    public CreatureInfo creature;

    public int points;

    public int wonMatches;
    public int lostMatches;
}
[System.Serializable]
public class CupTeam : Team
{
    public bool stillInCup;
}
[System.Serializable]
public class SuperCupTeam : Team
{
    public bool stillInCup;

    public int points;

    public int wonMatches;
    public int lostMatches;

    public int positionInOpponents;
}
[System.Serializable]
public class TournamentInfo
{
    public int NOPPONENTS;
    public CupStage currentStage;
    public string name;
    public bool homeMatch;
}
