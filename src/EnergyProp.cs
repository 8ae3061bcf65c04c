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

    // Unregisters while disabled, as GameEventListener does, so a disabled prop is not triggered.
    private void OnDisable() {
        trigger.UnRegisterProp(this);
    }
}
