// Stand-in for Unity's player loop: the frame loop that host/ and tests/ run, the calls Unity makes to scripts,
// coroutines, Invoke, deferred Destroy, and fixed-step Time. FrameLoop has no Unity counterpart; src/ never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class FrameLoop
    {
        /// <summary>Game seconds that one frame lasts (before Time.timeScale).</summary>
        public const float StepSeconds = 0.02f;

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingScene;
        internal static int pendingSceneFrame;

        /// <summary>Builds the scene of that name, as Unity loads a scene file: host/ sets it; it builds the objects and wakes them.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Destroys every object and resets time, and makes firstScene the loaded one, as a fresh start of the player.</summary>
        public static void Reset(string firstScene = "")
        {
            foreach (GameObject go in gameObjects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            gameObjects.Clear(); coroutines.Clear(); pendingDestroys.Clear();
            pendingScene = null;
            SceneManagement.SceneManager.Reset(firstScene);
            Time.Reset();
            // The generator is seeded with 0 on each reset, so every run draws the same sequence,
            // while the Unity player seeds Random differently at each start.
            Random.InitState(0);
        }

        /// <summary>A fresh start of the player that loads firstScene at once through SceneBuilder.</summary>
        public static void Start(string firstScene, Action<string> sceneBuilder)
        {
            Reset(firstScene);
            SceneBuilder = sceneBuilder;
            SceneManagement.SceneManager.Switch(firstScene);
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

        /// <summary>Runs frames until the given game seconds have passed.</summary>
        public static void RunSeconds(float seconds) { Run(Mathf.CeilToInt(seconds / StepSeconds)); }

        /// <summary>Runs one frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, end of frame, destroys, scene load.</summary>
        public static void Step()
        {
            Time.Advance();
            foreach (MonoBehaviour b in Behaviours()) if (!b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, because every frame lasts StepSeconds;
            // Unity calls it zero, one or several times per frame depending on how much time has
            // passed since the last fixed step.
            foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
            Physics.FixedStep();
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update");
            ResumeCoroutines(false);
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "LateUpdate");
            ResumeCoroutines(true);
            ProcessDestroys();
            if (pendingScene != null && Time.frameCount >= pendingSceneFrame) { string s = pendingScene; pendingScene = null; SceneManagement.SceneManager.Switch(s); }
        }

        internal static void Register(GameObject go) { gameObjects.Add(go); }
        /// <summary>Every live object, active or not, in the order made: what host/ and tests/ look through.</summary>
        public static List<GameObject> Objects() { return AllGameObjects().ToList(); }
        internal static IEnumerable<GameObject> AllGameObjects() { return gameObjects.Where(g => !g.destroyed).ToList(); }
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in gameObjects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                    {
                        var b = c as MonoBehaviour;
                        if (b != null && b.enabled && b.awoken && !b.destroyed) list.Add(b);
                    }
            return list;
        }

        // ---- script calls ----
        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethodDefinition);
            methods[key] = m;
            return m;
        }

        internal static void Call(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, null);
                var routine = result as IEnumerator;
                if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Activate(Component c)
        {
            var b = c as Behaviour;
            if (b == null) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void HierarchyActivationChanged(GameObject root, bool nowActive)
        {
            foreach (GameObject go in Subtree(root))
            {
                if (go != root && !go.activeSelf) continue;
                foreach (Component c in go.components.ToList())
                {
                    var b = c as Behaviour;
                    if (b == null || b.destroyed) continue;
                    if (nowActive) Activate(b);
                    else
                    {
                        if (b.enabled && b.awoken) Call(b, "OnDisable");
                        var mb = b as MonoBehaviour;
                        if (mb != null) StopCoroutines(mb, x => true);
                    }
                }
            }
        }

        static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.children)
                    if (list[i] == root || list[i].activeSelf) list.Add(t.gameObject);
            return list;
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        static void ProcessDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time).ToList();
            foreach (var p in due) { pendingDestroys.Remove(p); if (!p.Key.destroyed) DestroyNow(p.Key); }
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            var c = obj as Component;
            if (go == null && c is Transform) go = c.gameObject;
            if (go != null)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component comp in go.components.ToList()) DestroyComponent(comp, active);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.transform._parent = null;
                go.destroyed = true;
                gameObjects.Remove(go);
            }
            else if (c != null) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            var b = c as Behaviour;
            if (b != null)
            {
                if (active && b.enabled && b.awoken) Call(b, "OnDisable");
                var mb = b as MonoBehaviour;
                if (mb != null) StopCoroutines(mb, x => true);
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && match(c)).ToList()) Finish(c);
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.startedFrame == Time.frameCount && !endOfFrame && c.wait == null) continue;
                if (endOfFrame != c.wait is WaitForEndOfFrame) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                if (IsWaiting(c.wait)) continue;
                Advance(c);
            }
        }

        static bool IsWaiting(object wait)
        {
            if (wait == null || wait is WaitForEndOfFrame) return false;
            var s = wait as WaitForSeconds; if (s != null) return Time.time < s.until;
            var co = wait as Coroutine; if (co != null) return !co.done;
            var a = wait as AsyncOperation; if (a != null) return !a.isDone;
            return false;
        }

        static void Advance(Coroutine c)
        {
            c.wait = null;
            c.startedFrame = Time.frameCount;
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds) ((WaitForSeconds)y).until = Time.time + ((WaitForSeconds)y).seconds;
                c.wait = y;
                return;
            }
            Finish(c);
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal int startedFrame;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress is fixed at 0.9 until the operation is done and 1 after, while Unity reports
        /// the actual loading progress as it rises from 0.
        /// </summary>
        public float progress { get { return done ? 1f : 0.9f; } }
        /// <summary>
        /// The priority is stored but nothing here reads it, while Unity uses it to order pending
        /// asynchronous operations.
        /// </summary>
        public int priority { get; set; }
    }

    public static class Time
    {
        static float _timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Setting fixedDeltaTime changes nothing here, since Advance always steps by StepSeconds;
        /// in Unity it sets the interval between FixedUpdate calls.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = FrameLoop.StepSeconds;
        public static int frameCount { get; private set; }
        public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }

        internal static void Advance()
        {
            frameCount++;
            // Both deltas come from the fixed StepSeconds rather than measured wall-clock time as
            // in Unity. For example, at timeScale 0.5, deltaTime is 0.01 and unscaledDeltaTime is
            // 0.02, and Time.time grows by 0.01 each frame.
            unscaledDeltaTime = FrameLoop.StepSeconds;
            deltaTime = FrameLoop.StepSeconds * _timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0; _timeScale = 1f; fixedDeltaTime = FrameLoop.StepSeconds;
        }
    }
}
