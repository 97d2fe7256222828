/// <summary>
/// A pairing of two teams, each identified by an integer.
/// </summary>
[System.Serializable]
public struct OpponentMatch
{
    public int team1;
    public int team2;
}
