// A plain stand-in for the Unity engine: its objects, components and behaviours, with only the
// members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, Engine.Members, null, Type.EmptyTypes, null);
            Engine.Step(new Engine.Routine { owner = this, name = methodName, steps = (IEnumerator)method.Invoke(this, null) });
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public sealed class GameObject : Object
    {
        public string name;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value)
        {
            active = value;
            if (!value)
                Engine.routines.RemoveAll(r => r.owner.gameObject == this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a behaviour as soon as it is added; this stub does not.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.active && o.name == name);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (active)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                {
                    MethodInfo method = b.GetType().GetMethod(methodName, Engine.Members);
                    if (method == null || method.GetParameters().Length > 1)
                        continue;
                    received = true;
                    Engine.Call(method, b, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Print("SendMessage " + methodName + " has no receiver!");
        }
    }

    // A box of one unit around its object's position.
    public class Collider2D : Component
    {
        internal bool Holds(Vector2 point)
        {
            // Unity tests the collider's real shape; this stub treats every collider as a one-unit
            // square around its object.
            return Math.Abs(point.x - transform.position.x) <= 0.5f && Math.Abs(point.y - transform.position.y) <= 0.5f;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (GameObject o in Engine.objects)
            {
                Collider2D c = o.active ? o.GetComponent<Collider2D>() : null;
                if (c != null && c.Holds(point))
                    return c;
            }
            return null;
        }
    }

    // An orthographic camera at the origin that shows one world unit per screen pixel.
    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                // Unity's Camera.main is the first enabled camera tagged MainCamera; this stub
                // ignores tags and takes any active object's camera.
                GameObject o = Engine.objects.Find(g => g.active && g.GetComponent<Camera>() != null);
                return o == null ? null : o.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Returns the point unchanged, where Unity maps it through the camera's projection and
            // position.
            return position;
        }
    }
}
