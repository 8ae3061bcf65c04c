using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the fresco shake with an amplitude that fades to zero.
/// </summary>
public class FrescoShake : MonoBehaviour
{
    public FrescoComponent frescoComponent;

    Vector2 initialPos;
    float initalAmount;
    float initalDuration;
    float initialZ;

    public float durationTest = 50;
    public float amountTest  = 5;

    bool firstCoroutineCall = true;

    void Start()
    {
        initialPos = transform.position;
        initialZ = transform.position.z;
    }
    void Update()
    {

    }
    public void Shake()
    {
        // Each shake is centred on the position at call time, and the start values are captured
        // again. A shake still running is stopped and keeps its centre.
        StopAllCoroutines();
        if (firstCoroutineCall)
        {
            initialPos = transform.position;
        }
        firstCoroutineCall = true;

        StartCoroutine(ShakeFresco(durationTest, amountTest));
    }

    /// <summary>
    /// Runs one step per call and then starts a new coroutine for the next step. 50 steps fade the
    /// amount from 5 to 0 in a straight line.
    /// </summary>
    public IEnumerator ShakeFresco(float duration, float amount)
    {
        if (firstCoroutineCall)
        {
            initalAmount = amount;
            initalDuration = duration;
            firstCoroutineCall = false;
        }

        if (duration > 0)
        {
            transform.position = new Vector3(initialPos.x + Random.insideUnitCircle.x * amount, initialPos.y + Random.insideUnitCircle.y * amount, initialZ);
            duration = duration - 1f;

            // For example, with 25 of 50 steps left the amount is 2.5.
            amount = Mathf.Lerp(initalAmount, 0, Mathf.InverseLerp(initalDuration, 0, duration));

            // Realtime wait, so the shake still plays while timeScale is 0.
            yield return new WaitForSecondsRealtime(0.001f);

            StartCoroutine(ShakeFresco(duration, amount));
        }
        else
        {
            amount = 0;
            duration = 0;
            // Back on its centre, ready for the next shake.
            transform.position = new Vector3(initialPos.x, initialPos.y, initialZ);
            firstCoroutineCall = true;
        }
    }
}
