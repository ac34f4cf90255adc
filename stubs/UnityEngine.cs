// Stand-in for the Unity engine (UnityEngine), not the engine itself: only the members that the
// game's scripts call, run the way the engine runs them. The scripts' Awake, OnEnable, Start,
// Update, OnDisable and OnDestroy are called by name; Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// On a Component this is a field of its own, null unless set, while Unity's Component.name
        /// gives its GameObject's name.
        /// </summary>
        public string name;

        internal virtual bool destroyed => false;

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.destroyed, bIsNull = b is null || b.destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

        // The prefabs here are plain objects that wait inactive, so the copy takes the name and the
        // tag, and shows.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, which clones every component of the original, the copy has only its
            // Transform.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// The object goes at once; Unity destroys it at the end of the current frame.
        /// </summary>
        public static void Destroy(GameObject gameObject) => gameObject.Destroy();

        // Given a component, it keeps that component's GameObject.
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool isDestroyed, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        internal override bool destroyed => isDestroyed;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
                component.Enable();
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf || isDestroyed)
                return;
            activeSelf = value;
            foreach (var component in components.ToArray())
            {
                if (value)
                    component.Enable();
                else
                    component.Disable();
            }
        }

        internal void Destroy()
        {
            if (isDestroyed)
                return;
            foreach (var component in components.ToArray())
            {
                component.Disable();
                if (component.awake)
                    component.Call("OnDestroy");
            }
            isDestroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awake, enabled, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        internal override bool destroyed => gameObject.isDestroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        // Awake once, then OnEnable while the object is active.
        internal void Enable()
        {
            if (destroyed)
                return;
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            if (!enabled && !destroyed && gameObject.activeSelf)
            {
                enabled = true;
                Call("OnEnable");
            }
        }

        internal void Disable()
        {
            if (!enabled)
                return;
            enabled = false;
            Call("OnDisable");
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class SpriteRenderer : Component
    {
        public Bounds bounds;
    }

    /// <summary>
    /// A device stand-in: it prints what it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("[audio] play " + clip.name);

        public void Stop() => Console.WriteLine("[audio] stop " + clip.name);

        public void UnPause() => Console.WriteLine("[audio] unpause " + clip.name);

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("[audio] one shot " + oneShot.name);
    }

    /// <summary>
    /// Clips are made with new here; Unity creates them through AudioClip.Create or loads them as
    /// assets.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct Vector2
    {
        public float x, y;

        public static Vector2 zero => new Vector2();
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length) => Math.Clamp(t - MathF.Floor(t / length) * length, 0, length);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The max is left out.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>
    /// Kept while the process runs. A missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Not Unity's: the frame loop that the engine runs, for the host and the tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
        }

        /// <summary>
        /// One frame: Start before a behaviour's first Update, then Update, then the coroutines
        /// whose wait is over.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToArray();
            // Start and Update go to any component type that has them, where Unity sends them only
            // to MonoBehaviours.
            foreach (var component in live.Where(c => !c.started && !c.destroyed && c.gameObject.activeSelf))
            {
                component.started = true;
                component.Call("Start");
            }
            foreach (var component in live.Where(c => !c.destroyed && c.gameObject.activeSelf))
                component.Call("Update");
            foreach (var routine in routines.ToArray())
            {
                // A coroutine whose object is inactive waits and goes on once the object is active
                // again; Unity stops a MonoBehaviour's coroutines when its GameObject is
                // deactivated.
                if (routine.owner == null)
                    routines.Remove(routine);
                else if (routine.owner.gameObject.activeSelf && Time.time >= routine.wakeAt)
                    Resume(routine);
            }
        }

        /// <summary>
        /// A fresh world: every object destroyed, kept ones too, and the clock back at zero.
        /// </summary>
        public static void Reset()
        {
            foreach (var gameObject in objects.ToArray())
                gameObject.Destroy();
            routines.Clear();
            Time.time = 0;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        // Runs to the next yield; WaitForSeconds sets when it goes on, anything else waits a frame.
        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
                routines.Remove(routine);
            else
                routine.wakeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}
