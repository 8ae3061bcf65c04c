// Stand-in for the Unity engine (UnityEngine): time, input, screen, logging, gizmos, application and
// the attributes the game's scripts carry. Holds only what they call. Not the engine.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
    }

    public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, C, F, G, H, V, Escape, F6, KeypadPlus, KeypadMinus }

    /// <summary>Reads what the host set for this frame (Host.PressKey, PressButton, SetAxis, mousePosition).</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.KeyDown(key); }
        public static bool GetButtonDown(string buttonName) { return Host.ButtonDown(buttonName); }
        /// <summary>
        /// In this stub an axis that was never set reads 0, while Unity throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) { float v; return Host.axes.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// In this stub GetAxis gives the raw value, while Unity's GetAxis eases toward it with
        /// smoothing.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
        public static Vector3 mousePosition { get { return Host.mousePosition; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed in this stub, while Unity reports the current window's size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { if (Host.logToConsole) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (Host.logToConsole) Console.WriteLine("warning: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Records what is drawn, since there is no editor view to draw it in.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static int wireSpheresDrawn;

        public static void DrawWireSphere(Vector3 center, float radius) { wireSpheresDrawn++; }
    }

    public static class Application
    {
        public static Action quitting;

        /// <summary>
        /// In this stub Quit only calls the quitting callback, while Unity also closes the player.
        /// </summary>
        public static void Quit() { if (quitting != null) quitting(); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class Header : Attribute
    {
        public Header(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class Range : Attribute
    {
        public Range(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenu : Attribute
    {
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; private set; }
    }

    /// <summary>Loading a scene makes it the active one; the scene's content is the host's to build.</summary>
    public static class SceneManager
    {
        internal static Scene active;

        public static void LoadScene(string sceneName) { active = new Scene(sceneName); }
        public static Scene GetActiveScene() { return active; }
    }
}
