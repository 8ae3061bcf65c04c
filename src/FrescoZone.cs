/*
 * A pickup zone for one fresco part: pressing A inside it counts the part and starts the unlock
 * animation and sound, then unlocks the part and opens the fresco view at its x. Once the part is
 * taken, the zone ignores further presses and its inZone flag stops changing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrescoZone : MonoBehaviour
{
    public AudioSource audioSource;
    public FrescoComponent frescoComponent;

    public PlayerComponent playerComponent;
    PlayerActionsObject playerActionsObjectFrescoZone;

    public Animator pressA_Anim;
    public Animator newFrescoPartUnlockedAnim;

    bool inZone;
    bool frescoObtained;

    [Header("Index : 0-based!")]
    [Range(0, 7)]
    public int frescoPartIndex;

    void Start()
    {
        playerActionsObjectFrescoZone = playerComponent.playerActionsObject;
    }
    void Update()
    {
        if (inZone && Input.GetButtonDown(playerActionsObjectFrescoZone.AButton) && !frescoObtained)
        {
            FrescoDataStorageComponent.numberFrescoPartsObtained++;
            Debug.Log("Part " + frescoPartIndex + " of the fresco was obtained !");
            frescoObtained = true;
            newFrescoPartUnlockedAnim.SetTrigger("Unlocked");
            StartCoroutine(ShowFresco());
            audioSource.Play();
        }
    }

    /// <summary>
    /// Real-time waits are needed because opening the fresco sets the time scale to 0, which would
    /// stall a scaled wait; the Out trigger fires 3.6 seconds after the press.
    /// </summary>
    IEnumerator ShowFresco()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        UnlockFrescoPart(frescoPartIndex);

        yield return new WaitForSecondsRealtime(3.5f);
        newFrescoPartUnlockedAnim.SetTrigger("Out");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!frescoObtained)
            {
                inZone = true;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!frescoObtained)
            {
                inZone = false;
            }
        }
    }

    public void UnlockFrescoPart(int index)
    {
        // index must be inside both the possession list and frescoParts; the part's x is read
        // twice, once to centre the view and once to store it for later openings.
        FrescoDataStorageComponent.frescoPartPossessedByPlayer[index] = true;
        frescoComponent.ShowFresco(frescoComponent.frescoParts[index].transform.localPosition.x);
        FrescoDataStorageComponent.lastFrescoPartObtainedTransformX = frescoComponent.frescoParts[index].transform.localPosition.x;
    }
}
