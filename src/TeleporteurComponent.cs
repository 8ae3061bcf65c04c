/*
 * Teleporter that becomes ready once all three pressure plates report isActivated, playing the
 * three "Complete" wave triggers. After that, while the player is in its trigger, the player's A
 * button starts the manta transition. PressurePlate reads isActivated to keep its plates from
 * resetting.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeleporteurComponent : Detectable
{
    [Header("Components")]
    public PressurePlate plate00;
    public PressurePlate plate01;
    public PressurePlate plate02;
    public PlayerComponent playerComponent;
    public MantaTransitionManager mantaTransitionManager;
    public Animator playerAnim;
    public Animator animBottomWave;
    public Animator animRightWave;
    public Animator animLeftWave;
    public bool isActivated;
    private bool playerIsInCollider;
    
    [Header("Variables")]
    public List<GameObject> plates = new List<GameObject>();

    private void Update()
    {
        // While all three plates stay on, TeleporteurReady runs every frame and sends the Complete
        // triggers again each time.
        if (plate00.isActivated && plate01.isActivated && plate02.isActivated)
        {        
            TeleporteurReady();
        }

        if (isActivated && playerIsInCollider && Input.GetButtonDown(playerComponent.playerActionsObject.AButton))
        {
            Transition();

        }
        
    }

    void TeleporteurReady()
    {
        // Nothing in this class clears this, so once ready the teleporter stays ready.
        isActivated = true;
        animBottomWave.SetTrigger("Complete");
        animLeftWave.SetTrigger("Complete");
        animRightWave.SetTrigger("Complete");
        print("Teleporteur is On");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            Debug.Log("Player Entered Teleporter");
            playerIsInCollider = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("Player Exited Teleporter");
            playerIsInCollider = false;
        }
    }

    void Transition()
    {
        Debug.Log("Manta was Called");
        // The transition manager's camera animator is enabled before the player's castManta
        // trigger fires.
        mantaTransitionManager.playerCamAnim.enabled = true;
        playerAnim.SetTrigger("castManta");
    }
}
