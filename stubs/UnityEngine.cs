// Plain stand-in for the Unity engine (UnityEngine), so that the game's scripts build and run here; not the real engine.
// Engine.RunFrame plays Unity's player loop for the host: Awake, Start, Update, Invoke, coroutines, scene loads, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine {
    public class Object {
        internal bool m_Destroyed;

        public string name { get; set; }

        // as in Unity, a destroyed object equals null
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        // destroyed at the end of the frame
        public static void Destroy(Object obj) {
            Engine.s_Pending.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object {
            foreach (var go in Engine.s_Objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.m_Components)
                        if (c is T) return (T)(object)c;
            return null;
        }

        internal virtual void DestroyNow() {
            m_Destroyed = true;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        public Vector3 position { get; set; }
        /// <summary>
        /// Parent is a plain field here, and position does not depend on it, so moving a parent
        /// leaves its children in place, unlike Unity, where children move with their parent.
        /// </summary>
        public Transform parent { get; set; }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta { get; set; }
    }

    public class GameObject : Object {
        internal readonly List<Component> m_Components = new List<Component>();
        private bool m_Active = true;

        public GameObject(string name) {
            this.name = name;
            // every object carries a RectTransform here, so scene and UI objects are alike
            transform = new RectTransform();
            transform.gameObject = this;
            Engine.s_Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf {
            get { return m_Active; }
        }

        public bool activeInHierarchy {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            // Only Awake is run here; Unity also calls OnEnable or OnDisable on the object's
            // scripts when its active state changes.
            m_Active = value;
            Engine.Wake();
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!m_Components.Exists(c => r.m_Type.IsInstanceOfType(c))) AddComponent(r.m_Type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            m_Components.Add(component);
            Engine.Wake();
            return component;
        }

        public T GetComponent<T>() {
            foreach (var c in m_Components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        internal override void DestroyNow() {
            foreach (var c in m_Components.ToArray()) c.DestroyNow();
            Engine.s_Objects.Remove(this);
            base.DestroyNow();
        }
    }

    public class MonoBehaviour : Component {
        internal bool m_Awoken;
        internal bool m_Started;

        // Unity calls these by name, private or protected, on base classes too
        internal void Call(string method) {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) {
                    m.Invoke(this, null);
                    return;
                }
            }
        }

        public void Invoke(string methodName, float time) {
            Engine.Schedule(this, time, () => Call(methodName));
        }

        // runs to the first yield now, then goes on in later frames
        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                var wait = routine.Current as WaitForSeconds;
                Engine.Schedule(this, wait != null ? wait.m_Seconds : 0, () => StartCoroutine(routine));
            }
        }

        internal override void DestroyNow() {
            if (m_Awoken) Call("OnDestroy");
            base.DestroyNow();
        }
    }

    public class WaitForSeconds {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) {
            m_Seconds = seconds;
        }
    }

    // Unity's player loop, for the host
    public static class Engine {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Object> s_Pending = new List<Object>();
        internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
        private static readonly List<Timer> s_Timers = new List<Timer>();
        private static double s_Now; // the clock, in double so that timers fall due on the frame they name


        private class Timer {
            public MonoBehaviour owner;
            public double time;
            public Action action;
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action) {
            s_Timers.Add(new Timer { owner = owner, time = s_Now + delay, action = action });
        }

        private static List<MonoBehaviour> Scripts() {
            var list = new List<MonoBehaviour>();
            foreach (var go in s_Objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.m_Components)
                        if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        // Awake, once, for the scripts of active objects
        internal static void Wake() {
            foreach (var mb in Scripts())
                if (!mb.m_Awoken) {
                    mb.m_Awoken = true;
                    mb.Call("Awake");
                }
        }

        // one frame of the given length
        public static void RunFrame(float deltaTime) {
            s_Now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)s_Now;
            foreach (var load in s_Loads.ToArray())
                if (load.Advance(deltaTime)) {
                    // the new scene is in: the old scene's objects go at the end of the frame
                    s_Loads.Remove(load);
                    s_Pending.AddRange(s_Objects);
                }
            foreach (var mb in Scripts())
                if (!mb.m_Started) {
                    mb.m_Started = true;
                    mb.Call("Start");
                }
            foreach (var mb in Scripts())
                if (mb.m_Started) mb.Call("Update");
            foreach (var timer in s_Timers.ToArray())
                if (timer.time <= s_Now) {
                    s_Timers.Remove(timer);
                    // Only a destroyed owner drops its timer here; Unity also stops an owner's
                    // coroutines when its object is deactivated.
                    if (timer.owner != null) timer.action();
                }
            var pending = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (var obj in pending)
                if (!obj.m_Destroyed) obj.DestroyNow();
        }

        // a fresh scene: every object destroyed at once, timers and loads dropped
        public static void Clear() {
            foreach (var go in s_Objects.ToArray()) go.DestroyNow();
            s_Timers.Clear();
            s_Loads.Clear();
            s_Pending.Clear();
        }

        // what Unity's serializer does for a [SerializeField], private or not
        public static void SetSerializedField(Object target, string field, object value) {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message) {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    // in memory here
    public static class PlayerPrefs {
        private static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) {
            int value;
            return s_Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            s_Ints[key] = value;
        }

        public static void DeleteAll() {
            s_Ints.Clear();
        }
    }

    public static class Random {
        private static readonly System.Random s_Random = new System.Random();

        public static float Range(float min, float max) {
            // Max is never returned here, since NextDouble is below 1; Unity's float Range
            // includes max.
            return min + (float)s_Random.NextDouble() * (max - min);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute {
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class RequireComponent : Attribute {
        internal readonly Type m_Type;

        public RequireComponent(Type type) {
            m_Type = type;
        }
    }

    // the Android side is not here: Adjust's tracker prints the call it receives
    public class AndroidJavaClass {
        private readonly string m_ClassName;

        public AndroidJavaClass(string className) {
            m_ClassName = className;
        }

        public void CallStatic(string methodName, params object[] args) {
            Console.WriteLine(string.Format("{0}.{1}({2})", m_ClassName, methodName, string.Join(", ", args)));
        }
    }

    public class Sprite : Object {
        public Vector2 size; // the sprite's size in pixels
    }

    public class SpriteRenderer : Component {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite;
    }

    public class LineRenderer : Component {
        private Vector3[] m_Positions = new Vector3[0];

        public int sortingOrder { get; set; }

        public int positionCount {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, value); }
        }

        public void SetPosition(int index, Vector3 position) {
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) {
            return m_Positions[index];
        }
    }
}
