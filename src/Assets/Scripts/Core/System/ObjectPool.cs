using System.Collections.Generic;
using UnityEngine;

///<summary>
///Uses the TrashMan class to create a pool of skill effect objects for performance
///</summary>
public class ObjectPool : MonoBehaviour {

    public GenericArenaObjects genericObjects;

    private List<GameObject> effectsToPool;

    private List<GameObject> duplicateList;

    private void Awake()
    {
        effectsToPool = new List<GameObject>();
    }

    private void AddSkillEffectsToPool()
    {
        for (int i = 0; i < effectsToPool.Count; i++)
        {
            var skillRecycleBin = new TrashManRecycleBin();
            skillRecycleBin.prefab = effectsToPool[i].gameObject;
            // Every pooled prefab must have a SkillEffect. Its maxSceneInstances sets how many
            // copies are created up front.
            skillRecycleBin.instancesToPreallocate = skillRecycleBin.prefab.GetComponent<SkillEffect>().maxSceneInstances;
            TrashMan.manageRecycleBin(skillRecycleBin);
        }
    }
}
