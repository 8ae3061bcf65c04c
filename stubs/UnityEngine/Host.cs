// Stand-in for the Unity engine: the host side, doing the engine's part for a scene built in code.
// Step advances one frame (fixed steps with 2D physics and FixedUpdate, Update, coroutines and
// animation events, LateUpdate); messages are sent by name, private ones too. Not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<Component> all = new List<Component>();
        static readonly List<Behaviour> toWake = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<(Component, Component, bool)> contacts = new HashSet<(Component, Component, bool)>();
        static double fixedTime;

        public static int frameCount { get; private set; }
        /// <summary>Game time (scaled) and real time, in seconds since Reset.</summary>
        public static double time { get; private set; }
        public static double realTime { get; private set; }
        public static bool logToConsole = true;
        public static Vector3 mousePosition;

        /// <summary>Forgets every object and brings time, input and scene back to their start.</summary>
        public static void Reset()
        {
            all.Clear();
            toWake.Clear();
            coroutines.Clear();
            clipEvents.Clear();
            keys.Clear();
            buttons.Clear();
            axes.Clear();
            contacts.Clear();
            frameCount = 0;
            time = realTime = fixedTime = 0;
            mousePosition = Vector3.zero;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = 0f;
            SceneManagement.SceneManager.active = new SceneManagement.Scene("");
            Application.quitting = null;
        }

        internal static void Register(Component c)
        {
            all.Add(c);
            Behaviour b = c as Behaviour;
            if (b != null) toWake.Add(b);
        }

        internal static List<T> All<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in all)
            {
                if (c is T) found.Add((T)c);
            }
            return found;
        }

        /// <summary>Input for the next Step only, as a player gives it.</summary>
        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void PressButton(string button) { buttons.Add(button); }
        public static void SetAxis(string axis, float value) { axes[axis] = value; }
        internal static bool KeyDown(KeyCode key) { return keys.Contains(key); }
        internal static bool ButtonDown(string button) { return buttons.Contains(button); }

        /// <summary>Awake and OnEnable for the scripts of active objects that have not had them yet.</summary>
        public static void Awaken()
        {
            Behaviour[] pending = toWake.ToArray();
            toWake.Clear();
            foreach (Behaviour b in pending)
            {
                if (b.gameObject.activeInHierarchy) b.Wake();
            }
        }

        /// <summary>Runs whole frames of dt real seconds until the given real time has passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            double end = realTime + seconds - 1e-6;
            while (realTime < end) Step(dt);
        }

        /// <summary>One frame of dt real seconds.</summary>
        public static void Step(float dt = 0.02f)
        {
            Awaken();
            frameCount++;
            float scaled = dt * Time.timeScale;
            realTime += dt;
            time += scaled;

            foreach (Behaviour b in Live())
            {
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
            }

            int steps = 0;
            // This stub stops catching up after 50 fixed steps in one frame and drops the rest of
            // the backlog, while Unity limits the catch-up by Time.maximumDeltaTime and not by a
            // step count.
            while (Time.fixedDeltaTime > 0 && fixedTime + Time.fixedDeltaTime <= time + 1e-6 && steps++ < 50)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                PhysicsStep(Time.fixedDeltaTime);
                Broadcast("FixedUpdate");
            }
            if (Time.fixedDeltaTime <= 0 || steps >= 50) fixedTime = time;

            Time.deltaTime = scaled;
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            FireClipEvents();
            Broadcast("LateUpdate");
            keys.Clear();
            buttons.Clear();
        }

        static List<Behaviour> Live()
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (Component c in all)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken) live.Add(b);
            }
            return live;
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Live())
            {
                if (b.enabled && b.started && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        /// <summary>Calls the named method of every script on the object, as SendMessage and animation events do.</summary>
        public static void SendMessage(GameObject target, string method, object argument = null)
        {
            foreach (Component c in target.components.ToArray())
            {
                // In this stub a message that no script on the object answers is dropped without a
                // word, while Unity's SendMessage, which requires a receiver by default, logs an
                // error.
                if (c is MonoBehaviour) Send(c, method, argument);
            }
        }

        internal static void Send(object target, string method, object argument = null)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == method && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                    }
                }
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        #region Animation events
        struct ClipEvent
        {
            public Animator animator;
            public string method;
            public double at;
        }

        /// <summary>A clip starting on the animator replaces the clip whose events were pending.</summary>
        internal static void StartClip(Animator animator, List<(string, float)> events)
        {
            clipEvents.RemoveAll(e => e.animator == animator);
            foreach ((string method, float delay) in events)
            {
                clipEvents.Add(new ClipEvent { animator = animator, method = method, at = Clock(animator) + delay });
            }
        }

        static double Clock(Animator animator)
        {
            return animator.updateMode == AnimatorUpdateMode.UnscaledTime ? realTime : time;
        }

        static void FireClipEvents()
        {
            foreach (Animator animator in All<Animator>())
            {
                // With no clip playing, the animator loops in its default state (the empty trigger).
                if (animator.HasDefaultClip && !clipEvents.Exists(e => e.animator == animator)) animator.StartDefaultClip();
            }
            foreach (ClipEvent e in clipEvents.ToArray())
            {
                if (e.at > Clock(e.animator) + 1e-6 || !clipEvents.Contains(e)) continue;
                clipEvents.Remove(e);
                if (e.animator.enabled && e.animator.gameObject.activeInHierarchy) SendMessage(e.animator.gameObject, e.method);
            }
        }
        #endregion

        #region Physics
        static void PhysicsStep(float dt)
        {
            foreach (Component c in all)
            {
                Rigidbody2D body = c as Rigidbody2D;
                // In this stub bodies move by their velocity alone, with no gravity, drag or
                // collision response, while in Unity's 2D physics a dynamic body also falls by its
                // gravity scale and is pushed out of solid colliders.
                if (body != null && body.gameObject.activeInHierarchy) body.transform.position += (Vector3)(body.velocity * dt);
            }

            HashSet<(Component, Component, bool)> now = new HashSet<(Component, Component, bool)>();
            List<Component> colliders = all.FindAll(c => (c is Collider2D && ((Collider2D)c).enabled || c is Collider && ((Collider)c).enabled) && c.gameObject.activeInHierarchy);
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Component a = colliders[i], b = colliders[j];
                    bool trigger;
                    if (Touching(a, b, out trigger)) now.Add((a, b, trigger));
                }
            }

            foreach ((Component a, Component b, bool trigger) in contacts)
            {
                if (!now.Contains((a, b, trigger))) Contact(a, b, trigger, "Exit");
            }
            foreach ((Component a, Component b, bool trigger) in now)
            {
                Contact(a, b, trigger, contacts.Contains((a, b, trigger)) ? "Stay" : "Enter");
            }
            contacts = now;
        }

        static bool Touching(Component a, Component b, out bool trigger)
        {
            Collider2D a2 = a as Collider2D, b2 = b as Collider2D;
            if (a2 != null && b2 != null)
            {
                trigger = a2.isTrigger || b2.isTrigger;
                Rigidbody2D ra = a.gameObject.GetComponentInParent<Rigidbody2D>(), rb = b.gameObject.GetComponentInParent<Rigidbody2D>();
                if ((ra == null && rb == null) || ra == rb) return false;
                return a2.Overlaps(b2);
            }
            Collider a3 = a as Collider, b3 = b as Collider;
            trigger = true;
            // In this stub a 3D pair reports only trigger contacts and needs no Rigidbody, while
            // in Unity a trigger event needs a Rigidbody on one side and solid 3D pairs collide.
            return a3 != null && b3 != null && (a3.isTrigger || b3.isTrigger) && a3.Overlaps(b3);
        }

        static void Contact(Component a, Component b, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + (a is Collider2D ? "2D" : "");
            // The contact was found in the step: each side hears of it, even if the other side's
            // answer deactivates it.
            List<(GameObject, object)> deliveries = new List<(GameObject, object)>();
            Recipients(a, b, trigger, deliveries);
            Recipients(b, a, trigger, deliveries);
            foreach ((GameObject target, object argument) in deliveries) SendMessage(target, message, argument);
        }

        /// <summary>The collider's object, and its rigidbody's object when that is another one.</summary>
        static void Recipients(Component self, Component other, bool trigger, List<(GameObject, object)> deliveries)
        {
            object argument = trigger ? (object)other : new Collision2D(other);
            if (self.gameObject.activeInHierarchy) deliveries.Add((self.gameObject, argument));
            Rigidbody2D body = self is Collider2D ? self.gameObject.GetComponentInParent<Rigidbody2D>() : null;
            if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy) deliveries.Add((body.gameObject, argument));
        }
        #endregion
    }
}
