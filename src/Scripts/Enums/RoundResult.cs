/// <summary>
/// Round outcomes: a KO or TKO win for either side, or a Draw.
/// </summary>
public enum RoundResult
{
    PlayerVictoryKO,
    PlayerVictoryTKO,
    OpponentVictoryKO,
    OpponentVictoryTKO,
	Draw
}
