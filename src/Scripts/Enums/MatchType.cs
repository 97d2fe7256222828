/*
 * Match categories with explicit values 0 to 5, so reordering the members leaves their numbers
 * unchanged.
 */
using UnityEngine;


public enum MatchType
{
	Career = 0,
	Battle = 1,
	Multiplayer = 2,
	Tutorial = 3,
	TestMode = 4,
    TryBeforeYouBuy = 5
}
