// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only what the game's
// scripts and the host (example/) call, with a frame loop that the host drives. It draws nothing and detects no collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { LeftArrow, RightArrow }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Bounds { public Vector3 size; }

    public class Sprite
    {
        public string name;
        public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float SmoothStep(float from, float to, float t) { t = Math.Clamp(t, 0f, 1f); return Lerp(from, to, t * t * (3 - 2 * t)); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        static float Next() => (float)random.NextDouble() * 2 - 1;
        public static Vector3 insideUnitSphere
        {
            get { Vector3 v; do v = new Vector3(Next(), Next(), Next()); while (v.x * v.x + v.y * v.y + v.z * v.z > 1); return v; }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds per frame in this stub, unlike Unity, where it is the measured
        /// length of the last frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new(), pressed = new();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, unlike Unity, which reports the actual screen or window
        /// size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for one run here, unlike Unity, which saves them between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class GameObject
    {
        public string name, tag;
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        public readonly List<Component> components = new();
        public readonly Transform transform;

        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.All.Add(this); }
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.All.Where(o => o.activeSelf && o.tag == tag).ToArray();
        internal bool Live => activeSelf && Engine.All.Contains(this);

        public void SetActive(bool value)
        {
            bool enable = value && !activeSelf;
            activeSelf = value;
            if (enable) foreach (var c in components.ToArray()) c.Send("OnEnable");
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Removes the object at once in this stub, unlike Unity, which destroys it after the
        /// current update loop.
        /// </summary>
        public static void Destroy(GameObject o) => Engine.All.Remove(o);
        public static void DontDestroyOnLoad(GameObject o) => o.kept = true;

        internal void Send(string message, params object[] args)
        {
            if (gameObject.Live) GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Transform : Component
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public Vector3 localPosition { get => position; set => position = value; }
        /// <summary>
        /// Angles are stored and added as given, with no wrapping, so they can go negative here,
        /// unlike Unity, whose eulerAngles lie in 0 to 360.
        /// </summary>
        public void Rotate(Vector3 euler) => rotation.eulerAngles = rotation.eulerAngles + euler;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class Camera : Component
    {
        public bool orthographic;
        public float orthographicSize = 5;
        /// <summary>
        /// Takes the first object with a Camera, active or not, unlike Unity, which returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.All.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        Vector2 force;
        public void AddForce(Vector2 f) => force = (Vector3)force + f;

        /// <summary>
        /// Applies no gravity and ignores isKinematic in this stub, unlike Unity, where a dynamic
        /// body falls under gravity each step.
        /// </summary>
        internal void Step()
        {
            velocity = (Vector3)velocity + (Vector3)force * Time.deltaTime;
            force = default;
            transform.position = transform.position + (Vector3)velocity * Time.deltaTime;
        }
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("sound: " + name);
    }

    public class SpriteRenderer : Component { public Sprite sprite; }
    public class Collider : Component { }
    public class Collider2D : Component { }
    public class Collision2D { public GameObject gameObject; }

    // The host's side: the build order, the scene builder and what it does before a load, the frame loop, key presses and contacts.
    public static class Engine
    {
        public static readonly List<GameObject> All = new();
        public static string[] Scenes;
        public static Action<string> Build;
        public static Action BeforeLoad;
        internal static int? next;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();

        public static void Press(KeyCode key) => Input.pressed.Add(key);

        public static void Contact(GameObject a, GameObject b, bool trigger)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var c in self.components.ToArray())
                    if (trigger) c.Send("OnTriggerEnter2D", new Collider2D { gameObject = other });
                    else c.Send("OnCollisionEnter2D", new Collision2D { gameObject = other });
        }

        public static void Frame()
        {
            (Input.down, Input.pressed) = (Input.pressed, new HashSet<KeyCode>());
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
            foreach (var b in Behaviours()) b.Send("FixedUpdate");
            foreach (var o in All.Where(o => o.activeSelf).ToArray()) o.GetComponent<Rigidbody2D>()?.Step();
            foreach (var b in Behaviours()) b.Send("Update");
            foreach (var r in routines.ToArray())
                if (Time.time >= r.at) { routines.Remove(r); if (r.owner.gameObject.Live) Run(r.owner, r.routine); }
            if (next is int index) Load(index);
        }

        static MonoBehaviour[] Behaviours() => All.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Load(int index)
        {
            next = null;
            BeforeLoad?.Invoke();
            All.RemoveAll(o => !o.kept);
            SceneManagement.SceneManager.active = new SceneManagement.Scene { name = Scenes[index], buildIndex = index };
            int first = All.Count;
            Build(Scenes[index]);
            foreach (var c in All.Skip(first).SelectMany(o => o.components).ToArray()) { c.Send("Awake"); c.Send("OnEnable"); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; public int buildIndex; }

    public static class SceneManager
    {
        internal static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.Scenes, sceneName));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Image : Component { public Sprite sprite; public Color color = new Color(1, 1, 1, 1); }
    public class Button : Component { public bool interactable = true; }
}
