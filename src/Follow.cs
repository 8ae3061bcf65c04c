using UnityEngine;

// Continuosly follow the player.

[ExecuteInEditMode]
public class Follow : MonoBehaviour {

    // Get information from the player to be sure of no deviation.
    public Transform target;
    // Position of camera.
    public Vector3 offset;

	/// <summary>
	/// LateUpdate runs after the target moved this frame, and edit mode shows the offset live.
	/// </summary>
	void LateUpdate () {
        // If move forward, the camera pursue the player.
        if(target)
        {
            transform.position = target.position + offset;
        }
    }
}
