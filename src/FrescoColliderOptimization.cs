/*
 * Uses 3D trigger callbacks to activate ParticleFresco-tagged objects that enter this collider and
 * deactivate them when they leave, logging each change.
 */
using UnityEngine;

public class FrescoColliderOptimization : MonoBehaviour
{
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "ParticleFresco")
        {
            coll.gameObject.SetActive(true);
            Debug.Log("ParticleEntered" + coll.gameObject.name);
        }
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "ParticleFresco")
        {
            coll.gameObject.SetActive(false);
            Debug.Log("ParticleExited");
        }
    }
}
