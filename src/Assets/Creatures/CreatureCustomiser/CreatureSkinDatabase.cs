/*
 * Picks a random skin; the integer Range excludes skins.Length, keeping indices valid.
 */
using UnityEngine;

public class CreatureSkinDatabase : MonoBehaviour {

	public CreatureSkin[] skins;

	public CreatureSkin GetRandomSkin()
	{
		return skins[UnityEngine.Random.Range(0, skins.Length)];
	}
}
