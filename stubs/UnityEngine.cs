// Stand-in for the Unity engine: the members the scripts call, and a small loop (Engine) for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal static IEnumerable<Component> Active => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components);
        public static Object FindObjectOfType(Type type) => Active.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// This cast makes a component argument throw InvalidCastException, whereas Unity accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public void SendMessage(string methodName, object value) =>
            components.ForEach(component => Engine.Call(component, methodName, value));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// Unlike Unity, the old parent keeps this transform in its child list when it is
        /// reparented.
        /// </summary>
        public void SetParent(Transform value) => (parent = value)?.children.Add(this);
        public Transform root => parent == null ? this : parent.root;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Renderer : Component { public Material material; }
    public class Material : Object { public Texture mainTexture; }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class SerializeField : Attribute { }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
        public static float GetFloat(string key) => values.GetValueOrDefault(key) is float value ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    public static class AudioListener { public static bool pause; }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Engine
    {
        private static float time;
        private static readonly List<(float wake, MonoBehaviour owner, IEnumerator routine)> waiting =
            new List<(float, MonoBehaviour, IEnumerator)>();

        internal static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, args);

        // The first frame of each active object: Start, once per behaviour.
        public static void Frame()
        {
            foreach (var behaviour in Object.Active.OfType<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        // Moves the clock on, resuming each coroutine at the moment its WaitForSeconds ends.
        public static void Advance(float seconds)
        {
            float end = time + seconds;
            while (waiting.Any(w => w.wake <= end))
            {
                var due = waiting.OrderBy(w => w.wake).First();
                waiting.Remove(due);
                time = due.wake;
                Resume(due.owner, due.routine);
            }
            time = end;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            // Any yield other than WaitForSeconds resumes on the next Advance at the same time,
            // while Unity's yield null waits one frame.
            if (routine.MoveNext())
                waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
        }

        internal static void Unload()
        {
            GameObject.all.RemoveAll(g => !g.transform.root.gameObject.kept);
            waiting.RemoveAll(w => !GameObject.all.Contains(w.owner.gameObject));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        private static Scene active;

        // Drops every object that DontDestroyOnLoad did not keep; the host then builds the scene's objects.
        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            active.name = sceneName;
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
    public class Image : MonoBehaviour { public Sprite sprite; }
    public class Button : MonoBehaviour { public bool interactable = true; }
    public class Slider : MonoBehaviour { public float value; }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public AudioMixerSnapshot currentSnapshot { get; internal set; }
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;
        /// <summary>
        /// Switches at once and ignores timeToReach, whereas Unity blends to the snapshot over that
        /// time.
        /// </summary>
        public void TransitionTo(float timeToReach) => audioMixer.currentSnapshot = this;
    }
}
