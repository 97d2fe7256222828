using UnityEngine;
using System.Collections;

// One segment of a SkillEffectWall. Its children (the pieces tagged "WallSegment" that projectiles hit) show only while it stands.
public class SkillEffectWallObject : MonoBehaviour {
	[HideInInspector]
	public SkillEffectWall skillEffectWall;

	// Enabled for this cast: waiting to rise or standing.
	public bool inUse { get; private set; }

	Collider[] _wallObjectColliders;
	ParticleSystem[] _wallObjectParticleSystems;

	void Awake()
	{
		_wallObjectColliders = GetComponentsInChildren<Collider>(true);
		_wallObjectParticleSystems = GetComponentsInChildren<ParticleSystem>(true);
		SetSegmentsActive(false);
	}

	public void EnableWallObject(float spawnDelay)
	{
		inUse = true;
		StopAllCoroutines();
		StartCoroutine(RaiseWallObject(spawnDelay));
	}

	IEnumerator RaiseWallObject(float spawnDelay)
	{
		float _spawnTimer = 0f;
		while(_spawnTimer < spawnDelay)
		{
			_spawnTimer += Time.deltaTime;
			yield return null;
		}
		SetSegmentsActive(true);
		for(int i = 0; i < _wallObjectParticleSystems.Length; i ++)
		{
			_wallObjectParticleSystems[i].Play();
		}
	}

	// A projectile broke this segment: it falls now, the rest of the wall stands.
	public void WallSegmentDestroyed()
	{
		DisableWallObject();
	}

	public void DisableWallObject()
	{
		inUse = false;
		StopAllCoroutines();
		SetSegmentsActive(false);
		for(int i = 0; i < _wallObjectParticleSystems.Length; i ++)
		{
			_wallObjectParticleSystems[i].Stop();
		}
	}

	void SetSegmentsActive(bool active)
	{
		for(int i = 0; i < _wallObjectColliders.Length; i ++)
		{
			_wallObjectColliders[i].enabled = active;
		}
		for(int i = 0; i < transform.childCount; i ++)
		{
			transform.GetChild(i).gameObject.SetActive(active);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Creature") && skillEffectWall != null) {
			skillEffectWall.ConfuseCreature(col.GetComponent<Creature>(), transform.position);
		}
	}
}
