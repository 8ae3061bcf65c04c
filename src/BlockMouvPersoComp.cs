/*
 * Disables the player's controllers as soon as this object starts and re-enables them after delay
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockMouvPersoComp : MonoBehaviour {

    public PlayerComponent player;
    public float delay; 

	void Start () {
        StartCoroutine(WaitAndFreePlayer());
	}
	
	IEnumerator WaitAndFreePlayer() {

        player.ActivateControllers(false);

        yield return new WaitForSeconds(delay);

        player.ActivateControllers(true);

    }
}
