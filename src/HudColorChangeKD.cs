/*
 * Switches a sprite between a neutral and a lethal color; enabling the object always resets it to
 * neutral.
 */
using UnityEngine;

public class HudColorChangeKD : MonoBehaviour
{
    public SpriteRenderer sprite;
    public Color neutralColor;
    public Color lethalColor;

    private void OnEnable()
    {
        sprite.color = neutralColor;
    }

    public void SetNeutralColor()
    {
        sprite.color = neutralColor;
    }

    public void SetLethalColor()
    {
        sprite.color = lethalColor;
    }
}
