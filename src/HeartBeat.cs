using UnityEngine;

/// <summary>
/// The stress pulse. The beat curve is read once per beat, at bpm beats per minute.
/// </summary>
public class HeartBeat : MonoBehaviour
{
    public float bpm = 60;
    public AnimationCurve beat;
    public float amplitude = 0.2f;
    public SpriteRenderer sprite;

    float phase;
    Vector3 curvePos;

    void Update()
    {
        phase = (phase + Time.deltaTime * bpm / 60f) % 1f;
        curvePos = Vector3.up * beat.Evaluate(phase) * amplitude;
    }

    public Vector3 CurvePos
    {
        get { return curvePos; }
    }

    public void SetColor(Color col)
    {
        sprite.color = col;
    }
}
