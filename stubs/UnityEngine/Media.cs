// Stand-in for the Unity engine (UnityEngine): animator, sound, particles, renderers, sprites,
// cameras and curves as plain state, with no rendering or audio output. Holds only what the game's
// scripts call. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    /// <summary>
    /// Parameters are plain values. The host attaches to a trigger the events its clip fires
    /// (AddClipEvent); setting that trigger starts the clip, whose events are then sent by name to
    /// the animator's object after their delays, and ends the clip that was playing. Events attached
    /// to the empty trigger "" belong to the default state, which loops while no other clip plays.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, List<(string, float)>> clips = new Dictionary<string, List<(string, float)>>();
        /// <summary>Every trigger set, in order, for the host to read.</summary>
        public readonly List<string> triggersSet = new List<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>UnscaledTime times the clip events in real time, so they fire while timeScale is 0.</summary>
        public AnimatorUpdateMode updateMode { get; set; }

        public void AddClipEvent(string trigger, string method, float delay)
        {
            if (!clips.ContainsKey(trigger)) clips[trigger] = new List<(string, float)>();
            clips[trigger].Add((method, delay));
        }

        public void SetTrigger(string name)
        {
            triggersSet.Add(name);
            List<(string, float)> events;
            if (clips.TryGetValue(name, out events)) Host.StartClip(this, events);
        }

        internal bool HasDefaultClip { get { return clips.ContainsKey(""); } }
        internal void StartDefaultClip() { Host.StartClip(this, clips[""]); }

        public void ResetTrigger(string name) { }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float level = 1f;
        /// <summary>Clips played with PlayOneShot, in order, for the host to read.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        float rate = 10f;

        public bool isPlaying { get; private set; }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play() { isPlaying = true; }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rateOverTime
            {
                get { return new MinMaxCurve(system.rate); }
                set { system.rate = value.constant; }
            }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        Material own;

        public bool enabled = true;
        public string sortingLayerName = "Default";
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, bounds = new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) } };
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.All<Camera>())
                {
                    if (c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
                }
                return null;
            }
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    /// <summary>Hermite segments between keys; held flat before the first key and after the last.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve() { keys = new Keyframe[0]; }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float span = b.time - a.time, t = (time - a.time) / span, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * span * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * span * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
