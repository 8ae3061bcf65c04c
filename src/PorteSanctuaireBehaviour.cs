/*
 * Runs the sanctuary door sequence. Start plays the entry timeline with controls locked for 10.3
 * seconds. Each Ouverture call waits a second, locks the player, plays a timeline, puts out the
 * next light with its pillar effect, and counts it. The call that finds two lights already out
 * also unlocks the door and uses a longer cutscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;


public class PorteSanctuaireBehaviour : MonoBehaviour {

    public GameObject porteLocked;
    public GameObject porteUnlocked;

    public PlayableDirector timeline;
    public PlayableDirector timeline2;
    public PlayableDirector timeline3;

    public LoupioteBehaviour loupiote1;
    public LoupioteBehaviour loupiote2;
    public LoupioteBehaviour loupiote3;

    public PilierActivatedFX trigger1;
    public PilierActivatedFX trigger2;
    public PilierActivatedFX trigger3;

    /// <summary>
    /// Lights already put out; LoupioteEteindre picks the next light from this count, which goes up
    /// 3.5 seconds into each sequence.
    /// </summary>
    private int loupioteCompte;

    public GameObject player;
    public PlayerComponent playerScript;

    public AudioSource audioSource;

    public bool IntroOuPas;

    void Start () {

        StartCoroutine(WaitAndCinematiqueEntree());
    }

    public void Ouverture()
    {

        StartCoroutine(WaitAndCinematique());
    }

    IEnumerator WaitAndCinematique()
    {
        yield return new WaitForSeconds(1f);

        playerScript.ActivateControllers(false);

        // For example, the third call, with two lights out, shows the open door and hands control
        // back after 1 + 3.5 + 8.3 = 12.8 seconds, against 7.8 seconds for the first two.
        if (loupioteCompte == 2)
        {
            Debug.Log("AllTriggers Activated");

            porteLocked.GetComponent<WonderComp>().Disabled = true;
            porteUnlocked.SetActive(true);
            player.GetComponent<PlayerComponent>().enabled = false;

            timeline2.Play();

            yield return new WaitForSeconds(3.5f);

            LoupioteEteindre();
            loupioteCompte++;

            yield return new WaitForSeconds(8.3f);

            player.GetComponent<PlayerComponent>().enabled = true;
            playerScript.ActivateControllers(true);
        }
        else
        {
            player.GetComponent<PlayerComponent>().enabled = false;
            timeline.Play();

            yield return new WaitForSeconds(3.5f);

            LoupioteEteindre();
            loupioteCompte++;

            yield return new WaitForSeconds(3.3f);

            player.GetComponent<PlayerComponent>().enabled = true;
            playerScript.ActivateControllers(true);
        }
    }

    IEnumerator WaitAndCinematiqueEntree()
    {
        timeline3.Play();

        playerScript.ActivateControllers(false);

        yield return new WaitForSeconds(10.3f);

        playerScript.ActivateControllers(true);
    }

    void LoupioteEteindre()
    {
        // Counts 0, 1 and 2 map to the three lights; any higher count only plays the sound.
        if (loupioteCompte == 0)
        {
            loupiote1.actif = true;
            trigger1.PilierActivated();
        }
        else if (loupioteCompte == 1)
        {
            loupiote2.actif = true;
            trigger2.PilierActivated();
        }
        else if (loupioteCompte == 2)
        {
            loupiote3.actif = true;
            trigger3.PilierActivated();
        }
        audioSource.Play();
    }
}
