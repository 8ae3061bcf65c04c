/*
 * Checkpoint: while a player with RespawnComp is inside the circle trigger and is not fighting, or
 * is dead, this transform becomes its respawn point.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class RespawnPointComponent : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D coll)
    {
        if(coll.GetComponent<RespawnComp>() != null && coll.GetComponent<PlayerComponent>() != null)
        {
            if(coll.GetComponent<PlayerComponent>().isInFighting == false || coll.GetComponent<PlayerComponent>().IsDead() == true)
            {
                coll.GetComponent<RespawnComp>().respawnPoint = this.transform;
            }

        }
    }
}
