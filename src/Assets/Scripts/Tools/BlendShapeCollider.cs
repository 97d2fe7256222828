using UnityEngine;

public class BlendShapeCollider : MonoBehaviour  
{
	private SkinnedMeshRenderer skinnedMeshRenderer;
	private Mesh colliderMesh;
	public MeshCollider meshCollider { get; private set; }

	// Use this for initialization
	void Awake () 
	{
		// Find the skinnedMeshRenderer and add a Mesh Collider script to it
		skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
		// A new MeshCollider is added on every Awake. A SkinnedMeshRenderer must be on the same
		// object, or UpdateCollider throws.
		meshCollider = gameObject.AddComponent<MeshCollider>();

		// Create the mesh to be used by this component
		colliderMesh = new Mesh();
		UpdateCollider();
	}

	/// <summary>
	/// Rebakes the current skinned pose into the same mesh. The collider is left disabled, so
	/// callers must enable it.
	/// </summary>
	public void UpdateCollider()
    {
    	// Update the Collider Mesh based on the attachment's Skinned Mesh Renderer
    	skinnedMeshRenderer.BakeMesh(colliderMesh);
    	// Set the new Collider Mesh to the attachment Mesh Collider
    	meshCollider.sharedMesh = colliderMesh;
    	// Disable the collider
    	meshCollider.enabled = false;
    }

    public void ClearCollider()
    {
    	// Destory this scripts values
    	Destroy(meshCollider);
    	Destroy(this);
    }
}
