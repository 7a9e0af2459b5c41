// Stand-in for the engine (UnityEngine), part 2: the scene, the messages it sends to scripts, the
// frames, time, input, preferences, assets and the application. A plain replacement; the host plays
// the editor's part (it builds the scene and runs the frames) through Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int loading, frame;

        public static GameObject[] Roots { get { return roots.ToArray(); } }

        // Builds a scene with no messages, then wakes every active object in it.
        public static void Load(Action build)
        {
            loading++;
            try { build(); } finally { loading--; }
            foreach (var root in Roots) Refresh(root);
        }

        // An asset (a prefab) stays out of the scene: no messages, frames, physics or Find.
        public static void Asset(GameObject asset) { roots.Remove(asset); }

        // Destroys every object, the kept ones too, and starts time, input and preferences afresh.
        public static void Reset()
        {
            foreach (var root in Roots) DestroyNow(root);
            pendingDestroys.Clear();
            frame = 0;
            Time.time = 0;
            PlayerPrefs.File = null;
            Input.EndFrame();
            AudioListener.pause = false;
            Application.quitRequested = false;
            AndroidJavaObject.Calls.Clear();
        }

        public static void SendToAll(string methodName, object value = null)
        {
            foreach (var go in Scene().ToList()) go.SendMessage(methodName, value);
        }

        // One frame of a fixed 0.02 s step: the destroys that came due since the last frame's Update
        // (the host's input included), then Start, FixedUpdate, physics, Update, coroutines, OnGUI.
        public static void Frame()
        {
            foreach (var due in pendingDestroys.Where(d => d.time <= Time.time).ToList())
            {
                pendingDestroys.Remove(due);
                DestroyNow(due.target);
            }
            frame++;
            Time.time = frame * Time.deltaTime;
            foreach (var b in Live().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live()) Call(b, "FixedUpdate");
            Physics.Step(Scene().Where(g => g.activeInHierarchy).ToList());
            foreach (var b in Live()) Call(b, "Update");
            foreach (var b in Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (var routine in b.routines.ToArray())
                    if (b.routines.Contains(routine) && routine.Due) b.Step(routine);
            foreach (var b in Live()) Call(b, "OnGUI");
            GUI.clicked = null;
            Input.EndFrame();
        }

        internal static IEnumerable<GameObject> Scene() { return Roots.SelectMany(Tree); }
        static IEnumerable<GameObject> Tree(GameObject go) { return new[] { go }.Concat(go.children.ToArray().SelectMany(Tree)); }

        // Taken as a list now, each one checked again when its turn comes.
        static IEnumerable<MonoBehaviour> Live()
        {
            return Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList().Where(b => b.live && b.enabled);
        }

        internal static bool InScene(GameObject go)
        {
            while (go.parent != null) go = go.parent;
            return roots.Contains(go);
        }

        internal static void SetParent(GameObject go, GameObject parent, bool keepWorldPosition)
        {
            var world = go.transform.position;
            if (go.parent != null) go.parent.children.Remove(go); else roots.Remove(go);
            go.parent = parent;
            if (parent != null) parent.children.Add(go); else roots.Add(go);
            if (keepWorldPosition) go.transform.position = world;
            Refresh(go);
        }

        // Awake then OnEnable when a behaviour first becomes active in the scene, OnDisable when it
        // leaves; an inactive object's coroutines end.
        internal static void Refresh(GameObject go)
        {
            if (loading > 0 || go.destroyed || !InScene(go)) return;
            bool active = go.activeInHierarchy;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active && !b.awake) { b.awake = true; Call(b, "Awake"); }
                bool live = active && b.enabled && !b.destroyed;
                if (live != b.live) { b.live = live; Call(b, live ? "OnEnable" : "OnDisable"); }
                if (!active) b.routines.Clear();
            }
            foreach (var child in go.children.ToArray()) Refresh(child);
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is Component component)
            {
                Disable(component);
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)target;
            foreach (var g in Tree(go).ToList())
            {
                foreach (var c in g.components) Disable(c);
                g.destroyed = true;
            }
            if (go.parent != null) go.parent.children.Remove(go); else roots.Remove(go);
        }

        static void Disable(Component component)
        {
            if (component is MonoBehaviour b)
            {
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                if (b.awake) Call(b, "OnDestroy");
                b.routines.Clear();
            }
            component.destroyed = true;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType) method = t.GetMethod(name, Members);
                methods[(type, name)] = method;
            }
            return method;
        }

        // A message reaches private methods too; one with no parameter takes a message that carries one,
        // and one that returns IEnumerator runs as a coroutine.
        internal static void Call(MonoBehaviour b, string name, object value = null)
        {
            var method = Method(b.GetType(), name);
            if (method == null) return;
            Run(() =>
            {
                var args = method.GetParameters().Length == 0 ? null : new[] { value };
                if (method.Invoke(b, args) is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
            });
        }

        // As in the engine, a script's exception is logged and the frame goes on.
        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { e = e.InnerException ?? e; Debug.LogError(e.GetType().Name + ": " + e.Message); }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        // The host's input, seen by the next frame.
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void MoveMouse(Vector3 screenPosition, bool? pressed = null)
        {
            mousePosition = screenPosition;
            mouseDown |= pressed == true;
            mouseUp |= pressed == false;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public static class GUI
    {
        internal static string clicked;

        public static bool Button(Rect position, string text)
        {
            if (clicked != text) return false;
            clicked = null;
            return true;
        }

        // The host's click on the button with this text, seen by the next frame's OnGUI.
        public static void Click(string text) { clicked = text; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static string dataPath = "";
        public static Action<int> sceneLoader;
        public static bool quitRequested { get; internal set; }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int loadedLevel { get { return 0; } }

        // Destroys the scene but the objects kept on load, and has the host load it again.
        public static void LoadLevel(int index)
        {
            foreach (var root in Engine.Roots.Where(r => !r.keep)) Engine.DestroyNow(root);
            sceneLoader(index);
        }

        public static void Quit() { quitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        // Where the host names a file, the preferences are read from it and saved in it.
        public static string File
        {
            set
            {
                file = value;
                values.Clear();
                if (file != null && System.IO.File.Exists(file))
                    foreach (var line in System.IO.File.ReadAllLines(file).Select(l => l.Split('=')))
                        values[line[0]] = int.Parse(line[1]);
            }
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out var value) ? value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        static void Save()
        {
            if (file != null) System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return assets.TryGetValue(path, out var asset) ? asset : null; }

        public static void Register(string path, GameObject asset)
        {
            Engine.Asset(asset);
            assets[path] = asset;
        }
    }
}
