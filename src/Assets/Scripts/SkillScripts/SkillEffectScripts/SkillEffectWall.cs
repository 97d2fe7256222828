using UnityEngine;
using System.Collections;

// A wall of segments (SkillEffectWallObjects) that the casting creature places along its line markers or an AutoWall preset.
// Segments rise after their spawn delay and stand for effectDuration; projectiles break every type of segment but rock.
// A wall drawn by hand can also confuse a creature that walks into it.
public class SkillEffectWall : SkillEffect {
	[Header("Wall")]
	public SkillEffectType wallType;
	public SkillEffectWallObject[] skillEffectWallObjects;
	public float particleHangAroundTime;

	[Header("Segment spawning")]
	public float initialSpawnTime;
	public bool sequentialSpawn;
	public bool randomSpawnOrder;
	public float randomSpawnDifference;

	[Header("Drawing (line markers)")]
	public float wallGapDistance;
	public int wallSpacing;

	[Header("Confusion")]
	public float confusionDuration = 2f;

	bool _wallConfusion;
	SkillEffectProperty[] _confusionProperties;
	float _wallTimer;
	Job _maintainWall;
	Job _stopWall;

	protected override void Awake()
	{
		for(int i = 0; i < skillEffectWallObjects.Length; ++i)
		{
			if(skillEffectWallObjects[i] == null) continue;
			skillEffectWallObjects[i].skillEffectWall = this;
		}

		SkillEffectProperty confusion = new SkillEffectProperty();
		confusion.attribute = SkillEffectAttribute.Confused;
		confusion.creatureVisualEffect = CreatureEffectVisual.Confused;
		_confusionProperties = new SkillEffectProperty[] { confusion };

		base.Awake();
	}

	// Called once the segments have been placed and enabled: the wall stands until effectDuration or until every segment is broken.
	public void StartWallEffect()
	{
		PlaySkillEffectSFX(0);
		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].Play();
		}
		for(int i = 0; i < targetCreatureProperties.Length; i ++)
		{
			targetCreatureProperties[i].skillEffectPosition = transform.position;
		}
		_wallTimer = 0f;
		_maintainWall = new Job(MaintainWall(), true);
	}

	public void EnableWallConfusion()
	{
		_wallConfusion = true;
	}

	// A creature walked into a standing segment of a confusing wall: it is confused (silenced) for confusionDuration.
	public void ConfuseCreature(Creature creature, Vector3 segmentPosition)
	{
		if(!_wallConfusion) return;
		_confusionProperties[0].skillEffectType = wallType;
		_confusionProperties[0].duration = confusionDuration;
		_confusionProperties[0].skillEffectPosition = segmentPosition;
		creature.ReceiveSkillEffect(_confusionProperties, null);
	}

	IEnumerator MaintainWall()
	{
		while(_wallTimer < effectDuration && AnySegmentStanding())
		{
			_wallTimer += Time.deltaTime;
			yield return null;
		}
		_stopWall = new Job(StopWallEffect(), true);
	}

	bool AnySegmentStanding()
	{
		for(int i = 0; i < skillEffectWallObjects.Length; ++i)
		{
			if(skillEffectWallObjects[i] != null && skillEffectWallObjects[i].inUse) return true;
		}
		return false;
	}

	IEnumerator StopWallEffect()
	{
		for(int i = 0; i < skillEffectWallObjects.Length; ++i)
		{
			if(skillEffectWallObjects[i] == null) continue;
			skillEffectWallObjects[i].DisableWallObject();
		}
		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].Stop();
		}
		float _hangAroundTimer = 0f;
		while(_hangAroundTimer < particleHangAroundTime)
		{
			_hangAroundTimer += Time.deltaTime;
			yield return null;
		}
		Despawn();
	}

	protected override void Despawn()
	{
		if(_maintainWall != null)
		{
			_maintainWall.kill();
		}
		if(_stopWall != null)
		{
			_stopWall.kill();
		}
		for(int i = 0; i < skillEffectWallObjects.Length; ++i)
		{
			if(skillEffectWallObjects[i] == null) continue;
			skillEffectWallObjects[i].DisableWallObject();
		}
		for(int i = 0; i < particleSystems.Length; i ++)
		{
			particleSystems[i].Stop();
		}
		_wallConfusion = false;
		_wallTimer = 0f;
		base.Despawn();
	}
}
