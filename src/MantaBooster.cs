using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MantaBooster : MonoBehaviour
{
    public AudioSource sound;
    bool used;
    MantaComponent manta;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each manta entry adds one to its BoostCount before boosting, so three entries reach
    /// BigMantaBooster's default of 3. Used, the booster waits 5 s before it boosts again.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.GetComponent<MantaComponent>() != null && !used)
        {
            sound.Play();
            manta = coll.GetComponent<MantaComponent>();
            manta.GetComponent<BoostCount>().addOneToCount();
            manta.LaunchBoost(false);

            used = true;
            StartCoroutine(ReActivate());
        }
    }

    IEnumerator ReActivate()
    {
        yield return new WaitForSeconds(5);
        used = false;
        Debug.Log("reactivated");
    }
}
