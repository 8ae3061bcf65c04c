using UnityEngine;

/// <summary>
/// Sits on the enemy's pivot, which the enemy rotates toward its target, so the local x axis
/// points at the target and the local y axis is its left.
/// </summary>
public class AiDirectionFinder_Comp : MonoBehaviour
{
    float width;
    float range;
    Collider2D[] concernedColliders;

    public void SetValues(float width, float range, Collider2D[] concernedColliders)
    {
        this.width = width;
        this.range = range;
        this.concernedColliders = concernedColliders;
    }

    public Vector3 GetFrontDirection()
    {
        return transform.right;
    }

    public Vector3 GetBackDirection()
    {
        return -transform.right;
    }

    public Vector3 GetLeftDirection()
    {
        return transform.up;
    }

    public Vector3 GetRightDirection()
    {
        return -transform.up;
    }

    /// <summary>
    /// False when an enabled concerned collider lies ahead, closer than range and less than half
    /// the width to the side.
    /// </summary>
    public bool IsFrontTrajectoryCleared()
    {
        if (concernedColliders == null)
        {
            return true;
        }

        for (int i = 0; i < concernedColliders.Length; i++)
        {
            Collider2D c = concernedColliders[i];
            if (c == null || !c.enabled || !c.gameObject.activeSelf)
            {
                continue;
            }

            Vector3 toCollider = c.transform.position - transform.position;
            float along = Vector3.Dot(toCollider, transform.right);
            float side = Vector3.Dot(toCollider, transform.up);
            if (along > 0 && along < range && Mathf.Abs(side) < width / 2)
            {
                return false;
            }
        }
        return true;
    }
}
