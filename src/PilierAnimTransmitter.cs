/*
 * Forwards its calls to the linked ArcheDeployment, so an object other than the arch can start its
 * sphere pairs.
 */
using UnityEngine;

public class PilierAnimTransmitter : MonoBehaviour
{
    public ArcheDeployment arche;

    public void DeploySmallSphere()
    {
        arche.ActivateSmallSpheres();
    }

    public void DeployBigSphere()
    {
        arche.ActivateBigSpheres();
    }
}
