using UnityEngine;

/// <summary>
/// The bottom corner of the scan frame. It eases onto the spot given by GotToFramePos.
/// </summary>
public class BotAngleAnalyseComp : MonoBehaviour
{
    public Animator anim;

    Transform spot;
    float time;
    Vector3 refPos;

    void Update()
    {
        if (spot != null)
        {
            transform.position = Vector3.SmoothDamp(transform.position, spot.position, ref refPos, time);
        }
    }

    public void GotToFramePos(Transform framePos, float timeToPos)
    {
        spot = framePos;
        time = timeToPos;
    }
}
