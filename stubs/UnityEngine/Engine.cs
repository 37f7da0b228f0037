// The host-side entries of this Unity stand-in, not Unity API: the player loop that the engine
// runs around the scripts, the input that the host gives for one frame, and what the scripts asked
// of the engine, for the host to read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal string name;
            internal IEnumerator steps;
            internal double resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static double time;

        // Every line printed: Debug.Log and print, errors, and what was asked of Application and
        // Social.
        public static readonly List<string> Log = new List<string>();

        // The scenes by build index, for Application.LoadLevelAsync.
        public static string[] BuildScenes = new string[0];

        // The scene whose load was asked for in this frame, or null.
        public static string PendingLevel;

        public static bool QuitRequested;

        public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

        public static void Tap(Vector2 position)
        {
            Input.touches.Add(new Touch { position = position, phase = TouchPhase.Began });
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        // Runs one frame: Start once on each active behaviour that has not started yet, Update on
        // the active ones, then the coroutines that are due. The input lasts this one frame.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                Send(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.resumeAt <= time && routines.Remove(r))
                    Step(r);
            Input.touches.Clear();
            Input.keysDown.Clear();
        }

        // Destroys the current scene's objects; their coroutines stop.
        public static void Unload()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            PendingLevel = null;
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method = b.GetType().GetMethod(message, Members, null, Type.EmptyTypes, null);
            if (b && b.gameObject.active && method != null)
                Call(method, b, null);
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
            Log.Add(line);
        }

        // An exception in a script is logged and the frame goes on, as in Unity. The host's UI
        // button presses go through it too.
        public static void Call(MethodInfo method, object target, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        // Runs a coroutine up to its next yield and keeps it until its wait has passed.
        internal static void Step(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Print(e.GetType().Name + ": " + e.Message);
                return;
            }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.resumeAt = time + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }
    }
}
