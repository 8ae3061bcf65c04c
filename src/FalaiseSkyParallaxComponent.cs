/*
 * While the Player-tagged object is inside the trigger, the sky's local y is eased toward player y
 * times parallaxAmount plus yOffset, with x kept and z set to 0.
 */
using UnityEngine;

public class FalaiseSkyParallaxComponent : MonoBehaviour
{
    public GameObject sky;
    public GameObject player;

    bool playerIsInTrigger;

    public float parallaxAmount = 0.3f;
    public float parallaxSmoothness = 0.5f;

    private Vector3 refPos;

    public float yOffset = 0.5f;

    void Update()
    {
        if (playerIsInTrigger)
        {
            // refPos holds SmoothDamp's velocity between frames; with the defaults, a player y of
            // 10 gives a target of 3.5.
            sky.transform.localPosition = Vector3.SmoothDamp(sky.transform.localPosition, new Vector3(sky.transform.localPosition.x, player.transform.position.y * parallaxAmount + yOffset, 0), ref refPos, parallaxSmoothness);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            playerIsInTrigger = true;
            player = coll.gameObject;
        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            playerIsInTrigger = false;
        }
    }
}
