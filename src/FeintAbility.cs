/*
 * The feint ability hides the alter ego, then places the alter ego and pooled clones on points of
 * a circle around the clone circle collider, one every cloneSpawnDelay seconds, with the alter ego
 * at a random point. After timeBeforeDash and then timeBeforeDespawn, it raises the end event,
 * stops and starts its cooldown. FormCircle starts the circle coroutine at most once until
 * StopAbility clears the handle. StopAbility also disables the dezoom collider and passes every
 * pooled clone, active or not, to RemoveClone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeintAbility : AlterEgoAbility
{

    CircleCollider2D circle;
    AlterEgoFCloneComp[] clones;
    Animator anim;
    List<Vector3> potentialCirclePos = new List<Vector3>();
    float cloneSpawnDelay;
    float timeBeforeDash;
    float timeBeforeDespawn;
    Collider2D bodyCollider;
    Coroutine circleCoroutine = null;
    Collider2D dezoomCollider;

    public override void SetValues(AlterEgoBehaviour AEB, AlterEgoBehaviourObject AEObj, Rigidbody2D bd)
    {
        base.SetValues(AEB, AEObj, bd);
        this.circle = AE.cloneCircle;
        this.anim = AE.anim;
        cloneSpawnDelay = obj.cloneSpawnDelay;
        timeBeforeDash = obj.timeBeforeDash;
        timeBeforeDespawn = obj.timeBeforeDespawn;
        bodyCollider = AE.bodyCollider;
        dezoomCollider = AE.dezoomZone;
    }

    public override void LaunchAbility()
    {
        base.LaunchAbility();
        dezoomCollider.enabled = true;
        Disappear();
    }

    public void Disappear()
    {
        anim.SetTrigger("F");
        AE.disapearFX.Disappear();
        AE.disappearSound.Play();
        AE.Disabled = true;
        bodyCollider.enabled = false;
    }

    public void Reappear()
    {
        anim.ResetTrigger("Fexit");
        anim.SetTrigger("Freappear");
        AE.disapearFX.Reappear();
        AE.reappearSound.Play();
        AE.Detected = true;
        AE.Disabled = false;
        bodyCollider.enabled = true;
    }

    public void FormCircle(float stress)
    {
        this.anim.SetTrigger("FCircleFormed");
        if(circleCoroutine == null)
            circleCoroutine = StartCoroutine(Circle(stress));
    }

    IEnumerator Circle(float stress)
    {
        AE.feintUsed.Raise();
        potentialCirclePos = new List<Vector3>();
        // The entity count grows with stress and has a floor of 4: stress 10 with a ratio of 2
        // gives 5, and stress 0 gives 4.
        int entities = Mathf.RoundToInt(stress / obj.stressEntityRatio);
        if (entities < 4)
        {
            entities = 4;
        }

        Vector3 center = circle.transform.position;
        int instantiations = entities;
        bool alteregoSpawned = false;

        // Float division spreads the points evenly: with 8 entities, 7 points about 51.4 degrees
        // apart.
        float ratio = 360f / (entities - 1);
        for (int i = 0; i < entities - 1; i++)
        {
            Vector3 pos;
            pos.x = center.x + circle.radius * Mathf.Sin(ratio * i * Mathf.Deg2Rad);
            pos.y = center.y + circle.radius * Mathf.Cos(ratio * i * Mathf.Deg2Rad);
            pos.z = 0;

            potentialCirclePos.Add(pos);
        }

        while(potentialCirclePos.Count > 0)
        {
            int choice = Random.Range(0, potentialCirclePos.Count);
            // The alter ego's odds rise as clones are placed. With 5 entities and 4 points, they
            // are 1 in 4, then 1 in 3, then 1 in 2, and on the last point Random.Range(0, 1)
            // returns 0, so the alter ego always takes one point.
            if (Random.Range(0, instantiations - 1) == 0 && !alteregoSpawned)
            {
                AE.transform.position = potentialCirclePos[choice];
                alteregoSpawned = true;
                Reappear();
                // Its movement and any added force are zeroed so it holds its place on the circle.
                AE.MoveDir = Vector2.zero;
                AE.addedForce.StopForce();
                yield return new WaitForSeconds(cloneSpawnDelay);
            }
            else
            {
                AlterEgoClonePoolManager.SpawnClone(potentialCirclePos[choice], AE.GetTarget());
                // This is decremented for each clone even when the pool had no free clone and the
                // spawn was dropped.
                instantiations--;
                yield return new WaitForSeconds(cloneSpawnDelay);
            }
            potentialCirclePos.RemoveAt(choice);
        }

        yield return new WaitForSeconds(timeBeforeDash);
        anim.SetTrigger("Fexit");
        Debug.Log("Fexit");
        anim.SetTrigger("prepareDash");

        yield return new WaitForSeconds(timeBeforeDespawn);
        AE.feintEnded.Raise();
        StopAbility();
        StartCoroutine(CoolDown(obj.feintCooldown));
    }

    public void Spin()
    {

    }

    public override void StopAbility()
    {
        base.StopAbility();
        dezoomCollider.enabled = false;

        AlterEgoFCloneComp[] clones = AlterEgoClonePoolManager.GetClonePool();
        foreach(AlterEgoFCloneComp clone in clones)
        {
            AlterEgoClonePoolManager.RemoveClone(clone);
        }

        if(circleCoroutine != null)
            StopCoroutine(circleCoroutine);
        circleCoroutine = null;
    }
}
