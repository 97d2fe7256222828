/*
 * Runs a 16-team knockout cup: the player plus 15 generated opponents, over four rounds played
 * every other week. SetupCupManager picks an element type not yet used in the career and that
 * type's arenas, marks the calendar, and creates empty round lists. SetOpponents must then fill
 * the first round. Each round list holds team ids, where 20 is the player and 0–14 index
 * opponents, and consecutive pairs play each other. After each round, the match results mark
 * losers as out, and UpdateCupStages builds the next round's list from the survivors.
 */
using System.Collections.Generic;
using UnityEngine;

public class CupManager : MonoBehaviour {

    /// <summary>
    /// Holds all cup state; SetCupInfo can replace it wholesale, so every method reads it fresh
    /// rather than caching any part of it.
    /// </summary>
    CupInfo cupInfo;

    public CareerManager careerManager;

    /// <summary>
    /// Call before SetOpponents, which relies on the round lists created here. SetCupType must run
    /// before SetArenas, because the arena choice switches on the chosen type.
    /// </summary>
    public void SetupCupManager(int week, EventVariety[][] calendar)
    {

        cupInfo = new CupInfo();

        SetCupType();

        SetArenas();

        cupInfo.playerTeam = new CupTeam();
        cupInfo.playerTeam.stillInCup = true;
        cupInfo.NOPPONENTS = 15;

        cupInfo.name = cupInfo.cupType.ToString() + " Cup";

        // Marks four cup days two weeks apart in column 2 of the calendar; for week 3 these are
        // weeks 3, 5, 7 and 9. The calendar needs at least week + 7 rows.
        for (int i = 0; i < 4; i++)
        {
            calendar[week][2] = EventVariety.Cup;
            week += 2;
        }

        cupInfo.currentStage = CupStage.Last16;

        cupInfo.last16 = new List<int>();
        cupInfo.quarterfinals = new List<int>();
        cupInfo.semifinals = new List<int>();
        cupInfo.finals = new List<int>();

    }

    /// <summary>
    /// Draws from 1 upward, so enum value 0 is never chosen as a cup type. The career's history
    /// list is used to avoid repeats.
    /// </summary>
    void SetCupType()
    {
        System.Random rand = new System.Random();

        if (careerManager.alreadyPlayedCupTypes.Count == 0)
        {
            cupInfo.cupType = (ArenaElementType)rand.Next(1, System.Enum.GetNames(typeof(ArenaElementType)).Length);
            careerManager.alreadyPlayedCupTypes.Add(cupInfo.cupType);
        }
        else if(careerManager.alreadyPlayedCupTypes.Count == System.Enum.GetNames(typeof(ArenaElementType)).Length - 1)
        {
            ArenaElementType last = careerManager.alreadyPlayedCupTypes[careerManager.alreadyPlayedCupTypes.Count - 1];
            careerManager.alreadyPlayedCupTypes.Clear();
            careerManager.alreadyPlayedCupTypes.Add(last);
            cupInfo.cupType = (ArenaElementType)rand.Next(1, System.Enum.GetNames(typeof(ArenaElementType)).Length);
            careerManager.alreadyPlayedCupTypes.Add(cupInfo.cupType);
        }
        else
        {
            // Redraws until the number matches no type in the history. This ends because the
            // branch above handles the case where every drawable type is already in the history.
            bool repeat = true;
            int randNum = 0;

            while(repeat)
            {
                randNum = rand.Next(1, System.Enum.GetNames(typeof(ArenaElementType)).Length);
                repeat = false;
                foreach (ArenaElementType type in careerManager.alreadyPlayedCupTypes)
                {
                    if((int)type == randNum)
                    {
                        repeat = true;
                        break;
                    }
                }
            }

            cupInfo.cupType = (ArenaElementType)(randNum);
            careerManager.alreadyPlayedCupTypes.Add(cupInfo.cupType);
        }
    }

    /// <summary>
    /// Ids are added in the order 20, 0, 1, …, 14, so the player sits at index 0 and meets opponent
    /// 0 at index 1. The other opponents pair off as (1,2), (3,4), and so on. Each opponent's id is
    /// its index in opponents.
    /// </summary>
    public void SetOpponents(MatchDifficulty difficulty)
    {
        cupInfo.opponents = new List<CupTeam>();

        cupInfo.last16.Add(20);

        for (int i = 0; i < cupInfo.NOPPONENTS; i++)
        {
            CupTeam team = new CupTeam();
            team.name = careerManager.battleController.creatureNameGenerator.GetRandomName();
            team.SetDifficulty(difficulty);
            team.stillInCup = true;
            cupInfo.opponents.Add(team);
            cupInfo.last16.Add(i);
        }
    }

    /// <summary>
    /// Copies the type's arena list into four slots. No case covers enum value 0, which SetCupType
    /// never picks.
    /// </summary>
    void SetArenas()
    {
        cupInfo.cupArenas = new int[4];

        switch(cupInfo.cupType)
        {
            case ArenaElementType.Animal:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.animalArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.animalArenas[i];
                }
                break;
            case ArenaElementType.Avian:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.avianArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.avianArenas[i];
                }
                break;
            case ArenaElementType.Botanical:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.botanicalArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.botanicalArenas[i];
                }
                break;
            case ArenaElementType.Electro:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.electroArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.electroArenas[i];
                }
                break;
            case ArenaElementType.Hydro:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.hydroArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.hydroArenas[i];
                }
                break;
            case ArenaElementType.Ice:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.iceArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.iceArenas[i];
                }
                break;
            case ArenaElementType.Lab:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.labArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.labArenas[i];
                }
                break;
            case ArenaElementType.Magma:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.magmaArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.magmaArenas[i];
                }
                break;
            case ArenaElementType.Rock:
                for (int i = 0; i < careerManager.cblManager.sceneDatabase.rockArenas.Length; i++)
                {
                    cupInfo.cupArenas[i] = careerManager.cblManager.sceneDatabase.rockArenas[i];
                }
                break;
        }

        // Slot 3 is overwritten with slot 0, so the fourth cup day uses the same arena as the
        // first.
        cupInfo.cupArenas[3] = cupInfo.cupArenas[0];
    }

    /// <summary>
    /// Advances the stage first, then fills the new round's list. The player goes first if still
    /// in, followed by surviving opponents in index order. So the player again faces the lowest
    /// surviving opponent, and the other survivors pair up by index. Call this only after the
    /// previous round's losers have been marked.
    /// </summary>
    public void UpdateCupStages()
    {

        cupInfo.currentStage++;

        switch (cupInfo.currentStage)
        {
            case CupStage.QuarterFinals:

                if (cupInfo.playerTeam.stillInCup)
                {
                    cupInfo.quarterfinals.Add(20);

                }

                for (int i = 0; i < cupInfo.opponents.Count; i++)
                {
                    if (cupInfo.opponents[i].stillInCup)
                    {
                        cupInfo.quarterfinals.Add(i);
                    }
                }

                break;
            case CupStage.Semis:

                if (cupInfo.playerTeam.stillInCup)
                {
                    cupInfo.semifinals.Add(20);

                }

                for (int i = 0; i < cupInfo.opponents.Count; i++)
                {
                    if (cupInfo.opponents[i].stillInCup)
                    {
                        cupInfo.semifinals.Add(i);
                    }
                }

                break;
            case CupStage.Final:

                if (cupInfo.playerTeam.stillInCup)
                {
                    cupInfo.finals.Add(20);

                }

                for (int i = 0; i < cupInfo.opponents.Count; i++)
                {
                    if (cupInfo.opponents[i].stillInCup)
                    {
                        cupInfo.finals.Add(i);
                    }
                }
                break;
        }
    }

    public void SetCupInfo(CupInfo info)
    {
        cupInfo = info;
    }

    /// <summary>
    /// Returns the live object, not a copy, so changes made by callers affect this manager.
    /// </summary>
    public CupInfo GetCupInfo()
    {
        return cupInfo;
    }

    public CupStage GetCurrentStage()
    {
        return cupInfo.currentStage;
    }

    /// <summary>
    /// The player always sits at index 0 while still in, so index 1 is the player's opponent for
    /// the day. Any stage outside the four rounds returns 30, which is not a valid team id.
    /// </summary>
    public int GetTodayOpponent()
    {
        switch (cupInfo.currentStage)
        {
            case CupStage.Last16:
                return cupInfo.last16[1];
            case CupStage.QuarterFinals:
                return cupInfo.quarterfinals[1];
            case CupStage.Semis:
                return cupInfo.semifinals[1];
            case CupStage.Final:
                return cupInfo.finals[1];
            default:
                return 30;
        }
    }

    /// <summary>
    /// Settles the matches the player is not in while the player is still in. Pairs start at index
    /// 2 because the pair at 0 and 1 is the player's own match. A result of 1 means the first id
    /// won, so the second is marked out; any other value knocks out the first. The Final has no
    /// case here, because the only final match is the player's.
    /// </summary>
    public void RandomiseCupResults()
    {
        switch (cupInfo.currentStage)
        {

            case CupStage.Last16:
                for (int i = 2; i < cupInfo.last16.Count; i += 2)
                {
                    int winner = careerManager.RandomiseOtherMatchWinner(cupInfo.last16[i], cupInfo.last16[i + 1]);

                    if (winner == 1)
                    {
                        cupInfo.opponents[cupInfo.last16[i + 1]].stillInCup = false;
                    }
                    else
                    {
                        cupInfo.opponents[cupInfo.last16[i]].stillInCup = false;
                    }
                }
                break;
            case CupStage.QuarterFinals:
                for (int i = 2; i < cupInfo.quarterfinals.Count; i += 2)
                {
                    int winner = careerManager.RandomiseOtherMatchWinner(cupInfo.quarterfinals[i], cupInfo.quarterfinals[i + 1]);

                    if (winner == 1)
                    {
                        cupInfo.opponents[cupInfo.quarterfinals[i + 1]].stillInCup = false;
                    }
                    else
                    {
                        cupInfo.opponents[cupInfo.quarterfinals[i]].stillInCup = false;
                    }
                }
                break;
            case CupStage.Semis:
                for (int i = 2; i < cupInfo.semifinals.Count; i += 2)
                {
                    int winner = careerManager.RandomiseOtherMatchWinner(cupInfo.semifinals[i], cupInfo.semifinals[i + 1]);

                    if (winner == 1)
                    {
                        cupInfo.opponents[cupInfo.semifinals[i + 1]].stillInCup = false;
                    }
                    else
                    {
                        cupInfo.opponents[cupInfo.semifinals[i]].stillInCup = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Used once the player is out, so no 20 entry is in the list and pairing starts at index 0.
    /// Last16 has no case because SetOpponents always adds the player to that round.
    /// </summary>
    public void RandomiseCupResultsWhenOut()
    {
        switch (cupInfo.currentStage)
        {

            case CupStage.QuarterFinals:
                for (int i = 0; i < cupInfo.quarterfinals.Count; i += 2)
                {
                    int winner = careerManager.RandomiseOtherMatchWinner(cupInfo.quarterfinals[i], cupInfo.quarterfinals[i + 1]);

                    if (winner == 1)
                    {
                        cupInfo.opponents[cupInfo.quarterfinals[i + 1]].stillInCup = false;
                    }
                    else
                    {
                        cupInfo.opponents[cupInfo.quarterfinals[i]].stillInCup = false;
                    }
                }
                break;
            case CupStage.Semis:
                for (int i = 0; i < cupInfo.semifinals.Count; i += 2)
                {
                    int winner = careerManager.RandomiseOtherMatchWinner(cupInfo.semifinals[i], cupInfo.semifinals[i + 1]);

                    if (winner == 1)
                    {
                        cupInfo.opponents[cupInfo.semifinals[i + 1]].stillInCup = false;
                    }
                    else
                    {
                        cupInfo.opponents[cupInfo.semifinals[i]].stillInCup = false;
                    }
                }
                break;
            // Only two teams remain, so the single match at indexes 0 and 1 decides the cup, using
            // the same rule that a result of 1 means the first id won.
            case CupStage.Final:
                int _winner = careerManager.RandomiseOtherMatchWinner(cupInfo.finals[0], cupInfo.finals[1]);

                if (_winner == 1)
                {
                    cupInfo.opponents[cupInfo.finals[1]].stillInCup = false;
                }
                else
                {
                    cupInfo.opponents[cupInfo.finals[0]].stillInCup = false;
                }

                break;
        }
    }
}
