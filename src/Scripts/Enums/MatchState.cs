/*
 * Match phases from PreMatch to PostMatch, including a paused tutorial state.
 */
using UnityEngine;

public enum MatchState
{
	PreMatch, RoundCountdown, RoundInProgress, BetweenRounds, TutorialPaused, PostMatch
}
