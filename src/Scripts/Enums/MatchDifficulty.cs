/*
 * Match difficulty tiers, with values rising from Beginner at 0 to Pro at 2.
 */
using UnityEngine;

public enum MatchDifficulty
{
	Beginner, SemiPro, Pro
}
