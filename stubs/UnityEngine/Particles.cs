// Stand-in for Unity's ParticleSystem: it keeps whether it plays and its settings; no particle is made, so no collision event happens.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        int _state; // 0 stopped, 1 playing, 2 paused
        public float startRotation;

        public bool isPlaying { get { return _state == 1; } }
        public bool isStopped { get { return _state == 0; } }

        // Like Unity, Play, Pause and Stop act on the child systems too; only a playing system can be paused.
        public void Play() { Set(1); }
        public void Pause() { Set(2); }
        public void Stop() { Set(0); }
        void Set(int state) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (state != 2 || p._state == 1) p._state = state; }
        public void Clear() { }

        public int GetSafeCollisionEventSize() { return 0; }
        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents) { collisionEvents.Clear(); return 0; }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection;
    }
}
