// Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: only the members that src/
// and the start call, each doing its work plainly, and Engine, the host's frame step that runs a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference counts as false here, while Unity's Object also gives false for an
        /// object that has been destroyed.
        /// </summary>
        public static implicit operator bool(Object exists) => (object)exists != null;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>Only objects active in the hierarchy are found, as in Unity.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>Position only: a child keeps its local position and moves with its parent.</summary>
    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field, so assigning it keeps the local position; Unity's parent setter
        /// keeps the world position and changes the local one instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0f, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
        /// <summary>
        /// The upper bound is excluded here because NextDouble stays below 1, while Unity's float
        /// Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)source.NextDouble();
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? heldKey;
        internal static bool pressed;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => heldKey == key;
        /// <summary>True on the frame of the press only.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static bool runInBackground = true;

        /// <summary>
        /// Unity ends the player; here only a line is printed and Engine.quit is set.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }

        /// <summary>
        /// Nothing is opened here, while Unity hands the address to the system.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
    }

    /// <summary>An orthographic camera looking down z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 1600, pixelHeight = 900;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float halfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (2 * point.x - 1) * halfWidth, p.y + (2 * point.y - 1) * orthographicSize, p.z + point.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point) => ViewportToWorldPoint(new Vector3(point.x / pixelWidth, point.y / pixelHeight, point.z));

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 p = transform.position;
            return new Vector3((point.x - p.x + halfWidth) / (2 * halfWidth) * pixelWidth, (point.y - p.y + orthographicSize) / (2 * orthographicSize) * pixelHeight, point.z - p.z);
        }
    }

    /// <summary>A box of the given size centred on its object.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);
        public bool isTrigger;

        internal bool Holds(Vector2 point) => Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(Collider2D other) =>
            Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2 &&
            Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>Only the zero direction is used here: the hit is a box that holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Engine.Live<Collider2D>().FirstOrDefault(c => c.Holds(origin)) };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays no sound: keeps the place in its clip, in unscaled time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float place;
        bool paused;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (!paused)
            {
                place = 0f;
            }
            paused = false;
            isPlaying = true;
        }

        public void Pause()
        {
            paused |= isPlaying;
            isPlaying = false;
        }

        public void Stop() => isPlaying = paused = false;

        internal void Advance(float seconds)
        {
            if (isPlaying)
            {
                place += seconds;
                isPlaying = loop || (clip != null && place < clip.length);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 velocity;
        }

        Particle[] particles = new Particle[0];
        public float emissionRate = 10f;

        public int particleCount => particles.Length;

        /// <summary>
        /// Added particles keep zero velocity and never move or die, unlike Unity, where they get a
        /// start speed and a lifetime.
        /// </summary>
        public void Emit(int count) => Array.Resize(ref particles, particles.Length + count);

        public int GetParticles(Particle[] into)
        {
            int count = Math.Min(into.Length, particles.Length);
            Array.Copy(particles, into, count);
            return count;
        }

        public void SetParticles(Particle[] from, int size)
        {
            particles = new Particle[size];
            Array.Copy(from, particles, size);
        }
    }

    /// <summary>
    /// The host's frame step, as Unity runs a scene: Start once before a behaviour's first Update, then
    /// FixedUpdate, bodies and triggers (not while timeScale is 0) and Update, for enabled behaviours on
    /// objects active in the hierarchy, each called by name.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        /// <summary>Empties the scene for a new one.</summary>
        public static void Reset()
        {
            objects.Clear();
            touching.Clear();
            quit = false;
            Time.timeScale = 1f;
        }

        /// <summary>One frame of the given length, with the key held and the mouse pressed at tap, if given.</summary>
        public static void Step(float seconds, KeyCode? key = null, Vector3? tap = null)
        {
            Input.heldKey = key;
            Input.pressed = tap.HasValue;
            Input.mousePosition = tap ?? Input.mousePosition;
            Time.deltaTime = seconds * Time.timeScale;
            foreach (AudioSource source in Live<AudioSource>())
            {
                source.Advance(seconds);
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (Time.timeScale > 0f)
            {
                // FixedUpdate runs once per frame here, whatever the frame's length, while Unity
                // runs it on its own fixed timestep, zero or more times a frame.
                Live<MonoBehaviour>().ForEach(b => Call(b, "FixedUpdate"));
                foreach (Rigidbody2D body in Live<Rigidbody2D>())
                {
                    // Bodies move only by their velocity here, while Unity's Rigidbody2D also
                    // applies gravity by default.
                    body.transform.Translate(new Vector3(body.velocity.x, body.velocity.y, 0f) * Time.deltaTime);
                }
                Triggers();
            }
            Live<MonoBehaviour>().ForEach(b => Call(b, "Update"));
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>())
                .Where(c => !(c is Behaviour behaviour) || behaviour.enabled).ToList();

        /// <summary>OnTriggerEnter2D goes to both sides on the first step in which a trigger box overlaps another box.</summary>
        static void Triggers()
        {
            List<Collider2D> boxes = Live<Collider2D>();
            var entered = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D a in boxes)
            {
                // Any two boxes with a trigger among them report entry here, while Unity also
                // needs a Rigidbody2D on one of them.
                foreach (Collider2D b in boxes.Where(b => b != a && (a.isTrigger || b.isTrigger)))
                {
                    if (!a.Overlaps(b))
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter2D", b));
            }
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }
}
