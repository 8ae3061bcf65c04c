/*
 * Pressing F6 starts the ending: it shows the fade object, plays the timeline, and 46 seconds
 * later sets InAndOut to false on the black fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class FinDuJeuComponent : MonoBehaviour {

    public PlayableDirector timeline;
    public FadeInScript fadeInBlanc, fadeInNoir;
    public GameObject FadeIn;

	void Start () {
        // Hidden until the ending begins.
        FadeIn.SetActive(false);
	}
	
	void Update () {
        FinDuJeu();
    }

    void FinDuJeu() {
        if (Input.GetKeyDown(KeyCode.F6)) {

            StartCoroutine (CoroutineFinDuJeu());
        }
    }

    IEnumerator CoroutineFinDuJeu() {
        FadeIn.SetActive(true);
        timeline.Play();

        yield return new WaitForSeconds(46f);
        fadeInNoir.InAndOut = false;
    }
}
