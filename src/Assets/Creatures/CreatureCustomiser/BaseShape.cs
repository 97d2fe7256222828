// One blend shape of the creature mesh and how far it is applied (0-100)
[System.Serializable]
public class BaseShape
{
    public int shapeIndex;
    /// <summary>
    /// This is stored as an int, so the shape's weight moves only in whole steps.
    /// </summary>
    public int scrollBarValue;
}
