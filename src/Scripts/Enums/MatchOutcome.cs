/*
 * Possible match results; Draw is 0, so a default value reads as a draw.
 */
using UnityEngine;

public enum MatchOutcome
{
	Draw, PlayerWin, OpponentWin
}
