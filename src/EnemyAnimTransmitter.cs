/*
 * Forwards each of its parameterless methods to one action or one sound of the linked enemy
 * component. This lets a caller on this object's side drive the enemy without holding a reference
 * to it.
 */
using UnityEngine;

public class EnemyAnimTransmitter : MonoBehaviour
{
    public EnemyBehaviourComponent enemy;

    public void TriggerWalk()
    {
        enemy.MoveTowardAction();
    }

    public void TriggerDash()
    {
        enemy.DashAction();
    }
    public void TriggerDashActionEnd()
    {
        enemy.DashActionEnd();
    }

    public void TriggerActivateStoppedAttack()
    {
        enemy.ActivateStoppedAttack();
    }

    public void TriggerActivateAttack()
    {
        enemy.ActivateAttack();
    }

    public void TriggerDeactivateAttack()
    {
        enemy.DeactivateAttack();
    }

    public void TriggerAttackActionEnd()
    {
        enemy.AttackActionEnd();
    }

    public void TriggerBlockActionEnd()
    {
        enemy.BlockActionEnd();
    }

    public void TriggerFleeActionEnd()
    {
        enemy.FleeActionEnd();
    }

    public void TriggerClassicActionEnd()
    {
        enemy.ClassicActionEnd();
    }

    public void TriggerDeath()
    {
        enemy.Death();
    }

    public void TriggerAttackSound()
    {
        // The three sound methods only call Play on the enemy's AudioSource fields, so those
        // fields must be assigned.
        enemy.attackingSound.Play();
    }
    public void TriggerDashSound()
    {       
        enemy.dashSound.Play();
    }
    public void TriggerParadeSound()
    {
        enemy.paradeSound.Play();
    }

}
