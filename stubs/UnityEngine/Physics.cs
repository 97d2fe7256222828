// Stand-in for Unity's physics (Rigidbody, Collider, SphereCollider, BoxCollider, CapsuleCollider, MeshCollider, Collision,
// RaycastHit, Physics): each fixed step, colliders whose world bounds overlap, where one of the pair has a Rigidbody,
// raise OnTriggerEnter/Stay/Exit (either is a trigger) or OnCollisionEnter/Stay/Exit; nothing moves them; raycasts hit nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Rigidbody : Component { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Bounds bounds { get { return WorldBounds(); } }

        internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

        // The box of half-sizes e (already scaled) around the local point c, turned with the transform, as a world axis-aligned box.
        internal Bounds Box(Vector3 c, Vector3 e)
        {
            Quaternion r = transform.rotation;
            Vector3 x = r * new Vector3(e.x, 0f, 0f), y = r * new Vector3(0f, e.y, 0f), z = r * new Vector3(0f, 0f, e.z);
            var b = new Bounds(transform.TransformPoint(c), Vector3.zero);
            b.extents = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
            return b;
        }
        internal Vector3 Scale { get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Bounds WorldBounds()
        {
            Vector3 s = Scale;
            float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
            return Box(center, new Vector3(r, r, r));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds WorldBounds() { return Box(center, Vector3.Scale(size, Scale) * 0.5f); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;   // 0: x, 1: y, 2: z
        internal override Bounds WorldBounds()
        {
            Vector3 s = Scale;
            float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
            float across = direction == 0 ? Mathf.Max(s.y, s.z) : direction == 1 ? Mathf.Max(s.x, s.z) : Mathf.Max(s.x, s.y);
            float r = radius * across, h = Mathf.Max(height * along * 0.5f, r);
            return Box(center, new Vector3(direction == 0 ? h : r, direction == 1 ? h : r, direction == 2 ? h : r));
        }
    }

    // The mesh stand-in holds no vertices, so a mesh collider's bounds are its position.
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Collision
    {
        readonly Collider _collider;
        readonly Rigidbody _body;
        internal Collision(Collider collider, Rigidbody body) { _collider = collider; _body = body; }
        public Collider collider { get { return _collider; } }
        // Like Unity: the object of the other's Rigidbody if it has one, else of its collider.
        public GameObject gameObject { get { return _body != null ? _body.gameObject : _collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This always gives the collider's transform, unlike Unity, which gives the transform of
        /// the hit collider's Rigidbody when it has one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Each overload returns false and an empty hitInfo whatever the ray, unlike Unity, which
        /// tests the ray against the scene's colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }

        class Contact { public Collider a, b; public bool trigger; }

        static List<Contact> contacts = new List<Contact>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // One fixed step: finds the overlapping pairs, then sends Exit for pairs that no longer overlap, Enter for new ones
        // and Stay for the others. A pair with a disabled collider or an inactive or destroyed object is dropped without a message.
        internal static void FixedStep()
        {
            var live = new List<Collider>();
            foreach (GameObject go in FrameLoop.AllGameObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        var col = c as Collider;
                        if (col != null && col.enabled && !col.destroyed) live.Add(col);
                    }
            Rigidbody[] bodies = live.Select(Body).ToArray();
            Bounds[] boxes = live.Select(c => c.bounds).ToArray();
            var found = new List<Contact>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Contact is judged by the world axis-aligned boxes, not by the collider
                    // shapes as in Unity, so two spheres whose boxes overlap only at a corner
                    // still touch; a pair is skipped when neither collider has a Rigidbody or when
                    // both share the same one.
                    if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j] || !boxes[i].Intersects(boxes[j])) continue;
                    Collider a = live[i], b = live[j];
                    Contact old = contacts.FirstOrDefault(k => k.a == a && k.b == b);
                    found.Add(old ?? new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger });
                }
            List<Contact> before = contacts;
            contacts = found;
            foreach (Contact k in before)
                if (!found.Contains(k) && live.Contains(k.a) && live.Contains(k.b)) Send(k, "Exit");
            foreach (Contact k in found) Send(k, before.Contains(k) ? "Stay" : "Enter");
        }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                var r = t.gameObject.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }

        static void Send(Contact k, string phase)
        {
            string message = (k.trigger ? "OnTrigger" : "OnCollision") + phase;
            SendTo(k.a, message, k.trigger ? (object)k.b : new Collision(k.b, Body(k.b)));
            SendTo(k.b, message, k.trigger ? (object)k.a : new Collision(k.a, Body(k.a)));
        }

        // Like Unity, to every script on the collider's object and on its Rigidbody's object, disabled ones too.
        static void SendTo(Collider self, string message, object other)
        {
            Rigidbody body = Body(self);
            var targets = new List<GameObject> { self.gameObject };
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.components.ToList())
                {
                    var b = c as MonoBehaviour;
                    if (b == null || b.destroyed || !b.awoken || go.destroyed || !go.activeInHierarchy) continue;
                    MethodInfo m = FindMethod(b.GetType(), message, other.GetType());
                    if (m == null) continue;
                    try
                    {
                        var routine = m.Invoke(b, new[] { other }) as IEnumerator;
                        if (routine != null) FrameLoop.StartCoroutine(b, routine);
                    }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
        }

        static MethodInfo FindMethod(Type type, string name, Type arg)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsAssignableFrom(arg));
            methods[key] = m;
            return m;
        }
    }
}
