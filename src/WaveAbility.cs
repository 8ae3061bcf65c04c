/*
 * A shock-wave ability whose collider grows around the alter ego while engaged. GrowWave sets the
 * engaged flag. Each frame, Update then sets the radius to the curve value times maxRadius,
 * advances the curve input by waveSpeed and holds the alter ego still. It ends the ability with a
 * cooldown once the radius is within 0.5 of maxRadius.
 */
using UnityEngine;

public class WaveAbility : AlterEgoAbility
{
    Animator anim;

    CircleCollider2D wave;
    float minRadius;
    float maxRadius;
    AnimationCurve curve;
    float waveSpeed;

    float incrementer = 0f;

    private bool engaged;


    public override void SetValues(AlterEgoBehaviour AEB, AlterEgoBehaviourObject AEObj, Rigidbody2D bd)
    {
        base.SetValues(AEB, AEObj, bd);
        minRadius = obj.minRadius;
        maxRadius = obj.maxRadius;
        curve = obj.curve;
        waveSpeed = obj.waveSpeed;

        wave = AE.waveCollider;
        anim = AE.anim;

    }
    
    private void Update()
    {
        // Update can run before SetValues has supplied the alter ego, the wave collider and the
        // curve.
        if (AE == null)
        {
            return;
        }
        wave.enabled = engaged;
        // For example, a maxRadius of 10 ends the wave once the radius reaches 9.5.
        if (wave.radius >= maxRadius - 0.5f && engaged)
        {
            StopAbility();
            StartCoroutine(CoolDown(obj.waveCooldown));
        }

        if (!engaged)
        {
            wave.radius = minRadius;
        }
        else
        {
            wave.transform.position = this.AE.transform.position;
            wave.radius = curve.Evaluate(incrementer) * this.maxRadius;
            incrementer += waveSpeed;
            body.velocity = Vector2.zero;
        }
    }

    public override void LaunchAbility()
    {
        base.LaunchAbility();
        anim.SetTrigger("Wave");
    }

    public void GrowWave()
    {
        if(!engaged)
        {
            engaged = true;
        }
    }

    public override void StopAbility()
    {
        base.StopAbility();
        wave.radius = minRadius;
        incrementer = 0;
        engaged = false;
    }
}
