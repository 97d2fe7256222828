// The start: builds the first scene, runs frames, and passes on the player's clicks, read one a line from standard input
// as "Class.Method" or "Class.Method argument" (e.g. "GameIntro.OnClickLanguage _WSH").
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    const float SecondsAfterEachStep = 2f;

    public static void Main()
    {
        FrameLoop.Reset(FirstScene.Name);
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene loaded: " + scene.name);
        FirstScene.Build();
        FrameLoop.RunSeconds(SecondsAfterEachStep);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Click(line.Trim());
            FrameLoop.RunSeconds(SecondsAfterEachStep);
        }
    }

    // A button calls a public method of a live object, with at most one string.
    static void Click(string line)
    {
        Console.WriteLine("Click: " + line);
        string[] parts = line.Split(new[] { ' ' }, 2);
        int dot = parts[0].LastIndexOf('.');
        Type type = dot < 0 ? null : typeof(GameIntro).Assembly.GetType(parts[0].Substring(0, dot));
        Object target = type == null || !typeof(Component).IsAssignableFrom(type) ? null : Object.FindObjectOfType(type);
        if (target == null) { Console.WriteLine("Error: no live object of class " + parts[0].Substring(0, Math.Max(dot, 0))); return; }
        Type[] parameters = parts.Length > 1 ? new[] { typeof(string) } : Type.EmptyTypes;
        MethodInfo method = type.GetMethod(parts[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance, null, parameters, null);
        if (method == null) { Console.WriteLine("Error: no public method " + parts[0] + (parameters.Length == 0 ? " without arguments" : " taking one string")); return; }
        try { method.Invoke(target, parts.Length > 1 ? new object[] { parts[1] } : null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }
}
