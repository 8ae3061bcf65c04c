/*
 * Start moves playerObject to spawnPlayerPosition once.
 */
using UnityEngine;

public class TeleporteurExitComponent : Detectable
{
    [Header("Objects")]
    public GameObject playerObject;
    public Transform spawnPlayerPosition;

    void Start()
    {
        playerObject.transform.position = spawnPlayerPosition.position;
    }

    void Update()
    {
        
    }
}
