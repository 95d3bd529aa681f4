// Stand-in for the Unity engine (UnityEngine), which can't be had here; frames last 0.02 s. It holds only what the
// project's code and its example call: components kept on a GameObject and found by type, messages
// sent to them by name as Unity sends Start and Update, and values stored and handed back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Checks only for null, unlike Unity, which also gives false for destroyed objects.
        /// </summary>
        public static implicit operator bool(Object unityObject) => unityObject != null;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        /// <summary>
        /// The name is ignored here, unlike Unity, which keeps it as the object's name.
        /// </summary>
        public GameObject(string name) { }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// A component without the method is skipped silently, unlike Unity, which by default logs
        /// an error when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var component in components.ToArray())
                component.GetType().GetMethod(methodName, flags, Type.EmptyTypes)?.Invoke(component, null);
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);

        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    }
}
