/*
 * Plays the assigned particle system when PilierActivated is called.
 */
using UnityEngine;

public class PilierActivatedFX : MonoBehaviour
{
    public ParticleSystem particles;

    public void PilierActivated()
    {
        particles.Play();
    }
}
