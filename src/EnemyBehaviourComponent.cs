using System.Collections;
using UnityEngine;

/// <summary>
/// Base AI of the regular enemies, built like AlterEgoBehaviour without its abilities, anger and
/// fight reset. Subclasses add their distance rules in AnalysePositions and say where waiting
/// takes them in WaitAction.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class EnemyBehaviourComponent : Attackable
{
    #region Serialize Fields
    //Scriptable Object.
    public EnemyBehaviourObject behaviour;

    Transform target;

    //Components.
    public Rigidbody2D body;
    public GameObject pivot;
    public GameObject attaque;
    public SpriteRenderer sprite;
    public Animator anim;

    //Sounds.
    public AudioSource attackingSound, dashSound, paradeSound;

    //For IA.
    public AiDirectionFinder_Comp directionFinder;
    public Transform resetPoint;

    public SimulatedForceComponent addedForce;
    #endregion

    #region Private Fields
    Vector2 dirToTarget;

    protected EnemyBehaviourObject lastBehaviour;
    protected float distToPlayer;

    bool stunned, dead, blocking, attacking;
    protected bool canBlock = true;

    //Values that make randomness.
    float numberOfWait;
    protected float waitUtility, attackUtility, fleeUtility, moveTowardutility, blockUtility;

    //Mental Health Management
    float pressure; //Affect linearly some IA behvaviours and the action threshold.
    float lethality; //Affect linearly some IA behvaviours.
    bool hurtedPlayer;

    PlayerComponent currentPlayer;

    protected bool canDash = true;
    //The enemy's own movement; pushes from addedForce are added on top.
    protected Vector2 moveDir;

    [HideInInspector]
    public float scaleOnOne;
    bool inAction;
    #endregion

    #region Properties
    public bool EnemyWhoHurtPlayer
    {
        get { return hurtedPlayer; }
        set { hurtedPlayer = value; }
    }
    #endregion

    #region Start & Update
    void Start()
    {
        HeritedStart();
        // Set here too so a hit landing before the first engagement can read the thresholds.
        lastBehaviour = behaviour;
        // The first decision starts from wait's base utility too, not from an all-zero field.
        ResetUtilities();
    }

    void Update()
    {
        HeritedUpdate();
        // While disengaged, the enemy only applies the leftover velocity and animates.
        if (Target != null)
        {
            UpdateTarget();
            DetectOrientation();

            // DetectOrientation may have disengaged.
            if (!inAction && !stunned && Target != null)
            {
                ChooseAction();
                inAction = true;
            }
        }

        body.velocity = moveDir + addedForce.Force2D;
        Animations();
    }
    #endregion

    #region Animation & Orientation
    public void Animations()
    {
        if (Target != null)
        {
            anim.SetFloat("targetX", Target.position.x - transform.position.x);
            anim.SetFloat("targetY", Target.position.y - transform.position.y);
        }

        anim.SetFloat("speed", body.velocity.magnitude);
        anim.SetBool("stunned", stunned);
    }

    void DetectOrientation()
    {
        dirToTarget = Target.position - pivot.transform.position;
        float rot_z = Mathf.Atan2(dirToTarget.y, dirToTarget.x) * Mathf.Rad2Deg;
        // The pivot is frozen during actions so attacks keep their aim.
        if (!inAction)
        {
            pivot.transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
        }

        distToPlayer = Vector2.Distance(transform.position, Target.position);

        if (distToPlayer >= 100f)
        {
            Disengage();
            Debug.Log("disengaged");
            return;
        }

        // The offset point lies one unit along the target's up axis, so this falls between -1
        // (the enemy is on the target's front) and 1 (its back).
        float distToTargetFront = Vector2.Distance(transform.position, Target.position + Target.up);
        scaleOnOne = distToTargetFront - distToPlayer;

        lastBehaviour = behaviour;
        directionFinder.SetValues(lastBehaviour.width, lastBehaviour.range, lastBehaviour.concernedColliders);
    }
    #endregion

    #region Decision Function
    /// <summary>
    /// Adds the utilities that depend on the distance to the player. The base adds nothing.
    /// </summary>
    protected virtual void AnalysePositions()
    {

    }

    void ChooseAction()
    {
        AnalysePositions();

        // Pressure grows by pressureOverTime on every decision, not every frame.
        UpdatePressureSensitivity();
        // Consecutive waits build numberOfWait through Impulsivity, which pushes attack and
        // move-toward upward. Any non-wait action sets it back to zero.
        attackUtility += numberOfWait;
        moveTowardutility += numberOfWait;

        waitUtility *= lastBehaviour.patience;
        attackUtility *= lastBehaviour.aggressitvity;
        fleeUtility *= lastBehaviour.fear;
        moveTowardutility *= lastBehaviour.aggressitvity;
        blockUtility *= lastBehaviour.fear;

        // Starting at zero means negative utilities are never selected, and with >= a later action
        // wins a tie.
        int indexAction = 0;
        float max_value = 0;
        float[] utilities = new float[5] { waitUtility, attackUtility, fleeUtility, moveTowardutility, blockUtility };
        for (int i = 0; i < utilities.Length; i++)
        {
            if (utilities[i] >= max_value)
            {
                max_value = utilities[i];
                indexAction = i;
            }
        }

        if (indexAction == 0)
        {
            ClassicActionBegin(1);
            WaitAction();
        }
        else if (indexAction == 1)
        {
            AttackActionBegin(0);
        }
        else if (indexAction == 2)
        {
            ClassicActionBegin(0);
            FleeAction();
        }
        else if (indexAction == 3)
        {
            ClassicActionBegin(0);
            MoveTowardAction();
        }
        else if (indexAction == 4)
        {
            BlockActionBegin(0);
        }

        ResetUtilities();
    }

    public void ResetUtilities()
    {
        waitUtility = 1f;
        attackUtility = 0;
        fleeUtility = 0;
        moveTowardutility = 0;
        blockUtility = 0;
    }
    #endregion

    #region Behaviours
    /// <summary>
    /// 1 adds to the run of waits, 0 ends it.
    /// </summary>
    public void ClassicActionBegin(int shouldAddWait)
    {
        numberOfWait = shouldAddWait == 1 ? numberOfWait + Impulsivity() : 0;
    }

    /// <summary>
    /// Where waiting takes the enemy. The base does nothing.
    /// </summary>
    public virtual void WaitAction()
    {

    }

    public void AttackActionBegin(int shouldAddWait)
    {
        ClassicActionBegin(shouldAddWait);

        attacking = true;
        moveDir = Vector2.zero;

        // Within 2 units, or with no dash ready, the enemy strikes in place; otherwise it dashes
        // in. Either clip ends the action.
        if (distToPlayer <= 2f || !canDash)
        {
            anim.SetTrigger("attack");
        }
        else if (canDash)
        {
            anim.SetTrigger("prepareDash");
        }
    }

    public virtual void ActivateStoppedAttack()
    {
        moveDir = Vector2.zero;
        attaque.SetActive(true);
    }
    public virtual void ActivateAttack()
    {
        attaque.SetActive(true);
    }
    public void DeactivateAttack()
    {
        attaque.SetActive(false);
    }
    public virtual void AttackActionEnd()
    {
        attacking = false;
        ClassicActionEnd();
        // Flee utility added after a strike is kept for the next decision, favouring a retreat.
        fleeUtility += 3;
    }

    public void BlockActionBegin(int shouldAddWait)
    {
        ClassicActionBegin(shouldAddWait);

        blocking = true;
        moveDir = Vector2.zero;
        anim.SetTrigger("parade");
        // Blocking disables further blocks until BlockActionEnd and then blockCooldown seconds
        // have passed.
        canBlock = false;
    }

    public void BlockActionEnd()
    {
        ClassicActionEnd();
        blocking = false;
        StartCoroutine(BlockingDelay());
    }

    IEnumerator BlockingDelay()
    {
        yield return new WaitForSeconds(lastBehaviour.blockCooldown);
        canBlock = true;
    }

    public void MoveTowardAction()
    {
        moveDir = directionFinder.GetFrontDirection().normalized * lastBehaviour.walkSpeed * Time.fixedDeltaTime;
    }

    public void DashAction()
    {
        anim.SetTrigger("dash");
        moveDir = directionFinder.GetFrontDirection().normalized * lastBehaviour.dashSpeed * Time.fixedDeltaTime;
    }

    public virtual void DashActionEnd()
    {
        attacking = false;
        attackUtility += 1;
        moveDir = Vector2.zero;
        // Dash goes on cooldown after every dash attack, for dashCooldown seconds.
        canDash = false;
        StartCoroutine(DashDelay());
        inAction = false;
    }

    IEnumerator DashDelay()
    {
        yield return new WaitForSeconds(lastBehaviour.dashCooldown);
        canDash = true;
    }

    public void FleeAction()
    {
        // A flee uses the dash as a back-dash when one is ready; otherwise the enemy walks back at
        // 1.5× walk speed.
        anim.SetTrigger("flee");
        if (lastBehaviour.canDash && canDash)
        {
            moveDir = directionFinder.GetBackDirection().normalized * lastBehaviour.dashSpeed * Time.fixedDeltaTime;
            canDash = false;
            StartCoroutine(DashDelay());
        }
        else
        {
            moveDir = directionFinder.GetBackDirection().normalized * (lastBehaviour.walkSpeed * 1.5f) * Time.fixedDeltaTime;
        }
    }

    public void FleeActionEnd()
    {
        moveDir = Vector2.zero;
        ClassicActionEnd();
    }

    public void ClassicActionEnd()
    {
        inAction = false;
    }
    #endregion

    #region Respond With Target
    void UpdateTarget()
    {
        Target = currentPlayer.playerActionsObject.pivotTransform;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The enemy engages only when it has no target, so a second player entering the trigger is
        // ignored.
        if (coll.gameObject.GetComponent<PlayerComponent>() != null && Target == null)
        {
            if (dead || coll.GetComponent<PlayerComponent>().IsDead())
            {
                return;
            }

            currentPlayer = coll.GetComponent<PlayerComponent>();
            coll.GetComponent<EnemiesEngagedContainer>().AddEnemy(this);
            Target = currentPlayer.playerActionsObject.pivotTransform;
        }
    }

    public void Disengage()
    {
        currentPlayer.GetComponent<EnemiesEngagedContainer>().RemoveEnemy(this);
        currentPlayer = null;
        Target = null;
        moveDir = Vector2.zero;
    }
    #endregion

    #region Defense Magement
    public virtual void LaunchStunDelay()
    {
        // Clears cooldown coroutines too, so KnockBack re-enables dash and block.
        StopAllCoroutines();
        attaque.SetActive(false);
        stunned = true;
        anim.SetTrigger("stun");
        canBlock = false;
        moveDir = Vector2.zero;
        // Knockback pushes directly away from the target through addedForce.
        addedForce.Force2D = -dirToTarget.normalized * 5f;
        attacking = false;
        StartCoroutine(KnockBack(0.2f, 0.8f));
    }

    IEnumerator KnockBack(float dashOutTime, float stunnedTime)
    {
        // Marks the enemy as busy so no action is chosen until the knockback ends.
        inAction = true;
        blocking = false;
        canBlock = true;
        canDash = true;
        yield return new WaitForSeconds(dashOutTime);
        moveDir = Vector2.zero;
        yield return new WaitForSeconds(stunnedTime);
        inAction = false;
        stunned = false;
    }

    /// <summary>
    /// A hit on a block only sounds the parade. Below the vulnerability threshold a hit stresses
    /// and pushes back the enemy; at or above it the hit defeats it.
    /// </summary>
    public override void Attacked()
    {
        if (dead)
        {
            return;
        }
        if (blocking)
        {
            paradeSound.Play();
            return;
        }

        StopAllCoroutines();
        attaque.SetActive(false);
        moveDir = Vector2.zero;
        attacking = false;
        stunned = false;

        if (pressure < lastBehaviour.vulnerabilityThreshold)
        {
            canBlock = false;
            anim.SetTrigger("hurt");
            addedForce.Force2D = -dirToTarget.normalized * 15f;
            StartCoroutine(KnockBack(0.4f, 0.1f));

            pressure += lastBehaviour.pressureBoost;
            // A hit adds flee utility for the next decision, before the fear multiplier.
            fleeUtility += 4;

            // Lethality rises only if the enemy hurt the player since its last hit, counted once.
            if (hurtedPlayer)
            {
                lethality += lastBehaviour.lethalityBoost;
                hurtedPlayer = false;
            }
        }
        else
        {
            // Setting inAction keeps Update from choosing a new action.
            inAction = true;
            if (currentPlayer != null)
            {
                currentPlayer.GetComponent<EnemiesEngagedContainer>().RemoveEnemy(this);
            }
            currentPlayer = null;
            Target = null;
            anim.SetTrigger("dead");
            dead = true;
            disabled = true;
        }
    }

    public virtual void Death()
    {

    }
    #endregion

    #region Mental Health Magement
    void UpdatePressureSensitivity()
    {
        pressure += lastBehaviour.pressureOverTime;
        // Pressure is capped at 100 - patience.
        if (pressure > 100 - lastBehaviour.patience)
        {
            pressure = 100 - lastBehaviour.patience;
        }
    }

    public float Pressure
    {
        get { return pressure; }
    }

    public bool HasPassedPressureThreshold
    {
        // At the threshold, as Attacked defeats the enemy there.
        get { return lastBehaviour != null && pressure >= lastBehaviour.vulnerabilityThreshold; }
    }

    public bool HasPassedLethalityThreshold
    {
        get { return lastBehaviour != null && lethality > lastBehaviour.lethalityThreshold; }
    }
    #endregion

    #region Misc Functions
    public float Impulsivity()
    {
        // Both bounds are the same value, so this is deterministic: pressure * 0.01 - 0.02.
        return Random.Range((pressure * 0.01f) - 0.02f, (pressure * 0.01f) - 0.02f);
    }

    public override void IsHitFXTrigger()
    {
        StartCoroutine(IsHitFX(6));
    }

    public IEnumerator IsHitFX(int blinks)
    {
        for (int i = 1; i <= blinks; i++)
        {
            sprite.material.SetFloat("_Blink", 1f);
            yield return new WaitForSeconds(0.006f * blinks);
            sprite.material.SetFloat("_Blink", 0f);
            yield return new WaitForSeconds(0.006f * blinks);
        }
    }

    public Transform Target
    {
        get { return target; }
        set { target = value; }
    }

    public bool MakeTargetInDanger
    {
        get
        {
            if (lastBehaviour == null || Target == null)
            {
                return false;
            }
            // The target counts as in danger whenever the enemy is within its preferred distance,
            // even when idle.
            return attacking || distToPlayer <= lastBehaviour.likeDistanceToPlayer;
        }
    }
    #endregion
}
