/*
 * Holds a force vector that SmoothDamp eases toward zero each frame. The smoothing time is 0.5 /
 * mass, so mass 1 gives 0.5 s and mass 2 gives 0.25 s, a faster decay.
 */
using UnityEngine;

public class SimulatedForceComponent : MonoBehaviour
{
    Vector3 force;
    Vector3 refForce;

    public float mass = 1;

    void Update()
    {
        force = Vector3.SmoothDamp(force, Vector3.zero, ref refForce, 0.5f / mass);
    }

    public void StopForce()
    {
        // refForce is SmoothDamp's velocity and is cleared too, so no leftover motion carries on.
        force = Vector3.zero;
        refForce = Vector3.zero;
    }

    public Vector3 Force
    {
        get { return force; }
        set { force = value; }
    }

    public Vector2 Force2D
    {
        get { return new Vector2(force.x, force.y);}
        // Setting this leaves z at zero.
        set { force = new Vector2(value.x, value.y); }
    }
}
