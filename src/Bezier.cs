using UnityEngine;

public static class Bezier
{
    /// <summary>
    /// Quadratic curve: t = 0 gives p0 and t = 1 gives p2. t is not clamped.
    /// </summary>
    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        float oneMinusT = 1f - t;
        return oneMinusT * oneMinusT * p0 + 2f * oneMinusT * t * p1 + t * t * p2;
    }
}
