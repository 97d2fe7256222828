/*
 * Runs the player's ten-team league. It marks league weeks in the career calendar, creates nine
 * generated opponents, builds nine rounds of pairings that are played twice, and ranks teams by
 * points. Opponents are identified by their index in the opponents list, while the pairing tables
 * use 10 for the player. matches holds the player's own fixture for each league week, and
 * leagueTurns holds every pairing of each round so the other games can be settled at random. Call
 * SetupLeague, then SetOpponents, which builds the fixtures.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeagueManager : MonoBehaviour {

    LeagueInfo leagueInfo;

    public CareerManager careerManager;

    /// <summary>
    /// Built by UpdateTable and null until its first call, so GetTable returns null before then.
    /// </summary>
    LeagueTeam[] leagueTable;

    /// <summary>
    /// The league name is taken from this GameObject. Every week below SEASONWEEK except weeks 9
    /// and 19 gets a League event in calendar slot 0, so SEASONWEEK = 20 gives 18 league weeks, one
    /// per entry of matches.
    /// </summary>
    public void SetupLeague(EventVariety[][] calendar, int SEASONWEEK)
    {
        leagueInfo = new LeagueInfo();

        leagueInfo.NOPPONENTS = 9;
        leagueInfo.name = this.gameObject.name;
        leagueInfo.playerTeam = new LeagueTeam();
        leagueInfo.playerTeam.points = 0;
        leagueInfo.playerTeam.wonMatches = 0;
        leagueInfo.playerTeam.lostMatches = 0;

        //Assign league events in the calendar
        for (int i = 0; i < SEASONWEEK; i++)
        {

            if (i == 9 || i == 19)
            {
                continue;
            }

            calendar[i][0] = EventVariety.League;

        }
    }

    /// <summary>
    /// Each opponent is named after its generated creature and starts with a zeroed record. The
    /// order of this list fixes the index that every pairing and match entry uses.
    /// </summary>
    public void SetOpponents(MatchDifficulty difficulty)
    {
        leagueInfo.opponents = new List<LeagueTeam>();

        for (int i = 0; i < leagueInfo.NOPPONENTS; i++)
        {
            LeagueTeam team = new LeagueTeam();
            team.creature = careerManager.battleController.GenerateOpponentCreature(difficulty);
            team.name = team.creature.creatureName;

            team.points = 0;
            team.wonMatches = 0;
            team.lostMatches = 0;

            team.SetDifficulty(difficulty);

            leagueInfo.opponents.Add(team);
        }

        SetupMatches();
    }

    void SetupMatches()
    {
        // Two entries per opponent: SetLeagueFixtures fills the first nine, one per round, and the
        // loop below repeats that opponent order in the last nine.
        leagueInfo.matches = new MatchOverview[leagueInfo.NOPPONENTS * 2];
        SetLeagueFixtures();

        // homeMatch flips after every entry across all 18. Because nine is odd, each repeat gets
        // the opposite flag: entry 0 is home and its repeat at entry 9 is away, while entry 1 is
        // away and entry 10 is home.
        bool homeMatch = true;
        int index = 0;

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < leagueInfo.NOPPONENTS; j++)
            {
                index = j + leagueInfo.NOPPONENTS * i;

                if (leagueInfo.matches[index] == null)
                {
                    leagueInfo.matches[index] = new MatchOverview();
                }

                // For i = 0 this copies each entry onto itself; for i = 1 it copies entry j's
                // opponent to entry j + 9.
                leagueInfo.matches[index].opponent = leagueInfo.matches[j].opponent;
                leagueInfo.matches[index].homeMatch = homeMatch;

                if(!homeMatch)
                {
                    // Only away entries get an arena; home entries keep awayArenaID at 0.
                    leagueInfo.matches[index].awayArenaID = RandomiseArena();
                }

                homeMatch = !homeMatch;
            }
        }
    }

    /// <summary>
    /// Builds 9 rounds of fixturesLenght = (9 + 1) / 2 = 5 pairings each, with the player (10)
    /// fixed in pairing 0, and writes the player's opponent of each round into matches[round].
    /// matches must be allocated first, since this fills matches[0] to matches[8].
    /// </summary>
    void SetLeagueFixtures()
    {
        leagueInfo.leagueTurns = new OpponentMatch[leagueInfo.NOPPONENTS][];

        int fixturesLenght = (leagueInfo.NOPPONENTS + 1) / 2;

        leagueInfo.leagueTurns[0] = new OpponentMatch[fixturesLenght];
        for (int i = 0; i < fixturesLenght; i++)
        {
            if (leagueInfo.matches[i] == null)
            {
                leagueInfo.matches[i] = new MatchOverview();
            }

            // Round 0 is the player against 4, then (0,5), (1,6), (2,7), (3,8).
            if (i == 0)
            {
                leagueInfo.leagueTurns[0][i].team1 = 10;
                leagueInfo.leagueTurns[0][i].team2 = fixturesLenght - 1;
                leagueInfo.matches[0].opponent = leagueInfo.leagueTurns[0][i].team2;
                continue;
            }
            else
            {
                leagueInfo.leagueTurns[0][i].team1 = i - 1;
                leagueInfo.leagueTurns[0][i].team2 = i + fixturesLenght - 1;
            }
        }

        // Each later round rotates the other nine teams from the round before while the player
        // stays put. From round 0 this gives round 1 as the player against 5, then (4,6), (0,7),
        // (1,8), (2,3).
        for (int i = 1; i < leagueInfo.leagueTurns.Length; i++)
        {
            leagueInfo.leagueTurns[i] = new OpponentMatch[fixturesLenght];
            for (int j = 0; j < leagueInfo.leagueTurns[i].Length; j++)
            {
                if (leagueInfo.matches[i] == null)
                {
                    leagueInfo.matches[i] = new MatchOverview();
                }

                if (j == 0)
                {
                    leagueInfo.leagueTurns[i][j].team1 = 10;
                    leagueInfo.leagueTurns[i][j].team2 = leagueInfo.leagueTurns[i - 1][j + 1].team2;
                    leagueInfo.matches[i].opponent = leagueInfo.leagueTurns[i][j].team2;
                }
                else if (j == 1)
                {
                    leagueInfo.leagueTurns[i][j].team1 = leagueInfo.leagueTurns[i - 1][j - 1].team2;
                    leagueInfo.leagueTurns[i][j].team2 = leagueInfo.leagueTurns[i - 1][j + 1].team2;
                }
                else if (j == fixturesLenght - 1)
                {
                    leagueInfo.leagueTurns[i][j].team1 = leagueInfo.leagueTurns[i - 1][j - 1].team1;
                    leagueInfo.leagueTurns[i][j].team2 = leagueInfo.leagueTurns[i - 1][j].team1;
                }
                else
                {
                    leagueInfo.leagueTurns[i][j].team1 = leagueInfo.leagueTurns[i - 1][j - 1].team1;
                    leagueInfo.leagueTurns[i][j].team2 = leagueInfo.leagueTurns[i - 1][j + 1].team2;
                }
            }
        }
    }

    public void SetLeagueInfo(LeagueInfo info)
    {
        leagueInfo = info;
    }

    public LeagueInfo GetLeagueInfo()
    {
        return leagueInfo;
    }

    /// <summary>
    /// Rebuilds the standings from the current team objects: the player in row 0, then opponents in
    /// index order. They are sorted by points, highest first. Neighbours swap only when the lower
    /// one has strictly more points, so teams level on points keep their starting order, and the
    /// player ranks above any opponent it ties with.
    /// </summary>
    public void UpdateTable()
    {
        if (leagueTable == null)
        {
            leagueTable = new LeagueTeam[leagueInfo.NOPPONENTS + 1];
        }

        int index = 0;
        int index2 = -1;

        while (index < leagueInfo.NOPPONENTS + 1)
        {
            if (index == 0)
            {
                leagueTable[index] = leagueInfo.playerTeam;
                index++;
                index2++;
                continue;
            }

            leagueTable[index] = leagueInfo.opponents[index2];


            index++;
            index2++;
        }

        // isSorted turns true whenever a swap happens, so passes repeat until one makes no swap.
        // Each pass leaves the lowest remaining team at the end, which lets length shrink by one.
        bool isSorted = true;
        int length = leagueTable.Length - 1;

        while (isSorted)
        {
            isSorted = false;

            for (int i = 0; i < length; i++)
            {
                if (leagueTable[i].points < leagueTable[i + 1].points)
                {
                    LeagueTeam temp = leagueTable[i];
                    leagueTable[i] = leagueTable[i + 1];
                    leagueTable[i + 1] = temp;
                    isSorted = true;
                }
            }
            length--;
        }
    }

    /// <summary>
    /// UnityEngine's Random.Range excludes the upper bound for ints, so every index is valid. Draws
    /// repeat until playerInfo.arenaData marks the index unlocked; if no arena is unlocked, the
    /// loop never ends.
    /// </summary>
    int RandomiseArena()
    {
        int rand = Random.Range(0, careerManager.cblManager.sceneDatabase.battleArenas.Length);

        while (!careerManager.cblManager.playerInfo.arenaData[rand].unlocked)
        {
            rand = Random.Range(0, careerManager.cblManager.sceneDatabase.battleArenas.Length);
        }

        return rand;
    }

    public LeagueTeam[] GetTable()
    {
        return leagueTable;
    }

    /// <summary>
    /// League weeks skip week 9, so weeks below 10 map straight to entries and later weeks shift
    /// down by one: week 12 reads matches[11].
    /// </summary>
    public MatchOverview GetTodayMatch()
    {
        if(careerManager.GetWeek() < 10)
            return leagueInfo.matches[careerManager.GetWeek()];

        return leagueInfo.matches[careerManager.GetWeek() - 1];
    }

    /// <summary>
    /// Pairings refer to indexes, so the new team takes over every fixture of the one it replaces.
    /// </summary>
    public void UpdateOpponent(int _position, LeagueTeam _opponent)
    {
        leagueInfo.opponents[_position] = _opponent;
    }

    /// <summary>
    /// Uses the same week-to-entry mapping as GetTodayMatch.
    /// </summary>
    public MatchOverview GetMatchAtWeek(int _week)
    {
        if (_week < 10)
            return leagueInfo.matches[_week];

        return leagueInfo.matches[_week - 1];
    }

    /// <summary>
    /// Settles every pairing of the week's round except pairing 0, which is the player's. Weeks
    /// from 10 on map to round week - 10, so week 12 replays round 2, in line with the second half
    /// of matches. A result of 1 means team1 won; the winner gains 2 points and a win, and the
    /// loser a loss.
    /// </summary>
    public void RandomiseOtherLeagueFixtures(int _week)
    {
        if (_week >= 10)
        {
            _week = _week - 10;
        }

        for (int i = 1; i < leagueInfo.leagueTurns[_week].Length; i++)
        {
            int winner = careerManager.RandomiseOtherMatchWinner(leagueInfo.leagueTurns[_week][i].team1, leagueInfo.leagueTurns[_week][i].team2);

            if (winner == 1)
            {
                leagueInfo.opponents[leagueInfo.leagueTurns[_week][i].team1].points += 2;
                leagueInfo.opponents[leagueInfo.leagueTurns[_week][i].team1].wonMatches++;
                leagueInfo.opponents[leagueInfo.leagueTurns[_week][i].team2].lostMatches++;
            }
            else
            {
                leagueInfo.opponents[leagueInfo.leagueTurns[_week][i].team2].points += 2;
                leagueInfo.opponents[leagueInfo.leagueTurns[_week][i].team2].wonMatches++;
                leagueInfo.opponents[leagueInfo.leagueTurns[_week][i].team1].lostMatches++;
            }
        }
    }
}
