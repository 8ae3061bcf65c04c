// Stand-in for the Unity engine (UnityEngine): objects, components and scripts, holding only what
// the game's scripts call. Not the engine: the host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Only a null reference is false here, while Unity also treats a destroyed object as
        /// false.
        /// </summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

        /// <summary>
        /// This gives only the name, while Unity also appends the type in brackets.
        /// </summary>
        public override string ToString() { return name; }

        // What the serializer does for a new script or asset: serialized lists, arrays, strings and
        // serializable classes are never null.
        internal static void Deserialize(object target)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields that are readonly or marked NonSerialized are filled here too,
                    // though Unity does not serialize them.
                    if (f.GetValue(target) != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray && IsSerializable(ft.GetElementType())) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (IsSerializable(ft.GetGenericArguments()[0])) f.SetValue(target, Activator.CreateInstance(ft)); }
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(target, Activator.CreateInstance(ft));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        /// <summary>
        /// Unity names a GameObject made this way "New Game Object" instead.
        /// </summary>
        public GameObject() : this("GameObject") { }

        /// <summary>As in the engine, a RectTransform among the types makes the transform one.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform)) AddComponent(t);
            }
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
            {
                // Only the first type of each RequireComponent is added, while Unity also adds the
                // second and third types it names.
                if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Deserialize(c);
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Host.Register(c);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        internal T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Activating wakes (Awake, OnEnable) every script of the subtree that becomes active;
        /// deactivating sends OnDisable and stops the coroutines of those that become inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> changed = new List<GameObject>();
            CollectActiveChanges(changed, value);
            active = value;
            foreach (GameObject go in changed)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b == null) continue;
                    if (value) b.Wake();
                    else b.Sleep();
                }
            }
        }

        void CollectActiveChanges(List<GameObject> changed, bool value)
        {
            // Only objects whose activeInHierarchy really flips are touched.
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            if (!parentActive) return;
            Collect(this, changed);
        }

        static void Collect(GameObject go, List<GameObject> changed)
        {
            changed.Add(go);
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.active) Collect(child.gameObject, changed);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, enableSent, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                if (value && !enableSent) { enableSent = true; Host.Send(this, "OnEnable"); }
                else if (!value && enableSent) { enableSent = false; Host.Send(this, "OnDisable"); }
            }
        }

        internal void Wake()
        {
            if (!gameObject.activeInHierarchy) return;
            if (!awoken) { awoken = true; Host.Send(this, "Awake"); }
            if (isEnabled && !enableSent && gameObject.activeInHierarchy) { enableSent = true; Host.Send(this, "OnEnable"); }
        }

        internal void Sleep()
        {
            if (enableSent) { enableSent = false; Host.Send(this, "OnDisable"); }
            MonoBehaviour m = this as MonoBehaviour;
            if (m != null) m.StopAllCoroutines();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            Host.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Host.coroutines)
            {
                if (c.owner == this && c.routine == routine) c.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.coroutines)
            {
                if (c.owner == this) c.done = true;
            }
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            Deserialize(asset);
            // Only Awake is sent, while Unity also sends OnEnable to a newly created
            // ScriptableObject.
            Host.Send(asset, "Awake");
            return asset;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        int readyFrame;
        double readyTime;
        bool realtime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready
        {
            get { return Host.frameCount >= readyFrame && (realtime ? Host.realTime : Host.time) + 1e-6 >= readyTime; }
        }

        internal void Advance()
        {
            if (done) return;
            if (!routine.MoveNext()) { done = true; return; }
            readyFrame = Host.frameCount + 1;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            WaitForSecondsRealtime waitRealtime = routine.Current as WaitForSecondsRealtime;
            realtime = waitRealtime != null;
            // A yielded Coroutine gets readyTime 0, so it resumes the caller on the next frame,
            // while Unity waits until that coroutine has finished.
            readyTime = wait != null ? Host.time + wait.seconds : realtime ? Host.realTime + waitRealtime.seconds : 0;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
