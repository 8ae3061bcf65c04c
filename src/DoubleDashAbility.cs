/*
 * Hides the alter ego and switches off its body collider on launch. Place then shows it again
 * beside a reactivated clone, and LaunchOneDash sends the two at the target. On the first call,
 * either the alter ego dashes and the ability ends with its cooldown, or the clone dashes and a
 * second call is needed for the alter ego. StopAbility halts the clone, restores the collider and
 * makes the clone disappear.
 */
using UnityEngine;

public class DoubleDashAbility : AlterEgoAbility
{
    AlterEgoDDCloneComp clone;
    float dashSpeed;
    float dashCurvature;
    float distanceBetweenClone;
    Animator anim;
    bool firstDashDone;
    Collider2D bodyCollider;

    public override void SetValues(AlterEgoBehaviour AEB, AlterEgoBehaviourObject AEObj, Rigidbody2D bd)
    {
        base.SetValues(AEB, AEObj, bd);
        anim = AEB.anim;
        dashCurvature = obj.curveHeight;
        distanceBetweenClone = obj.distanceBetweenClone;
        clone = AE.doubleDashClone;
        dashSpeed = AEObj.dashSpeed;
        bodyCollider = AE.bodyCollider;
    }

    public override void LaunchAbility()
    {
        base.LaunchAbility();
        anim.SetTrigger("DD");
        AE.disapearFX.Disappear();
        AE.disappearSound.Play();
        // The alter ego stays disabled with no collider until Place restores both.
        AE.Disabled = true;
        bodyCollider.enabled = false;
    }

    public void Place()
    {
        // Random.Range with ints excludes the upper bound, so rand is 0 or 1 with even odds, and
        // exactly one of the two branches runs.
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            // With distanceBetweenClone 2, the clone lands 3 units along the left direction from
            // the old position and the alter ego moves 1 unit along the right direction. The other
            // branch swaps the two directions.
            clone.transform.position = this.transform.position + (AE.directionFinder.GetLeftDirection().normalized * (distanceBetweenClone * 1.5f));
            this.transform.position += AE.directionFinder.GetRightDirection().normalized * (distanceBetweenClone / 2);

            AE.disapearFX.Reappear();
            AE.reappearSound.Play();
            AE.Detected = true;
            AE.Disabled = false;
            bodyCollider.enabled = true;
            clone.gameObject.SetActive(true);
            clone.disapearFX.Reappear();
        }
        else if (rand == 1)
        {
            clone.transform.position = this.transform.position + (AE.directionFinder.GetRightDirection().normalized * (distanceBetweenClone * 1.5f));
            this.transform.position += AE.directionFinder.GetLeftDirection().normalized * (distanceBetweenClone / 2);

            AE.disapearFX.Reappear();
            AE.reappearSound.Play();
            AE.Detected = true;
            AE.Disabled = false;
            bodyCollider.enabled = true;
            clone.gameObject.SetActive(true);
            clone.disapearFX.Reappear();
        }
    }

    public void LaunchOneDash()
    {
        if (!firstDashDone)
        {
            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                Debug.Log("AE dashed first");
                AE.anim.SetTrigger("DDDash");
                AE.MoveDir = (AE.GetDirToPlayer().normalized * dashSpeed * Time.fixedDeltaTime);
                StopAbility();
                StartCoroutine(CoolDown(obj.dDCooldown));
            }
            else if (rand == 1)
            {
                Debug.Log("clone dashed first");
                clone.Dash(AE.GetTarget().position - clone.transform.position, dashSpeed);
            }
            firstDashDone = true;
        }
        else
        {
            Debug.Log("AE second dash");
            AE.anim.SetTrigger("DDDash");
            AE.MoveDir = (AE.GetDirToPlayer().normalized * dashSpeed * Time.fixedDeltaTime);
            StopAbility();
            StartCoroutine(CoolDown(obj.dDCooldown));
        }
    }

    public override void StopAbility()
    {
        base.StopAbility();
        clone.body.velocity = Vector2.zero;
        bodyCollider.enabled = true;
        // The clone plays its disappear effect and deactivates itself after its own 0.5 s delay.
        clone.TriggerDisappear();
        firstDashDone = false;
    }
}
