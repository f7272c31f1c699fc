// Plain stand-in of the Unity engine (UnityEngine), which is not rebuilt here: only the members that the game's
// scripts and the example call. It holds one scene in memory and has no renderer, physics or sound device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name { get; set; }

        // Clones the original with all its components into the scene
        public static GameObject Instantiate(GameObject original)
        {
            // Keeps the original's name; Unity appends "(Clone)".
            GameObject clone = new GameObject(original.name);
            clone.transform.position = original.transform.position;
            foreach (Component component in original.Components)
            {
                clone.Add((Component)component.MemberwiseClone());
            }
            return clone;
        }

        /// <summary>
        /// Removes the object at once; Unity destroys it only after the current frame's update.
        /// </summary>
        public static void Destroy(GameObject obj) => GameObject.Scene.Remove(obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.Scene.SelectMany(obj => obj.Components.Prepend<Object>(obj)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        public Transform transform { get; } = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            Scene.Add(this);
        }

        public static GameObject Find(string name) => Scene.FirstOrDefault(obj => obj.name == name);

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
        }

        // Calls the method of that name, private ones too, on each script of the object
        public void SendMessage(string methodName)
        {
            foreach (Component component in Components.ToArray())
            {
                // A missing receiver is skipped silently; Unity logs an error by default.
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform
    {
        public Vector3 position { get; set; }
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
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class BoxCollider2D : Behaviour { }

    public class AudioSource : Behaviour
    {
        // No sound device here: the clip's name is printed instead
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine(clip.name);
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Assets.TryGetValue(path, out Object asset) ? asset as T : null;

        // Holds an asset at a path, as a Resources folder does in Unity
        public static void Add(string path, Object asset) => Assets[path] = asset;
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Debug
    {
        // Unity writes its log apart from the screen
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
