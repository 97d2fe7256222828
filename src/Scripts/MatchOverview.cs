/// <summary>
/// One player league fixture: opponent index, home flag and away arena.
/// </summary>
public class MatchOverview {

    public int opponent;
    public int awayArenaID;
    public bool homeMatch;

    public MatchOverview ()
    {

    }
}
