/*
 * A double-dash clone that can be launched in a direction, feeds its speed and its offset from its
 * target to the animator every frame, and hides itself with an effect and a sound before
 * deactivating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlterEgoDDCloneComp : Detectable
{
    public Rigidbody2D body;
    public Animator anim;
    public AlterEgoDisappearFX disapearFX;
    public AudioSource disappearSound;
    public AudioSource reappearSound;

    private Transform target;
    public Transform Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
        }
    }

    void Start()
    {
        HeritedStart();
    }

    private void OnEnable()
    {
        reappearSound.Play();
    }

    void Update()
    {
        HeritedUpdate();
        anim.SetFloat("speed", body.velocity.magnitude);
        if (Target != null)
        {
            // These are raw offsets, not normalised: a target 3 units right and 4 units up gives
            // targetX 3 and targetY 4.
            anim.SetFloat("targetX", Target.position.x - this.transform.position.x);
            anim.SetFloat("targetY", Target.position.y - this.transform.position.y);
        }
    }

    public void Dash(Vector3 dir, float speed)
    {
        // Velocity scales with the fixed time step: a speed of 500 with a 0.02 s step gives 10
        // units per second.
        body.velocity = (dir.normalized * speed * Time.fixedDeltaTime);
    }

    /// <summary>
    /// Deactivation waits 0.5 s for the effect. It is only scheduled while the object is active,
    /// and only then is the clone disabled, as Delay alone clears the flag.
    /// </summary>
    public void TriggerDisappear()
    {
        disappearSound.Play();
        disapearFX.Disappear();
        if (this.gameObject.activeSelf)
        {
            this.disabled = true;
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);
        // Clearing both flags before deactivating lets the next activation start undetected and
        // enabled.
        this.detected = false;
        this.disabled = false;
        this.gameObject.SetActive(false);
    }
}
