using UnityEngine;

/// <summary>
/// The player's attack hitbox, a child trigger that is active only while the player strikes.
/// </summary>
public class PlayerAttaqueHitBoxComp : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        Attackable attackable = coll.GetComponent<Attackable>();
        if (attackable != null)
        {
            attackable.Attacked();
            attackable.IsHitFXTrigger();
        }
    }
}
