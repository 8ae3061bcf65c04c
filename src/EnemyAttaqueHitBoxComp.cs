/*
 * A melee hit box owned by either a regular enemy or the alter ego. On contact with the player, it
 * knocks the player down with the owner's scale and pushes them away. When the player's parade
 * object is inactive, it also flags the owner as having hurt the player. When blocked, it starts
 * the owner's stun delay.
 */
using UnityEngine;

public class EnemyAttaqueHitBoxComp : Blockable
{
    public EnemyBehaviourComponent attachedEnemy;
    public AlterEgoBehaviour attachedAlterEgo;

    private void OnTriggerEnter2D(Collider2D coll)
    {

        if (coll.gameObject.GetComponent<PlayerComponent>() != null)
        {
            // Exactly one owner must be set; with both or neither assigned, neither branch runs
            // and the contact has no effect.
            if (attachedEnemy != null && attachedAlterEgo == null)
            {
                coll.gameObject.GetComponent<PlayerComponent>().KnowckDown(attachedEnemy.scaleOnOne);
                // Knock-down and push happen before the parade check, so they apply even to a
                // parrying player.
                coll.gameObject.GetComponent<PlayerComponent>().addedForce.Force2D = ((coll.gameObject.GetComponent<PlayerComponent>().pivot.transform.position - this.transform.position).normalized * 10);

                if (!coll.gameObject.GetComponent<PlayerComponent>().parade.activeSelf)
                {
                    attachedEnemy.EnemyWhoHurtPlayer = true;
                }
            }
            else if (attachedEnemy == null && attachedAlterEgo != null)
            {
                coll.gameObject.GetComponent<PlayerComponent>().KnowckDown(attachedAlterEgo.scaleOnOne);
                coll.gameObject.GetComponent<PlayerComponent>().addedForce.Force2D = ((coll.gameObject.GetComponent<PlayerComponent>().pivot.transform.position - this.transform.position).normalized * 10);

                if (!coll.gameObject.GetComponent<PlayerComponent>().parade.activeSelf)
                {
                    attachedAlterEgo.EnemyWhoHurtPlayer = true;
                }
            }
        }
    }

    public override void Blocked()
    {
        if (attachedEnemy != null && attachedAlterEgo == null)
        {
            attachedEnemy.LaunchStunDelay();
        }
        else if (attachedEnemy == null && attachedAlterEgo != null)
        {
            attachedAlterEgo.LaunchStunDelay();
        }
    }
}
