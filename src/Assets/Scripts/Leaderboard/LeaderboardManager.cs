/*
 * Holds leaderboard row slots and row colours; enabling it clears the retrieved and posted flags,
 * and Update calls PopulateLeaderboard only while retrieved is set and posted is not.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour
{
	public int nLeaderboardElements = 20;
	public LeaderboardElement[] leaderboardElements;
	public Color32 playerTeamBgColour;
	public Color32 othersBgColour;

	private bool retreived;
	private bool posted;

	void OnEnable()
	{
		GetPlayerLeaderboard();
	}

	public void GetPlayerLeaderboard()
	{
		retreived = false;
		posted = false;
	}

	public void GetTopScorerLeaderboard()
	{
	}

	void Update()
	{
		if(!posted && retreived)
		{
			PopulateLeaderboard();
		}
	}
	
	void PopulateLeaderboard()
	{
	}
}
