/*
 * While an object with a PlayerComponent is inside this trigger, rb's velocity is halved on entry
 * and doubled back on exit.
 */
using UnityEngine;

public class EscalierScript : MonoBehaviour {


    public Rigidbody2D rb;

    private void OnTriggerEnter2D (Collider2D coll){
		if (coll.GetComponent<PlayerComponent>() != null)
        {
            rb.velocity = rb.velocity / 2.0f;
        }
	}

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.GetComponent<PlayerComponent>() != null)
        {
            rb.velocity = rb.velocity * 2.0f;
        }
    }
}
