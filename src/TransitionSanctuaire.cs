/*
 * Moves the player between two areas through a pair of triggers that name each other as
 * AutreActivateur. A transition fades the overlay in and back out, swaps cameras and the
 * post-processing profile at the 2-second mark, and places the player at spawn. Controls stay
 * locked until its timelines finish. The inward trigger (inOrOut true) only fires once the player
 * has the clone ability.
 */
using UnityEngine.PostProcessing;
using UnityEngine;
using UnityEngine.Playables;
using System.Collections;

public class TransitionSanctuaire : MonoBehaviour
{

    public PlayableDirector timeline;
    public PlayableDirector timeline2;
    public PlayableDirector timeline3;

    public FadeInScript fadeIn;

    public int sceneACharger;
    public Transform spawn;
    public bool inOrOut;
    public PlayerComponent playerScript;
    public PostProcessingBehaviour postprocesScript;
    public PostProcessingProfile postProcessProfile;

    public TransitionSanctuaire AutreActivateur;
    public bool cinematiquePassee = true;

    public GameObject camera1;
    public GameObject camera2;

    public GameObject colliderEmbuscade;

    GameObject player;

    bool actif = true;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (inOrOut)
        {
            if (coll.GetComponent<PlayerComponent>() != null && actif && coll.GetComponent<PlayerComponent>().hasCloneCapacity == true)
            {
                player = coll.gameObject;
                StartCoroutine(TransitionVersSanctuaire());
            }
        }
        else if (!inOrOut)
        {
            if (coll.GetComponent<PlayerComponent>() != null && actif)
            {
                player = coll.gameObject;
                StartCoroutine(TransitionVersSanctuaire());
            }
        }
    }
    IEnumerator TransitionVersSanctuaire()
    {
        // This trigger is off for 3 seconds, and the partner is switched off at the 2-second mark,
        // so a spawn inside the partner does not start a transition back at once.
        StartCoroutine(Activation());
        fadeIn.InAndOut = false;
        timeline.Play();
        playerScript.ActivateControllers(false);

        yield return new WaitForSeconds(2);

        StartCoroutine(AutreActivateur.Activation());
        fadeIn.InAndOut = true;
        camera1.SetActive(false);
        camera2.SetActive(true);
        postprocesScript.profile = postProcessProfile;
        player.transform.position = spawn.position;
        timeline2.Play();

        // Only the first inward trip per instance shows the ambush: collider on, timeline3, and
        // controls back after 2 + 1.8 + 6.3 = 10.1 seconds; other trips return them after 3.3.
        if (inOrOut && cinematiquePassee)
        {
            cinematiquePassee = false;
            yield return new WaitForSeconds(1.8f);
            colliderEmbuscade.SetActive(true);
            timeline3.Play();

            yield return new WaitForSeconds(6.3f);

            playerScript.ActivateControllers(true);
        }
        else
        {
            yield return new WaitForSeconds(1.3f);
            playerScript.ActivateControllers(true);
        }
    }

    public IEnumerator Activation()
    {
        actif = false;
        yield return new WaitForSeconds(3f);
        actif = true;
    }
}
