/*
 * Tags an object with a detection type, title and description, and bounces its two analyse spots
 * when BounceAnalyseSpots is called. Start records their local offsets; each Update rebuilds three
 * targets per spot from the current transform, then eases the spots through the stages with
 * SmoothDamp. LaunchReset disables detection and clears both flags a second later.
 */
using System.Collections;
using UnityEngine;

public class Detectable : MonoBehaviour {
    public detectableType type;
    public Transform analyseSpot, bottomAnalyseSpot;

    protected bool detected, disabled;
    Vector3 dirFromBotToTop;
    Vector3 botPosFromDetectable, topPosFromDetctable;
    Vector3[] topBouncePos, botBouncePos;
    Vector3 refTopPointPos, refBotPointPos;
    bool[] bounceSteps;
    bool shouldBounce;

    public float bounceForce = 2, bounceTime = 0.02f;

    public string title = "Title", description = "Description";
    public enum detectableType { Animal, Enemy, People, AlterEgo, Wonder, Trigger, AlterEgoClone, Collectible }

    void Start() {
        HeritedStart();
    }

    protected void HeritedStart() {
        SetLocalSpotLocalPos();
    }
    protected void HeritedUpdate() {
        SetBouncePoints();
        BouncingAnalysePoints();
    }

    void Update() {
        HeritedUpdate();
    }

    public bool Detected {
        get { return detected; }
        set { detected = value; }
    }

    public bool Disabled {
        get { return disabled; }
        set { disabled = value; }
    }

    public void BounceAnalyseSpots() {
        // Stages are enabled one after another and earlier flags stay true, so
        // BouncingAnalysePoints tests the latest stage first.
        bounceSteps = new bool[] { true, false, false };
        shouldBounce = true;

    }

    protected void BouncingAnalysePoints() {
        if (!shouldBounce)
            return;

        // Final stage settles on the rest targets at half bounceTime; bouncing ends once the top
        // spot is within 0.1 of rest.
        if (bounceSteps[2]) {
            BounceSmoothDamp(topBouncePos[2], bounceTime * 0.5f, botBouncePos[2], bounceTime * 0.5f);
            if ((Vector3.Distance(analyseSpot.position, topBouncePos[2]) < 0.1f)) {
                shouldBounce = false;
            }
        } else if (bounceSteps[1]) {
            // Pulls back past rest with a much shorter time: 0.02 * 0.07 = 0.0014 seconds by
            // default.
            BounceSmoothDamp(topBouncePos[1], bounceTime * 0.07f, botBouncePos[1], bounceTime * 0.07f);
            if ((Vector3.Distance(analyseSpot.position, topBouncePos[1]) < 0.1f)) {
                bounceSteps[2] = true;

            }
        }
        else if (bounceSteps[0]) {
            BounceSmoothDamp(topBouncePos[0], bounceTime, botBouncePos[0], bounceTime);
            if ((Vector3.Distance(analyseSpot.position, topBouncePos[0]) < 0.1f)) {
                bounceSteps[1] = true;

            }
        }
            
    }

    void BounceSmoothDamp(Vector3 targetTop,float timeTop, Vector3 targetBot,float timeBot) {
        analyseSpot.position = Vector3.SmoothDamp(analyseSpot.position, targetTop, ref refTopPointPos, timeTop);
        bottomAnalyseSpot.position = Vector3.SmoothDamp(bottomAnalyseSpot.position, targetBot, ref refBotPointPos, timeBot);

    }

    protected void SetLocalSpotLocalPos() {
        topPosFromDetctable = analyseSpot.localPosition;
        botPosFromDetectable = bottomAnalyseSpot.localPosition;

    }

    protected void SetBouncePoints() {
        // transform.position cancels out, so this is the normalized difference of the offsets,
        // e.g. top (0,1,0) and bottom (0,-1,0) give (0,1,0).
        dirFromBotToTop = ((transform.position + topPosFromDetctable) - (transform.position + botPosFromDetectable)).normalized;
        // Top targets are rest plus 2, minus 1, then rest along that direction when bounceForce is
        // 2; the bottom array mirrors them, going minus 2, plus 1, then rest.
        topBouncePos = new Vector3[3] { transform.position + topPosFromDetctable + dirFromBotToTop * bounceForce, transform.position + topPosFromDetctable + dirFromBotToTop * -(bounceForce * 0.5f), transform.position + topPosFromDetctable };
        botBouncePos = new Vector3[3] { transform.position + botPosFromDetectable + dirFromBotToTop * -bounceForce, transform.position + botPosFromDetectable + dirFromBotToTop * (bounceForce * 0.5f), transform.position + botPosFromDetectable };

        Debug.DrawLine(transform.position + topPosFromDetctable, topBouncePos[0], Color.blue);
        Debug.DrawLine(transform.position + topPosFromDetctable, topBouncePos[1], Color.green);

    }

    public void LaunchReset() {
        disabled = true;
        StartCoroutine(DelayBeforeReset());
    }

    IEnumerator DelayBeforeReset()
    {
        // Detection stays disabled for this second before both flags clear.
        yield return new WaitForSeconds(1f);
        disabled = false;
        detected = false;
    }

}
