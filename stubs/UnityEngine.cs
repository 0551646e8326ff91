// Stand-in for the Unity engine, which can't be had here: only the members that src/, the example
// and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Prefabs here are blank placeholders: a clone is a new object of the same name.
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");

        public static T FindObjectOfType<T>() where T : Object =>
            SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => SceneManager.invokes.Add((this, methodName, Time.time + time));

        // Lifecycle and message methods are private in the scripts, so Unity calls them by name.
        internal void Call(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
            if (enabled) Call("OnEnable");
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && !SceneManager.loading) b.Wake();
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !SceneManager.loading) Enable();
        }

        internal void Enable()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Wake();
            foreach (var child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Enable();
        }

        // The host delivers physics' OnTriggerEnter and OnCollisionEnter with this.
        public void SendMessage(string methodName, object value)
        {
            // A message no script takes is dropped without a word, while Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        public Vector3 position, localEulerAngles;
        public Transform parent { get; private set; }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }

        // The forward axis after pitch (x) and yaw (y), in degrees; roll doesn't turn it.
        public Vector3 forward
        {
            // Only this transform's own angles count here, while Unity's forward is in world space
            // and also follows every parent's rotation.
            get
            {
                float x = localEulerAngles.x * MathF.PI / 180, y = localEulerAngles.y * MathF.PI / 180;
                return new Vector3(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity, angularVelocity;

        /// <summary>
        /// The move takes effect at once here, while Unity applies MovePosition at the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.localEulerAngles = rotation.eulerAngles;
        // Unit mass and no other physics: a force only adds to the velocity.
        public void AddForce(Vector3 force) => velocity += force;
    }

    public class AudioSource : Component
    {
        public float volume;
        public bool isPlaying;

        public void Play() { Console.WriteLine("Sound: " + gameObject.name); isPlaying = true; }
    }

    public class Collider : Component { }

    public class Collision { public GameObject gameObject; }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => default;
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(float x, float y, float z) => new(new Vector3(x, y, z));
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color green => new(0, 1, 0, 1);
        public static Color gray => new(0.5f, 0.5f, 0.5f, 1);
    }

    public static class Time { public static float timeScale = 1, deltaTime, time; }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, while Unity writes PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new();

        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        // The prefabs' art isn't here: a blank object, outside the scene.
        public static Object Load(string path)
        {
            var g = new GameObject(path);
            SceneManager.objects.Remove(g);
            return g;
        }
    }

    public static class Application
    {
        public static string openedURL;
        public static bool quitRequested;
        public static int loadedLevel { get; internal set; }

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); openedURL = url; }
        public static void Quit() { Console.WriteLine("Quit"); quitRequested = true; }
        /// <summary>
        /// This only empties the scene and records the name for the host, while Unity loads the
        /// named scene itself.
        /// </summary>
        public static void LoadLevel(string name) => SceneManager.Unload(name);
        public static void LoadLevel(int index) => LoadLevel(SceneManager.scenes[index]);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) { Console.WriteLine("Quality level: " + index); level = index; }
        public static int GetQualityLevel() => level;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Log(message);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    public class Image : MonoBehaviour { public Color color; public float fillAmount; }
}

namespace UnityEngine.SceneManagement
{
    // The host's part, which Unity's player does: it loads a scene that the host builds, and plays frames.
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
        internal static readonly List<string> scenes = new();
        internal static bool loading;

        // What Application.LoadLevel asked for; the host builds it next.
        public static string requestedScene;

        internal static void Unload(string request)
        {
            objects.Clear();
            invokes.Clear();
            requestedScene = request;
        }

        // Every object is made before any of them wakes.
        public static void LoadScene(string name, Action build)
        {
            Unload(null);
            if (!scenes.Contains(name)) scenes.Add(name);
            Application.loadedLevel = scenes.IndexOf(name);
            loading = true;
            build();
            loading = false;
            foreach (var g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) g.Enable();
        }

        public static void PlayFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            // FixedUpdate runs once for each frame of any length, while Unity runs it on a fixed
            // step, zero or more times a frame.
            if (Time.deltaTime > 0) foreach (var b in Live()) b.Call("FixedUpdate");
            foreach (var b in Live()) b.Call("Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(i);
                i.behaviour.Call(i.method);
            }
            Input.keysDown.Clear();
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
    }
}
