/*
 * Holds a Color array assigned in the Inspector; the class has no logic.
 */
using UnityEngine;

public class ColourDatabase : MonoBehaviour 
{
	public Color[] colours;
}
