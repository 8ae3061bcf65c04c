/*
 * Abstract base storing a blocked point through a property; Blocked is an empty virtual hook for
 * subclasses to override.
 */
using UnityEngine;

public abstract class Blockable : MonoBehaviour {
    private Vector3 blockedPoint;
    private Vector3 currentPos;
    private Vector3 lastPos;

    void PlaceBlockedPoint() {

    }

    public Vector3 BlockedPoint {
        get { return this.blockedPoint; }
        set { blockedPoint = value; }
    }

    public virtual void Blocked() {

    }
}
