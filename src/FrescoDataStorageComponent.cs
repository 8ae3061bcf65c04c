/*
 * Static fresco progress shared by every scene: two parallel per-part flag lists, the x of the
 * last obtained part and the obtained-part count.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrescoDataStorageComponent : MonoBehaviour
{
    public static List<bool> frescoPartPossessedByPlayer = new List<bool>();
    public static List<bool> frescoPartHasPlayedAnim = new List<bool>();

    /// <summary>
    /// Starts at the same left bound that FrescoComponent clamps its camera to.
    /// </summary>
    public static float lastFrescoPartObtainedTransformX = -2375f; //BasePos

    public static float numberFrescoPartsObtained = 0;

    /// <summary>
    /// Both lists are emptied if they hold anything and refilled with eight entries: only part 0
    /// owned, or all eight with cheatCode, and no part has played its intro animation.
    /// </summary>
    public static void InitializeList(bool cheatCode)
    {
        if (!cheatCode)
        {
            for (int i = 0; i < frescoPartPossessedByPlayer.Count; i++)
            {
                frescoPartPossessedByPlayer.Clear();
                frescoPartHasPlayedAnim.Clear();
            }

            frescoPartPossessedByPlayer.Add(true);
            frescoPartHasPlayedAnim.Add(false);

            for (int i = 0; i < 7; i++)
            {
                frescoPartPossessedByPlayer.Add(false);
                frescoPartHasPlayedAnim.Add(false);
            }
        }
        else
        {
            for (int i = 0; i < frescoPartPossessedByPlayer.Count; i++)
            {
                frescoPartPossessedByPlayer.Clear();
                frescoPartHasPlayedAnim.Clear();
            }

            for (int i = 0; i < 8; i++)
            {
                frescoPartPossessedByPlayer.Add(true);
                frescoPartHasPlayedAnim.Add(false);
            }
        }

    }
}
