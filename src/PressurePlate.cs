/*
 * Turns a floor plate on when an object tagged Player or Clone steps on it, and back off a delay
 * after both have left. Two flags track who stands on it. canReset lets Update start the
 * ResetPlaque coroutine once after the plate empties. The coroutine switches the plate off only if
 * the teleporter is not active, so the teleporter, which reads isActivated on its plates, keeps
 * them lit once it is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PressurePlate : MonoBehaviour
{
    [Header("Components")]
    public TeleporteurComponent teleporterComponent;
    public Animator waveAnim;
    public Animator anim;
    public bool isActivated;

    /// <summary>
    /// Holds the running ResetPlaque instance so that an entry can stop it with StopCoroutine.
    /// </summary>
    private IEnumerator resetPlaqueCoroutine;
    bool cloneIsOnPlate;
    bool playerIsOnPlate;
    bool canReset;

    [Header("Sounds")]
    public AudioSource on;
    public AudioSource off;

    [Header("Variables")]
    public float coolDownReset = 0.5f;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // Re-arms Update so that the next departure schedules a new reset.
            canReset = true;
            playerIsOnPlate = true;

            // Stepping back on within coolDownReset cancels the pending switch-off. With 0.5 s,
            // leaving and returning after 0.3 s keeps the plate on, and the Off sound never plays.
            if(resetPlaqueCoroutine != null)
            {
                StopCoroutine(resetPlaqueCoroutine);

            }

            if (!isActivated)
            {

                if(!cloneIsOnPlate)
                {
                    on.Play();
                    isActivated = true;
                    waveAnim.SetTrigger("On");
                    anim.SetTrigger("On");
                }

            }

        }

        if (collision.gameObject.tag == "Clone")
        {
            cloneIsOnPlate = true;
            canReset = true;

            if (resetPlaqueCoroutine != null)
            {
                StopCoroutine(resetPlaqueCoroutine);
            }

            if (!isActivated)
            {
                if (!playerIsOnPlate)
                {
                    on.Play();
                    isActivated = true;
                    waveAnim.SetTrigger("On");
                    anim.SetTrigger("On");
                }
             }
        }




    }

    private void Update()
    {
        // canReset is cleared here so the coroutine starts once per departure rather than every
        // frame.
        if(isActivated && !playerIsOnPlate && !cloneIsOnPlate && canReset == true)
        {

            canReset = false;
            resetPlaqueCoroutine = ResetPlaque();
            StartCoroutine(resetPlaqueCoroutine);

        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            playerIsOnPlate = false;
        }

        if (collision.gameObject.tag == "Clone")
        {
            cloneIsOnPlate = false;
        }
    }

    IEnumerator ResetPlaque()
    {
        yield return new WaitForSeconds(coolDownReset);

        // While the teleporter is active, the plate stays on. Since canReset is now false, Update
        // does not try again until someone steps on the plate.
        if (!teleporterComponent.isActivated)
        {
            off.Play();
            waveAnim.SetTrigger("Off");
            anim.SetTrigger("Off");
            isActivated = false;
        }
    }
}
