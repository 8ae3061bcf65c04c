using UnityEngine;

/// <summary>
/// Its own Start and Update delegate to the Detectable base through HeritedStart and HeritedUpdate.
/// </summary>
public class DoorUnlockedZone1 : Detectable {

	void Start () {
		HeritedStart();
	}
	
	void Update () {
		HeritedUpdate();
	}
}
