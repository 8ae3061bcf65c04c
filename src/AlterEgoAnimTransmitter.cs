/*
 * Each public method takes no arguments and forwards one call to the AlterEgoBehaviour in
 * alterEgo, covering movement, dash, attack, block, flee and death steps, sound playback and the
 * double-dash, feint, blast and wave abilities. It keeps no state, so call order is set entirely
 * by whatever invokes these methods, and alterEgo must be assigned first.
 */
using UnityEngine;

public class AlterEgoAnimTransmitter : MonoBehaviour {

    public AlterEgoBehaviour alterEgo;

    public void TriggerWalk()
    {
        alterEgo.MoveTowardAction();
    }

    #region TriggerPriority
    public void TriggerDash()
    {
        alterEgo.DashAction();
    }

    public void TriggerDashActionEnd() 
    {
        alterEgo.DashActionEnd();
    }

    public void TriggerActivateStoppedAttack() 
    {
        alterEgo.ActivateStoppedAttack();
    }

    public void TriggerActivateAttack()
    {
        alterEgo.ActivateAttack();
    }

    public void TriggerDeactivateAttack()
    {
        alterEgo.DeactivateAttack();
    }

    public void TriggerAttackActionEnd()
    {
        alterEgo.AttackActionEnd();
    }

    public void TriggerBlockActionEnd() 
    {
        alterEgo.BlockActionEnd();
    }

    public void TriggerFleeActionEnd()
    {
        alterEgo.FleeActionEnd();
    }

    public void TriggerClassicActionEnd() 
    {
        alterEgo.ClassicActionEnd();
    }

    public void TriggerDeath() 
    {
        alterEgo.Death();
    }
    #endregion 

    #region TriggerAbility
    /// <summary>
    /// Calls Play on the matching sound field of alterEgo.
    /// </summary>
    public void TriggerAttackSound() 
    {
        alterEgo.attackingSound.Play();    
    }

    public void TriggerBlastSound()
    {
        alterEgo.blastSound.Play();
    }

    public void TriggerWaveSound()
    {
        alterEgo.waveSound.Play();
    }

    public void TriggerDashSound()
    {
        alterEgo.dashSound.Play();
    }

    public void TriggerParadeSound()
    {
        alterEgo.paradeSound.Play();
    }

    public void TriggerOneDoubleDash()
    {
        alterEgo.dDAbility.LaunchOneDash();
    }

    public void TriggerDDPlacement() 
    {
        alterEgo.dDAbility.Place();
    }

    public void StopDDAbility() 
    {
        alterEgo.dDAbility.StopAbility();
    }

    public void TriggerFormCircle() 
    {
        // Reads the owner's pressure at the moment of the call and passes it into FormCircle.
        alterEgo.feintAbility.FormCircle(alterEgo.GetPressure());
    }

    public void StopFeintAbility() 
    {
        alterEgo.feintAbility.StopAbility();
    }

    public void ShootBlasts() 
    {
        // The blast argument is fixed at 10 for every call through this relay.
        alterEgo.blastAbility.ShootBlasts(10f);
    }

    public void GrowWave() 
    {
        alterEgo.waveAbility.GrowWave();
    }

    public void SpawnWaveFX() 
    {
        // Spawns at the owner's position at call time, not this component's own.
        AlterEgoBlastPoolManager.SpawnWaveFX(alterEgo.transform.position);
    }
    #endregion 

    /// <summary>
    /// Has no body, so binding it produces no effect.
    /// </summary>
    public void Empty() 
    {
    }

}
