using UnityEngine;

/// <summary>
/// Sits on a child of the player with a trigger collider. A Detectable entering it gets the first
/// free analyse of the pool, which flies from the player's head to it. An entry is free while its
/// dispo flag is true.
/// </summary>
public class AnalysisPoolManager : MonoBehaviour
{
    public AnalyseComponent[] analyses;
    public Transform playerHead;

    /// <summary>
    /// The scanned target of each analyse, at the same index.
    /// </summary>
    Detectable[] targets;

    /// <summary>
    /// The static remove call needs this reference. It is only assigned in Start.
    /// </summary>
    public static AnalysisPoolManager poolManager;

    void Start()
    {
        poolManager = this;
        targets = new Detectable[analyses.Length];
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        Detectable detectable = coll.GetComponent<Detectable>();
        if (detectable == null || detectable.Detected || detectable.Disabled)
        {
            return;
        }

        // Takes the first free analyse. If every analyse is in use, nothing is scanned.
        for (int i = 0; i < analyses.Length; i++)
        {
            if (analyses[i].dispo)
            {
                AnalyseComponent analyse = analyses[i];
                analyse.dispo = false;
                targets[i] = detectable;
                analyse.transform.position = playerHead.position;
                analyse.gameObject.SetActive(true);
                // SetTarget must run before SetPathPoints, which reads what it stores.
                analyse.SetTarget(playerHead, detectable);
                analyse.SetPathPoints();
                analyse.Analysing = true;
                detectable.Detected = true;
                return;
            }
        }
    }

    /// <summary>
    /// A scanned Detectable leaving the zone is disabled for one second, which ends its scan, and
    /// can then be scanned again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D coll)
    {
        Detectable detectable = coll.GetComponent<Detectable>();
        if (detectable != null && detectable.Detected && !detectable.Disabled)
        {
            detectable.LaunchReset();
        }
    }

    /// <summary>
    /// Gives the analyse back to the pool and lets its target be scanned again.
    /// </summary>
    public static void RemoveAnalyse(AnalyseComponent analyse)
    {
        for (int i = 0; i < poolManager.analyses.Length; i++)
        {
            if (poolManager.analyses[i] == analyse)
            {
                if (poolManager.targets[i] != null)
                {
                    poolManager.targets[i].Detected = false;
                }
                poolManager.targets[i] = null;
                analyse.dispo = true;
                analyse.gameObject.SetActive(false);
                return;
            }
        }
    }
}
