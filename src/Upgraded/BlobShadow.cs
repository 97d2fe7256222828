/*
 * Each frame keeps a blob shadow on the nav mesh under the creature's mesh, raised slightly to sit
 * above the ground.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour {
    
    [Header("Settings")]
    public Transform blobShadowParent;
    public Vector3 blobShadowParentOffset = new Vector3(0.0f, 0.01f, 0.0f);

    private Creature _creature;
    private NavMeshHit _hit;

    void Start() {
        _creature = GetComponent<Creature>();
    }

    void Update() {
        _hit = new NavMeshHit();

        // When no nav mesh point lies within one unit, the shadow stays where it was.
        if (NavMesh.SamplePosition(_creature.creatureMesh.transform.position, out _hit, 1.0f, NavMesh.AllAreas)) {
            blobShadowParent.position = _hit.position + blobShadowParentOffset;
        }
    }
}
