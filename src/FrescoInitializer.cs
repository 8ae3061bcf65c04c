using UnityEngine;

/// <summary>
/// Resets the fresco lists when the scene starts.
/// </summary>
public class FrescoInitializer : MonoBehaviour
{
    public bool unlockAllFrescoPartCheatCode;

    // Start is called before the first frame update
    void Start()
    {
        // Run this before any FrescoPart Update reads the lists, or indexing fails on an empty
        // list.
        FrescoDataStorageComponent.InitializeList(unlockAllFrescoPartCheatCode);
    }
}
