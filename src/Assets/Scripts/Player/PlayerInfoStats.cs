[System.Serializable]
public class PlayerInfoStats
{
	public int wins;
	public int draws;
	public int losses;
	public int winPoints;
	public float level;					// whole part is the level, the fraction the way to the next
	public int levelPoints;
	public int numberOfPlaySessions;
	public float timeSpentInCustomiser;	// seconds
	public float timeSpentInBattle;		// seconds
}
