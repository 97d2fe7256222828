// Stands in for UnityEngine.Input, Touch, TouchPhase and KeyCode: there is no device here, so nothing is ever pressed or touched.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, D = 100, F = 102, S = 115, T = 116, Mouse0 = 323
    }

    public static class Input
    {
        static readonly Touch[] noTouches = new Touch[0];

        /// <summary>
        /// Only stored here; in Unity, setting it makes touches also count as mouse input.
        /// </summary>
        public static bool simulateMouseWithTouches { get; set; }
        /// <summary>
        /// Always the origin here, unlike Unity's current mouse position.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool anyKeyDown { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return noTouches; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
