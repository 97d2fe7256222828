/// <summary>
/// Tournament formats a competition can use: Knockout, League or Hybrid.
/// </summary>
public enum TournamentType
{
    Knockout,
    League,
    Hybrid
}
