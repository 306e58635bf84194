// Stand-in for the Unity engine's runtime: scenes, game objects, components, the engine's messages
// (Awake, OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy), Invoke and coroutines, played frame
// by frame in simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The build's scenes and the frame loop. No real time passes: each frame is 0.02 s of game time.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame adds this fixed 0.02 s to Time.time and sets it as Time.deltaTime, where
        /// Unity's frame time varies with real time.
        /// </summary>
        public const float step = 0.02f;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> calls = new List<Call>();
        internal static int pendingLevel = -1;
        static int frames;

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int sceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Key == name);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / step); n > 0 && !Application.hasQuit; n--)
            {
                frame();
            }
        }

        static IEnumerable<MonoBehaviour> behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(b => b.enabled).ToArray();
        }

        static void frame()
        {
            frames++;
            Time.time = frames * step;
            Time.deltaTime = step;
            Input.nextFrame();
            foreach (MonoBehaviour b in behaviours())
            {
                if (!b.started && !b.gameObject.destroyed) { b.started = true; b.send("Start"); }
            }
            foreach (MonoBehaviour b in behaviours())
            {
                if (!b.gameObject.destroyed) b.send("Update");
            }
            foreach (Call c in calls.ToArray())
            {
                if (calls.Contains(c) && c.at <= Time.time + 1e-4f && (c.owner.gameObject.destroyed || !c.run())) calls.Remove(c);
            }
            foreach (MonoBehaviour b in behaviours())
            {
                if (!b.gameObject.destroyed) b.send("OnGUI");
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject g in objects.ToArray())
                {
                    if (g.transform.parent == null && !g.keep) Object.Destroy(g);
                }
                scenes[level].Value();
            }
        }
    }

    /// <summary>
    /// A pending Invoke (method set) or a running coroutine (routine set), due at game time 'at'.
    /// </summary>
    class Call
    {
        internal MonoBehaviour owner;
        internal string method;
        internal IEnumerator routine;
        internal float at;

        // Runs the call, or the coroutine to its next yield; false once it has ended.
        internal bool run()
        {
            if (method != null) { owner.send(method); return false; }
            if (!routine.MoveNext()) return false;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            at = Time.time + (wait != null ? wait.seconds : 0.01f);
            return true;
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the hierarchy of a game object; the copy is active, wakes at once and starts next frame.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The copy is always switched on, even when the original is inactive; Unity's
            // Instantiate keeps the original's active state.
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Destruction happens at once here, and only a GameObject may be passed; Unity's Destroy
        /// takes any Object and waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject g = (GameObject)obj;
            if (g.activeInHierarchy) g.message(false);
            foreach (GameObject d in g.hierarchy().ToArray())
            {
                d.destroyed = true;
                Engine.objects.Remove(d);
                foreach (MonoBehaviour b in d.components.OfType<MonoBehaviour>().Where(b => b.awoken)) b.send("OnDestroy");
            }
            g.transform.SetParent(null);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, keep;
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            if (activeInHierarchy) message(false);
            active = value;
            if (activeInHierarchy) message(true);
        }

        void attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && activeInHierarchy) b.wake();
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// Calls the named method, public or not, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A name that no component has is ignored silently here, while Unity's SendMessage by
            // default logs an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.send(methodName);
        }

        internal IEnumerable<GameObject> hierarchy()
        {
            yield return this;
            foreach (Transform child in transform)
            {
                foreach (GameObject g in child.gameObject.hierarchy()) yield return g;
            }
        }

        // Awake (first time) and OnEnable when on, OnDisable when off, through the active part of the hierarchy.
        internal void message(bool on)
        {
            foreach (GameObject g in hierarchy().Where(g => g.activeInHierarchy).ToArray())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (on) b.wake();
                    else if (b.enabled) b.send("OnDisable");
                }
            }
        }

        internal GameObject copy(Transform parent)
        {
            GameObject g = new GameObject(name);
            g.active = parent != null && active;
            g.transform.SetParent(parent);
            g.transform.localPosition = transform.localPosition;
            g.transform.localScale = transform.localScale;
            g.transform.angle = transform.angle;
            foreach (Component c in components.Where(c => c != transform))
            {
                // Fields are copied shallowly, so a reference to another object inside the
                // original still points there; Unity's Instantiate redirects such references to
                // the copies.
                Component clone = c.clone();
                MonoBehaviour b = clone as MonoBehaviour;
                if (b != null) b.awoken = b.started = false;
                g.attach(clone);
            }
            foreach (Transform child in transform) child.gameObject.copy(g.transform);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void send(string message)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == 0)
            {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        internal void wake()
        {
            if (!awoken) { awoken = true; send("Awake"); }
            if (enabled) send("OnEnable");
        }

        public void Invoke(string methodName, float time)
        {
            Engine.calls.Add(new Call { owner = this, method = methodName, at = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.calls.RemoveAll(c => c.owner == this && c.method == methodName);
        }

        /// <summary>
        /// Runs the routine to its first yield now; the rest runs in later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Call c = new Call { owner = this, routine = routine };
            if (c.run()) Engine.calls.Add(c);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Position, z rotation and scale. World position = parent's position + parent's rotation of
    /// (parent's scale x local position).
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get; private set; }

        public int childCount { get { return children.Count; } }

        Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 v = Quaternion.Euler(0, 0, -parent.rotation.eulerAngles.z) * (value - parent.position);
                Vector3 s = parent.lossyScale;
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, parent == null ? angle : angle + parent.rotation.eulerAngles.z); }
            set { angle = value.eulerAngles.z - (parent == null ? 0 : parent.rotation.eulerAngles.z); }
        }

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
        }

        /// <summary>
        /// Only the z angle is applied here; Unity also turns about x and y.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            angle += zAngle;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
