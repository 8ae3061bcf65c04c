/*
 * Moves a storm object along z while a player is in the zone. The storm is taken from the first
 * player seen and kept. Update eases its z toward -2 over about 3 s while moving is set, and
 * otherwise toward -12 over about 0.7 s, deactivating it past -11. colliderInvisible stays
 * disabled for the first 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TempeteZoneComp : MonoBehaviour
{
    public Collider2D colliderInvisible;
    Vector3 dirToOriginalHitPoint;
    RaycastHit2D rayToHitPoint;
    GameObject tempete;
    bool moving;

    float percentage;
    public float maxDist = 20;

    float tempete_Z;
    /// <summary>
    /// This is SmoothDamp's velocity, shared by both directions, so a reversal starts from the
    /// current speed.
    /// </summary>
    float refTempete_Z;
    private void Start()
    {
        colliderInvisible.enabled = false;
        StartCoroutine(DelaisActivationCollider());
    }

    void Update()
    {
        if(tempete != null)
        {
            if (moving)
            {
                tempete_Z = Mathf.SmoothDamp(tempete.transform.position.z, -2, ref refTempete_Z, 3);
                tempete.transform.position = new Vector3(tempete.transform.position.x, tempete.transform.position.y, tempete_Z);
            }
            else
            {
                tempete_Z = Mathf.SmoothDamp(tempete.transform.position.z, -12, ref refTempete_Z, .7f);
                tempete.transform.position = new Vector3(tempete.transform.position.x, tempete.transform.position.y, tempete_Z);
                // SmoothDamp only nears -12, so the cutoff sits short of that target.
                if (tempete.transform.position.z < -11)
                {
                    tempete.SetActive(false);
                }
            }
        }
        

    }
    private void OnTriggerStay2D(Collider2D coll)
    {
        PlayerComponent p = coll.GetComponent<PlayerComponent>();
        if (p != null)
        {
            // The storm is cached once; a different player entering later still drives the first
            // player's storm.
            if (tempete == null)
            {
                tempete = p.tempete;
            }
            // Reactivates a storm that was hidden after an earlier exit.
            if(tempete.activeSelf == false)
            { 
              tempete.SetActive(true);
            }
            moving = true;
        }
        
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        PlayerComponent p = coll.GetComponent<PlayerComponent>();
        if (p != null)
        {
            moving = false;
        }
    }

    IEnumerator DelaisActivationCollider()
    {
        yield return new WaitForSeconds(2);
        colliderInvisible.enabled = true;

    }
}
