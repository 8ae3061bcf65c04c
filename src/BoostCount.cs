/*
 * Counts addOneToCount calls from zero; getCount returns the running total.
 */
using UnityEngine;

public class BoostCount : MonoBehaviour
{
    int count;

    public void addOneToCount()
    {
        count++;
    }

    public int getCount()
    {
        return count;
    }
}
