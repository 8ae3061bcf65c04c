/*
 * Fires the "Block" animator trigger on enable, on each F key press and when TriggerBlockFX is
 * called. CastBlock starts the two beacons, the flash, the hitwave and the sparks in the same
 * frame.
 */
using UnityEngine;

public class AlterEgoBlocksFX : MonoBehaviour
{
    public Animator anim;

    public ParticleSystem hitwave;
    public ParticleSystem sparks;
    public ParticleSystem beaconUp;
    public ParticleSystem beaconDown;
    public ParticleSystem flash;

    public GameObject screenShakeObject;

    void OnEnable()
    {
        anim.SetTrigger("Block");
    }
    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding F fires the trigger
        // once.
        if (Input.GetKeyDown(KeyCode.F))
        {
            anim.SetTrigger("Block");
        }
        
    }
    public void TriggerBlockFX()
    {
        anim.SetTrigger("Block");
    }

    void CastBlock()
    {
        beaconDown.Play();
        beaconUp.Play();

        flash.Play();
        hitwave.Play();
        sparks.Play();
    }

    void Woosh()
    {

    }

    void Clash()
    {

    }
    
}
