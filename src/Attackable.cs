using UnityEngine;

/// <summary>
/// Base of whatever the player's strike can hit.
/// </summary>
public class Attackable : Detectable
{
    public AudioSource attackSound;

    public virtual void Attacked()
    {
        attackSound.Play();
    }

    public virtual void IsHitFXTrigger()
    {

    }
}
