/*
 * Sets up TrashMan recycle bins for projectile impact prefabs when the scene starts. A
 * GenericArenaObjects component holds eight GenericProjectileHit sets, and each set has ten impact
 * prefabs, one per kind of target. Awake stores the component as the static instance. Start then
 * calls AddToObjectPool on every set. That order matters because AddToObjectPool reads
 * maxSceneInstances through the static instance. A prefab that already has a bin is skipped, so a
 * prefab shared between sets gets only one bin.
 */
using UnityEngine;

/// <summary>
/// Serializable so Unity stores and edits the ten prefab slots inline on each GenericArenaObjects
/// field.
/// </summary>
[System.Serializable]
public class GenericProjectileHit
{
	/// <summary>
	/// Each slot below gets its own TrashMan bin, keyed by the prefab reference itself.
	/// </summary>
	public GameObject hitNothing;
	public GameObject hitCreature;
	public GameObject hitAnimal;
	public GameObject hitAvian;
	public GameObject hitBotanical;
	public GameObject hitElectro;
	public GameObject hitHydro;
	public GameObject hitIce;
	public GameObject hitMagma;
	public GameObject hitRock;
	
	/// <summary>
	/// Repeats the same check-then-create block for all ten prefabs in field order. Each new bin
	/// preallocates maxSceneInstances copies with imposeHardLimit turned off.
	/// </summary>
	public void AddToObjectPool()
	{
		// Looking up an existing bin first means the same prefab is never registered twice, either
		// inside one set or across the eight sets.
		TrashManRecycleBin tmpBin = TrashMan.recycleBinForGameObject(hitNothing);
		if( tmpBin == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitNothing;
			// Reads the count through the singleton accessor. If this runs before
			// GenericArenaObjects.Awake, the accessor falls back to a scene search.
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin1 = TrashMan.recycleBinForGameObject(hitCreature);
		if( tmpBin1 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitCreature;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin2 = TrashMan.recycleBinForGameObject(hitAnimal);
		if( tmpBin2 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitAnimal;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin3 = TrashMan.recycleBinForGameObject(hitAvian);
		if( tmpBin3 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitAvian;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin4 = TrashMan.recycleBinForGameObject(hitBotanical);
		if( tmpBin4 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitBotanical;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin5 = TrashMan.recycleBinForGameObject(hitElectro);
		if( tmpBin5 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitElectro;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin6 = TrashMan.recycleBinForGameObject(hitHydro);
		if( tmpBin6 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitHydro;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin7 = TrashMan.recycleBinForGameObject(hitIce);
		if( tmpBin7 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitIce;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin8 = TrashMan.recycleBinForGameObject(hitMagma);
		if( tmpBin8 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitMagma;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
		
		TrashManRecycleBin tmpBin9 = TrashMan.recycleBinForGameObject(hitRock);
		if( tmpBin9 == null )
		{
			TrashManRecycleBin recycleBin = new TrashManRecycleBin();
			recycleBin.prefab = hitRock;
			recycleBin.instancesToPreallocate = GenericArenaObjects.genericArenaObjectsInstance.maxSceneInstances;
			recycleBin.imposeHardLimit = false;
			TrashMan.manageRecycleBin( recycleBin );
		}
	}
}

public class GenericArenaObjects : MonoBehaviour 
{
	/// <summary>
	/// Cached scene instance. Awake assigns it directly, so the getter's search only runs if the
	/// getter is accessed before Awake.
	/// </summary>
	static GenericArenaObjects _instance;
	public static GenericArenaObjects genericArenaObjectsInstance
	{
		get 
		{
			if (_instance == null) 
			{
				// Finds the first active GenericArenaObjects in the scene. If there is none, the
				// getter returns null and callers dereferencing it will throw.
				_instance = GameObject.FindObjectOfType<GenericArenaObjects>();
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Preallocation count per newly created bin. For example, 5 with ten distinct prefabs in a set
	/// gives 50 pooled objects for that set.
	/// </summary>
	public int maxSceneInstances;
	public GenericProjectileHit animalProjectileHits;
	public GenericProjectileHit avianProjectileHits;
	public GenericProjectileHit botanicalProjectileHits;
	public GenericProjectileHit electroProjectileHits;
	public GenericProjectileHit hyrdroProjectileHits;
	public GenericProjectileHit iceProjectileHits;
	public GenericProjectileHit magmaProjectileHits;
	public GenericProjectileHit rockProjectileHits;
	
	void Awake()
	{
		_instance = this;
	}
	
	/// <summary>
	/// Start runs after every Awake in the scene, so the static instance is already assigned when
	/// each set reads maxSceneInstances.
	/// </summary>
	void Start () 
	{
		// Each set must be assigned in the inspector, or this call throws and the remaining sets
		// are not pooled.
		animalProjectileHits.AddToObjectPool();
		avianProjectileHits.AddToObjectPool();
		botanicalProjectileHits.AddToObjectPool();
		electroProjectileHits.AddToObjectPool();
		hyrdroProjectileHits.AddToObjectPool();
		iceProjectileHits.AddToObjectPool();
		magmaProjectileHits.AddToObjectPool();
		rockProjectileHits.AddToObjectPool();
	}
}
