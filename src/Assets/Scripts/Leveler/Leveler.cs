/*
 * Maps XP to level as floor(0.125 × √XP) + 1 and back; 64 XP gives level 2, and GetXPForLevel(2)
 * returns 64.
 */
using UnityEngine;

public static class Leveler {
	static float factor = 0.125f;
	static float victoryFactor = 150f;
	
	public static int GetLevelFromXP(int currentXP)
	{
		return Mathf.FloorToInt(factor * Mathf.Sqrt(currentXP)) + 1;
	}
	
	public static int GetXPForLevel(int level)
	{
		level -= 1;
		return Mathf.FloorToInt((level * level) / (factor * factor));
	}
	
	public static int GetVictoryXPForLevel(int level)
	{
		return GetXPForLevel(2) + (int)(Mathf.Sqrt(level) * victoryFactor);
	}
}
