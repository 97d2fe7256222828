/*
 * Serializable league state: the player and opponents, the player's fixtures by week, and each
 * round's pairings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LeagueInfo : TournamentInfo{

    public LeagueTeam playerTeam;
    public int matchNumber;

    public List<LeagueTeam> opponents;

    public MatchOverview[] matches;
    public OpponentMatch[][] leagueTurns;
}
