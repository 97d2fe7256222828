// Stands in for Fabric (audio middleware): keeps the components' volumes and pitches and which events are playing; plays nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public enum EventAction
    {
        PlaySound, StopSound, PauseSound, UnpauseSound, SetVolume, SetFadeIn, SetFadeOut, SetSwitch, SetParameter, StopAll, StopSoundAfterFade
    }

    public class Component : MonoBehaviour
    {
        public float Volume = 1f;
        public float Pitch = 1f;
        public void SetPitch(float pitch) { Pitch = pitch; }
    }

    // One hidden object holds both managers and the components asked for by name.
    public class FabricManager : MonoBehaviour
    {
        static FabricManager instance;
        readonly Dictionary<string, Component> components = new Dictionary<string, Component>();

        public static FabricManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("~Fabric");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<FabricManager>();
                    go.AddComponent<EventManager>();
                }
                return instance;
            }
        }

        // Every name answers with a component (made on first request), so volumes set on it are kept.
        public Component GetComponentByName(string name)
        {
            Component c;
            if (!components.TryGetValue(name, out c) || c == null)
            {
                var go = new GameObject(name);
                go.transform.SetParent(transform);
                components[name] = c = go.AddComponent<Component>();
            }
            return c;
        }

        public void LoadAsset(string prefabName, string componentTarget) { }
        public void UnloadAsset(string componentName, bool unloadAudioData) { }
    }

    public class EventManager : MonoBehaviour
    {
        readonly HashSet<string> active = new HashSet<string>();

        public static EventManager Instance { get { return FabricManager.Instance.GetComponent<EventManager>(); } }

        static string Key(string eventName, GameObject parentGameObject)
        {
            return eventName + "@" + (parentGameObject == null ? 0 : parentGameObject.GetInstanceID());
        }

        public void PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject)
        {
            PostEvent(eventName, eventAction, null, parentGameObject);
        }

        public void PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            switch (eventAction)
            {
                case EventAction.PlaySound: active.Add(Key(eventName, parentGameObject)); break;
                case EventAction.StopSound:
                case EventAction.SetFadeOut:       // fades to silence: the stand-in has no fade, so the event ends at once
                case EventAction.StopSoundAfterFade: active.Remove(Key(eventName, parentGameObject)); break;
                case EventAction.StopAll: active.RemoveWhere(k => k.StartsWith(eventName + "@")); break;
            }
        }

        public bool IsEventActive(string eventName, GameObject parentGameObject)
        {
            return active.Contains(Key(eventName, parentGameObject));
        }
    }
}
