/*
 * Enemy behaviour that scores utilities for attacking, waiting, moving, fleeing and blocking from
 * its distance to the player and to its reset point. In the wait state it walks back to the reset
 * point. Several actions also raise game events after the base logic runs.
 */
using UnityEngine;


public class OldGuardianBehaviour : EnemyBehaviourComponent
{
    public GameEvent attackingEvent;
    public GameEvent stoppedAttackEvent;
    public GameEvent stunnedEvent;
    public GameEvent deadEvent;

    protected override void AnalysePositions()
    {

        float dist = Vector3.Distance(transform.position, resetPoint.position);

        // With likeDistanceToPlayer 5, this band is distances strictly between 4 and 6.
        if (distToPlayer > lastBehaviour.likeDistanceToPlayer - 1 && distToPlayer < lastBehaviour.likeDistanceToPlayer + 1)
        {
            if (lastBehaviour.ranged)
            {
                attackUtility += 3;
            }
            waitUtility += 2;
            moveTowardutility += 1;
        }
        else
            if (distToPlayer < lastBehaviour.likeDistanceToPlayer + 1 && distToPlayer <= lastBehaviour.likeDistanceToPlayer - 1)
        {
            // Reached only when the player is at or inside the lower edge of the band (at most 4
            // when it is 5). Distances at or beyond the upper edge add nothing here.
            moveTowardutility += 2;
            if (lastBehaviour.ranged)
                fleeUtility += 4;
            if (!canBlock)
                fleeUtility += 0.5f;
            if (distToPlayer < 3)
                blockUtility += 1;
        }

        if (!lastBehaviour.ranged)
        {
            // A melee behaviour that can dash scores an attack beyond 2.5 units only when the dash
            // is ready, the player is within dash range and the path ahead is clear.
            if (lastBehaviour.canDash && distToPlayer <= lastBehaviour.distanceToDash && distToPlayer > 2.5f && canDash && directionFinder.IsFrontTrajectoryCleared())
            {
                attackUtility += 3;
            }
            else if (distToPlayer <= 2.5f)
            {
                attackUtility += 3;
                if (!canDash)
                {
                    fleeUtility += 2;
                    waitUtility += 1;
                }
            }
        }

        // Straying more than 3 units from the reset point favours waiting, which walks it back
        // home.
        if (dist > 3)
        {
            waitUtility += 2;
        }
    }

    public override void WaitAction()
    {
        float dist = Vector3.Distance(transform.position, resetPoint.position);
        // It stops within 2 units of home. Otherwise it steps toward home at twice walk speed,
        // scaled per physics step.
        if (dist < 2)
            moveDir = Vector2.zero;
        else
            moveDir = ((resetPoint.position - transform.position).normalized * lastBehaviour.walkSpeed * 2 * Time.fixedDeltaTime);
    }

    public override void LaunchStunDelay()
    {
        base.LaunchStunDelay();
        stunnedEvent.Raise();
    }

    public override void ActivateAttack()
    {
        base.ActivateAttack();
        attackingEvent.Raise();
    }

  

    public override void ActivateStoppedAttack()
    {
        base.ActivateStoppedAttack();
        attackingEvent.Raise();
    }

    public override void AttackActionEnd()
    {
        base.AttackActionEnd();
        stoppedAttackEvent.Raise();
    }

    public override void DashActionEnd()
    {
        base.DashActionEnd();
        stoppedAttackEvent.Raise();
    }

    public override void Death()
    {
        base.Death();
        deadEvent.Raise();
    }
}
