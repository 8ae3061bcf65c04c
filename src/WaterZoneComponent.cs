using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets the player pass through water for resetTime seconds, then makes it solid again. A player
/// still inside at that moment is sent back to where the dash began.
/// </summary>
public class WaterZoneComponent : MonoBehaviour {

    
    public Collider2D waterZone;
    private bool shouldReset = false;
    private Coroutine trigger;

    public float resetTime = 2.0f;

    public void SetToTrigger()
    {
        // Each call restarts the timer rather than adding another one.
        waterZone.isTrigger = true;
        this.shouldReset = false;
        if (this.trigger != null)
        {
            this.StopCoroutine(this.trigger);
            this.trigger = null;
            this.trigger = StartCoroutine(this.triggerTime());
            return;

        }
        this.trigger = StartCoroutine(this.triggerTime());
    }

    public void SetToCollider()
    {
        waterZone.isTrigger = false;
        this.StopCoroutine(this.trigger);
        this.trigger = null;
        this.shouldReset = false;
    }

    private IEnumerator triggerTime()
    {
        yield return new WaitForSeconds(resetTime);
        waterZone.isTrigger = false;
        shouldReset = true;
        // The reset is allowed only for 0.1s after the water becomes solid.
        yield return new WaitForSeconds(0.1f);
        shouldReset = false;
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<PlayerComponent>() != null && shouldReset)
        {
            coll.gameObject.GetComponent<PlayerComponent>().CanAttack = false;
            coll.gameObject.GetComponent<PlayerComponent>().ResetPosToDashBegin();
            shouldReset = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.GetComponent<PlayerComponent>() != null)
        {
            coll.gameObject.GetComponent<PlayerComponent>().CanAttack = false;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // Turning solid also ends the trigger contact. Giving the attack back then would let the
        // player's Update take its place in the water as the last one outside it before
        // OnCollisionStay2D sends it back; ResetPosToDashBegin gives the attack back on dry ground.
        if (coll.gameObject.GetComponent<PlayerComponent>() != null && waterZone.isTrigger)
        {
            coll.gameObject.GetComponent<PlayerComponent>().CanAttack = true;
        }
    }
}
