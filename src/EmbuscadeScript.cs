/*
 * Plays an ambush timeline the first time the player enters this trigger, and freezes the
 * referenced player's controls for three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class EmbuscadeScript : MonoBehaviour {

    public PlayableDirector timeline;
    public PlayerComponent player;
    bool actif = true;

    private void OnTriggerEnter2D(Collider2D coll) {
        if (coll.GetComponent<PlayerComponent>() != null && actif == true) {
            StartCoroutine(WaitAndCinematique());
        }
    }

    IEnumerator WaitAndCinematique() {
        // Cleared before waiting, so later trigger entries never replay the cutscene.
        actif = false;
        timeline.Play();
        player.ActivateControllers(false);

        yield return new WaitForSeconds(3f);

        player.ActivateControllers(true);

    }
}
