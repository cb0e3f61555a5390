// A plain stand-in for the Unity engine, not the engine: the members the scripts in src/ call, plus
// what the host (example/, tests/) needs to play the engine's part: AddComponent, the scene's live
// objects and a game clock that runs the invokes that fall due. The host calls Start, Update and
// the trigger handlers itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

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
            foreach (Transform child in obj.transform.children) Destroy(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        // This object's own components of the type first, then those of its children and theirs.
        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = gameObject.components.FindAll(type.IsInstanceOfType);
            foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren(type));
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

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
        // The host calls Update only on enabled behaviours; invokes go on regardless.
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Time.invokes.Add((this, GetType().GetMethod(methodName), Time.time + time, repeatRate));
        }
    }

    public class Collider : Component { }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class Time
    {
        internal static readonly List<(MonoBehaviour target, MethodInfo method, float next, float rate)> invokes = new();
        public static float time;

        // Moves the clock on, running each invoke that falls due in turn; an invoke ends with its
        // object's removal from the scene.
        public static void Advance(float seconds)
        {
            float end = time + seconds;
            int due;
            while ((due = invokes.FindIndex(i => i.next <= end && !invokes.Exists(j => j.next < i.next))) >= 0)
            {
                var invoke = invokes[due];
                invokes.RemoveAt(due);
                if (!GameObject.scene.Contains(invoke.target.gameObject)) continue;
                time = invoke.next;
                invokes.Add((invoke.target, invoke.method, time + invoke.rate, invoke.rate));
                invoke.method.Invoke(invoke.target, null);
            }
            time = end;
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // Ints: max is excluded.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }
}
