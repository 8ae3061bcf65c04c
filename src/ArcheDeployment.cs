/*
 * Holds the animators of a two-sided arch and sends "activate" to each left/right pair. Only the
 * pillars are started from here, when a player or manta enters the trigger. The sphere pairs are
 * started through PilierAnimTransmitter.
 */
using UnityEngine;

public class ArcheDeployment : MonoBehaviour
{
    public Animator pillarRightAnim;
    public Animator pillarLeftAnim;

    public Animator bigSphereRightAnim;
    public Animator bigSphereLeftAnim;

    public Animator smallSphereRightAnim;
    public Animator smallSphereLeftAnim;


    public void ActivateSmallSpheres()
    {
        smallSphereRightAnim.SetTrigger("activate");
        smallSphereLeftAnim.SetTrigger("activate");
    }

    public void ActivatePillars()
    {
        pillarRightAnim.SetTrigger("activate");
        pillarLeftAnim.SetTrigger("activate");
    }

    public void ActivateBigSpheres()
    {
        bigSphereRightAnim.SetTrigger("activate");
        bigSphereLeftAnim.SetTrigger("activate");
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Either component qualifies. Each entry sends the trigger again, since nothing here stops
        // it.
        if(coll.GetComponent<PlayerComponent>()!= null || coll.GetComponent<MantaComponent>() != null)
        {
            ActivatePillars();
        }
    }
}
