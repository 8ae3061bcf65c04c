using UnityEngine;

/// <summary>
/// The boss's tuning: the shared enemy values plus anger and the abilities.
/// </summary>
[CreateAssetMenu(menuName = "Enemies/Alter Ego Behaviour", order = 2)]
public class AlterEgoBehaviourObject : EnemyBehaviourObject
{
    [Header("Anger")]
    public float angerSensitivity = 1f;
    public float angerBoost = 1f;
    // Needs at least one entry; MentalMileStone reads it on every decision.
    public int[] mentalMileStones = new int[] { 25, 50, 75 };

    [Header("Double Dash")]
    public float curveHeight = 1f;
    public float distanceBetweenClone = 2f;
    public float dDCooldown = 10f;

    [Header("Feint")]
    public float cloneSpawnDelay = 0.1f;
    public float timeBeforeDash = 1f;
    public float timeBeforeDespawn = 1f;
    public float stressEntityRatio = 5f;
    public float feintCooldown = 15f;

    [Header("Blast")]
    public bool useStress;
    public float blastStressRatio = 10f;
    public float blastSpeed = 600f;
    public float blastLifeTime = 3f;
    public float blastCooldown = 8f;

    [Header("Wave")]
    public float minRadius = 0.5f;
    public float maxRadius = 8f;
    // Radius over the wave's progress, from 0 to 1, as a fraction of maxRadius; it should reach 1.
    public AnimationCurve curve;
    public float waveSpeed = 0.02f;
    public float waveCooldown = 12f;
}
