using UnityEngine;

/// <summary>
/// Tuning shared by the boss and the guardian. Speeds are multiplied by the fixed timestep, so a
/// walkSpeed of 200 moves at 4 units per second.
/// </summary>
[CreateAssetMenu(menuName = "Enemies/Enemy Behaviour", order = 1)]
public class EnemyBehaviourObject : ScriptableObject
{
    [Header("Trajectory")]
    public float width = 1f;
    public float range = 6f;
    public Collider2D[] concernedColliders;

    [Header("Positioning")]
    public float likeDistanceToPlayer = 5f;
    public bool ranged;
    public bool canDash = true;
    public float distanceToDash = 6f;

    [Header("Movement")]
    public float walkSpeed = 200f;
    public float dashSpeed = 1000f;
    public float dashCooldown = 2f;
    public float blockCooldown = 2f;

    [Header("Personality")]
    public float patience = 1f;
    public float aggressitvity = 1f;
    public float fear = 1f;

    [Header("Mental Health")]
    public float pressureOverTime = 1f;
    public float pressureBoost = 10f;
    public float vulnerabilityThreshold = 50f;
    public float lethalityBoost = 10f;
    public float lethalityThreshold = 30f;
}
