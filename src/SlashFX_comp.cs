/*
 * Slash effect sprite. Appear moves it to a position, fires "atk" and shows it, and Disappear
 * hides it. While it is hidden, Update keeps it on the attack hitbox. Each frame it sends the
 * player pivot's offset to the animator as playerX and playerY, and flips the sprite when the
 * pivot is to its left.
 */
using UnityEngine;

public class SlashFX_comp : MonoBehaviour
{
    public PlayerAttaqueHitBoxComp atkHitBoxComp;
    public PlayerComponent attachedPlayer;
    public Animator anim;
    public SpriteRenderer sprite;
    [HideInInspector]
    public bool attacking;

    // Update is called once per frame
    void Update()
    {
        // Visibility follows attacking every frame, so setting the flag alone shows or hides the
        // sprite.
        sprite.enabled = attacking;

        if(attacking == false)
        {
            transform.position = atkHitBoxComp.transform.position;
         }


        EnableAnimations();
    }

    private void EnableAnimations()
    {
        anim.SetFloat("playerX", attachedPlayer.pivot.transform.position.x - transform.position.x);
        anim.SetFloat("playerY", attachedPlayer.pivot.transform.position.y - transform.position.y);

        if (attachedPlayer.pivot.transform.position.x < transform.position.x)
        {
            sprite.flipX = true;
        }
        else
        {
            sprite.flipX = false;

        }
    }

    public void Appear(Vector3 pos)
    {
        anim.SetTrigger("atk");
        attacking = true;
        transform.position = pos;
    }

    public void Disappear()
    {
        attacking = false;
    }
}
