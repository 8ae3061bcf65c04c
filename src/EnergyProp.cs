using UnityEngine;

public abstract class EnergyProp : MonoBehaviour
{
    public EnergyTriggerComponent trigger;

    public virtual void TriggerEnergy()
    {
    }

    /// <summary>
    /// The trigger must be assigned before the prop is enabled.
    /// </summary>
    private void OnEnable() {
        trigger.RegisterProp(this);
    }
}
