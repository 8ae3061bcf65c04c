/*
 * Holds four fixed pools of pre-placed objects (blasts, impact effects, blocked effects and waves)
 * and exposes static spawn and remove calls for each through the single instance stored in Start.
 * Spawning scans an array for the first object whose dispo flag is true, positions it, activates
 * it and clears the flag. If none is free, the request is dropped with no error. Removing sets the
 * flag back and deactivates the object. Any static call made before this component's Start has run
 * finds blastManager null.
 */
using UnityEngine;

public class AlterEgoBlastPoolManager : MonoBehaviour
{
    public BlastComponent[] blastPool;
    public AlterEgoBlastImpactObject[] impactPool;
    public AlterEgoBlastBlockedObject[] blockedPool;
    public AlterEgoWaveObjectCOmp[] wavePool;

    public static AlterEgoBlastPoolManager blastManager;

    // Start is called before the first frame update
    void Start()
    {
        blastManager = this;
    }

    public static void SpawnBlast(Vector3 pos, Vector3 dir, float speed, float time, float scale)
    {
        for (int i = 0; i < blastManager.blastPool.Length; i++)
        {
            if(blastManager.blastPool[i].dispo)
            {
                blastManager.blastPool[i].transform.position = pos;
                blastManager.blastPool[i].SetValues(time, speed, dir, scale);
                // Activation comes after positioning and setting values, and before Shoot, because
                // a coroutine cannot be started on an inactive object.
                blastManager.blastPool[i].gameObject.SetActive(true);
                blastManager.blastPool[i].dispo = false;
                blastManager.blastPool[i].Shoot();
                return;
            }
        }
    }

    public static void RemoveBlast(BlastComponent blast)
    {
        blast.dispo = true;
        // Deactivating also stops the blast's running coroutines, so a blast removed early by a
        // hit does not return itself a second time from its lifetime coroutine.
        blast.gameObject.SetActive(false);
    }

    public static void SpawnBlastImpactFX(Vector3 pos)
    {
        for (int i = 0; i < blastManager.impactPool.Length; i++)
        {
            if (blastManager.impactPool[i].dispo)
            {
                blastManager.impactPool[i].transform.position = pos;
                // The effect's OnEnable starts its sound and one-second lifetime, so the position
                // has to be set before activation.
                blastManager.impactPool[i].gameObject.SetActive(true);
                blastManager.impactPool[i].dispo = false;
                return;
            }
        }
    }

    public static void RemoveBlastImpactFX(AlterEgoBlastImpactObject impact)
    {
        impact.dispo = true;
        impact.gameObject.SetActive(false);
    }

    public static void SpawnBlastBlockedFX(Vector3 pos)
    {
        for (int i = 0; i < blastManager.blockedPool.Length; i++)
        {
            if (blastManager.blockedPool[i].dispo)
            {
                blastManager.blockedPool[i].transform.position = pos;
                blastManager.blockedPool[i].gameObject.SetActive(true);
                blastManager.blockedPool[i].dispo = false;
                return;
            }
        }
    }

    public static void RemoveBlastBlockedFX(AlterEgoBlastBlockedObject blocked)
    {
        blocked.gameObject.SetActive(false);
        blocked.dispo = true;
    }

    public static void SpawnWaveFX(Vector3 pos)
    {
        for (int i = 0; i < blastManager.wavePool.Length; i++)
        {
            if(blastManager.wavePool[i].dispo)
            {
                blastManager.wavePool[i].transform.position = pos;
                blastManager.wavePool[i].gameObject.SetActive(true);
                blastManager.wavePool[i].dispo = false;
                return;
            }
        }
    }

    public static void RemoveWaveFX(AlterEgoWaveObjectCOmp wave)
    {
        wave.gameObject.SetActive(false);
        wave.dispo = true;
    }
}
