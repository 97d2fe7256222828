using UnityEngine;

[System.Serializable]
public class CreatureSkin {
	public Texture2D texture;	// the pattern mask the creature's material uses
}
