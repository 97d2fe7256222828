// Stand-in for Unity's Debug, Application, Resources, PlayerPrefs and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true in this stub; Unity gives false in a player built without the development
        /// option.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        // The exception and the first line of its stack.
        public static void LogException(Exception exception)
        {
            string stack = (exception.StackTrace ?? "").Trim();
            int end = stack.IndexOf('\n');
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + (stack.Length > 0 ? "\n  " + (end < 0 ? stack : stack.Substring(0, end).TrimEnd()) : ""));
        }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".creature-lab");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>
        /// Fixed to LinuxPlayer here; Unity reports the platform the code is actually running on,
        /// editors included.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>No browser or mail program here: the address is only logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Resources
    {
        // Art is not shipped: a sprite or texture asked for is a blank one; anything else is not found.
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (!typeof(Texture).IsAssignableFrom(type) && type != typeof(Sprite)) return null;
            var blank = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
            blank.name = Path.GetFileName(path ?? "");
            return blank;
        }
        /// <summary>
        /// Unloads nothing and is finished at once; Unity's operation runs over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string _name;
        internal Scene(string name) { _name = name; }
        public string name { get { return _name; } }
    }

    public static class SceneManager
    {
        internal static string activeSceneName = "";
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene(activeSceneName); }

        /// <summary>Asks for a scene: it becomes the active one at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// The mode is ignored, so an additive load still destroys the old scene's root objects;
        /// Unity keeps them for LoadSceneMode.Additive.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { FrameLoop.pendingScene = sceneName; FrameLoop.pendingSceneFrame = 0; }
        /// <summary>Asks for a scene that becomes the active one a frame later.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            LoadScene(sceneName);
            FrameLoop.pendingSceneFrame = Time.frameCount + 1;
            sceneLoaded += Done;
            void Done(Scene s, LoadSceneMode m) { op.done = true; sceneLoaded -= Done; }
            return op;
        }

        internal static void Reset(string firstScene) { activeSceneName = firstScene; sceneLoaded = null; }

        internal static void Switch(string sceneName)
        {
            foreach (GameObject go in FrameLoop.AllGameObjects())
                if (go.transform.parent == null && !go.keptOnLoad) FrameLoop.DestroyNow(go);
            activeSceneName = sceneName;
            if (FrameLoop.SceneBuilder != null) FrameLoop.SceneBuilder(sceneName);
            if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
