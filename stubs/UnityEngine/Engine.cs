// Stand-in for the engine's player loop and its static services (Time, Input, Screen, Application,
// Debug, PlayerPrefs, SceneManager): a plain version that lets the game's scripts run. The host calls
// Engine.RunFrame or Engine.Run; everything else keeps the engine's own names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The frame loop, driven by the host (the part the engine itself plays).</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int step, loading;
        internal static string pendingScene;

        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static void Report(Exception e) { Debug.LogError(e); }

        /// <summary>Runs one frame of <paramref name="seconds"/>: input, Start, Update, tweens, timers, coroutines, end of frame, destroys, a pending scene load.</summary>
        public static void RunFrame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            // This stub has no upper limit, so a long frame counts its whole scaled length. Unity
            // caps deltaTime at Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            int updatePhase = ++step;
            List<MonoBehaviour> behaviours = objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList();
            foreach (MonoBehaviour b in behaviours)
                if (b.live && !b.started && b.gameObject.activeInHierarchy) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (b.live && b.started && b.gameObject.activeInHierarchy) b.Call("Update");
            DG.Tweening.Tween.UpdateAll(seconds);
            try { UniRx.Observable.scheduler.AdvanceBy(TimeSpan.FromSeconds(Time.deltaTime)); }
            catch (Exception e) { Report(e); }
            RunCoroutines(updatePhase, false);
            RunCoroutines(++step, true);
            Input.EndFrame();
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingScene != null) LoadPendingScene();
        }

        /// <summary>Runs frames of 1/60 s for <paramref name="seconds"/>.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += 1f / 60) RunFrame(1f / 60);
        }

        /// <summary>Holds a key down for the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        /// <summary>Puts a finger on the screen, or moves it; null lifts it.</summary>
        public static void Touch(Vector2? position) { Input.SetTouch(position); }

        private static void RunCoroutines(int phase, bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.WaitsForEndOfFrame == endOfFrame && co.Ready(phase)) co.Step();
            coroutines.RemoveAll(c => c.done);
        }

        private static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(root);
            SceneManager.activeScene = new Scene(name);
            loading++;
            // Objects that the handlers build get Awake and OnEnable only after every handler
            // returns, in the Refresh below. Unity wakes a scene's objects before it raises
            // sceneLoaded.
            try { SceneManager.RaiseLoaded(); }
            finally { loading--; }
            foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) Refresh(root);
        }

        /// <summary>Destroys every object, kept ones too, and starts time again: a new start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(root);
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingScene = null;
            QuitRequested = false;
            Networking.NetworkServer.active = false;
            Time.time = 0;
            Time.timeScale = 1;
            DG.Tweening.Tween.tweens.Clear();
            UniRx.Observable.scheduler = new System.Reactive.Concurrency.HistoricalScheduler();
            Input.keysDown.Clear();
            Input.SetTouch(null);
            Input.EndFrame();
        }

        internal static IEnumerable<Object> Live(Type type)
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the behaviours below <paramref name="go"/> whose state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.transform == null || loading > 0) return;
            bool running = go.activeInHierarchy;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (running && !b.awoken) { b.awoken = true; b.Call("Awake"); }
                bool on = running && b.enabled && !b.destroyed;
                if (on == b.live || !b.awoken) continue;
                b.live = on;
                b.Call(on ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                c.gameObject.components.Remove(c);
                // A destroyed component gets OnDestroy without OnDisable here. Unity first calls
                // OnDisable on an enabled behaviour.
                if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
                c.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.live) { b.live = false; b.Call("OnDisable"); }
                if (b.awoken) b.Call("OnDestroy");
            }
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>Clones a GameObject's whole hierarchy (or a component's), copying the components' serialized fields; references inside point at the clone.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            loading++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { loading--; }
            Refresh(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : ""), source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.CopyFrom(source.transform);
            if (source.transform is RectTransform r) ((RectTransform)copy.transform).sizeDelta = r.sizeDelta;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = engineType || t.Assembly == typeof(Engine).Assembly;
                // Public readonly, NonSerialized and dictionary fields are copied here too, and a
                // plain class instance is shared by reference. Unity's Instantiate copies only
                // serializable fields and gives each clone its own copy of such values.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static Touch? finger;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// This stub has at most one finger, always with fingerId 0. Unity reports every finger on
        /// the screen.
        /// </summary>
        public static Touch[] touches { get { return finger.HasValue ? new[] { finger.Value } : new Touch[0]; } }

        public static int touchCount { get { return touches.Length; } }

        internal static void SetTouch(Vector2? position)
        {
            if (position == null)
            {
                if (finger.HasValue) finger = new Touch { position = finger.Value.position, phase = TouchPhase.Ended };
                return;
            }
            bool down = finger.HasValue && finger.Value.phase != TouchPhase.Ended;
            Vector2 from = down ? finger.Value.position : position.Value;
            finger = new Touch { position = position.Value, deltaPosition = position.Value - from, phase = down ? TouchPhase.Moved : TouchPhase.Began };
        }

        /// <summary>A key is down for one frame; a touch goes on as Stationary and an ended one is gone.</summary>
        internal static void EndFrame()
        {
            keysDown.Clear();
            if (!finger.HasValue) return;
            if (finger.Value.phase == TouchPhase.Ended) finger = null;
            else finger = new Touch { position = finger.Value.position, phase = TouchPhase.Stationary };
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string lastURL;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "tanks-data");
        public static string bundleIdentifier { get; set; } = "com.example.tanks";
        /// <summary>
        /// This is a fixed value that the host sets. Unity reports the device's real connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // This only raises a flag for the host's loop; the frame that called it still runs to
            // its end. Unity ends the player.
            Engine.QuitRequested = true;
        }

        /// <summary>No browser here: logs the URL and keeps it.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            lastURL = url;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Kept as JSON in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> data;
        private static string file;

        private static Dictionary<string, string> Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return data;
            }
        }

        private static string Get(string key, char kind)
        {
            return Data.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null;
        }

        private static void Set(string key, char kind, string value)
        {
            Data[key] = kind + value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(data));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static Scene activeScene;

        /// <summary>Raised when a scene is loaded: the host builds it here, as the scene file would.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads at the end of the frame, keeping only the DontDestroyOnLoad objects.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        /// <summary>
        /// Before the first load the scene's name is null here.
        /// </summary>
        public static Scene GetActiveScene() { return activeScene; }

        internal static void RaiseLoaded() { if (sceneLoaded != null) sceneLoaded(activeScene, LoadSceneMode.Single); }
    }
}
