/*
 * Impact shakes the fresco, plays the unlock sound held by the fresco component, and starts the
 * two smoke, two rock and two dust particle systems together.
 */
using UnityEngine;

public class FrescoPartAnimations : MonoBehaviour
{
    public Animator anim;
    public FrescoShake frescoShake;

    public ParticleSystem smokeRight;
    public ParticleSystem smokeLeft;

    public ParticleSystem rockRight;
    public ParticleSystem rockLeft;

    public ParticleSystem dust01;
    public ParticleSystem dust02;

    void Impact()
    {
        frescoShake.Shake();

        frescoShake.frescoComponent.frescoUnlocked.Play();

        smokeRight.Play();
        smokeLeft.Play();

        rockRight.Play();
        rockLeft.Play();

        dust01.Play();
        dust02.Play();
    }
}
