// Stand-in for Unity's navigation (NavMesh, NavMeshHit, NavMeshAgent): an open walkable floor at height 0; points sample to the floor under or over them, nothing blocks, agents walk straight to their destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
        public bool hit;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z), distance = Mathf.Abs(sourcePosition.y), hit = true };
            return true;
        }

        // True when an edge blocks the way from source to target; here nothing does.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition) };
            return false;
        }
    }

    public class NavMeshAgent : Behaviour, StandInTicker.ITicked
    {
        public float speed = 3.5f, acceleration = 8f, baseOffset;
        public bool autoTraverseOffMeshLink = true;
        Vector3 _destination, _velocity;
        bool _hasPath, _stopped;
        readonly Dictionary<int, float> _areaCosts = new Dictionary<int, float>();

        public bool isOnOffMeshLink { get { return false; } }
        public bool isPathStale { get { return false; } }
        public Vector3 velocity { get { return _velocity; } }
        public Vector3 destination { get { return _hasPath ? _destination : transform.position; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            _destination = target;
            _hasPath = true;
            StandInTicker.Add(this);
            return true;
        }
        public void Stop() { _stopped = true; _velocity = Vector3.zero; }
        public void Resume() { _stopped = false; }
        public void ResetPath() { _hasPath = false; _velocity = Vector3.zero; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; ResetPath(); return true; }
        public void SetAreaCost(int areaIndex, float areaCost) { _areaCosts[areaIndex] = areaCost; }
        public float GetAreaCost(int areaIndex) { float c; return _areaCosts.TryGetValue(areaIndex, out c) ? c : 1f; }

        // Like Unity, turning the agent off drops its path and its stop.
        void OnDisable() { _stopped = false; ResetPath(); }

        // Walks at full speed along the floor (keeping its height) until it reaches the destination.
        bool StandInTicker.ITicked.Tick()
        {
            if (!_hasPath) return false;
            if (_stopped || !isActiveAndEnabled) { _velocity = Vector3.zero; return true; }
            Vector3 pos = transform.position, to = _destination - pos;
            to.y = 0f;
            float dist = to.magnitude;
            if (dist < 0.0001f) { _velocity = Vector3.zero; return false; }
            _velocity = to * (speed / dist);
            transform.position = speed * Time.deltaTime >= dist ? new Vector3(_destination.x, pos.y, _destination.z) : pos + _velocity * Time.deltaTime;
            return true;
        }
    }

    // The stand-in's clock for components that change by themselves from frame to frame (Animator states, NavMeshAgent
    // movement): a hidden object, kept across scene loads, whose Update ticks them until they report they are done.
    internal class StandInTicker : MonoBehaviour
    {
        internal interface ITicked { bool Tick(); }
        static StandInTicker _instance;
        static readonly List<ITicked> ticked = new List<ITicked>();

        internal static void Add(ITicked item)
        {
            if (_instance == null || _instance.gameObject == null)
            {
                var go = new GameObject("StandInTicker");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<StandInTicker>();
            }
            if (!ticked.Contains(item)) ticked.Add(item);
        }

        void Update()
        {
            foreach (ITicked item in ticked.ToList())
            {
                var c = (Component)item;
                if (c == null || c.gameObject == null || !item.Tick()) ticked.Remove(item);
            }
        }
    }
}
