/*
 * Stores three control points of a Bezier curve and evaluates it through Bezier.GetPoint.
 */
using UnityEngine;

public class UnlockedBezierCurveComp : MonoBehaviour
{
    public Vector3[] points;
    public int steps = 10;


    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It lays the points 1,
    /// 2 and 3 units right of the object, at z 0.
    /// </summary>
    public void Reset()
    {
        points = new Vector3[]
        {
            new Vector3(transform.position.x + 1f, transform.position.y, 0f),
            new Vector3(transform.position.x + 2f, transform.position.y, 0f),
            new Vector3(transform.position.x + 3f, transform.position.y, 0f)
        };
    }

    public Vector3 GetPoint(float t) //redondant avec Bezier.GetPoint
    {
        return Bezier.GetPoint(points[0], points[1], points[2], t);
    }

    public void CreateCurve(Vector3 start, Vector3 end, float h)
    {
        // With start (0,0), end (4,2) and h 3, the control point is (2,4). Its z is always 0.
        Vector3 controlPoint = new Vector3((start.x + end.x) / 2, (start.y + end.y) / 2 + h, 0);
        points[0] = start;
        points[1] = controlPoint;
        points[2] = end;
    }
}
