/*
 * Plays random baby sounds according to a mood. A coroutine waits a random delay and then sets
 * actif. Update plays one sound from the current mood's clips while actif is set, then clears
 * actif and restarts the wait. happyOrNot reads the player's fight state: entering a fight
 * switches the mood to sad and forces an immediate sound, and leaving it returns the mood to
 * neutral.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BabyComponent : MonoBehaviour {

    public bool happy = false;
    public bool neutral = true;
    public bool sad = false;
    public bool actif = false;

    bool entreeEnCombat;

    public AudioSource audioSource;

    public AudioClip bebeHappy1, bebeHappy2, bebeHappy3;
    public AudioClip bebeSad1, bebeSad2;
    public AudioClip bebeNeutral1, bebeNeutral2;

    int randomSon, delais;


    public PlayerComponent player;

    private void Start() {
        audioSource = GetComponent<AudioSource>();
        neutral = true;
        StartCoroutine(attendreAvantDeJouerUnSon());
    }

    private void Update() {
        JouerUnSon();
        happyOrNot();
    }

    void JouerUnSon() {
        if (actif == true) {
            if (happy == true) {
                // The integer overload excludes its upper bound, so this yields 0 or 1.
                randomSon = Random.Range(0, 2);

                if (randomSon == 0) {
                    audioSource.PlayOneShot(bebeHappy1, 0.2f);
                }
                else {
                    audioSource.PlayOneShot(bebeHappy3, 0.2f);
                }
            }
            else if (sad == true) {
                randomSon = Random.Range(0, 2);

                if (randomSon == 0) {
                    audioSource.PlayOneShot(bebeSad1, 0.2f);
                }
                else {
                    audioSource.PlayOneShot(bebeSad2, 0.2f);
                }
            }

            else if (neutral == true) {
                // Yields 0, 1 or 2, and the neutral pool also includes the bebeHappy2 clip.
                randomSon = Random.Range(0, 3);

                if (randomSon == 0) {
                    audioSource.PlayOneShot(bebeNeutral1, 0.2f);
                }
                else if (randomSon == 1) {
                    audioSource.PlayOneShot(bebeHappy2, 0.2f);
                }
                else {
                    audioSource.PlayOneShot(bebeNeutral2, 0.2f);
                }
            }
            // Each play starts a new wait in place of the one running.
            actif = false;
            StopAllCoroutines();
            StartCoroutine(attendreAvantDeJouerUnSon());
        }
    }
    IEnumerator attendreAvantDeJouerUnSon() {
        // Integer range, so the wait is a whole number of seconds from 60 to 119.
        delais = Random.Range(60, 120);
        yield return new WaitForSeconds(delais);
        actif = true;
        Debug.Log("oui");
    }

    void happyOrNot() {
        // entreeEnCombat makes the sad switch fire once per fight entry instead of every frame
        // while fighting.
        if (player.isInFighting == true && entreeEnCombat == false) {
            sad = true;
            happy = false;
            neutral = false;
            // Setting actif here makes the next Update play a sad sound at once, and that play
            // restarts the random wait.
            actif = true;
            entreeEnCombat = true;
        }
        else if (player.isInFighting == false) {
            sad = false;
            happy = false;
            neutral = true;
            entreeEnCombat = false;
        }
    }
}
