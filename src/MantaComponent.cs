using UnityEngine;

public class MantaComponent : MonoBehaviour
{
    public GameObject sprite;
    public GameObject spriteShadow;
    public Rigidbody2D body;

    public float boost = 5f;
    public float bigBoost = 15f;

    /// <summary>
    /// Speeds the manta up along its current heading. A manta at rest gets no boost.
    /// </summary>
    public void LaunchBoost(bool big)
    {
        body.velocity += body.velocity.normalized * (big ? bigBoost : boost);
    }
}
