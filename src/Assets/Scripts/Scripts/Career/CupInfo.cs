/*
 * Serializable cup record holding the player's team, the opponents, index lists for each knockout
 * stage, and cupArenas.
 */
using System.Collections.Generic;

[System.Serializable]
public class CupInfo : TournamentInfo
{
    public CupTeam playerTeam;
    
    public ArenaElementType cupType;
    public List<CupTeam> opponents;

    public List<int> last16;
    public List<int> quarterfinals;
    public List<int> semifinals;
    public List<int> finals;

    public int[] cupArenas;
}
