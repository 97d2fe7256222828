using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Fabric;

/// <summary>
/// Runs an area effect on a timeline. PrepareAoe starts EffectDelay, which plays sound 0 and the
/// particles, then waits effectDelay. StartAoeSkillEffect stamps the current position into the
/// target properties and enables each AOE object. MaintainEffect waits effectDuration, then
/// StopAoeEffect disables the objects, stops the particles and waits particleHangAroundTime before
/// despawning. Each stage is kept as a Job so Despawn can kill whichever stage is running. A
/// sub-AOE skips the base despawn and is not returned to the pool.
/// </summary>
public class SkillEffectAoe : SkillEffect {
	public bool isSubAOE;
	public float castTime;
	public float effectDelay;

	public bool randomiseYrotation;

	public float particleHangAroundTime;
	Job _maintainEffect;
	Job _effectDelay;
	Job _stopAoeEffect;

	float _castTimer;
	float _aoeTimer;
	float _hangAroundTimer;

	public List<SkillEffectAoeObject> skillEffectObjects;
	
	/// <summary>
	/// Links each child object back to this effect before the base hash check runs. Null entries
	/// are skipped.
	/// </summary>
	protected override void Awake(){
		for(int i = 0; i < skillEffectObjects.Count; ++i){
			if(skillEffectObjects[i] == null) continue;
			skillEffectObjects[i].skillEffectAoe = this;
		}
		base.Awake();
	}

	public void PrepareAoe()
	{
		_effectDelay = new Job (EffectDelay(), true);
	}
	IEnumerator EffectDelay()
	{
		PlaySkillEffectSFX(0);
		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].Play();
		}
		_castTimer = 0f;
		// Counted per frame. With an effectDelay of 0, the AOE starts in the same frame.
		while(_castTimer < effectDelay)
		{
			_castTimer += Time.deltaTime;
			yield return null;
		}
		StartAoeSkillEffect ();
	}
	void StartAoeSkillEffect(){
		_maintainEffect = new Job (MaintainEffect(), true);

		for(int i = 0; i < targetCreatureProperties.Length; i ++)
		{
			targetCreatureProperties[i].skillEffectPosition = transform.position;
		}
		for(int i = 0; i < skillEffectObjects.Count; ++i){
			if(skillEffectObjects[i] == null) continue;
			skillEffectObjects[i].EnableAoeObject();
		}
	}
	
	IEnumerator MaintainEffect()
	{
		_aoeTimer = 0f;
		// Because this is a do-while, at least one frame passes even when effectDuration is 0.
		do
		{
			yield return null;
			_aoeTimer += Time.deltaTime;
		}
		while(_aoeTimer < effectDuration);
		_stopAoeEffect = new Job (StopAoeEffect(), true);
	}
	IEnumerator StopAoeEffect()
	{		
		_maintainEffect.kill ();
		for(int i = 0; i < skillEffectObjects.Count; ++i){
			if(skillEffectObjects[i] == null) continue;
			skillEffectObjects[i].DisableAoeObject();
		}
		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].Stop();
		}
		_hangAroundTimer = 0f;
		while(_hangAroundTimer < particleHangAroundTime)
		{
			_hangAroundTimer += Time.deltaTime;
			yield return null;
		}
		Despawn();
		yield return null;
	}
	protected override void Despawn ()
	{
		if(_maintainEffect != null)
		{
			_maintainEffect.kill();
		}
		if(_effectDelay != null)
		{
			_effectDelay.kill();
		}
		if(_stopAoeEffect != null)
		{
			_stopAoeEffect.kill();
		}
		_aoeTimer = 0;
		_castTimer = 0;
		_hangAroundTimer = 0;
		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].Stop();
		}
		// Sub-AOEs stop their jobs and particles but are not hidden or handed to TrashMan.
		if(!isSubAOE)
			base.Despawn();
	}
}
