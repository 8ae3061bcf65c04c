/*
 * Five seconds after start, sets the image to transparent white, which hides it from view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeBlancScript : MonoBehaviour {

    public Image sprite;

	private void Start () {
       
        StartCoroutine(WaitAndTurnBlack());
    }

    IEnumerator WaitAndTurnBlack() {

        yield return new WaitForSeconds(5);
        sprite.color = new Color(1f,1f,1f,0f);
    }
}
