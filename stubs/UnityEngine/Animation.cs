// Stand-in for Unity's animation: Animator (remembers the state it was told to play and its parameters, starts in its controller's
// default state when enabled, sends its states' animation events), state info, controllers, StateMachineBehaviour, Animation, AnimationClip, AnimationCurve.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Animator : Behaviour, StandInTicker.ITicked
    {
        // Seconds a state plays when its controller gives no length; then it moves on as the controller says, or ends.
        public const float DefaultStateLength = 1f;
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        int _state;
        float _time;
        readonly Dictionary<int, object> _params = new Dictionary<int, object>();

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            names[(int)h] = name;
            return (int)h;
        }
        static string NameOf(int hash) { string n; return names.TryGetValue(hash, out n) ? n : ""; }
        RuntimeAnimatorController Graph { get { return runtimeAnimatorController != null ? runtimeAnimatorController.graph : null; } }
        float Length(int hash) { float l; return Graph != null && Graph.lengths.TryGetValue(NameOf(hash), out l) ? l : DefaultStateLength; }

        public void Play(string stateName) { Play(StringToHash(stateName)); }
        public void Play(int stateNameHash) { if (stateNameHash != _state) Enter(stateNameHash, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { Enter(stateNameHash, normalizedTime); }
        public void CrossFade(string stateName, float transitionDuration) { Play(StringToHash(stateName)); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }

        // A trigger leads to the state the controller names for it, else to the state of the same name.
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id)
        {
            string target;
            Enter(Graph != null && Graph.triggers.TryGetValue(NameOf(id), out target) ? StringToHash(target) : id, 0f);
        }

        // A bool set true leads, like a trigger, to the state the controller names for it (a transition on that bool's condition).
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value)
        {
            _params[id] = value;
            string target;
            if (value && Graph != null && Graph.triggers.TryGetValue(NameOf(id), out target) && StringToHash(target) != _state) Enter(StringToHash(target), 0f);
        }
        public bool GetBool(int id) { object v; return _params.TryGetValue(id, out v) && (bool)v; }
        public void SetFloat(int id, float value) { _params[id] = value; }
        public float GetFloat(int id) { object v; return _params.TryGetValue(id, out v) ? (float)v : 0f; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string tag;
            float length = Length(_state);
            return new AnimatorStateInfo(_state, length > 0f ? _time / length : 1f, length,
                Graph != null && Graph.tags.TryGetValue(NameOf(_state), out tag) ? tag : "");
        }

        void Enter(int hash, float normalizedTime)
        {
            Notify(false);
            _state = hash;
            _time = normalizedTime * Length(hash);
            Notify(true);
            if (_state != 0) StandInTicker.Add(this);
        }

        void Notify(bool enter)
        {
            List<StateMachineBehaviour> list;
            if (_state == 0 || Graph == null || !Graph.behaviours.TryGetValue(NameOf(_state), out list)) return;
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            foreach (StateMachineBehaviour b in list.ToArray())
            {
                try { if (enter) b.OnStateEnter(this, info, 0); else b.OnStateExit(this, info, 0); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Like Unity, an animator that is enabled starts in its controller's default state (the one its entry "" leads to).
        void OnEnable()
        {
            string entry;
            if (Graph != null && Graph.next.TryGetValue("", out entry)) Enter(StringToHash(entry), 0f);
        }

        // An animation event: the method of that name on each script of this object, as Unity sends it.
        void SendEvents(int state, float from, float to)
        {
            List<KeyValuePair<float, string>> list;
            if (Graph == null || !Graph.events.TryGetValue(NameOf(state), out list)) return;
            foreach (KeyValuePair<float, string> e in list)
                if (e.Key >= from && e.Key < to)
                    foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                    {
                        MethodInfo m = b.GetType().GetMethod(e.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                        try { if (m != null) m.Invoke(b, null); }
                        catch (TargetInvocationException x) { Debug.LogException(x.InnerException); }
                    }
        }

        bool StandInTicker.ITicked.Tick()
        {
            if (_state == 0) return false;
            if (!isActiveAndEnabled) return true;
            int state = _state;
            float before = _time;
            _time += Time.deltaTime * speed;
            SendEvents(state, before, _time);
            if (_state != state || _state == 0) return _state != 0;
            float length = Length(_state);
            if (_time < length) return true;
            string following;
            if (Graph == null || !Graph.next.TryGetValue(NameOf(_state), out following)) Enter(0, 0f);
            else if (StringToHash(following) != _state) Enter(StringToHash(following), 0f);
            else _time = length > 0f ? _time % length : 0f;
            return _state != 0;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly int _hash;
        readonly float _normalizedTime, _length;
        readonly string _tag;
        internal AnimatorStateInfo(int hash, float normalizedTime, float length, string tag) { _hash = hash; _normalizedTime = normalizedTime; _length = length; _tag = tag; }

        public int fullPathHash { get { return _hash; } }
        public float normalizedTime { get { return _normalizedTime; } }
        public float length { get { return _length; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == _hash; }
        public bool IsTag(string tag) { return _tag == tag; }
    }

    // The controller asset's state machine, as far as the stand-in runs it; host/ and tests/ fill it in like the asset would.
    public class RuntimeAnimatorController : Object
    {
        public Dictionary<string, string> triggers = new Dictionary<string, string>();  // trigger -> state it leads to
        public Dictionary<string, string> next = new Dictionary<string, string>();      // state -> state that follows when it ends (itself: loops); "" -> default state
        public Dictionary<string, float> lengths = new Dictionary<string, float>();     // state -> seconds
        public Dictionary<string, string> tags = new Dictionary<string, string>();      // state -> tag
        public Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        public Dictionary<string, List<KeyValuePair<float, string>>> events = new Dictionary<string, List<KeyValuePair<float, string>>>(); // state -> (seconds in, method)
        internal virtual RuntimeAnimatorController graph { get { return this; } }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimationClip this[string name]
        {
            get { AnimationClip c; return clips.TryGetValue(name, out c) ? c : null; }
            set { clips[name] = value; }
        }
        internal override RuntimeAnimatorController graph { get { return runtimeAnimatorController != null ? runtimeAnimatorController.graph : this; } }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool Play() { return clip != null; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        // Linear between keys (Unity eases with tangents), held flat before the first and after the last.
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time)) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }
}
