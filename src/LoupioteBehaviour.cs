/*
 * While actif is true, the sprite's alpha falls by 0.1 every frame, and the object is disabled
 * once it reaches 0 or below.
 */
using UnityEngine;

public class LoupioteBehaviour : MonoBehaviour {


    Color spriteColor;
    public SpriteRenderer sprite;
    public bool actif;

    void Start () {
        sprite = GetComponent<SpriteRenderer>();
        spriteColor = GetComponent<SpriteRenderer>().color;
    }

    void Update(){
        if (actif)
        {
            Disparition();
        }
    }    	

    public void Disparition () {

        // spriteColor is read only once, in Start, so any color set on the sprite elsewhere is
        // overwritten here.
        spriteColor += new Color(0, 0, 0, -.1f);
        sprite.color = spriteColor;

        if(sprite.color.a <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
