// Stand-in for the Unity engine (UnityEngine), which is not on these machines: plain objects and
// components, the message lifecycle, coroutines and invokes, driven by Engine.Run in fixed frames.
// Only what the game's scripts call; nothing is drawn and no sound device is used.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            return Clone(original, parent, instantiateInWorldSpace, original.name + "(Clone)");
        }

        static GameObject Clone(GameObject original, Transform parent, bool worldPositionStays, string name)
        {
            GameObject clone = new GameObject(name);
            clone.SetActive(false);
            clone.transform.localPosition = worldPositionStays ? original.transform.position : original.transform.localPosition;
            clone.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                // Each component is copied field by field, so its references to objects inside the
                // original still point there, whereas Unity's Instantiate redirects them to the
                // copies.
                clone.Attach((Component)component.MemberwiseClone());
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, clone.transform, false, child.gameObject.name);
            }
            clone.transform.SetParent(parent, worldPositionStays);
            clone.SetActive(original.activeSelf);
            return clone;
        }

        /// <summary>
        /// Only GameObjects can be destroyed here: a component passed in fails the cast when the
        /// job runs, whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Schedule(null, t, () => Engine.Kill((GameObject)obj));
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Live(a), Live(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static Object Live(Object o)
        {
            return o is null || o.destroyed || (o is Component c && c.gameObject.destroyed) ? null : o;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Engine.Changed(this, was);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
                Engine.behaviours.Add(behaviour);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // How the Android side reaches a script: any method of that name, private ones included.
        public void SendMessage(string methodName)
        {
            // Here, a name that no component has does nothing, whereas Unity's SendMessage by
            // default logs an error when a message has no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Message(methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        // 2D: the euler angles are kept as they are set.
        public Quaternion rotation;

        /// <summary>
        /// Only the parent's position is added here, whereas Unity also applies the parents'
        /// rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public Vector3 up
        {
            get
            {
                double a = rotation.eulerAngles.z * Math.PI / 180;
                return new Vector3((float)-Math.Sin(a), (float)Math.Cos(a), 0);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.Changed(gameObject, was);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal int generation;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
            }
            Message("OnEnable");
        }

        // Message methods are found by name, private ones and those of base classes included.
        internal void Message(string methodName)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, null);
                    return;
                }
            }
        }

        /// <summary>
        /// The routine starts even on an inactive object, where Unity logs an error and does not
        /// start it, and nothing is returned to stop it by.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
        public void StopAllCoroutines() { generation++; }
        public void Invoke(string methodName, float time) { Engine.Schedule(this, time, () => Message(methodName), methodName); }
        public void CancelInvoke(string methodName) { Engine.jobs.RemoveAll(j => ReferenceEquals(j.owner, this) && j.invoke == methodName); }
    }

    /// <summary>Runs the game: Engine.Run(seconds) steps that many seconds in frames of 1/60 s.</summary>
    public static class Engine
    {
        internal class Job
        {
            public MonoBehaviour owner;
            public double due;
            public bool endOfFrame;
            public int generation;
            public string invoke;
            public Action act;
        }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Job> jobs = new List<Job>();
        static double time;

        public static void Run(float seconds)
        {
            for (long frame = (long)Math.Round(seconds * 60); frame > 0; frame--)
            {
                time += Time.deltaTime;
                foreach (MonoBehaviour b in behaviours.ToArray().Where(b => b.awoken && b.gameObject.activeInHierarchy))
                {
                    if (!b.started)
                    {
                        b.started = true;
                        b.Message("Start");
                    }
                    if (b.gameObject.activeInHierarchy) b.Message("Update");
                }
                RunJobs(false);
                DG.Tweening.Tween.UpdateAll(Time.deltaTime);
                RunJobs(true);
            }
        }

        static void RunJobs(bool endOfFrame)
        {
            foreach (Job job in jobs.Where(j => j.endOfFrame == endOfFrame && j.due <= time + 1e-6).ToArray())
            {
                jobs.Remove(job);
                bool live = job.owner is null || (!job.owner.gameObject.destroyed && (job.invoke != null || job.generation == job.owner.generation));
                if (live) job.act();
            }
        }

        internal static Job Schedule(MonoBehaviour owner, float seconds, Action act, string invoke = null)
        {
            Job job = new Job { owner = owner, due = time + seconds, act = act, invoke = invoke, generation = owner?.generation ?? 0 };
            jobs.Add(job);
            return job;
        }

        // A coroutine runs to its next yield, then waits for the frame that it names.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            int generation = owner.generation;
            if (!routine.MoveNext() || generation != owner.generation) return;
            object wait = routine.Current;
            float seconds = wait is WaitForSeconds w ? w.seconds : wait is WaitForEndOfFrame ? 0 : Time.deltaTime;
            Schedule(owner, seconds, () => Resume(owner, routine)).endOfFrame = wait is WaitForEndOfFrame;
        }

        internal static void Changed(GameObject go, bool was)
        {
            if (go.activeInHierarchy != was) Propagate(go, !was);
        }

        // Activation wakes each component (Awake once, OnEnable each time); deactivation stops coroutines.
        static void Propagate(GameObject go, bool on)
        {
            if (!go.active) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on) b.Wake();
                else b.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Propagate(child.gameObject, on);
            }
        }

        internal static void Kill(GameObject go)
        {
            go.transform.parent?.children.Remove(go.transform);
            Mark(go);
        }

        static void Mark(GameObject go)
        {
            if (!go.destroyed)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray()) b.Message("OnDestroy");
            go.destroyed = true;
            behaviours.RemoveAll(b => ReferenceEquals(b.gameObject, go));
            foreach (Transform child in go.transform.children) Mark(child.gameObject);
        }

        // A scene load destroys every object of the scene that was running.
        internal static void Clear()
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) Mark(b.gameObject);
            jobs.Clear();
            DG.Tweening.Tween.tweens.Clear();
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame is exactly 1/60 s scaled by timeScale, unlike in Unity, where it follows
        /// real frame time.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class SerializeField : Attribute { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>No sound device: playing prints the clip's name.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound: " + clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("Sound: " + clip.name); }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static NetworkReachability? reachability;

        /// <summary>Read from the machine's interfaces unless a test has set it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return reachability ?? (up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { reachability = value; }
        }
    }

    /// <summary>
    /// A real echo, waited for up to 1 s, sent not to the address that the code names but to the
    /// host in the setting PING_HOST (127.0.0.1 when unset).
    /// </summary>
    public class Ping
    {
        public bool isDone { get; }

        public Ping(string address)
        {
            string host = Environment.GetEnvironmentVariable("PING_HOST");
            try
            {
                // The echo is sent and awaited in the constructor, blocking for up to 1 s, whereas
                // Unity's Ping returns at once and is polled through isDone.
                isDone = new System.Net.NetworkInformation.Ping().Send(string.IsNullOrEmpty(host) ? "127.0.0.1" : host, 1000).Status == IPStatus.Success;
            }
            catch (Exception) { }
        }
    }
}
