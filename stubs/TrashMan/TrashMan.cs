// Stands in for TrashMan (object pool): spawn reuses a despawned copy or instantiates the prefab, despawn deactivates.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrashManRecycleBin
{
    public GameObject prefab;
    public int instancesToPreallocate;
    public bool imposeHardLimit;
    public int hardLimit = 5;
    public bool cullExcessPrefabs; // despawned copies beyond instancesToPreallocate are destroyed

    internal readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<GameObject> available = new List<GameObject>();
}

// The pool lives in the active scene, like a TrashMan object placed in it: loading another scene empties it.
public class TrashMan : MonoBehaviour
{
    static TrashMan instance;
    static readonly Dictionary<int, TrashManRecycleBin> binsByPrefab = new Dictionary<int, TrashManRecycleBin>();
    static readonly Dictionary<int, TrashManRecycleBin> binsByInstance = new Dictionary<int, TrashManRecycleBin>();
    static readonly Dictionary<int, int> spawnCounts = new Dictionary<int, int>();

    static bool Alive()
    {
        if (instance != null) return true;
        binsByPrefab.Clear(); binsByInstance.Clear(); spawnCounts.Clear();
        return false;
    }

    static TrashMan Instance
    {
        get
        {
            if (!Alive()) instance = new GameObject("~TrashMan").AddComponent<TrashMan>();
            return instance;
        }
    }

    public static void manageRecycleBin(TrashManRecycleBin recycleBin)
    {
        Transform pool = Instance.transform;
        int id = recycleBin.prefab.GetInstanceID();
        if (binsByPrefab.ContainsKey(id)) { Debug.LogError("TrashMan: a recycle bin already exists for " + recycleBin.prefab.name); return; }
        binsByPrefab[id] = recycleBin;
        for (int i = 0; i < recycleBin.instancesToPreallocate && !AtHardLimit(recycleBin); i++)
        {
            GameObject go = Register(recycleBin, Instantiate(recycleBin.prefab, pool));
            go.SetActive(false);
            recycleBin.available.Add(go);
        }
    }

    public static TrashManRecycleBin recycleBinForGameObject(GameObject go)
    {
        if (go == null || !Alive()) return null;
        TrashManRecycleBin bin;
        if (binsByPrefab.TryGetValue(go.GetInstanceID(), out bin) || binsByInstance.TryGetValue(go.GetInstanceID(), out bin)) return bin;
        return null;
    }

    public static GameObject spawn(GameObject go) { return spawn(go, Vector3.zero, Quaternion.identity); }
    public static GameObject spawn(GameObject go, Vector3 position) { return spawn(go, position, Quaternion.identity); }

    public static GameObject spawn(GameObject go, Vector3 position, Quaternion rotation)
    {
        TrashManRecycleBin bin = recycleBinForGameObject(go);
        if (bin == null) { bin = new TrashManRecycleBin { prefab = go }; manageRecycleBin(bin); }
        bin.all.RemoveAll(x => x == null);
        bin.available.RemoveAll(x => x == null);
        GameObject obj;
        if (bin.available.Count > 0)
        {
            obj = bin.available[bin.available.Count - 1];
            bin.available.RemoveAt(bin.available.Count - 1);
            obj.transform.SetParent(null);
            obj.transform.position = position;
            obj.transform.rotation = rotation;
        }
        else if (AtHardLimit(bin)) return null;
        else obj = Register(bin, Instantiate(bin.prefab, position, rotation));
        obj.SetActive(true);
        int count;
        spawnCounts.TryGetValue(obj.GetInstanceID(), out count);
        spawnCounts[obj.GetInstanceID()] = count + 1;
        return obj;
    }

    public static void despawn(GameObject go)
    {
        if (go == null) return;
        TrashManRecycleBin bin;
        if (!Alive() || !binsByInstance.TryGetValue(go.GetInstanceID(), out bin)) { Destroy(go); return; }
        if (bin.available.Contains(go)) return;
        // This stub culls at once on despawn, down to instancesToPreallocate. TrashMan culls
        // excess copies on a timer (cullInterval), down to instancesToMaintainInPool.
        if (bin.cullExcessPrefabs && bin.available.Count >= bin.instancesToPreallocate)
        {
            bin.all.Remove(go);
            binsByInstance.Remove(go.GetInstanceID());
            Destroy(go);
            return;
        }
        go.SetActive(false);
        go.transform.SetParent(instance.transform, false);
        bin.available.Add(go);
    }

    public static void despawnAfterDelay(GameObject go, float delayInSeconds)
    {
        if (go == null) return;
        int count;
        spawnCounts.TryGetValue(go.GetInstanceID(), out count);
        Instance.StartCoroutine(DespawnLater(go, delayInSeconds, count));
    }

    // Skips the despawn if the copy was despawned and spawned again meanwhile.
    static IEnumerator DespawnLater(GameObject go, float delay, int spawnCount)
    {
        yield return new WaitForSeconds(delay);
        if (go == null) yield break;
        int count;
        spawnCounts.TryGetValue(go.GetInstanceID(), out count);
        if (count == spawnCount) despawn(go);
    }

    static bool AtHardLimit(TrashManRecycleBin bin) { return bin.imposeHardLimit && bin.all.Count >= bin.hardLimit; }

    static GameObject Register(TrashManRecycleBin bin, GameObject go)
    {
        bin.all.Add(go);
        binsByInstance[go.GetInstanceID()] = bin;
        return go;
    }
}
