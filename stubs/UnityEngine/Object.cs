// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a plain version that lets the game's scripts run. Messages
// and coroutines are run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;

        public string name
        {
            get { return this is Component c ? c.gameObject._name : _name; }
            set { if (this is Component c) c.gameObject._name = value; else _name = value; }
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        private static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Engine.Clone(original);
            Transform t = clone is GameObject g ? g.transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : (GameObject)obj;
            // Marks the root even when given a child, where Unity only keeps root objects and
            // warns for others.
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static Object FindObjectOfType(Type type) { return Engine.Live(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Live(typeof(T)).Cast<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool ui = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            transform = (Transform)AddComponent(ui ? typeof(RectTransform) : typeof(Transform));
            Engine.objects.Add(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public GameObject() : this("New Game Object") { }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && transform != null && !(transform is RectTransform))
            {
                // A UI object: its transform becomes a RectTransform.
                var rect = new RectTransform();
                rect.CopyFrom(transform);
                components[components.IndexOf(transform)] = rect;
                rect.gameObject = this;
                transform = rect;
                return rect;
            }
            // There is no duplicate-Transform check and no RequireComponent handling here: a
            // second Transform is simply added. Unity refuses it with an error and also adds any
            // components the type requires.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy) found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children.ToList()) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        /// <summary>An active object by name, or by names joined with '/' from a top object down.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split(new[] { '/' }, 2);
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                if (path.Length == 1) return go;
                Transform t = go.transform.Find(path[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starting on an inactive object gives no error here, because the first Step just
            // marks the coroutine done; Unity logs an error and starts nothing.
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Calls the engine message <paramref name="name"/> (private ones and base classes' too), logging what it throws.</summary>
        internal object Call(string name)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { return m.Invoke(this, null); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
                return null;
            }
            return null;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        private object current;
        private float resumeAt;
        private int since;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool WaitsForEndOfFrame { get { return current is WaitForEndOfFrame; } }

        internal bool Ready(int phase)
        {
            if (since >= phase) return false;
            if (current is WaitForSeconds) return Time.time >= resumeAt;
            if (current is Coroutine c) return c.done;
            if (current is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Step()
        {
            if (done || !owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
            try { done = !routine.MoveNext(); }
            catch (Exception e) { done = true; Engine.Report(e); }
            if (done) return;
            current = routine.Current;
            since = Engine.step;
            if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// There is one rotation with no local/world split, so a child's rotation does not follow
        /// its parent's, unlike Unity.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// World position is the parent's position plus the local one, ignoring the parent's
        /// rotation and scale, which Unity applies.
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.Refresh(gameObject);
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Transform GetChild(int index) { return children[index]; }

        public void SetAsLastSibling()
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Add(this);
        }

        public void Rotate(Vector3 eulers) { rotation = Quaternion.Euler(rotation.eulerAngles + eulers); }

        /// <summary>
        /// Moves in the parent's axes and ignores the object's own rotation, where Unity's
        /// Translate moves along the object's own rotated axes by default.
        /// </summary>
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            rotation = other.rotation;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// The three sizes are stored apart, where in Unity setting offsetMin or offsetMax also
        /// changes sizeDelta.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
