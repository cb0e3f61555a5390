// A plain stand-in for the Unity engine, which no registry here serves: only the engine members that
// the scripts in src/ call, plus what the host (example/, tests/) needs to play the engine's part:
// AddComponent, the scene's live objects and a game clock that runs the invokes that fall due.
// No physics, rendering or frame loop: the host calls Start, Update and the trigger handlers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityScript.Lang { }

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Makes a copy of the original (its name with "(Clone)" and its tag) at the given place.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        // Takes the object and all under it out of the scene.
        public static void Destroy(GameObject obj)
        {
            GameObject.scene.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Destroy(child.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        // The scene's live objects, so the host can see what was spawned.
        public static readonly List<GameObject> scene = new List<GameObject>();
        public string tag = "Untagged";
        public Transform transform;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return null;
        }

        internal IEnumerable<Component> Components => components;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        // This object's components of the type first, then those of its children and theirs.
        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (Component component in gameObject.Components)
            {
                if (type.IsInstanceOfType(component)) found.Add(component);
            }
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.GetComponentsInChildren(type));
            }
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        // Moves this transform from its old parent's children to the new parent's.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        // The host calls Update-like callbacks only on enabled behaviours; invokes go on regardless.
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Time.invokes.Add(new Time.Invoke { target = this, method = method, next = Time.time + time, rate = repeatRate });
        }
    }

    public class Collider : Component { }

    public class TextMesh : Component
    {
        public string text;
    }

    // The game clock; the host moves it on and the invokes that fall due run in order.
    public static class Time
    {
        internal class Invoke
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public float next;
            public float rate;
        }

        internal static readonly List<Invoke> invokes = new List<Invoke>();
        public static float time;

        public static void Advance(float seconds)
        {
            float end = time + seconds;
            while (true)
            {
                Invoke due = null;
                foreach (Invoke invoke in invokes)
                {
                    if (invoke.next <= end && (due == null || invoke.next < due.next)) due = invoke;
                }
                if (due == null) break;
                // An invoke ends with its object's removal from the scene.
                if (!GameObject.scene.Contains(due.target.gameObject))
                {
                    invokes.Remove(due);
                    continue;
                }
                time = due.next;
                due.next += due.rate;
                due.method.Invoke(due.target, null);
            }
            time = end;
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // Ints: min to max-1, max excluded.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };
    }
}
