// Stand-in for Unity's physics (Collider, SphereCollider, MeshCollider, RaycastHit, Physics): colliders keep their settings; there is no physics world, so raycasts hit nothing and no trigger fires.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
    }
}
