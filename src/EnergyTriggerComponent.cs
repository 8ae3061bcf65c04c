/*
 * Collects energy props that register themselves and, when attacked, plays the attack sound and
 * triggers each registered prop.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergyTriggerComponent : Attackable
{
    List<EnergyProp> props = new List<EnergyProp>();

    public override void Attacked()
    {
        attackSound.Play();
        // Walking backward lets a prop unregister itself while triggering without another prop
        // being skipped.
        for (int i = props.Count - 1 ; i >= 0; i--)
        {
            props[i].TriggerEnergy();
        }
    }

    public void RegisterProp(EnergyProp prop)
    {
        props.Add(prop);   
    }

    public void UnRegisterProp(EnergyProp prop)
    {
        props.Remove(prop);   
    }
}
