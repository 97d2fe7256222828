using System;

// How many plinths of each type a creature stands on
[Serializable]
public class PlinthAmounts
{
    /// <summary>
    /// One count per plinth type; zero means none of that type.
    /// </summary>
    public int animal;
    public int avian;
    public int botanical;
    public int electro;
    public int hydro;
    public int ice;
    public int magma;
    public int rock;
    public int random;
}
