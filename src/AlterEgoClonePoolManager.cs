/*
 * Keeps a fixed array of pooled feint clones, reachable through a static instance set in Start.
 * SpawnClone activates the first clone marked free, at the given position and with the given
 * target, or does nothing if all are busy. RemoveClone marks a clone free at once and lets the
 * clone run its own disappearance.
 */
using UnityEngine;

public class AlterEgoClonePoolManager : MonoBehaviour
{
    public AlterEgoFCloneComp[] clones;

    public static AlterEgoClonePoolManager cloneManager;

    // Start is called before the first frame update
    void Start()
    {
        cloneManager = this;
    }

    public static void SpawnClone(Vector3 pos, Transform tar)
    {
        for (int i = 0; i < cloneManager.clones.Length; i++)
        {
            if(cloneManager.clones[i].dispo)
            {
                cloneManager.clones[i].transform.position = pos;
                cloneManager.clones[i].dispo = false;
                cloneManager.clones[i].SetTarget(tar);
                cloneManager.clones[i].gameObject.SetActive(true);
                return;
            }
        }
    }

    public static AlterEgoFCloneComp[] GetClonePool()
    {
        return cloneManager.clones;
    }

    public static void RemoveClone(AlterEgoFCloneComp clone)
    {
        clone.dispo = true;
        clone.LaunchDisapear();
    }
}
