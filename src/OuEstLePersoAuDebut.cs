/*
 * Picks the scene's opening from a static flag that outlives scene loads: by default the left
 * timeline plays; otherwise the fade is cleared at once, player and camera are placed at a fixed
 * point and the right timeline plays.
 */
using UnityEngine.Playables;
using UnityEngine;

public class OuEstLePersoAuDebut : MonoBehaviour {

    public PlayableDirector DroiteEvent;
    public PlayableDirector GaucheEvent;

    public static bool LePlayerEstAGauche = false;

    public GameObject player;
    public GameObject laCamera;
    public FadeInScript fadeIn;

    void Start() {

        if (!LePlayerEstAGauche)
        {
            GaucheEvent.Play();
        }
        else if (LePlayerEstAGauche)
        {
            fadeIn.DisparitionInstant();
            player.transform.position = new Vector3(2419.7f, 1937.09f, 0);
            laCamera.transform.position = new Vector3(2419.7f, 1937.09f, 0);
            DroiteEvent.Play();
        }
    }

    void Update() {
        
    }
}
