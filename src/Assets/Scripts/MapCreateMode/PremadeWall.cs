/*
 * Serializable set of wall point objects; copying shares the same array.
 */
using UnityEngine;

[System.Serializable]
public class PremadeWall
{
    public GameObject[] wallPoints;

    public PremadeWall(PremadeWall other)
	{
		wallPoints = other.wallPoints;
	}
}
