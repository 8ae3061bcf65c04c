/*
 * Holds one line of dialog text, set in the inspector, with no behaviour.
 */
using UnityEngine;

public class Patrol : MonoBehaviour
{
    public string dialogLine;
}
