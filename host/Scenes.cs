// Unity's part of loading a scene: the builder of each scene that the game loads by name, and the pieces that the
// builders share. A builder makes each root inactive, wires it as the scene file and its inspector hold it, then wakes
// the roots in scene order, so that every object exists before any Awake runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    static Dictionary<string, Action> Builders()
    {
        var scenes = new SceneDatabase();
        var builders = new Dictionary<string, Action>();
        builders[scenes.gameIntro] = () => FirstScene.Build();
        builders[scenes.feedback] = () => FeedbackScene.Build();
        builders[scenes.beta] = () => BetaScene.Build();
        builders[scenes.lab] = () => LabScene.Build();
        builders[scenes.tutorial] = () => TutorialScene.Build();
        ArenaScene.AddBuilders(builders);
        return builders;
    }

    /// <summary>Starts the game as the player does: a fresh engine, then the first scene, built and awake.</summary>
    public static void Launch()
    {
        Dictionary<string, Action> builders = Builders();
        FrameLoop.Start(FirstScene.Name, name =>
        {
            Action build;
            if (builders.TryGetValue(name, out build)) build();
            else Console.WriteLine("No scene built: " + name);
            Console.WriteLine("Scene loaded: " + name);
        });
    }

    // ---- what the builders share ----

    /// <summary>A root object of the scene being built, inactive until Wake.</summary>
    public static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Child<T>(string name, GameObject parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    /// <summary>A button under parent whose click calls onClick (if any), as the scene's inspector wired it.</summary>
    public static Button Button(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        Button button = Child<Button>(name, parent);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Wakes the scene's roots in order: Awake and OnEnable; Start follows on the next frame.</summary>
    public static void Wake(params GameObject[] roots)
    {
        foreach (GameObject root in roots) root.SetActive(true);
    }

    static readonly Type[] leafTypes = { typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Toggle), typeof(InputField), typeof(Dropdown) };

    /// <summary>The leaf UI that a component's inspector held: each of its empty Text, Image, Button, Slider, Toggle,
    /// InputField and Dropdown fields gets a plain child of the given object named after the field.</summary>
    public static void Leaves(Component component, GameObject parent = null)
    {
        for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (Array.IndexOf(leafTypes, field.FieldType) >= 0 && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    && (Object)field.GetValue(component) == null)
                    field.SetValue(component, Child(field.Name, parent ?? component.gameObject).AddComponent(field.FieldType));
    }

    /// <summary>An animator with the states of its controller asset, each given as "state" (length 1 s, then it ends),
    /// "state:seconds", "state:seconds>next" or "state>next" ("state>state" loops), ">state" (the default state, entered when
    /// the animator is enabled), "trigger=>state", and "state@seconds=Method" (an animation event).</summary>
    public static Animator Animate(GameObject go, params string[] states)
    {
        Animator animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        RuntimeAnimatorController graph = animator.runtimeAnimatorController ?? (animator.runtimeAnimatorController = new RuntimeAnimatorController());
        foreach (string entry in states)
        {
            int trigger = entry.IndexOf("=>", StringComparison.Ordinal);
            if (trigger >= 0) { graph.triggers[entry.Substring(0, trigger)] = entry.Substring(trigger + 2); continue; }
            int at = entry.IndexOf('@');
            if (at >= 0)
            {
                string[] timed = entry.Substring(at + 1).Split('=');
                string state = entry.Substring(0, at);
                if (!graph.events.ContainsKey(state)) graph.events[state] = new List<KeyValuePair<float, string>>();
                graph.events[state].Add(new KeyValuePair<float, string>(float.Parse(timed[0], System.Globalization.CultureInfo.InvariantCulture), timed[1]));
                continue;
            }
            string[] next = entry.Split('>');
            string[] length = next[0].Split(':');
            if (length.Length > 1) graph.lengths[length[0]] = float.Parse(length[1], System.Globalization.CultureInfo.InvariantCulture);
            if (next.Length > 1) graph.next[length[0]] = next[1];
        }
        return animator;
    }

    /// <summary>The inactive holder of the prefabs, kept across loads: its children never wake, and Instantiate copies them active.</summary>
    public static GameObject Prefabs
    {
        get
        {
            GameObject holder = FindAll("Prefabs");
            if (holder == null) { holder = Root("Prefabs"); Object.DontDestroyOnLoad(holder); }
            return holder;
        }
    }

    /// <summary>A live object by name, active or not (GameObject.Find sees active ones only).</summary>
    public static GameObject FindAll(string name)
    {
        return FrameLoop.Objects().Find(go => go.name == name);
    }
}
