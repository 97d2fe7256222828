/*
 * Base component for pooled skill effects. It holds duration, instance limit, audio setup, caster
 * and target properties, and collision options. Awake makes the target properties' IDhash values
 * unique within the effect. While enabled, the component listens to
 * MatchController.onClearSkillEffects, so a match clear despawns every active effect. Despawn
 * hides custom collision objects, resets the AI-threat and rotation flags, and hands the object
 * back to TrashMan. SkillEffectProperty is the serializable record for each property, with a
 * field-by-field DeepCopy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Fabric;

public class SkillEffect : MonoBehaviour {
	[Header("Main Skill Effect")]
	public float effectDuration;

	[Header("Maximum scene instances")]
	public int maxSceneInstances;
	
	[Header("Rotational Info")]
	[NonSerialized]
	public Quaternion targetRotation;
	[NonSerialized]
	public bool targetRotationSet;
	
	[Header("SFX & particles")]
	public ParticleSystem[] particleSystems;
	public GameObject[] audioPrefabs;
	public string[] audioEventNames;
	public float[] audioEventDelays;
	string audioPrefabLocation		= "Audio/Prefabs/SFX";
	string audioPrefabHierarchyTarget 	= "AudioManager_Channel : SFX_Type : Skills";
	
	[Header("Cast / Receive Information")]
	public CreatureMovement castingCreatureMovement;
	public CreatureMovement targetCreatureMovement;

	public SkillEffectProperty[] castingCreatureProperties;
	public SkillEffectProperty[] targetCreatureProperties;

	public SkillCollisionOptions skillCollisionOptions;

	public bool threatForAIplayer;

	protected virtual void Awake()
	{
		// Repeats until no duplicates remain, because a reassigned hash can collide again.
		// Example: hashes [7, 7, 9] give index 0 a new value, and the check runs again.
		while(CheckPropertyIDhashes())
		{
			RandomisePropertyIDhashes();
		}
	}
	/// <summary>
	/// Pairwise check that returns true at the first equal pair. Empty or single-entry arrays
	/// return false.
	/// </summary>
	bool CheckPropertyIDhashes()
	{
		for(int i = 0; i < targetCreatureProperties.Length; i ++)
		{
			for(int x = i + 1; x < targetCreatureProperties.Length; x ++)
			{
				if(targetCreatureProperties[i].IDhash == targetCreatureProperties[x].IDhash)
				{
					return true;
				}
			}
		}
		return false;
	}

	void RandomisePropertyIDhashes()
	{
		for(int i = 0; i < targetCreatureProperties.Length; i ++)
		{
			for(int x = i + 1; x < targetCreatureProperties.Length; x ++)
			{
				// Only the earlier entry of each equal pair is changed.
				if(targetCreatureProperties[i].IDhash == targetCreatureProperties[x].IDhash)
				{
					// New value is this object's hash code plus 0 to 9998, because the int
					// overload of Random.Range excludes its maximum.
					targetCreatureProperties[i].IDhash = gameObject.GetHashCode() + UnityEngine.Random.Range(0, 9999);
				}
			}
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means inactive pooled instances get no clear
	/// events.
	/// </summary>
	protected void OnEnable()
	{
		MatchController.onClearSkillEffects += MatchController_onClearSkillEffects;
	}
	/// <summary>
	/// Every entry with useCustomEffect needs a skillEffectObject, because it is deactivated
	/// without a null check.
	/// </summary>
	protected virtual void Despawn() {
		if(skillCollisionOptions.hitAnimal.useCustomEffect)
			skillCollisionOptions.hitAnimal.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitAvian.useCustomEffect)
			skillCollisionOptions.hitAvian.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitBotanical.useCustomEffect)
			skillCollisionOptions.hitBotanical.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitElectro.useCustomEffect)
			skillCollisionOptions.hitElectro.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitHydro.useCustomEffect)
			skillCollisionOptions.hitHydro.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitIce.useCustomEffect)
			skillCollisionOptions.hitIce.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitMagma.useCustomEffect)
			skillCollisionOptions.hitMagma.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitNothing.useCustomEffect)
			skillCollisionOptions.hitNothing.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitOpponentCreature.useCustomEffect)
			skillCollisionOptions.hitOpponentCreature.skillEffectObject.SetActive(false);
		if(skillCollisionOptions.hitRock.useCustomEffect)
			skillCollisionOptions.hitRock.skillEffectObject.SetActive(false);
		// Restores defaults so the next reuse from the pool starts as an AI threat, with no target
		// rotation.
		threatForAIplayer = true;
		targetRotationSet = false;
		TrashMan.despawn (gameObject);
	}
	/// <summary>
	/// Unlike Despawn, this leaves the custom collision objects as they are.
	/// </summary>
	protected virtual void DespawnWithDelay(float delay) {
		threatForAIplayer = true;
		targetRotationSet = false;
		TrashMan.despawnAfterDelay (gameObject, delay);
	}
	
	
	/* SFX & PARTICLES
	 **************************************************/
	public void LoadSkillEffectAudio(){
		// Loop through audio prefabs, load them
		for(int i = 0; i < audioPrefabs.Length; ++i)
		{
			// Example: a prefab named Boom loads "Audio/Prefabs/SFX/Boom" under the Skills SFX
			// target. Unloading uses the target name joined to "Boom" with an underscore.
			FabricManager.Instance.LoadAsset(audioPrefabLocation + "/" + audioPrefabs[i].name, audioPrefabHierarchyTarget);
		}
	}
	public void UnloadSkillEffectAudio(){		
		if(audioPrefabs.Length > 0){
			// Loop through audio prefabs, unload them
			for(int i = 0; i < audioPrefabs.Length; ++i)
			{		
				FabricManager.Instance.UnloadAsset(audioPrefabHierarchyTarget + "_" + audioPrefabs[i].name, false);
			}
		}
	}
	/// <summary>
	/// Guards only against an empty name list. audioEventDelays and audioEventNames both need an
	/// entry at the given index.
	/// </summary>
	public void PlaySkillEffectSFX(int audioEventStringID = 0)
	{
		if(audioEventNames.Length > 0)	StartCoroutine(PlaySFX(audioEventStringID));
	}
	/// <summary>
	/// Waits that entry's delay, then posts a play event with this object as the source.
	/// </summary>
	IEnumerator PlaySFX(int audioEventStringID){
		yield return new WaitForSeconds(audioEventDelays[audioEventStringID]);
		EventManager.Instance.PostEvent( audioEventNames[audioEventStringID] , EventAction.PlaySound, gameObject);
	}

	void MatchController_onClearSkillEffects ()
	{
		// Skips objects that are not active in the hierarchy, so only live effects are despawned.
		if(gameObject.activeInHierarchy){
			Despawn();
		}
	}
	
	protected void OnDisable()
	{
		MatchController.onClearSkillEffects -= MatchController_onClearSkillEffects;
	}
}

/// <summary>
/// One stat change applied by a skill: type, attribute, visual, energy, percentage, duration and
/// timer. IDhash is the key that identifies the change.
/// </summary>
[System.Serializable]
public class SkillEffectProperty {

	public int IDhash;
	public SkillEffectType skillEffectType;
	public SkillEffectAttribute attribute;

	public CreatureEffectVisual creatureVisualEffect;

	public float energy;

	public float percentageChange;

	/// <summary>
	/// Runtime-only values that are not saved with the asset.
	/// </summary>
	[NonSerialized]
	public float actualChangeAmount;

	public float duration;
	public float timer;

	[NonSerialized]
	public Vector3 skillEffectPosition;

	public SkillEffectProperty()
	{
		// Seeded from the instance's hash code. SkillEffect.Awake later separates any duplicates.
		IDhash = GetHashCode ();
	}
	
	/// <summary>
	/// A null input yields a default property with its own hash. Otherwise every field is copied,
	/// including IDhash, so the copy shares the original's ID.
	/// </summary>
	public static SkillEffectProperty DeepCopy(SkillEffectProperty other){
		SkillEffectProperty copy = new SkillEffectProperty();
		// if the other object is null, return a new default object
		if (other != null) {
			copy.IDhash					= other.IDhash;
			copy.skillEffectType		= other.skillEffectType;
			copy.attribute				= other.attribute;
			copy.creatureVisualEffect	= other.creatureVisualEffect;
			copy.energy					= other.energy;
			copy.percentageChange		= other.percentageChange;
			copy.actualChangeAmount		= other.actualChangeAmount;
			copy.duration				= other.duration;
			copy.timer					= other.timer;
			copy.skillEffectPosition	= other.skillEffectPosition;
		}
		return copy;
	}
}
