/*
 * Pans the camera within a box set by maxPosX and maxPosY, following the mouse and smoothing each
 * frame.
 */
using UnityEngine;
using UnityEngine.Animations;

public class MenuCameraParallax : MonoBehaviour
{

    private Vector3 mousePos;
    private Vector3 initialPos, currentVel;
    private float zPos;

    public float maxPosX = 5f, maxPosY = 5f, smoothCam = 1.0f, camZ = -10f, sensitivity = 1f;
    // Start is called before the first frame update
    void Start()
    {
        initialPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Cam();
    }

    void Cam()
    {
        // Offset from screen centre maps linearly onto the box: on a 1920-wide screen, x 1440
        // gives offset 480, InverseLerp 0.75 and target x 2.5 when maxPosX is 5.
        mousePos = Input.mousePosition - new Vector3(Screen.width / 2, Screen.height / 2,0);
        transform.position = Vector3.SmoothDamp(transform.position, 
            new Vector3(
            Mathf.Lerp(-maxPosX, maxPosX, Mathf.InverseLerp(-Screen.width/2, Screen.width / 2, mousePos.x)),
            Mathf.Lerp(-maxPosY, maxPosY, Mathf.InverseLerp(-Screen.height / 2, Screen.height / 2, mousePos.y)), 
            camZ), ref currentVel, smoothCam);
    }
}
