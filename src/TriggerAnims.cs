/*
 * Sets the animator's "activated" trigger when TriggerActivated is called, as EnergyPropComponent
 * does.
 */
using UnityEngine;

public class TriggerAnims : MonoBehaviour
{
    public Animator anim;

    public void TriggerActivated()
    {
        anim.SetTrigger("activated");
    }
}
