/*
 * A pooled projectile that moves at a fixed velocity for its lifetime and then returns to the
 * blast pool. On touching an object on layer 15, it leaves an impact effect and is removed. On
 * touching the player, it is blocked if the player's parade object is active; otherwise it knocks
 * the player down, pushes them back and leaves an impact effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class BlastComponent : Blockable
{
    public Rigidbody2D body;

    private float speed;
    private Vector3 direction;
    private float lifeTime;
    private float scale;

    [HideInInspector] public bool dispo = true;

    public void SetValues(float t, float s, Vector3 d, float sc)
    {
        speed = s;
        direction = d;
        lifeTime = t;
        scale = sc;
    }

    public void Shoot()
    {
        // Velocity scales with the fixed time step: a speed of 250 with a 0.02 s step gives 5
        // units per second.
        body.velocity = (direction.normalized * speed * Time.fixedDeltaTime);
        StartCoroutine(LifeTime());
    }

    IEnumerator LifeTime()
    {
        yield return new WaitForSeconds(lifeTime);
        AlterEgoBlastPoolManager.RemoveBlast(this);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.layer == 15)
        {
            AlterEgoBlastPoolManager.SpawnBlastImpactFX(this.transform.position);
            AlterEgoBlastPoolManager.RemoveBlast(this);
        }


        if (coll.gameObject.GetComponent<PlayerComponent>() != null)
        {
            if (coll.gameObject.GetComponent<PlayerComponent>().parade.activeSelf)
            {
                this.Blocked();
            }
            else
            {
                coll.gameObject.GetComponent<PlayerComponent>().KnowckDown(scale);
                // The push has magnitude 15 along the direction from the blast to the player's
                // pivot, so the player is driven away from the hit point.
                coll.gameObject.GetComponent<PlayerComponent>().addedForce.Force2D = ((coll.gameObject.GetComponent<PlayerComponent>().pivot.transform.position - this.transform.position).normalized * 15);
                AlterEgoBlastPoolManager.SpawnBlastImpactFX(this.transform.position);
                AlterEgoBlastPoolManager.RemoveBlast(this);
            }
        }
    }

    public override void Blocked()
    {
        AlterEgoBlastPoolManager.SpawnBlastBlockedFX(this.transform.position);
        AlterEgoBlastPoolManager.RemoveBlast(this);
    }
}
