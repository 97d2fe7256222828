/*
 * Runs a 32-team cup inside the career: six group turns in eight groups of four, then last 16,
 * quarter-finals, semis and a final. SetupSuperCup marks the cup's days in the calendar and resets
 * state; SetOpponents then creates the opponents and, through SetupMatches and SetGroupsFixtures,
 * builds every turn's fixtures and the player's own MatchOverview list. Teams are referred to by
 * their index in opponents, with 40 standing for the player's team when the player is qualified.
 * Group wins add points, UpdateTables sorts each group, SetLast16 draws the bracket from the top
 * two of each group, and UpdateEliminationStages with the Randomise methods advance each knockout
 * round, keeping the player at index 0 of every round list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Serializable cup state; every list of ints and every team1/team2 in it indexes opponents, except
/// 40, which marks the player's team.
/// </summary>
[Serializable]
public class SuperCupInfo: TournamentInfo
{
	/// <summary>
	/// Kept apart from opponents, which holds 31 teams when the player is qualified and 32
	/// otherwise.
	/// </summary>
	public SuperCupTeam playerTeam;
	public List<SuperCupTeam> opponents;

	/// <summary>
	/// The player's fixtures, one per NMATCHES slot; slots 0–5 are group turns and carry the group
	/// opponent's index.
	/// </summary>
	public MatchOverview[] matches;
	/// <summary>
	/// Indexed [turn][group][matchup]: 6 turns, 8 groups, 2 matchups per group per turn.
	/// </summary>
	public OpponentMatch[][][] superCupTurn;
	/// <summary>
	/// Selects the current row of superCupTurn and matches; SetupSuperCup resets it to 0.
	/// </summary>
	public int nGroupTurn;

	/// <summary>
	/// Draw order of each round: entries (0,1), (2,3) and so on play each other, and the player
	/// sits at index 0 while still in the cup.
	/// </summary>
	public List<int> last16;
	public List<int> quarterfinals;
	public List<int> semifinals;
	public List<int> finals;
}

public class SuperCupManager:MonoBehaviour
{

	/// <summary>
	/// Six group slots plus four knockout slots; sizes matches and drives the calendar loop.
	/// </summary>
	const int NMATCHES=10;
	const int STARTINGWEEK=1;
	SuperCupInfo superCupInfo;
	/// <summary>
	/// One row per group, each of 4 teams sorted by points; rebuilt on every UpdateTables call.
	/// </summary>
	public SuperCupTeam[][] groupTables;
	public CareerManager careerManager;

	/// <summary>
	/// Writes SuperCup into calendar[week][slot], using currentStage as a cursor. Trace: i = 0–5
	/// fill weeks 1–6 alternating slots 3 and 4; i = 6–9 fill week 10 slot 3, week 13 slot 4, week
	/// 16 slot 3 and week 19 slot 3. The calendar must have at least 20 weeks and 5 slots.
	/// </summary>
	public void SetupSuperCup (EventVariety[][] calendar)
	{
		superCupInfo = new SuperCupInfo ();
		// 31 opponents plus the player fill 8 groups of 4; SetOpponents creates one extra team
		// when the player is not qualified.
		superCupInfo.NOPPONENTS = 31;
		superCupInfo.currentStage = CupStage.Group;
		superCupInfo.name = gameObject.name;

		superCupInfo.playerTeam = new SuperCupTeam ();
		superCupInfo.playerTeam.points = 0;
		superCupInfo.playerTeam.wonMatches = 0;
		superCupInfo.playerTeam.lostMatches = 0;
		superCupInfo.playerTeam.stillInCup = true;

		for (int i=0; i<NMATCHES; i++) {
			if (superCupInfo.currentStage == CupStage.Group) {
				if (i % 2 == 0) {
					calendar [STARTINGWEEK + i] [3] = EventVariety.SuperCup;
				} else {
					calendar [STARTINGWEEK + i] [4] = EventVariety.SuperCup;
					// The sixth group match (i == 5) ends the group phase, so the next iteration
					// writes the last-16 day.
					if (i == 5) {
						superCupInfo.currentStage = CupStage.Last16;
					}
				}
			} else {
				switch (superCupInfo.currentStage) {
				case CupStage.Last16:
					// Knockout weeks are fixed offsets from NMATCHES, not STARTINGWEEK + i.
					calendar [NMATCHES] [3] = EventVariety.SuperCup;
					superCupInfo.currentStage = CupStage.QuarterFinals;
					break;
				case CupStage.QuarterFinals:
					calendar [NMATCHES + 3] [4] = EventVariety.SuperCup;
					superCupInfo.currentStage = CupStage.Semis;
					break;
				case CupStage.Semis:
					calendar [NMATCHES + 6] [3] = EventVariety.SuperCup;
					superCupInfo.currentStage = CupStage.Final;
					break;
				case CupStage.Final:
					calendar [NMATCHES + 9] [3] = EventVariety.SuperCup;
					break;
				}
			}
		}
		// Undoes the cursor use above, which left the stage at Final.
		superCupInfo.currentStage = CupStage.Group;
		superCupInfo.nGroupTurn = 0;
	}

	public void SetOpponents (MatchDifficulty difficulty)
	{
		superCupInfo.opponents = new List<SuperCupTeam> ();
		// A qualified player takes a group slot, so 31 teams are created; otherwise 32 opponents
		// fill all eight groups.
		if (careerManager.IsPlayerQualifiedSuperCup ()) {
			for (int i = 0; i < superCupInfo.NOPPONENTS; i++) {
				SuperCupTeam team = new SuperCupTeam ();
				team.name = careerManager.battleController.creatureNameGenerator.GetRandomName ();
				team.SetDifficulty (difficulty);
				team.stillInCup = true;
				superCupInfo.opponents.Add (team);
			}
		} else {
			for (int i = 0; i < superCupInfo.NOPPONENTS+1; i++) {
				SuperCupTeam team = new SuperCupTeam ();
				team.name = careerManager.battleController.creatureNameGenerator.GetRandomName ();
				team.SetDifficulty (difficulty);
				team.stillInCup = true;
				superCupInfo.opponents.Add (team);
			}
		}
		SetupMatches ();
	}

	void SetupMatches ()
	{
		SetGroupsFixtures ();
		// Home flag alternates from true: slots 0, 2 and 4 are home, 1, 3 and 5 away. From slot 6
		// on, the stored flag stays true, but the forced false still draws an away arena for each
		// knockout slot.
		bool homeMatch=true;
		for (int i=0; i<superCupInfo.matches.Length; i++) {
			if (superCupInfo.matches [i] == null) {
				superCupInfo.matches [i] = new MatchOverview ();
			}
			superCupInfo.matches [i].homeMatch = homeMatch;
			if (i >= 6) {
				homeMatch = false;
			}
			if (!homeMatch) {
				superCupInfo.matches [i].awayArenaID = RandomiseArena ();
			}

			homeMatch = !homeMatch;
		}
	}

	void SetGroupsFixtures ()
	{
		// groups is the number of turns (6) and groupsize the number of groups, (31 + 1) / 4 = 8;
		// each group plays 2 matchups per turn.
		int turns=NMATCHES;
		int groups=6;
		int groupsize=(superCupInfo.NOPPONENTS + 1) / 4;
		int groupMatchups=2;

		superCupInfo.matches = new MatchOverview[turns];
		superCupInfo.superCupTurn = new OpponentMatch[groups][][];
		superCupInfo.superCupTurn [0] = new OpponentMatch[groupsize][];
		for (int j=0; j<groupsize; j++) {
			superCupInfo.superCupTurn [0] [j] = new OpponentMatch[groupMatchups];
			for (int k=0; k<groupMatchups; k++) {
				if (careerManager.IsPlayerQualifiedSuperCup ()) {
					if (superCupInfo.matches [k] == null) {
						superCupInfo.matches [k] = new MatchOverview ();
					}
					// Qualified group 0 holds the player (40) and opponents 0, 1 and 2; turn 0
					// pairs 40–1 and 0–2, and opponent 1 becomes the player's first match.
					if (j == 0) {
						if (k == 0) {
							superCupInfo.superCupTurn [0] [j] [k].team1 = 40;
							superCupInfo.superCupTurn [0] [j] [k].team2 = k + groupMatchups - 1;
							superCupInfo.matches [0].opponent = superCupInfo.superCupTurn [0] [j] [k].team2;
						} else {
							superCupInfo.superCupTurn [0] [j] [k].team1 = k - 1;
							superCupInfo.superCupTurn [0] [j] [k].team2 = k + groupMatchups - 1;
						}
					} else {
						// Groups after the first are shifted down by one index because the player
						// takes a slot: group 1 is 3–5 and 4–6, and group 7 ends at 30.
						if (k == 0) {
							superCupInfo.superCupTurn [0] [j] [k].team1 = j * 4 - 1;
							superCupInfo.superCupTurn [0] [j] [k].team2 = j * 4 + 1;
						} else {
							superCupInfo.superCupTurn [0] [j] [k].team1 = j * 4;
							superCupInfo.superCupTurn [0] [j] [k].team2 = j * 4 + 2;
						}
					}
				} else {
					// Without the player, group j holds 4j to 4j+3, paired 4j–4j+2 and 4j+1–4j+3.
					if (k == 0) {
						superCupInfo.superCupTurn [0] [j] [k].team1 = j * 4;
						superCupInfo.superCupTurn [0] [j] [k].team2 = j * 4 + 2;
					} else {
						superCupInfo.superCupTurn [0] [j] [k].team1 = j * 4 + 1;
						superCupInfo.superCupTurn [0] [j] [k].team2 = j * 4 + 3;
					}
				}
			}
		}

		// Each turn rotates the previous one while team1 of matchup 0 stays fixed. For group
		// {A,B,C,D}: turn 0 A–C, B–D; turn 1 A–D, C–B; turn 2 A–B, D–C; turn 3 repeats turn 0. Six
		// turns therefore give each pair two meetings.
		for (int i=1; i<superCupInfo.superCupTurn.Length; i++) {
			superCupInfo.superCupTurn [i] = new OpponentMatch[groupsize][];
			for (int j=0; j<groupsize; j++) {
				superCupInfo.superCupTurn [i] [j] = new OpponentMatch[groupMatchups];
				for (int k=0; k<groupMatchups; k++) {
					if (careerManager.IsPlayerQualifiedSuperCup ()) {
						if (superCupInfo.matches [i] == null) {
							superCupInfo.matches [i] = new MatchOverview ();
						}
						if (k == 0) {
							if (j == 0) {
								superCupInfo.superCupTurn [i] [j] [k].team1 = 40;
								// Keeps the player in matchup 0 of group 0 and records the rotated
								// opponent in that turn's MatchOverview.
								superCupInfo.superCupTurn [i] [j] [k].team2 = superCupInfo.superCupTurn [i - 1] [j] [k + 1].team2;
								superCupInfo.matches [i].opponent = superCupInfo.superCupTurn [i] [j] [k].team2;
							} else {
								superCupInfo.superCupTurn [i] [j] [k].team1 = superCupInfo.superCupTurn [i - 1] [j] [k].team1;
								superCupInfo.superCupTurn [i] [j] [k].team2 = superCupInfo.superCupTurn [i - 1] [j] [k + 1].team2;
							}
						} else {
							superCupInfo.superCupTurn [i] [j] [k].team1 = superCupInfo.superCupTurn [i - 1] [j] [k - 1].team2;
							superCupInfo.superCupTurn [i] [j] [k].team2 = superCupInfo.superCupTurn [i - 1] [j] [k].team1;
						}
					} else {
						if (k == 0) {
							superCupInfo.superCupTurn [i] [j] [k].team1 = superCupInfo.superCupTurn [i - 1] [j] [k].team1;
							superCupInfo.superCupTurn [i] [j] [k].team2 = superCupInfo.superCupTurn [i - 1] [j] [k + 1].team2;
						} else {
							superCupInfo.superCupTurn [i] [j] [k].team1 = superCupInfo.superCupTurn [i - 1] [j] [k - 1].team2;
							superCupInfo.superCupTurn [i] [j] [k].team2 = superCupInfo.superCupTurn [i - 1] [j] [k].team1;
						}
					}
				}
			}
		}
	}

	public void SetSuperCupInfo (SuperCupInfo info)
	{
		superCupInfo = info;
	}

	public SuperCupInfo GetSuperCupInfo ()
	{
		return superCupInfo;
	}

	public CupStage GetCurrentCupStage ()
	{
		return superCupInfo.currentStage;
	}

	/// <summary>
	/// Valid only after SetOpponents has built matches, and while nGroupTurn is below NMATCHES.
	/// </summary>
	public MatchOverview GetTodayMatch ()
	{
		return superCupInfo.matches [superCupInfo.nGroupTurn];
	}

	/// <summary>
	/// Builds last16 from the top two of each group. Winners go first in group order, then
	/// runners-up, so pair (0,1) joins the winners of groups 0 and 1. If the player finished
	/// second, player and winner swap within group 0, putting the player at index 0.
	/// </summary>
	public void SetLast16 ()
	{
		// Sorts the tables and sets positionInOpponents, which the comparisons below rely on.
		UpdateTables ();
		superCupInfo.last16 = new List<int> ();
		List<int> leadinggroup = new List<int> ();
		for (int i = 0; i < groupTables.Length; i++) {
			if (i == 0) {
				if (groupTables [i] [1].positionInOpponents == superCupInfo.playerTeam.positionInOpponents) {
					leadinggroup.Add (groupTables [i] [1].positionInOpponents);
					leadinggroup.Add (groupTables [i] [0].positionInOpponents);
					continue;
				} else if (groupTables [i] [0].positionInOpponents != superCupInfo.playerTeam.positionInOpponents) {
					superCupInfo.playerTeam.stillInCup = false;
				}
			}
			leadinggroup.Add (groupTables [i] [0].positionInOpponents);
			leadinggroup.Add (groupTables [i] [1].positionInOpponents);
		}
		if (superCupInfo.playerTeam.stillInCup) {
			careerManager.messageManager.QualifiedForEliminatories ();
			careerManager.messageManager.PopUpLatestMessage ();
		}
		// Even entries are group winners and odd entries runners-up; e.g. [40, X, W1, R1, …]
		// becomes [40, W1, …, W7, X, R1, …, R7].
		for (int i = 0; i < leadinggroup.Count; i++) {
			if (i % 2 == 0) {
				superCupInfo.last16.Add (leadinggroup [i]);
			}
		}
		for (int i = 0; i < leadinggroup.Count; i++) {
			if (i % 2 != 0) {
				superCupInfo.last16.Add (leadinggroup [i]);
			}
		}
		superCupInfo.currentStage = CupStage.Last16;
	}

	/// <summary>
	/// Advances currentStage one step and builds the new round from survivors of the previous list.
	/// </summary>
	public void UpdateEliminationStages ()
	{
		superCupInfo.currentStage++;
		switch (superCupInfo.currentStage) {
		case CupStage.QuarterFinals:
			superCupInfo.quarterfinals = new List<int> ();
			// Adding the player first keeps them at index 0, where GetTodayOpponent expects them.
			if (superCupInfo.playerTeam.stillInCup) {
				superCupInfo.quarterfinals.Add (superCupInfo.playerTeam.positionInOpponents);
			}
			for (int i = 0; i < superCupInfo.last16.Count; i++) {
				// Skips the player's own entry so it is not added twice and opponents is never
				// indexed with 40.
				if (superCupInfo.last16 [i] == superCupInfo.playerTeam.positionInOpponents && (superCupInfo.playerTeam.stillInCup || careerManager.IsPlayerQualifiedSuperCup ())) {
					continue;
				}
				// Survivors keep their order, so the winners of pairs (0,1) and (2,3) become the
				// next round's pair (0,1).
				if (superCupInfo.opponents [superCupInfo.last16 [i]].stillInCup) {
					superCupInfo.quarterfinals.Add (superCupInfo.last16 [i]);
				}
			}
			break;
		case CupStage.Semis:
			superCupInfo.semifinals = new List<int> ();
			if (superCupInfo.playerTeam.stillInCup) {
				superCupInfo.semifinals.Add (superCupInfo.playerTeam.positionInOpponents);
			}
			for (int i = 0; i < superCupInfo.quarterfinals.Count; i++) {
				if (superCupInfo.quarterfinals [i] == superCupInfo.playerTeam.positionInOpponents && (superCupInfo.playerTeam.stillInCup || careerManager.IsPlayerQualifiedSuperCup ())) {
					continue;
				}
				if (superCupInfo.opponents [superCupInfo.quarterfinals [i]].stillInCup) {
					superCupInfo.semifinals.Add (superCupInfo.quarterfinals [i]);
				}
			}
			break;
		case CupStage.Final:
			superCupInfo.finals = new List<int> ();
			if (superCupInfo.playerTeam.stillInCup) {
				superCupInfo.finals.Add (superCupInfo.playerTeam.positionInOpponents);
			}
			for (int i = 0; i < superCupInfo.semifinals.Count; i++) {
				if (superCupInfo.semifinals [i] == superCupInfo.playerTeam.positionInOpponents && (superCupInfo.playerTeam.stillInCup || careerManager.IsPlayerQualifiedSuperCup ())) {
					continue;
				}
				if (superCupInfo.opponents [superCupInfo.semifinals [i]].stillInCup) {
					superCupInfo.finals.Add (superCupInfo.semifinals [i]);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Simulates every group match of the current turn except group 0 matchup 0, which is the
	/// player's match when qualified.
	/// </summary>
	public void RandomiseGroupsResults ()
	{
		for (int i = 0; i < superCupInfo.superCupTurn[superCupInfo.nGroupTurn].Length; i++) {
			for (int k = 0; k < superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i].Length; k++) {
				if (i == 0 && k == 0) {
					continue;
				}
				int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.superCupTurn[superCupInfo.nGroupTurn] [i][k].team1, superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i][k].team2);
				// A win is worth 2 points and there are no draws; number 1 means team1 won.
				if (number == 1) {//PRIMO VINCE
					superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team1].points += 2;
					superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team1].wonMatches++;
					superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team2].lostMatches++;
				} else {//SECONDO VINCE
					superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team2].points += 2;
					superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team2].wonMatches++;
					superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team1].lostMatches++;
				}
			}
		}
	}

	/// <summary>
	/// Starts at index 2 because pair (0,1) is the player's tie; each round list needs an even
	/// count or i + 1 goes out of range.
	/// </summary>
	public void RandomiseDirectEliminations ()
	{
		switch (superCupInfo.currentStage) {
		case CupStage.Last16:
			for (int i = 2; i < superCupInfo.last16.Count; i += 2) {
				int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.last16 [i], superCupInfo.last16 [i + 1]);
				if (number == 1) {//PRIMO VINCE
					superCupInfo.opponents [superCupInfo.last16 [i + 1]].stillInCup = false;
				} else {//SECONDO VINCE
					superCupInfo.opponents [superCupInfo.last16 [i]].stillInCup = false;
				}

			}
			break;
		case CupStage.QuarterFinals:
			for (int i = 2; i < superCupInfo.quarterfinals.Count; i += 2) {
				int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.quarterfinals [i], superCupInfo.quarterfinals [i + 1]);
				if (number == 1) {//PRIMO VINCE
					superCupInfo.opponents [superCupInfo.quarterfinals [i + 1]].stillInCup = false;
				} else {//SECONDO VINCE
					superCupInfo.opponents [superCupInfo.quarterfinals [i]].stillInCup = false;
				}
			}
			break;
		case CupStage.Semis:
			for (int i = 2; i < superCupInfo.semifinals.Count; i += 2) {
				int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.semifinals [i], superCupInfo.semifinals [i + 1]);
				if (number == 1) {//PRIMO VINCE
					superCupInfo.opponents [superCupInfo.semifinals [i + 1]].stillInCup = false;
				} else {//SECONDO VINCE
					superCupInfo.opponents [superCupInfo.semifinals [i]].stillInCup = false;
				}

			}

			break;
		}
	}

	/// <summary>
	/// For use when the player is no longer playing: simulates every match of the current stage,
	/// including pair (0,1) and group 0 matchup 0.
	/// </summary>
	public void RandomiseEliminationsResultsWhenOut ()
	{
		switch (superCupInfo.currentStage) {
		case CupStage.Group:
			for (int i = 0; i < superCupInfo.superCupTurn[superCupInfo.nGroupTurn].Length; i++) {
				for (int k = 0; k < superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i].Length; k++) {
					int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.superCupTurn[superCupInfo.nGroupTurn] [i][k].team1, superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i][k].team2);
					if (number == 1) {//PRIMO VINCE
						superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team1].points += 2;
						superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team1].wonMatches++;
						superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team2].lostMatches++;
					} else {//SECONDO VINCE
						superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team2].points += 2;
						superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team2].wonMatches++;
						superCupInfo.opponents [superCupInfo.superCupTurn [superCupInfo.nGroupTurn] [i] [k].team1].lostMatches++;
					}
				}
			}
			break;
		case CupStage.Last16:
			for (int i = 0; i < superCupInfo.last16.Count; i += 2) {
				int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.last16 [i], superCupInfo.last16 [i + 1]);
				if (number == 1) {//PRIMO VINCE
					superCupInfo.opponents [superCupInfo.last16 [i + 1]].stillInCup = false;
				} else {//SECONDO VINCE
					superCupInfo.opponents [superCupInfo.last16 [i]].stillInCup = false;
				}

			}
			break;
		case CupStage.QuarterFinals:
			for (int i = 0; i < superCupInfo.quarterfinals.Count; i += 2) {
				int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.quarterfinals [i], superCupInfo.quarterfinals [i + 1]);
				if (number == 1) {//PRIMO VINCE
					superCupInfo.opponents [superCupInfo.quarterfinals [i + 1]].stillInCup = false;
				} else {//SECONDO VINCE
					superCupInfo.opponents [superCupInfo.quarterfinals [i]].stillInCup = false;
				}
			}
			break;
		case CupStage.Semis:
			for (int i = 0; i < superCupInfo.semifinals.Count; i += 2) {
				int number = careerManager.RandomiseOtherMatchWinner (superCupInfo.semifinals [i], superCupInfo.semifinals [i + 1]);
				if (number == 1) {//PRIMO VINCE
					superCupInfo.opponents [superCupInfo.semifinals [i + 1]].stillInCup = false;
				} else {//SECONDO VINCE
					superCupInfo.opponents [superCupInfo.semifinals [i]].stillInCup = false;
				}

			}

			break;
		case CupStage.Final:
			// The final is the only pair, finals[0] against finals[1].
			int number2 = careerManager.RandomiseOtherMatchWinner (superCupInfo.finals [0], superCupInfo.finals [1]);
			if (number2 == 1) {//PRIMO VINCE
				superCupInfo.opponents [superCupInfo.finals [1]].stillInCup = false;
			} else {//SECONDO VINCE
				superCupInfo.opponents [superCupInfo.finals [0]].stillInCup = false;
			}

			break;
		}
	}

	public SuperCupTeam[][] GetGroupTables ()
	{
		UpdateTables ();
		return groupTables;
	}

	/// <summary>
	/// The player is at index 0, so the opponent is at index 1.
	/// </summary>
	public int GetTodayOpponent ()
	{
		switch (superCupInfo.currentStage) {
		case CupStage.Last16:
			return superCupInfo.last16 [1];
		case CupStage.QuarterFinals:
			return superCupInfo.quarterfinals [1];
		case CupStage.Semis:
			return superCupInfo.semifinals [1];
		case CupStage.Final:
			return superCupInfo.finals [1];
		}
		// Group stage and any other stage fall through to 30.
		return 30;	
	}

	/// <summary>
	/// Places teams in groups in the same layout as SetGroupsFixtures, then sorts each group by
	/// points, highest first.
	/// </summary>
	public void UpdateTables ()
	{
		if (groupTables == null) {
			groupTables = new SuperCupTeam[superCupInfo.superCupTurn[0].Length][];
		}
		int i = 0;
		// k starts at -1 and rises with every slot. When qualified, the player's slot uses
		// continue, so opponents 0–2 follow; otherwise the extra k++ makes the first slot opponent
		// 0 and groups run 4i to 4i+3.
		int k = -1;
		for (; i < groupTables.Length; i++) {
			groupTables [i] = new SuperCupTeam[4];
			for (int j = 0; j < groupTables [i].Length; j++, k++) {
				if (i == 0 && j == 0) {
					if (careerManager.IsPlayerQualifiedSuperCup ()) {
						groupTables [i] [j] = superCupInfo.playerTeam;
						groupTables [i] [j].positionInOpponents = 40;
						continue;
					} else {
						k++;
					}
				}
				groupTables [i] [j] = superCupInfo.opponents [k];
				groupTables [i] [j].positionInOpponents = k;
			}
		}
		SuperCupTeam temp;
		// Bubble sort: the sorted flag means a swap happened, and each pass shortens the range by
		// one. A strict less-than keeps teams with equal points in their placement order; won and
		// lost counts are not used.
		for (int h = 0; h < groupTables.Length; h++) {
			bool sorted = true;
			int end = groupTables [h].Length - 1;
			while (sorted) {
				sorted = false;
				for (int m = 0; m < end; m++) {
					if (groupTables [h] [m].points < groupTables [h] [m + 1].points) {
						temp = groupTables [h] [m];
						groupTables [h] [m] = groupTables [h] [m + 1];
						groupTables [h] [m + 1] = temp;
						sorted = true;
					}
				}
				end--;
			}
		}
	}

	public void UpdateOpponent (int _position, SuperCupTeam _opponent)
	{
		superCupInfo.opponents [_position] = _opponent;
	}

	/// <summary>
	/// Draws uniformly until an unlocked arena is hit, so the result is uniform among unlocked
	/// arenas; at least one arena must be unlocked, and arenaData must cover every battleArenas
	/// index.
	/// </summary>
	int RandomiseArena ()
	{
		int r = UnityEngine.Random.Range (0, careerManager.cblManager.sceneDatabase.battleArenas.Length);
		while (!careerManager.cblManager.playerInfo.arenaData [r].unlocked) {
			r = UnityEngine.Random.Range (0, careerManager.cblManager.sceneDatabase.battleArenas.Length);
		}
		return r;
	}
}
