using UnityEngine;

/// <summary>
/// A prop set going by its energy trigger: its animator plays the "activated" clip, as a switch's
/// TriggerAnims does.
/// </summary>
public class EnergyPropComponent : EnergyProp
{
    public Animator anim;

    public override void TriggerEnergy()
    {
        anim.SetTrigger("activated");
    }
}
