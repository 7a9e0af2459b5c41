// Stand-in for the engine (UnityEngine), part 1: its object model (objects, game objects, components,
// behaviours, transforms). A plain replacement that lets the game's scripts run outside the engine;
// only the members the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        // A destroyed object compares equal to null and is false, as in the engine.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool liveA = a, liveB = b;
            return liveA && liveB ? ReferenceEquals(a, b) : liveA == liveB;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj, float t = 0) { Engine.pendingDestroys.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).keep = true; }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        // Deep-copies a game object tree; fields that point into the copied tree point at the copies.
        public static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            Engine.loading++;
            // Only a game object can be copied here: a component as original throws
            // InvalidCastException, while Unity clones its game object and returns the matching
            // component.
            var copy = Copy((GameObject)original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(Engine.Members))
                        if (field.GetValue(component) is Object target && map.TryGetValue(target, out var mapped))
                            field.SetValue(component, mapped);
            Engine.loading--;
            Engine.Refresh(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            copy.components.Clear();
            foreach (var component in source.components)
                copy.components.Add((Component)(map[component] = component.Copy(copy)));
            if (parent != null) Engine.SetParent(copy, parent, false);
            foreach (var child in source.children) Copy(child, copy, map);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool keep;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.roots.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (parent == null || parent.activeInHierarchy); } }
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

        // Self first, then the active children in order.
        public T[] GetComponentsInChildren<T>() where T : class
        {
            return components.OfType<T>().Concat(children.Where(c => c.activeSelf).SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy || !Engine.InScene(this)) return;
            // A message no behaviour takes is dropped silently here, whereas Unity's SendMessage
            // by default logs a has-no-receiver error.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        internal virtual Component Copy(GameObject owner)
        {
            // All fields are cloned, private and non-serialized ones too, whereas Unity's
            // Instantiate copies only serialized fields and leaves the others at their defaults.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool awake, started, live;
        internal List<Routine> routines = new List<Routine>();

        internal override Component Copy(GameObject owner)
        {
            var copy = (MonoBehaviour)base.Copy(owner);
            copy.awake = copy.started = copy.live = false;
            copy.routines = new List<Routine>();
            return copy;
        }

        public static void print(object message) { Debug.Log(message); }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }
            var started = new Routine { steps = routine };
            routines.Add(started);
            Step(started);
        }

        // Runs a coroutine to its next yield: null or 0 waits a frame, WaitForSeconds its time.
        internal void Step(Routine routine)
        {
            bool more = false;
            Engine.Run(() => more = routine.steps.MoveNext());
            if (!more) { routines.Remove(routine); return; }
            routine.frame = Engine.frame + 1;
            routine.time = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    internal class Routine
    {
        internal IEnumerator steps;
        internal int frame;
        internal float time;
        internal bool Due { get { return Engine.frame >= frame && Time.time >= time; } }
    }

    // Positions compose by translation only; rotation is kept as euler angles.
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return gameObject.parent?.transform; }
            set { Engine.SetParent(gameObject, value?.gameObject, true); }
        }

        public Vector3 position
        {
            get { return parent ? parent.position + localPosition : localPosition; }
            set { localPosition = parent ? value - parent.position : value; }
        }

        public void Rotate(Vector3 axis, float angle) { eulerAngles += axis * angle; }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public Transform FindChild(string name) { return gameObject.children.FirstOrDefault(c => c.name == name)?.transform; }
        public IEnumerator GetEnumerator() { return gameObject.children.Select(c => c.transform).ToList().GetEnumerator(); }
    }
}
