/*
 * Gives a SpriteCycle a parallax effect from a target transform, which defaults to the main
 * camera. Each frame the strip scrolls by the target's x times factor.x, and this object's local y
 * is set to the target's y times factor.y.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteCycle))]
public class SpriteCycleParallax : MonoBehaviour {
    public Transform target;
    public Vector2 factor;

    SpriteCycle spriteCicle;
    private void Awake() {
        spriteCicle = GetComponent<SpriteCycle>();
    }

    // Use this for initialization
    void Start () {

        // Falls back only when no target is assigned. With no main camera, Update then does
        // nothing.
        if(!target && Camera.main) {
            target = Camera.main.transform;
        }
    }

    // Update is called once per frame
    void Update () {
        if(target && spriteCicle) {
            spriteCicle.position = target.position.x * factor.x;

            Vector3 localPosition = this.transform.localPosition;
            localPosition.y = target.position.y * factor.y;
            this.transform.localPosition = localPosition;
        }
    }
}
