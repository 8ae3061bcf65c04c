/*
 * Boosts a manta that enters the trigger. It calls LaunchBoost(true) when the manta's BoostCount
 * has reached neededBooster and LaunchBoost(false) otherwise, and plays the sound in both cases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigMantaBooster : MonoBehaviour
{
    public AudioSource sound;
    bool used;
    MantaComponent manta;
    public int neededBooster = 3;
    void OnTriggerEnter2D(Collider2D coll)
    {

           
        // Only a collider with MantaComponent counts, and it must also carry BoostCount. Used, the
        // booster waits 5 s before it boosts again.
        if (coll.GetComponent<MantaComponent>() != null && !used)
        {
            // With the default neededBooster of 3, a count of 2 gets the plain boost and a count
            // of 3 or more gets the big one. The count is only read here and left unchanged.
            if(coll.GetComponent<BoostCount>().getCount() >= neededBooster)
            {
                manta = coll.GetComponent<MantaComponent>();
            
                manta.LaunchBoost(true);

                used = true;
                StartCoroutine(ReActivate());
            }
            else
            {
                manta = coll.GetComponent<MantaComponent>();

                manta.LaunchBoost(false);

                used = true;
                StartCoroutine(ReActivate());
            }
            
            sound.Play();
        }
    }

    IEnumerator ReActivate()
    {
        yield return new WaitForSeconds(5);
        used = false;
    }

}
