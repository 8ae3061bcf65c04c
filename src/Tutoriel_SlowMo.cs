/*
 * Slows time to 1% for a tutorial prompt and restores it, hiding the prompt; once a
 * DeactivateSlowMo call passes success true, later ActivateSlowMo calls do nothing.
 */
using UnityEngine;
using TMPro;

public class Tutoriel_SlowMo : MonoBehaviour 
{
    public TextMeshProUGUI howToblock;
    public AnimationCurve intensityCurve;
    [Range(0, 0.1f)]
    public float incrementer = 0.01f;

    bool stunnedGuardian;

    float currentT;
    bool inSlowMo;

    private void Update()
    {
        if (inSlowMo)
        {
            currentT += incrementer;

        }
        else
        {
            currentT = 0;
        }
    }

    public void ActivateSlowMo()
    {
        if (stunnedGuardian) { return; }

        Time.timeScale = 0.01f;
        // 0.0002 is 0.02 times 0.01, which keeps 50 physics steps per real second.
        Time.fixedDeltaTime = 0.0002f;
        inSlowMo = true;
        howToblock.gameObject.SetActive(true);
    }
    public void DeactivateSlowMo(bool success)
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        inSlowMo = false;
        if (!stunnedGuardian) { stunnedGuardian = success; } 
        howToblock.gameObject.SetActive(false);
    }
}
