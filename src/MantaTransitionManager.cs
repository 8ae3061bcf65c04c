/*
 * Holds one Animator reference, set in the inspector, and does nothing on its own.
 */
using UnityEngine;

public class MantaTransitionManager : MonoBehaviour
{
    public Animator playerCamAnim;
}
