/*
 * Moves this object to respawnPoint, the checkpoint last stored by RespawnPointComponent.
 */
using UnityEngine;

public class RespawnComp : MonoBehaviour
{
    public Transform respawnPoint;
    public void Respawn()
    {
            gameObject.transform.position = respawnPoint.position;
    }
}
