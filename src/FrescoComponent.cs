/*
 * Runs the fresco view: the select button opens it, and select or B closes it, with each change
 * raising its event and setting the time scale to 0 or 1. While the view is open, left stick input
 * moves transformTarget and camFresco eases toward it each frame, both bounded to -2375..8425 on
 * x. Which parts show comes from FrescoDataStorageComponent's static possession list, read again
 * at each opening.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;

public class FrescoComponent : MonoBehaviour
{
    [Header("Components")]
    public PlayerComponent playerComponent;
    PlayerActionsObject playerActionsObjectFresco;

    public GameObject fresco;
    public GameObject camFresco;
    public GameObject unlockText;
    
    [Header("Variables")]
    public bool frescoShown;
    public float parallaxSpeed;
    Vector3 frescoInitialPos;
    [Range(0f, 1f)]
    public float parallaxDeadZone;
    [Range(0f, 1f)]
    public float parallaxSmoothness;

    public int frescoNumberOfPartsObtained;

    [Header("UI")]
    public RectTransform transformFrescoParts;
    public RectTransform transformTarget;
    public Text numberOfPartsObtainedText;

    [Header("Events")]
    public GameEvent frescoShownEvent;
    public GameEvent frescoHideEvent;

    [Header("Sounds")]
    public AudioSource frescoUnlocked;

    [Header("GameObjects")]
    public List<GameObject> frescoParts = new List<GameObject>();

    void Start()
    {
        playerActionsObjectFresco = playerComponent.playerActionsObject;
    }

    private void Update()
    {
        // The unlock text sits 350 units left of the last obtained part's x.
        unlockText.transform.localPosition = new Vector3(FrescoDataStorageComponent.lastFrescoPartObtainedTransformX - 350, unlockText.transform.localPosition.y, unlockText.transform.localPosition.z);

        if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            ChangeSpeed(true);
        }
        if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            ChangeSpeed(false);
        }
        // Clamped after the keypad change, so the speed used this frame stays within 0..100.
        parallaxSpeed = Mathf.Clamp(parallaxSpeed, 0f, 100f);
        // Keeps the physics step in proportion to the time scale; while the fresco is open the
        // scale is 0, so the step is set to 0 too.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        camFresco.SetActive(frescoShown);

        numberOfPartsObtainedText.text = FrescoDataStorageComponent.numberFrescoPartsObtained.ToString();

        // The else-if chain lets one press either open or close the view, never both in the same
        // frame.
        if (Input.GetButtonDown(playerActionsObjectFresco.SelectButton) && !frescoShown)
        {
            Debug.Log("ShowFresco");
            ShowFresco(FrescoDataStorageComponent.lastFrescoPartObtainedTransformX);
        }
        else if (Input.GetButtonDown(playerActionsObjectFresco.SelectButton) && frescoShown)
        {
            HideFresco();
        }
        else if (Input.GetButtonDown(playerActionsObjectFresco.BButton) && frescoShown)
        {
            HideFresco();
        }

        if (frescoShown)
        {
            FrescoParallax();
        }
    }

    void ChangeSpeed(bool shouldGoFaster)
    {
        if (shouldGoFaster)
        {
            parallaxSpeed += 3f;
        }
        if (!shouldGoFaster)
        {
            parallaxSpeed -= 3f;
        }
    }

    public void ShowFresco(float camX)
    {
        frescoShownEvent.Raise();
        frescoShown = true;
        Time.timeScale = 0f;
        fresco.SetActive(true);
        // Only x comes from camX; with -2375, the stored default, the view opens at the left
        // bound.
        transformTarget.localPosition = new Vector3(camX, camFresco.transform.localPosition.y, camFresco.transform.localPosition.z);

        // Indexes the static possession list by part index, so it must hold at least as many
        // entries as frescoParts.
        for (int i = 0; i < frescoParts.Count; i++)
        {
            if (FrescoDataStorageComponent.frescoPartPossessedByPlayer[i])
            {
                frescoParts[i].SetActive(true);
            }
            else
            {
                frescoParts[i].SetActive(false);
            }

        }
    }

    void HideFresco()
    {
        frescoHideEvent.Raise();
        fresco.SetActive(false);
        frescoShown = false;
        Time.timeScale = 1f;
    }

    void FrescoParallax()
    {
        // No delta time is used here, so the easing still runs at time scale 0: each frame closes
        // parallaxSmoothness of the gap, e.g. 0.1 moves x from 0 to 100 toward a target of 1000.
        camFresco.transform.localPosition = new Vector3(
            Mathf.Lerp(
                camFresco.transform.localPosition.x,
                transformTarget.anchoredPosition.x,
                parallaxSmoothness),
            82,
            -2200
        );

        if (camFresco.transform.localPosition.x < -2375)
        {
            camFresco.transform.localPosition = new Vector3(-2375f, camFresco.transform.localPosition.y, camFresco.transform.localPosition.z);
        }
        if (camFresco.transform.localPosition.x > 8425)
        {
            camFresco.transform.localPosition = new Vector3(8425f, camFresco.transform.localPosition.y, camFresco.transform.localPosition.z);
        }

        // The target moves only past the dead zone and only while still inside the bounds, so one
        // step can carry it slightly past a bound; the camera clamp above keeps the view inside.
        if ((Input.GetAxisRaw(playerActionsObjectFresco.LeftJoyHori) < -parallaxDeadZone && transformTarget.anchoredPosition.x > -2375) || (Input.GetAxisRaw(playerActionsObjectFresco.LeftJoyHori) > parallaxDeadZone && transformTarget.anchoredPosition.x < 8425))
        {
            transformTarget.anchoredPosition += new Vector2(Input.GetAxisRaw(playerActionsObjectFresco.LeftJoyHori) * parallaxSpeed, 0);
        }
    }

    void AddFrescoPart(GameObject frescoPart)
    {
        frescoParts.Add(frescoPart);
    }
}
