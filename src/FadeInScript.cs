/*
 * Fades a UI image's alpha by vitesseDisp each fixed step, toward 0 while InAndOut is true and
 * toward 1 otherwise; Start sets InAndOut true, so the image starts fading out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeInScript : MonoBehaviour {

    public Image sprite;
    public bool InAndOut;
    public float vitesseDisp;

    float spriteColor = 1;


    void Start () {
        sprite = GetComponent<Image>();
        InAndOut = true;
    }

    private void FixedUpdate()
    {
        DisparitionApparition();
    }

    private void DisparitionApparition()
    {
        
        // There is no clamp: from 1 with a step of 0.3 the value goes 0.7, 0.4, 0.1, -0.2 and then
        // stops.
        if (InAndOut && spriteColor > 0)
        {
            spriteColor -= vitesseDisp;
        }
        else if (!InAndOut && spriteColor < 1)
        {
            spriteColor += vitesseDisp;
        }

        
        sprite.GetComponent<CanvasRenderer>().SetAlpha(spriteColor);
    }

    public void DisparitionInstant()
    {
        // The stepped value goes to 0 too, or the next fixed step would bring the alpha back.
        spriteColor = 0;
        sprite.GetComponent<CanvasRenderer>().SetAlpha(0);
    }
}
