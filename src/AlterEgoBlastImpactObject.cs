/*
 * Plays its sound each time it is enabled and, one second later, hands itself back to the blast
 * pool manager's impact-effect pool, which deactivates it and marks it free.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlterEgoBlastImpactObject : MonoBehaviour
{
    public AudioSource sound;
    [HideInInspector] public bool dispo = true;

    private void OnEnable()
    {
        StartCoroutine(LifeTime());
        sound.Play();
    }

    IEnumerator LifeTime()
    {
        yield return new WaitForSeconds(1f);
        AlterEgoBlastPoolManager.RemoveBlastImpactFX(this);
    }
}
