using UnityEngine;
using Logic;

public class ColourDatabase : MonoBehaviour 
{
	public Color[] colours;
}
