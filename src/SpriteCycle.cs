/*
 * Arranges its sprites end to end as a looping horizontal strip. Setting position lays them out
 * from zero, then shifts each one by the position modulo the strip's total width. Sprites that
 * leave the strip wrap to the opposite end. offset moves the whole strip left by a fraction of its
 * width. Awake and OnValidate reset position so the layout is rebuilt, and this also runs in the
 * editor.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour {

    [Range(0f, 1f)]
    public float offset;

    public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();

    float mPosition;

    float totalWidth = 1f;

    public float position {
        get {return mPosition ;}
        set {
            float scale = transform.localScale.x;

            mPosition = value;

            if(scale > 0f) {
                // Dividing by the x scale keeps scrolling in world units. For example, value 10 at
                // scale 2 moves the sprites 5 local units.
                mPosition /= scale;
            }

            Vector3 position = Vector3.zero;
            totalWidth = 0f;

            for (int i = 0; i < spriteRenderers.Count; ++ i) {
                SpriteRenderer child = spriteRenderers[i];

                if(child && child.sprite)
                {
                    child.transform.localPosition = position;
                    position.x += child.sprite.bounds.size.x;
                    totalWidth += child.sprite.bounds.size.x;
                }
            }

            // With sprite widths 2 and 3, totalWidth is 5, so position 12 gives val 2. The % keeps
            // the sign, so negative positions scroll left. If no sprite is valid, totalWidth is 0
            // and val is NaN, but the loop below then moves nothing.
            float val = mPosition % totalWidth;

            for (int i = 0; i < spriteRenderers.Count; ++i) {
                SpriteRenderer child = spriteRenderers[i];

                if(child && child.sprite)
                {
                    Vector3 newPosition = child.transform.localPosition + Vector3.right * val;

                    // Wrapping sends a sprite that is fully off the left edge to the right end,
                    // and one past the right end back by a full width.
                    if(newPosition.x <= -child.sprite.bounds.size.x)
                    {
                        newPosition.x += totalWidth;
                    }
                    else if(newPosition.x > totalWidth)
                    {
                        newPosition.x -=  totalWidth;
                    }

                    newPosition.x -= offset * totalWidth;

                    child.transform.localPosition = newPosition;
                }
            }
        }
    }

    // Use this for initialization
    void Awake () {

        position = 0f;
	}
	
	private void OnValidate() {
        position = 0f;
	}
}
