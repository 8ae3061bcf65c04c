using UnityEngine;

/// <summary>
/// Its own Start and Update are empty.
/// </summary>
public class DoorUnlockedZone1 : Detectable {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
