/// <summary>
/// Serializable arena record with ID, unlock flag and three ratings; the copy constructor shares
/// one rating array with its source.
/// </summary>
[System.Serializable]
public class ArenaData
{
    public int arenaID;
    public bool unlocked;
    public int[] arenaRating;

    public ArenaData()
    {
        arenaRating = new int[3];
    }

    public ArenaData(ArenaData other)
    {
        arenaID = other.arenaID;
        unlocked = other.unlocked;
        arenaRating = other.arenaRating;
    }
}
