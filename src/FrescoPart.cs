/*
 * Each frame, a fresco part mirrors its static ownership flag into the Animator once its intro has
 * played, and hides its particles and mesh when it is farther than margeOptimization on x from the
 * optimization object. It plays its intro once, when it is within margePlayAnim while the fresco
 * is shown. All state is read from FrescoDataStorageComponent by frescoPartIndex, so that index
 * must be inside those lists.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(FrescoPartAnimations))]

public class FrescoPart : MonoBehaviour
{
    [Header("Variables")]
    public bool possessedByPlayer;
    public bool hasPlayedAnim;

    public int frescoPartIndex;

    [Header("Components")]
    public Animator anim;
    public FrescoPartHolder frescoPartHolder;
    public MeshRenderer mesh;
    public FrescoComponent frescoComponent;

    [Header("GameObjects")]
    public GameObject particles;
    public GameObject optimization;

    private void Update()
    {
        if (FrescoDataStorageComponent.frescoPartHasPlayedAnim[frescoPartIndex])
        {
            anim.SetBool("isActivated", FrescoDataStorageComponent.frescoPartPossessedByPlayer[frescoPartIndex]);
        }

        // Culled outside the margin on either side, once the part is owned and its intro played.
        if ((this.transform.position.x > optimization.transform.position.x + frescoPartHolder.margeOptimization || this.transform.position.x < optimization.transform.position.x - frescoPartHolder.margeOptimization) && FrescoDataStorageComponent.frescoPartPossessedByPlayer[frescoPartIndex] && FrescoDataStorageComponent.frescoPartHasPlayedAnim[frescoPartIndex])
        {
            // With a margin of 40 and the optimization object at x 100, the part stays visible
            // only between 60 and 140; a part that is not yet owned or not yet played is left as
            // it is.
            particles.SetActive(false);
            mesh.enabled = false;
        }
        else if (FrescoDataStorageComponent.frescoPartPossessedByPlayer[frescoPartIndex] && FrescoDataStorageComponent.frescoPartHasPlayedAnim[frescoPartIndex])
        {
            particles.SetActive(true);
            mesh.enabled = true;
        }

        if (this.transform.position.x < optimization.transform.position.x + frescoPartHolder.margePlayAnim && this.transform.position.x > optimization.transform.position.x - frescoPartHolder.margePlayAnim)
        {
            if (!FrescoDataStorageComponent.frescoPartHasPlayedAnim[frescoPartIndex])
            {
                if (frescoComponent.frescoShown)
                {
                    PlayAnim();
                }
            }
        }
    }

    public void PlayAnim()
    {
        anim.SetTrigger("In");
        // The flag is static, so the intro does not play again until InitializeList resets it.
        FrescoDataStorageComponent.frescoPartHasPlayedAnim[frescoPartIndex] = true;
    }
}
