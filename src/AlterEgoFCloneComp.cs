/*
 * A pooled feint clone that, while active, turns its pivot toward its target and feeds the
 * animator its offset from that target. Enabling it replays its reappear effect and sound.
 * LaunchDisapear deactivates an inactive clone at once. For an active clone it waits a random 0 to
 * 0.5 s, plays the disappear effect and sound, marks the clone disabled, and deactivates it 1.5 s
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlterEgoFCloneComp : Detectable
{
    public AiDirectionFinder_Comp directionFinder;
    public Animator anim;
    public Transform pivot;
    public AlterEgoDisappearFX disapearFX;
    public AudioSource disappearSound;
    public AudioSource reappearSound;

    private Transform target;
    public Transform Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
        }
    }
    [HideInInspector] public bool dispo = true;

    private void OnEnable()
    {
        disapearFX.Reappear();
        reappearSound.Play();
    }

    private void Update()
    {
        RotateToTarget();
        EnableAnimations();
    }

    private void RotateToTarget()
    {
        // A clone spawned after the boss lost its target has none to face.
        if (target == null)
        {
            return;
        }
        Vector3 diff = Target.position - pivot.transform.position;
        // This is the angle of the offset in degrees: a target straight above gives 90, and one
        // straight to the left gives 180.
        float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        pivot.transform.rotation = Quaternion.Euler(0, 0, rotationZ);
    }

    private void EnableAnimations()
    {
        if (target != null)
        {
            anim.SetFloat("targetX", target.position.x - this.transform.position.x);
            anim.SetFloat("targetY", target.position.y - this.transform.position.y);
        }
    }

    public void SetTarget(Transform tar)
    {
        this.Target = tar;
    }

    public void LaunchDisapear()
    {
        if(this.gameObject.activeSelf)
        {
            StartCoroutine(DeactivateDelay());
        }
        else
        {
            this.Detected = false;
            this.disabled = false;
            this.gameObject.SetActive(false);
        }
    }

    IEnumerator DeactivateDelay()
    {
        // The random wait staggers clones removed together, so they do not all vanish at the same
        // moment.
        yield return new WaitForSeconds(Random.Range(0f, 0.5f));
        this.disapearFX.Disappear();
        disappearSound.Play();
        this.disabled = true;
        yield return new WaitForSeconds(1.5f);
        // The flags are cleared as for an inactive clone, so a reused clone can be scanned again.
        this.Detected = false;
        this.disabled = false;
        this.gameObject.SetActive(false);
    }
}
