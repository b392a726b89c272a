/*
 * Stand-in for Unity's scene objects (Object, GameObject, Component, MonoBehaviour), textures,
 * Font, Screen and Debug: only the members that src/, the stand-ins and the host call. Components
 * live in one scene, in the order they were added; a destroyed object compares equal to null, as
 * in Unity.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Component> Scene = new List<Component>();
        private bool destroyed;

        public string name { get; set; }

        public static Object FindObjectOfType(Type type)
        {
            return Scene.Find(type.IsInstanceOfType);
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                foreach (var component in gameObject.components) Destroy(component);
            if (obj is Component c) Scene.Remove(c);
            // Destruction is immediate here, so the object compares equal to null at once; Unity
            // defers it to the end of the frame.
            obj.destroyed = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.destroyed;
            var bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T {gameObject = this, name = name};
            components.Add(component);
            Scene.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static Texture2D whiteTexture { get; } = new Texture2D(4, 4) {name = "white"};
    }

    public class Font : Object
    {
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080, unlike Unity, which reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }
}
