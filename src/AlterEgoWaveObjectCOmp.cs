/*
 * Lives one second after each activation, then asks the blast pool manager to deactivate it and
 * mark it free.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlterEgoWaveObjectCOmp : MonoBehaviour
{
    [HideInInspector] public bool dispo = true;

    private void OnEnable()
    {
        StartCoroutine(LifeTime());
    }

    IEnumerator LifeTime()
    {
        yield return new WaitForSeconds(1f);
        AlterEgoBlastPoolManager.RemoveWaveFX(this);
    }
}
