/*
 * While a player or manta overlaps this trigger, its sprites move to the "BackTileMap" sorting
 * layer, and on exit they return to "entity". For a manta both the main and the shadow sprite
 * change; for a player only its sprite does.
 */
using UnityEngine;

public class TileMapDepth : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.GetComponent<PlayerComponent>() != null)
        {
            coll.GetComponent<PlayerComponent>().sprite.sortingLayerName = "BackTileMap";

        }

        if (coll.GetComponent<MantaComponent>() != null)
        {
            // sprite and spriteShadow are read through GetComponent<SpriteRenderer>, so each must
            // carry a SpriteRenderer.
            coll.GetComponent<MantaComponent>().sprite.GetComponent<SpriteRenderer>().sortingLayerName = "BackTileMap";
            coll.GetComponent<MantaComponent>().spriteShadow.GetComponent<SpriteRenderer>().sortingLayerName = "BackTileMap";

        }

    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.GetComponent<PlayerComponent>() != null)
        {
            coll.GetComponent<PlayerComponent>().sprite.sortingLayerName = "entity";

        }

        if (coll.GetComponent<MantaComponent>() != null)
        {
            // This is set without checking other zones, so leaving one of two overlapping zones
            // restores "entity".
            coll.GetComponent<MantaComponent>().sprite.GetComponent<SpriteRenderer>().sortingLayerName = "entity";
            coll.GetComponent<MantaComponent>().spriteShadow.GetComponent<SpriteRenderer>().sortingLayerName = "entity";

        }
    }
}
