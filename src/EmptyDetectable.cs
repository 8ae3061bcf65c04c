/*
 * Has empty Start and Update hooks and no behavior.
 */
using UnityEngine;

public class EmptyDetectable : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
