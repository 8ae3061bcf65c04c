/*
 * An alter-ego ability that caches the animator and blast settings from the behaviour object and
 * starts the blast animation on launch. When ShootBlasts is called, it fires one pooled blast from
 * the pivot toward the player, then ends the ability and starts its cooldown.
 */
using UnityEngine;

public class BlastAbility : AlterEgoAbility
{

    private Animator anim;
    private float blastStressRatio;
    private bool useStress;
    private float blastLifeTime;
    private float blastSpeed;

    public override void SetValues(AlterEgoBehaviour AEB, AlterEgoBehaviourObject AEObj, Rigidbody2D bd)
    {
        base.SetValues(AEB, AEObj, bd);
        this.anim = AE.anim;
        blastStressRatio = obj.blastStressRatio;
        useStress = obj.useStress;
        blastSpeed = obj.blastSpeed;
        blastLifeTime = obj.blastLifeTime;
    }
    public override void LaunchAbility()
    {
        base.LaunchAbility();
        anim.SetTrigger("Blast");
    }

    public void ShootBlasts(float stress)
    {
        if(useStress)
        {
            Debug.Log("Number of blasts depending on stress not coded yet");
        }
        else
        {
            // scaleOnOne is passed in as the blast's scale, which the blast later hands to the
            // player's knock-down on a hit.
            AlterEgoBlastPoolManager.SpawnBlast(AE.pivot.transform.position, AE.GetDirToPlayer(), blastSpeed, blastLifeTime, AE.scaleOnOne);
            StopAbility();
            StartCoroutine(CoolDown(obj.blastCooldown));
        }
    }

    public override void StopAbility()
    {
        base.StopAbility();
    }
}
