/*
 * Serializable snapshot of one player's profile: DNA balances and totals, flags, creatures,
 * options, unlocks and arena ratings, plus a PrizeType enum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Because this is a struct, assigning it copies the value fields, but the creatures array and the
/// lists stay shared between copies.
/// </summary>
[Serializable]
public struct PlayerInfoSave
{
	public Language language;
	public string playerName;
	public int xDNA;
	public int yDNA;
	public int zDNA;
	public bool inClub;
	public int elementalMinerals;

	public PlayerInfoStats stats;

	public int currentCreatureID;
	public CreatureInfo[] creatures;
	public List<CreatureInfo> playerCreatures;

	public OptionsData optionsData;

    public UnlockedItemsData unlockedItemData;
	public List<ArenaData> arenaRatings;

	public bool completedTutorial;
	public bool completedCustomisingTutorial;
	public bool completedRandomCreatureTutorial;
	public bool completedAfterTutorialTalk;
    public bool secondCreatureUnlocked;
    public bool thirdCreatureUnlocked;
    public int battleCount;

    public int totalXDNA;
    public int totalYDNA;
    public int totalZDNA;

}

public enum PrizeType
{
    Item,
    DNA
}
