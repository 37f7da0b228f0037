// A plain stand-in for the Unity engine: input, time, random numbers and the log. The host sets
// the input through Engine for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly List<KeyCode> keysDown = new List<KeyCode>();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // The host plays a phone, which has no mouse.
        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static Vector3 mousePosition { get { return new Vector3(); } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message == null ? "Null" : message.ToString());
        }
    }
}
