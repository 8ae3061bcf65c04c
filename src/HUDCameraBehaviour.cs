/*
 * Copies the main camera's orthographic size to the HUD camera every frame.
 */
using UnityEngine;

public class HUDCameraBehaviour : MonoBehaviour
{

    public Camera mainCam;
    public Camera HUDCam;

    private void Update()
    {
        HUDCam.orthographicSize = mainCam.orthographicSize;
    }
}
