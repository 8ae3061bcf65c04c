// Stand-in for the engine packages the game's scripts use: Unity UI (UnityEngine.UI), UnityEvent
// (UnityEngine.Events), Timeline (UnityEngine.Playables), TextMesh Pro (TMPro), Cinemachine, the
// Post Processing Stack (UnityEngine.PostProcessing) and Anima2D's Bone2D. Plain state, holding only
// what the game's scripts call. Not the packages.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    [RequireComponent(typeof(CanvasRenderer))]
    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;

        public void SetAlpha(float alpha) { this.alpha = alpha; }
        public float GetAlpha() { return alpha; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.Animations
{
    // The game imports this namespace and calls nothing in it.
    internal static class Imported { }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    /// <summary>A timeline with no clips: Play only marks it playing.</summary>
    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }

        public void Play() { state = PlayState.Playing; }
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}

namespace Cinemachine
{
    public class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain;
    }

    /// <summary>Its pipeline stages are the CinemachineComponentBase components on its object.</summary>
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase { return GetComponent<T>(); }
    }
}

namespace Anima2D
{
    public class Bone2D : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
