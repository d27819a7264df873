// Stand-in for the game engine's scripting API (UnityEngine), not the engine itself: a named object
// hierarchy, script messages called by name, coroutines, invokes, saved preferences and one frame step
// that the host drives. It renders nothing and plays nothing; sounds are written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening.Plugins;

namespace UnityEngine
{
    /// <summary>
    /// A small engine core driven by hand from the host: objects form a hierarchy, scripts get
    /// their messages by reflection, and Engine.Step runs one frame of Start, Update, coroutines,
    /// invokes and tweens. In Unity a destroyed object also tests false; here an Object tests false
    /// only when it is null.
    /// </summary>
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) => o is not null;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives a plain Transform to
            // objects that are not UI.
            AddComponent<RectTransform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.components.Add(component);
            if (component is MonoBehaviour behaviour && Engine.started && activeInHierarchy) Engine.Enable(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            MonoBehaviour[] all = transform.GetComponentsInChildren<MonoBehaviour>(true);
            bool[] was = all.Select(b => b.gameObject.activeInHierarchy).ToArray();
            activeSelf = value;
            for (int i = 0; i < all.Length; i++)
            {
                bool now = all[i].gameObject.activeInHierarchy;
                if (now && !was[i]) Engine.Enable(all[i]);
                else if (!now && was[i]) Engine.Disable(all[i]);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children) Collect(child, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // World position is the parent's position plus the local position; scale and rotation are left out.
        public Vector3 position
        {
            get => (parent == null ? Vector3.zero : parent.position) + localPosition;
            set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = parent.children;
            siblings.Remove(this);
            siblings.Insert(Math.Min(index, siblings.Count), this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here sends no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal MethodInfo Method(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal void Send(string message) => Method(message)?.Invoke(this, null);

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = Method(methodName);
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, args), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName)) c.done = true;
        }

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, methodName, Engine.now + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    /// <summary>The host's side of the engine: it builds a scene, starts it and steps frames.</summary>
    public static class Engine
    {
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static bool started;
        internal static double now;
        static int frame;

        /// <summary>Drops the scene, its coroutines and tweens; saved preferences stay.</summary>
        public static void Reset()
        {
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            TweenRunner.Clear();
            started = false;
            now = 0;
            Time.time = 0;
            Application.quitRequested = false;
            ADMOB.instance = null;
        }

        /// <summary>Wakes every active script of the built scene, as loading a scene does.</summary>
        public static void StartScene()
        {
            started = true;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.gameObject.activeInHierarchy) Enable(b);
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!started) return;
            if (!b.awoken)
            {
                b.awoken = true;
                b.Send("Awake");
            }
            b.Send("OnEnable");
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!started) return;
            b.Send("OnDisable");
            foreach (Coroutine c in coroutines.Where(c => c.owner == b)) c.done = true;
        }

        /// <summary>One frame: Start and Update, then coroutines, invokes and tweens; input lasts one frame.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)now;
            MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours.Where(b => b.isActiveAndEnabled && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.isActiveAndEnabled && b.started)) b.Send("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.frame != frame && now >= c.resumeAt - 1e-4) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var invoke in invokes.Where(i => now >= i.at - 1e-4).ToArray())
            {
                invokes.Remove(invoke);
                invoke.owner.Send(invoke.method);
            }
            TweenRunner.Update(deltaTime);
            Input.keyDown = KeyCode.None;
            Input.mouseUp = false;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
            // A coroutine on an inactive object is returned unstarted and is never advanced,
            // because it is not added to the list; Unity logs an error instead.
            if (!owner.gameObject.activeInHierarchy) return c;
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? now + wait.seconds : now;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForFixedUpdate { }

    public class WWW
    {
        public readonly byte[] bytes;
        public readonly bool isDone = true;

        /// <summary>
        /// The url is read at once as a local file path, and a missing file gives empty bytes;
        /// Unity fetches the url asynchronously.
        /// </summary>
        public WWW(string url) => bytes = File.Exists(url) ? File.ReadAllBytes(url) : new byte[0];
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { None, C, G, J, O, P, S, T, W, Z, Escape }

    public static class Input
    {
        public static KeyCode keyDown;
        public static bool mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsEditor }

    public static class Application
    {
        public static string streamingAssetsPath = "StreamingAssets";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate;
        public static bool runInBackground;
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Screen
    {
        public static int height = 1280;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved settings: in memory, and in a file when the host sets a path.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> data;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                data = null;
            }
        }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (file == null || !File.Exists(file)) return data;
                foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t', 3)))
                {
                    data[f[0]] = f[1] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture) : f[2];
                }
                return data;
            }
        }

        static void Set(string key, object value)
        {
            Data[key] = value;
            // Each set rewrites the whole file at once, whereas Unity writes preferences on
            // PlayerPrefs.Save or on quit.
            if (file != null) File.WriteAllLines(file, data.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Data.Clear();
            if (file != null) File.WriteAllText(file, string.Empty);
        }
    }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;

        /// <summary>
        /// Here the first active, enabled camera is main; Unity picks the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);

        /// <summary>
        /// Returns the world position unchanged, whereas Unity projects it into screen pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent does not add the required component as Unity does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public Color startColor, endColor;

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPositions(Vector3[] newPositions) => positions = (Vector3[])newPositions.Clone();
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;

        public void Play() => Debug.Log("sound: " + clip.name);
        public void PlayOneShot(AudioClip oneShot) => Debug.Log("sound: " + oneShot.name);
    }

    /// <summary>No assets ship with the project: each load gives a blank placeholder named after its path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }
}
