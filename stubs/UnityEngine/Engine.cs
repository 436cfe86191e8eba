// Plain stand-in for the Unity engine (not Unity): the frame loop, time, input, scenes and quitting.
// The start (example/) and the tests drive it: they register scenes built in code, say which keys
// are held and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new();
        internal static readonly HashSet<GameObject> doomed = new();
        static readonly List<(string name, Action build)> scenes = new();
        static readonly List<string> loaded = new();
        static readonly Queue<(int index, bool additive)> loads = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static string building;

        public static IReadOnlyList<string> LoadedScenes => loaded;
        internal static string ActiveScene => loaded.FirstOrDefault();
        internal static string SceneForNew => building ?? ActiveScene;

        /// <summary>Forgets every scene, object, key and clock, as at a fresh start.</summary>
        public static void Reset()
        {
            roots.Clear(); doomed.Clear(); scenes.Clear(); loaded.Clear(); loads.Clear();
            Physics.contacts.Clear();
            Time.timeScale = 1; Time.realtimeSinceStartup = 0; Time.frameCount = 0;
            Input.Hold(); Input.EndFrame();
            Application.hasQuit = false;
            Random.generator = new System.Random(1);
        }

        /// <summary>Registers a scene at the next build index; build makes its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>An object made as an asset: outside every scene until it is instantiated.</summary>
        public static GameObject Prefab(string name) => new(name, null);

        /// <summary>One frame of 0.02 s; ui runs as the menu's click handler, before the Updates.</summary>
        public static void Frame(Action ui = null)
        {
            Time.frameCount++;
            Time.realtimeSinceStartup += 0.02f;
            foreach (var b in Components().OfType<MonoBehaviour>())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            ui?.Invoke();
            Each("Update");
            foreach (var c in Components()) if (Live(c)) c.Tick();
            Input.EndFrame();
            foreach (var go in doomed) Remove(go);
            doomed.Clear();
            while (loads.Count > 0) Build(loads.Dequeue());
        }

        static void Each(string message)
        {
            foreach (var b in Components().OfType<MonoBehaviour>())
                if (b.started) Send(b, message);
        }

        static void Remove(GameObject go)
        {
            foreach (var g in Tree(go, all: true)) g.destroyed = true;
            if (go.transform.parent == null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
        }

        static void Build((int index, bool additive) load)
        {
            if (!load.additive)
            {
                foreach (var r in roots.ToList()) Remove(r);
                loaded.Clear();
            }
            var (name, build) = scenes[load.index];
            loaded.Add(name);
            building = name;
            build();
            building = null;
            foreach (var r in roots.Where(r => r.scene == name).ToList()) TryAwake(r);
        }

        internal static void Load(string name, int index, bool additive)
        {
            if (name != null) index = scenes.FindIndex(s => s.name == name);
            if (index < 0 || index >= scenes.Count)
                Console.WriteLine($"Scene '{name ?? index.ToString()}' couldn't be loaded because it has not been added to the build settings");
            else loads.Enqueue((index, additive));
        }

        static IEnumerable<GameObject> Tree(GameObject go, bool all = false) =>
            all || go.activeSelf
                ? go.transform.children.SelectMany(c => Tree(c.gameObject, all)).Prepend(go)
                : Enumerable.Empty<GameObject>();

        /// <summary>The components of the objects active in the loaded scenes.</summary>
        internal static List<Component> Components() =>
            roots.ToList().SelectMany(r => Tree(r)).SelectMany(g => g.components).ToList();

        static bool InScene(GameObject go) => !go.destroyed && roots.Contains(go.transform.root.gameObject);

        internal static bool Live(Component c) =>
            c.gameObject.activeInHierarchy && InScene(c.gameObject) && (c is not Behaviour b || b.enabled);

        /// <summary>Awake for the components of an object that is, or has just become, active in a scene.</summary>
        internal static void TryAwake(GameObject go)
        {
            if (building != null || !go.activeInHierarchy || !InScene(go)) return;
            foreach (var c in Tree(go).SelectMany(g => g.components).ToList())
                if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
        }

        /// <summary>Calls the method of that name, private ones too, on a live MonoBehaviour that has it.</summary>
        internal static void Send(Component c, string message, object argument = null)
        {
            if (c is not MonoBehaviour || !Live(c)) return;
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { W, A, S, D, Q, E, Escape }

    public static class Input
    {
        static HashSet<string> held = new(), heldBefore = new();

        /// <summary>Keys and buttons (by name: W, Escape, Fire1, ...) held from the next frame on.</summary>
        public static void Hold(params string[] names) => held = new HashSet<string>(names);

        internal static void EndFrame() => heldBefore = held;

        public static bool anyKey => held.Count > 0;
        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !heldBefore.Contains(name);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the start ends its run on it.</summary>
        public static bool hasQuit { get; internal set; }
        public static void Quit() => hasQuit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>Loads at the end of the frame; a scene not registered is reported and nothing changes.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.Load(sceneName, -1, mode == LoadSceneMode.Additive);

        public static void LoadScene(int sceneBuildIndex) => Engine.Load(null, sceneBuildIndex, false);
    }
}
