/*
 * World-x distances FrescoPart uses for culling and for starting its intro.
 */
using UnityEngine;

public class FrescoPartHolder : MonoBehaviour
{
    public float margeOptimization = 40;
    public float margePlayAnim = 20;
}
