/*
 * Drives a 2D duel enemy. Once a living player enters its trigger, it tracks that player each
 * frame, picks a behaviour profile from where it stands relative to the player's facing, and
 * scores nine actions to start the highest. Update calls DetectOrientation, then ChooseAction only
 * while no action holds the inAction lock. Actions set MoveDir, which Update adds to a simulated
 * force to drive the Rigidbody2D, and action-end methods or coroutines release the lock. Pressure
 * and anger grow with hits and time, raise ability scores and trigger milestone breakdowns. Stuns,
 * clashes, hurts, resets and fight end stop all coroutines first, so KnockBack, ResetFight and
 * GoAway set canBlock and canDash back to true themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Attackable supplies HeritedStart, HeritedUpdate and the detected and disabled flags used below.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class AlterEgoBehaviour : Attackable
{
    #region Serialize Fields
    public AlterEgoFeedBacks feedbacks;

    /// <summary>
    /// How many behaviour profiles are in play: one keeps frontBehaviour, two switch between front
    /// and back, and four add sidesBehaviour. DetectOrientation reads it every frame.
    /// </summary>
    public enum SideNumber
    {
        one,
        two,
        four
    }
    public SideNumber sideNumber;

    //Scriptable Objects.
    public AlterEgoBehaviourObject frontBehaviour;
    /// <summary>
    /// Profiles hold speeds, distances, cooldowns, thresholds and personality multipliers, and
    /// lastBehaviour points at whichever one fits the current position.
    /// </summary>
    public AlterEgoBehaviourObject backBehaviour;
    public AlterEgoBehaviourObject sidesBehaviour;

    Transform target;

    //Components.
    public Rigidbody2D body;
    public GameObject pivot;
    public GameObject attaque;
    public AlterEgoDDCloneComp doubleDashClone;
    public SpriteRenderer sprite;
    public Animator anim;
    public GameEvent playerStunnedEvent;
    public GameEvent deathEvent;
    public GameEvent feintUsed;
    public GameEvent feintEnded;
    /// <summary>
    /// Debug text that ChooseAction fills with the weighted scores of each choice; breakdown is
    /// shown by PressureMentalBreak and hidden again when an action ends.
    /// </summary>
    public TextMeshProUGUI stat;
    public TextMeshProUGUI breakdown;


    //Sounds.
    public AudioSource attackingSound;
    public AudioSource dashSound;
    public AudioSource paradeSound;
    public AudioSource blastSound;
    public AudioSource waveSound;
    public AudioSource disappearSound;
    public AudioSource reappearSound;

    //For IA.
    public AiDirectionFinder_Comp directionFinder;
    public DoubleDashAbility dDAbility;
    public FeintAbility feintAbility;
    public BlastAbility blastAbility;

    /// <summary>
    /// How far the target is from this circle (under 4, from 4 to 7, or beyond 7) feeds the block,
    /// feint and blast scores.
    /// </summary>
    public CircleCollider2D cloneCircle;
    public Collider2D bodyCollider;

    //Clash and feint.
    Vector3 hitPlayerPos;
    /// <summary>
    /// During a reset, distance is measured to hitPlayerPos instead of the target;
    /// DetectOrientation slides it along the front direction with SmoothDamp, and refHitPlayerPos
    /// is that call's velocity.
    /// </summary>
    Vector3 refHitPlayerPos;

    /// <summary>
    /// A dummy runs only the inherited update: it skips targeting, deciding, setting velocity and
    /// animating.
    /// </summary>
    public bool isDummy;
    public WaveAbility waveAbility;
    public CircleCollider2D waveCollider;
    public BoxCollider2D dezoomZone;
    public Transform resetPoint;

    /// <summary>
    /// Knockback force that Update adds on top of MoveDir; stuns, clashes and hurts set it.
    /// </summary>
    public SimulatedForceComponent addedForce;
    public AlterEgoDisappearFX disapearFX;
    #endregion

    #region Private Fields
    //Misc.
    Vector2 dirToTarget;

    //Timers & values for movement randomness.
    bool eliptRight;

    /// <summary>
    /// Null until DetectOrientation first runs with a target, and several Add methods return early
    /// while it is null. After a disengage it keeps the last profile.
    /// </summary>
    AlterEgoBehaviourObject lastBehaviour;
    float distToPlayer;
    float rot_z;

    bool stunned;
    bool dead;
    bool blocking;
    /// <summary>
    /// Set by attack and ability actions and cleared by their ends and by hurts; MakeTargetInDanger
    /// reports it.
    /// </summary>
    bool attacking;
    [HideInInspector]
    public bool canBlock = true;

    //Values that make randomness.
    float numberOfWait;
    /// <summary>
    /// Action scores built by ChooseAction and by the public Add methods between choices;
    /// ResetUtilities sets them back to base after each choice.
    /// </summary>
    float waitUtility;
    float attackUtility;
    float fleeUtility;
    float moveTowardutility;
    float blockUtility;
    float dDUtility;
    float feintUtility;
    float blastUtility;
    float waveUtility;

    //Mental Health Management
    float pressure; //Affect linearly some IA behvaviours and the action threshold.
    /// <summary>
    /// Raised by lethalityBoost when a hurt or a finished reset finds hurtedPlayer set. Once it
    /// reaches lethalityThreshold, LaunchResetFight no longer backs off.
    /// </summary>
    float lethality; //Affect linearly some IA behvaviours.
    bool hurtedPlayer;
    bool triggeredLethal;
    bool triggeredVulnerable;
    int nextMileStone;
    /// <summary>
    /// Index into lastBehaviour.mentalMileStones; MentalMileStone advances it up to the last entry,
    /// and nothing in this class lowers it.
    /// </summary>
    int indexCurrentMileStone;

    //Anger Management
    float anger; //It's the speed of wich bothers the IA or not. With a combination of behaviour Scriptable Object and the speed of this stat tick we can achieve various results.

    //Reference to player.
    PlayerComponent currentPlayer;

    //Used to check for can dash in update before the first attack because we get setup values at the end of update but need them to choose what we gonna do.
    bool canDash = true;

    //For animations.
    Vector2 moveDir;

    //Reset Logic.
    [HideInInspector]
    public float scaleOnOne;
    /// <summary>
    /// Lock that keeps Update from choosing a new action. It is set right after ChooseAction and
    /// released by the action-end methods, KnockBack or ResetFight.
    /// </summary>
    bool inAction;
    /// <summary>
    /// True while backing off after LaunchResetFight or leaving after EndTheFight; it keeps
    /// inAction held at action ends and makes distance use hitPlayerPos.
    /// </summary>
    bool isReseting;
    Coroutine eliptDirection;
    [HideInInspector]
    public bool usingAbility;

    //Fight end logic.
    [HideInInspector]
    public bool canDie;

    /// <summary>
    /// Filled in Start in the order double dash, feint, blast, wave; StopAllAbilities walks it, so
    /// Start must have run first.
    /// </summary>
    AlterEgoAbility[] abilities;
    AlterEgoBehaviour save;
    #endregion

    #region Properties
    /// <summary>
    /// Set from outside when this enemy hurts the player; Attacked and ResetFight turn it into
    /// lethality and clear it.
    /// </summary>
    public bool EnemyWhoHurtPlayer
    {
        get
        {
            return hurtedPlayer;
        }
        set
        {
            hurtedPlayer = value;
        }
    }
    #endregion

    #region Start & Update
    /// <summary>
    /// HeritedStart runs first, then the animator controller and every sound's clip are replaced by
    /// the ones in feedbacks.
    /// </summary>
    void Start()
    {
        HeritedStart();
        anim.runtimeAnimatorController = feedbacks.animator;
        attackingSound.clip = feedbacks.attackClip;
        dashSound.clip = feedbacks.dashClip;
        paradeSound.clip = feedbacks.paradeClip;
        blastSound.clip = feedbacks.blastClip;
        waveSound.clip = feedbacks.waveClip;
        disappearSound.clip = feedbacks.disappearClip;
        reappearSound.clip = feedbacks.reappearClip;

        abilities = new AlterEgoAbility[4];
        abilities[0] = dDAbility;
        abilities[1] = feintAbility;
        abilities[2] = blastAbility;
        abilities[3] = waveAbility;
    }

    /// <summary>
    /// The second Target check below is needed because DetectOrientation disengages at 100 units
    /// and clears Target in the same frame. The velocity is written every frame, so MoveDir stays
    /// in force until some action or event changes it.
    /// </summary>
    void Update()
    {
        HeritedUpdate();
        if (isDummy)
        {
            return;
        }

        if (Target != null)
        {
            //Core Function called every frame.
            UpdateTarget();
            DetectOrientation();

            //Getting random action.
            if (!inAction && !stunned && Target != null)
            {
                MentalMileStone();
                ChooseAction();
                inAction = true;


            }
        }

        //Moving.
        body.velocity = MoveDir + addedForce.Force2D;

        //Animating.
        Animations();
    }
    #endregion

    #region Animation & Orientation
    /// <summary>
    /// Feeds the animator the offset to the target, speed, pivot angle and stun state. Without a
    /// target the offset parameters keep their last values.
    /// </summary>
    public void Animations()
    {
        if (Target != null)
        {
            doubleDashClone.Target = Target.transform;

            anim.SetFloat("targetX", Target.position.x - transform.position.x);
            anim.SetFloat("targetY", Target.position.y - transform.position.y);
        }


        anim.SetFloat("speed", body.velocity.magnitude);
        anim.SetFloat("angleToTarget", pivot.transform.eulerAngles.z);
        anim.SetBool("stunned", stunned);
    }

    /// <summary>
    /// Aims the pivot, measures the distance every decision uses and picks this frame's profile,
    /// then pushes its width, range and colliders to the direction finder and its values to each
    /// ability.
    /// </summary>
    void DetectOrientation()
    {
        dirToTarget = Target.position - pivot.transform.position;
        rot_z = Mathf.Atan2(dirToTarget.y, dirToTarget.x) * Mathf.Rad2Deg;
        // While an action runs, the pivot keeps its last angle, so a strike or dash keeps the aim
        // it started with; a launched feint still turns.
        if (!inAction || feintAbility.launched)
        {
            pivot.transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
        }

        if (!isReseting)
        {
            distToPlayer = Vector2.Distance(transform.position, Target.position);
        }
        else
        {
            distToPlayer = Vector3.Distance(transform.position, hitPlayerPos);
            hitPlayerPos = Vector3.SmoothDamp(hitPlayerPos, hitPlayerPos + directionFinder.GetFrontDirection().normalized, ref refHitPlayerPos, 0.5f);
            Debug.DrawLine(pivot.transform.position, hitPlayerPos, Color.white);
        }

        // Beyond 100 units the enemy gives up, and returning here skips the profile update for
        // this frame.
        if (distToPlayer >= 100f)
        {
            Disengage();
            Debug.Log("disengaged");
            return;
        }

        // Target.up is a unit vector, so the difference lies between -1 (enemy straight in front
        // of where the target faces) and 1 (straight behind). For example, an enemy 5 units behind
        // is 6 units from the front point, which gives a scale of 1.
        float distToTargetFront = Vector2.Distance(transform.position, Target.position + Target.up);
        scaleOnOne = distToTargetFront - distToPlayer;

        // One side keeps the front behaviour, two sides pick front or back, and four sides add the
        // sides behaviour.
        if (sideNumber == SideNumber.one)
        {
            lastBehaviour = frontBehaviour;
            directionFinder.SetValues(lastBehaviour.width, lastBehaviour.range, lastBehaviour.concernedColliders);
            SetAbilitiesValues(this, lastBehaviour, body);
        }
        else if (sideNumber == SideNumber.two)
        {
            lastBehaviour = TwoSides(scaleOnOne);
            directionFinder.SetValues(lastBehaviour.width, lastBehaviour.range, lastBehaviour.concernedColliders);
            SetAbilitiesValues(this, lastBehaviour, body);
        }
        else
        {
            lastBehaviour = FourSides(scaleOnOne);
            directionFinder.SetValues(lastBehaviour.width, lastBehaviour.range, lastBehaviour.concernedColliders);
            SetAbilitiesValues(this, lastBehaviour, body);
        }
    }

    /// <summary>
    /// Hands the owner, the current profile and the body to all four abilities each frame, so their
    /// parameters follow profile switches.
    /// </summary>
    void SetAbilitiesValues(AlterEgoBehaviour ae, AlterEgoBehaviourObject obj, Rigidbody2D bd)
    {
        dDAbility.SetValues(ae, obj, bd);
        feintAbility.SetValues(ae, obj, bd);
        blastAbility.SetValues(ae, obj, bd);
        waveAbility.SetValues(ae, obj, bd);

    }
    #endregion

    #region Decision Function
    //Util function for behaviour state in order to choose an action
    public void AddAttackUtility(int amount)
    {
        // The plain Add methods raise a score by the given amount for the next ChooseAction;
        // pressure is raised the same way.
        attackUtility += amount;
    }
    public void AddWaitUtility(int amount)
    {
        waitUtility += amount;
    }
    public void AddFleeUtility(int amount)
    {
        fleeUtility += amount;
    }
    public void AddMoveTowardUtility(int amount)
    {
        moveTowardutility += amount;
    }
    public void AddPressure(int amount)
    {
        pressure += amount;
    }

    /// <summary>
    /// Block bonuses apply only while canBlock is true: 1.5 if the target is between 4 and 7 units
    /// from the clone circle, 1 if no dash is ready, plus the amount. For example, amount 2 at 5
    /// units with no dash gives 4.5.
    /// </summary>
    public void AddBlockUtility(int amount)
    {
        if (Target != null)
        {
            float distToCloneButNotDummy = Vector3.Distance(Target.transform.position, cloneCircle.transform.position);
            if (distToCloneButNotDummy > 4f && distToCloneButNotDummy < 7f && canBlock)
            {
                blockUtility += 1.5f;
            }
        }
        if (!canDash && canBlock)
        {
            blockUtility += 1f;
        }
        if (canBlock)
        {
            blockUtility += amount;
        }
    }
    /// <summary>
    /// Ability scores scale with anger and the profile's sensitivity and stop growing once the
    /// ability is marked used. For example, amount 2, anger 3 and sensitivity 0.5 give 2 × 3 × 0.5
    /// × 0.5 = 1.5, and zero anger adds nothing.
    /// </summary>
    public void AddDDUtility(int amount)
    {
        if (lastBehaviour == null)
        {
            return;
        }
        if (!dDAbility.used)
        {
            dDUtility += amount * (anger * lastBehaviour.angerSensitivity * 0.5f);
        }

    }
    /// <summary>
    /// Counts only when the target is within 4 units of the clone circle; it reads Target's
    /// position, so Target must be set.
    /// </summary>
    public void AddFeintUtility(int amount)
    {
        if (lastBehaviour == null)
        {
            return;
        }
        if (Vector3.Distance(Target.transform.position, cloneCircle.transform.position) < 4f)
        {
            if (!feintAbility.used)
            {
                feintUtility += amount * (anger * lastBehaviour.angerSensitivity * 1f);
            }
        }
    }
    public void AddBlastUtility(int amount)
    {
        if (lastBehaviour == null)
        {
            return;
        }
        if (!blastAbility.used)
        {
            blastUtility += amount * (anger * lastBehaviour.angerSensitivity * 1f);
        }
    }

    public void AddWaveUtility(int amount)
    {
        if (lastBehaviour == null)
        {
            return;
        }
        if (!waveAbility.used)
        {
            waveUtility += amount * (anger * lastBehaviour.angerSensitivity * 0.5f);
        }
    }
    /// <summary>
    /// Returns amount once anger has reached thresh, else 0. For example, with thresh 5 and amount
    /// 2, anger 4 gives 0 and anger 5 gives 2.
    /// </summary>
    public float GetUtilityOnAngerThreshold(float thresh, float amount)
    {
        if (anger >= thresh)
        {
            return amount;
        }
        return 0f;
    }

    /// <summary>
    /// Builds the nine scores from distance, dash readiness, clone distance and anger, adds
    /// pressure over time and the wait streak, weights each score by a profile multiplier and
    /// starts the highest. Update calls it only after DetectOrientation has set lastBehaviour and
    /// while Target is set.
    /// </summary>
    void ChooseAction()
    {

        // Within 1 unit of the liked distance the enemy prefers circling; with liked 5 and a
        // distance of 5.5, wait gets +2 and move gets +1.
        if (distToPlayer > lastBehaviour.likeDistanceToPlayer - 1f && distToPlayer < lastBehaviour.likeDistanceToPlayer + 1f)
        {
            waitUtility += 2;
            moveTowardutility += 1;
        }
        else
        {
            // Farther than that band, the enemy favours closing in, and anger makes a double dash
            // more likely.
            if (distToPlayer > lastBehaviour.likeDistanceToPlayer - 1f)
            {
                moveTowardutility += 3;
                if (!dDAbility.used)
                {
                    dDUtility += anger * lastBehaviour.angerSensitivity * 1.2f;
                }
            }
            else
            {
                if (distToPlayer < lastBehaviour.likeDistanceToPlayer + 1f)
                {
                    if (!canBlock)
                    {
                        fleeUtility += 1.5f;
                    }
                    if (distToPlayer < 3f)
                    {
                        blockUtility += 1;
                        if (!waveAbility.used)
                        {
                            waveUtility += anger * lastBehaviour.angerSensitivity * 1.6f;
                        }
                    }
                }
            }


        }

        float distToClone = Vector3.Distance(Target.transform.position, cloneCircle.transform.position);

        // Dash band: more than 2.5 units away and within distanceToDash, with the profile and
        // cooldown allowing it. Closer in, a plain strike is favoured, and with no dash ready,
        // fleeing and waiting rise too.
        if (lastBehaviour.canDash && distToPlayer <= lastBehaviour.distanceToDash && distToPlayer > 2.5f && canDash)
        {
            attackUtility += 3;

            if (!blastAbility.used)
            {
                blastUtility += anger * lastBehaviour.angerSensitivity * 1f;
            }
        }
        else
        {
            if (distToPlayer <= 2.5f)
            {
                attackUtility += 3f;
                if (!canDash)
                {
                    fleeUtility += 2f;
                    waitUtility += 1f;
                }
            }

        }
        // Being near the clone circle favours the feint and being far from it favours the blast;
        // between 4 and 7 units neither gets anything.
        if (distToClone < 4f)
        {
            if (!feintAbility.used)
            {
                feintUtility += anger * lastBehaviour.angerSensitivity * 1.8f;
            }
        }
        else
        {
            if (distToClone > 7f)
            {
                if (!blastAbility.used)
                {
                    blastUtility += anger * lastBehaviour.angerSensitivity * 1.1f;
                }
            }
        }

        UpdatePressureSensitivity();
        attackUtility += numberOfWait;
        moveTowardutility += numberOfWait;

        // Patience weights wait and feint; aggressitvity weights attack, move, blast and double
        // dash; fear weights flee, block and wave.
        waitUtility *= lastBehaviour.patience;
        attackUtility *= lastBehaviour.aggressitvity;
        fleeUtility *= lastBehaviour.fear;
        moveTowardutility *= lastBehaviour.aggressitvity;
        blockUtility *= lastBehaviour.fear;
        blastUtility *= lastBehaviour.aggressitvity;
        waveUtility *= lastBehaviour.fear;
        feintUtility *= lastBehaviour.patience;
        dDUtility *= lastBehaviour.aggressitvity;

        // Because of >=, ties go to the later entry, and since max_value starts at 0 a zero score
        // can still win. Example: distance 8, liked 5, dash range 10, anger 0, clone 5 units away,
        // all multipliers 1 gives wait 1, attack 3 and move 3, so move (index 3) is chosen.
        int indexAction = 0;
        float max_value = 0;

        float[] utilities = new float[9] { waitUtility, attackUtility, fleeUtility, moveTowardutility, blockUtility, dDUtility, feintUtility, blastUtility, waveUtility };
        for (int i = 0; i < utilities.Length; i++)
        {
            if (utilities[i] >= max_value)
            {
                max_value = utilities[i];
                indexAction = i;
            }
        }

        // Choosing wait lets the wait streak grow; every other choice clears it by passing 0 to
        // its Begin method.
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
        else if (indexAction == 5)
        {
            ClassicActionBegin(0);
            DDAction();
        }
        else if (indexAction == 6)
        {
            ClassicActionBegin(0);
            FeintAction();
        }
        else if (indexAction == 7)
        {
            ClassicActionBegin(0);
            BlastAction();
        }
        else if (indexAction == 8)
        {
            ClassicActionBegin(0);
            WaveAction();
        }

        // Shows the weighted scores of this choice before they are cleared; the last line repeats
        // the HasPassedPressureThreshold test.
        if (lastBehaviour != null)
        {
            stat.text =
                         " att  " + attackUtility.ToString() + "\n" +
                         " wait : " + waitUtility.ToString() + "\n" +
                         " move : " + moveTowardutility.ToString() + "\n" +
                         " flee : " + fleeUtility.ToString() + "\n" +
                         " block : " + blockUtility.ToString() + "\n" +
                         " dd : " + dDUtility.ToString() + "\n" +
                         " feint : " + feintUtility.ToString() + "\n" +
                         " blast : " + blastUtility.ToString() + "\n" +
                         " wave : " + waveUtility.ToString() + "\n" +
                         " stress : " + pressure.ToString() + "\n" +
                         " imp : " + Impulsivity().ToString() + "\n" +
                         " Colère : " + anger.ToString() + "\n" +
                         "  Action : " + inAction.ToString() + "\n" +
                         " blocking : " + blocking.ToString() + "\n" +
                         " can block : " + canBlock.ToString() + "\n" +
                         " can dash : " + canDash.ToString() + "\n" +
                         " can die : " + (pressure >= lastBehaviour.vulnerabilityThreshold).ToString()
                         ;
        }

        // The reset comes last, so scores added after this point, such as the flee bonus in
        // AttackActionEnd or the attack bonus in DashActionEnd, carry into the next choice.
        ResetUtilities();
    }


    /// <summary>
    /// Wait restarts at 1 before its patience multiplier and every other score at 0, which makes
    /// wait the fallback when nothing else scores higher.
    /// </summary>
    public void ResetUtilities()
    {
        waitUtility = 1f;
        attackUtility = 0;
        fleeUtility = 0;
        moveTowardutility = 0;
        blockUtility = 0;
        dDUtility = 0;
        feintUtility = 0;
        blastUtility = 0;
        waveUtility = 0;
    }




    #endregion

    #region Behaviours

    /// <summary>
    /// A positive scale means the enemy is on the target's back half; exactly 0 counts as front.
    /// </summary>
    AlterEgoBehaviourObject TwoSides(float scale)
    {
        if (scale > 0)
        {
            return backBehaviour;
        }
        else
        {
            return frontBehaviour;
        }
    }

    /// <summary>
    /// Front for scale in [-1, -0.25), back for (0.75, 1], sides for the rest. For example, -0.5 is
    /// front, 0.9 is back, and 0 or 0.5 are sides.
    /// </summary>
    AlterEgoBehaviourObject FourSides(float scale)
    {
        if (scale >= -1f && scale < -0.25f)
        {
            return frontBehaviour;
        }
        else if (scale <= 1f && scale > 0.75f)
        {
            return backBehaviour;
        }
        else
        {
            return sidesBehaviour;
        }
    }

    /// <summary>
    /// Passing 1 adds Impulsivity to the wait streak and 0 clears it; any other value leaves it
    /// unchanged.
    /// </summary>
    public void ClassicActionBegin(int shouldAddWait)
    {
        if (shouldAddWait == 1)
        {
            numberOfWait += Impulsivity();
        }
        else if (shouldAddWait == 0)
        {
            numberOfWait = 0;
        }
    }


    public void WaitAction()
    {
        // The enemy circles sideways, and eliptRight, which ChangeEliptDirection flips, picks the
        // side, with true meaning left. Speeds are scaled by Time.fixedDeltaTime: walkSpeed 100
        // with a 0.02 step gives a velocity of 2.
        MoveDir = eliptRight ? directionFinder.GetLeftDirection().normalized * lastBehaviour.walkSpeed * Time.fixedDeltaTime :
            directionFinder.GetRightDirection().normalized * lastBehaviour.walkSpeed * Time.fixedDeltaTime;
    }

    /// <summary>
    /// Marks the enemy as attacking, which MakeTargetInDanger reports, and holds it still while the
    /// clip chosen below plays.
    /// </summary>
    public void AttackActionBegin(int shouldAddWait)
    {
        if (shouldAddWait == 1)
        {
            numberOfWait += Impulsivity();
        }
        else
        {
            if (shouldAddWait == 0)
            {
                numberOfWait = 0;
            }
        }

        attacking = true;
        MoveDir = Vector2.zero;

        // Within 2 units, or with no dash ready, the enemy strikes in place; otherwise it dashes
        // in. Either clip ends the action.
        if (distToPlayer <= 2f || !canDash)
        {
            anim.SetTrigger("attack");
        }
        else
        {
            if (canDash)
            {
                anim.SetTrigger("prepareDash");
            }
        }
    }

    /// <summary>
    /// Switch the attack hitbox on or off; the stopped variant also halts movement for strikes made
    /// in place.
    /// </summary>
    public void ActivateStoppedAttack()
    {
        MoveDir = Vector2.zero;
        attaque.SetActive(true);
    }
    public void ActivateAttack()
    {
        attaque.SetActive(true);
    }
    public void DeactivateAttack()
    {
        attaque.SetActive(false);
    }
    /// <summary>
    /// The flee bonus lands after ChooseAction has reset the scores, so the enemy leans toward
    /// backing off on its next choice.
    /// </summary>
    public void AttackActionEnd()
    {
        attacking = false;
        ClassicActionEnd();
        fleeUtility += 3;
    }

    /// <summary>
    /// While blocking, Attacked stuns the player instead of hurting the enemy; canBlock stays false
    /// until the cooldown started by BlockActionEnd runs out.
    /// </summary>
    public void BlockActionBegin(int shouldAddWait)
    {
        if (shouldAddWait == 1)
        {
            numberOfWait += Impulsivity();
        }
        else
        {
            if (shouldAddWait == 0)
            {
                numberOfWait = 0;
            }
        }
        blocking = true;
        MoveDir = Vector2.zero;
        anim.SetTrigger("parade");
        canBlock = false;
    }

    public void BlockActionEnd()
    {
        ClassicActionEnd();
        blocking = false;

        StartCoroutine(BlockingDelay());
    }

    /// <summary>
    /// Any StopAllCoroutines call kills this cooldown; the stun, clash, hurt, reset and fight-end
    /// paths then set canBlock back to true themselves.
    /// </summary>
    IEnumerator BlockingDelay()
    {
        yield return new WaitForSeconds(lastBehaviour.blockCooldown);
        canBlock = true;
    }

    public void MoveTowardAction()
    {
        Debug.LogWarning("walked");
        MoveDir = directionFinder.GetFrontDirection().normalized * lastBehaviour.walkSpeed * Time.fixedDeltaTime;
    }

    /// <summary>
    /// Moves at dashSpeed along the front direction; DashActionEnd stops the dash and starts its
    /// cooldown.
    /// </summary>
    public void DashAction()
    {
        anim.SetTrigger("dash");
        MoveDir = directionFinder.GetFrontDirection().normalized * lastBehaviour.dashSpeed * Time.fixedDeltaTime;
    }

    /// <summary>
    /// Adds 1 to attack for the next choice. Unlike ClassicActionEnd it ignores usingAbility, so
    /// only a reset keeps the lock held.
    /// </summary>
    public void DashActionEnd()
    {
        attacking = false;
        attackUtility += 1;
        MoveDir = Vector2.zero;
        canDash = false;
        StartCoroutine(DashDelay());
        if (!isReseting)
        {
            inAction = false;
        }
        else
        {
            inAction = true;
        }
        breakdown.enabled = false;
    }
    /// <summary>
    /// Waits the dashCooldown of the profile active when the coroutine starts.
    /// </summary>
    IEnumerator DashDelay()
    {
        yield return new WaitForSeconds(lastBehaviour.dashCooldown);
        canDash = true;
    }

    /// <summary>
    /// When a dash is ready, the enemy backs off at dash speed, spends the dash and starts its
    /// cooldown; otherwise it backs off at 1.5 times walking speed (walkSpeed 100 gives 150 before
    /// time scaling).
    /// </summary>
    public void FleeAction()
    {
        if (lastBehaviour.canDash && canDash)
        {
            MoveDir = directionFinder.GetBackDirection().normalized * lastBehaviour.dashSpeed * Time.fixedDeltaTime;
            anim.SetTrigger("flee");
            canDash = false;
            StartCoroutine(DashDelay());
        }
        else
        {
            MoveDir = directionFinder.GetBackDirection().normalized * (lastBehaviour.walkSpeed * 1.5f) * Time.fixedDeltaTime;
            anim.SetTrigger("flee");
        }
    }

    public void FleeActionEnd()
    {
        MoveDir = Vector2.zero;
        ClassicActionEnd();
    }

    /// <summary>
    /// Restarts the double dash: a run in progress is stopped before launching again.
    /// </summary>
    public void DDAction()
    {

        attacking = true;

        MoveDir = Vector2.zero;
        dDAbility.StopAbility();
        dDAbility.LaunchAbility();
    }

    /// <summary>
    /// Ability actions mark the enemy as attacking, stand still and hand over to the ability's
    /// LaunchAbility.
    /// </summary>
    public void FeintAction()
    {
        attacking = true;

        MoveDir = Vector2.zero;
        feintAbility.LaunchAbility();
    }

    public void BlastAction()
    {

        attacking = true;

        MoveDir = Vector2.zero;
        blastAbility.LaunchAbility();
    }

    public void WaveAction()
    {

        attacking = true;

        MoveDir = Vector2.zero;
        waveAbility.LaunchAbility();
    }

    /// <summary>
    /// The action lock stays on while an ability runs or while resetting.
    /// </summary>
    public void ClassicActionEnd()
    {
        if (!usingAbility)
        {
            inAction = false;
        }
        else
        {
            inAction = true;
        }

        if (isReseting)
        {
            inAction = true;
        }
        // Hides the breakdown text shown by PressureMentalBreak.
        breakdown.enabled = false;

    }
    #endregion

    #region Respond With Target
    /// <summary>
    /// Re-reads the player's pivot each frame; currentPlayer is set whenever Target is, because
    /// engagement sets both and disengage or defeat clears both.
    /// </summary>
    void UpdateTarget()
    {
        Target = currentPlayer.playerActionsObject.pivotTransform;
    }

    /// <summary>
    /// Engages the first living player that enters while no target is held, and later entries are
    /// ignored until Target is cleared. The player must also carry an EnemiesEngagedContainer,
    /// which is told about this enemy.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.GetComponent<PlayerComponent>() != null && Target == null)
        {
            if (dead || coll.GetComponent<PlayerComponent>().IsDead())
            {
                return;
            }

            save = this;

            currentPlayer = coll.GetComponent<PlayerComponent>();

            coll.GetComponent<EnemiesEngagedContainer>().AddEnemy(this);

            Debug.Log(gameObject.name + " added to container");
            Target = currentPlayer.playerActionsObject.pivotTransform;

            // Starts an endless coroutine that flips the circling side every 1–4 seconds (int
            // Random.Range excludes 5). Any StopAllCoroutines call ends it, and so does a new
            // engagement, which starts its own.
            if (eliptDirection != null)
            {
                StopCoroutine(eliptDirection);
            }
            eliptDirection = StartCoroutine(ChangeEliptDirection());

        }
    }

    /// <summary>
    /// The player's container drops this enemy and movement stops; with Target null, Update stops
    /// choosing actions.
    /// </summary>
    public void Disengage()
    {
        currentPlayer.GetComponent<EnemiesEngagedContainer>().RemoveEnemy(this);
        currentPlayer = null;
        Target = null;
        MoveDir = Vector2.zero;
    }

    /// <summary>
    /// Contacts with layer 10 cancel the current movement; the added force is left as it is.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.layer == 10)
        {
            MoveDir = Vector2.zero;
        }
    }

    /// <summary>
    /// Instead of looping, it starts a new copy of itself after each flip and stores the handle, so
    /// StopCoroutine on eliptDirection reaches the live copy.
    /// </summary>
    IEnumerator ChangeEliptDirection()
    {
        yield return new WaitForSeconds(Random.Range(1, 5));
        eliptRight = !eliptRight;
        eliptDirection = StartCoroutine(ChangeEliptDirection());
    }

    #endregion

    #region  Defense Magement

    /// <summary>
    /// Cancels every coroutine, shows the stun clip, pushes the enemy away from the target at
    /// strength 5 and holds it through KnockBack for 0.2 + 0.8 = 1 second.
    /// </summary>
    public void LaunchStunDelay()
    {
        StopAllCoroutines();
        attaque.SetActive(false);
        stunned = true;
        anim.SetTrigger("stun");
        canBlock = false;
        // A reset cut short by the stun is over, as when the enemy is hurt.
        isReseting = false;
        moveDir = Vector2.zero;

        addedForce.Force2D = -dirToTarget.normalized * 5f;

        attacking = false;
        StartCoroutine(KnockBack(0.2f, 0.8f));
    }

    /// <summary>
    /// Works like a stun but without the stun clip: the lock lasts 0.24 seconds and pending scores
    /// are cleared as well.
    /// </summary>
    public void LaunchClashDelay()
    {
        StopAllCoroutines();
        attaque.SetActive(false);
        stunned = true;
        canBlock = false;
        isReseting = false;
        ResetUtilities();
        moveDir = Vector2.zero;

        addedForce.Force2D = -dirToTarget.normalized * 5f;

        attacking = false;
        StartCoroutine(KnockBack(0.24f, 0f));

    }

    /// <summary>
    /// Holds the action lock through both waits and zeroes MoveDir after the push phase. canBlock
    /// and canDash are restored first because the caller's StopAllCoroutines killed their
    /// cooldowns.
    /// </summary>
    IEnumerator KnockBack(float dashOutTime, float stunnedTime)
    {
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
    /// If blocking, the player is stunned. Below the vulnerability threshold the enemy is hurt: it
    /// is knocked back at strength 15 for 0.5 seconds and gains pressure and anger. At or above the
    /// threshold it is defeated, leaves the player's container and raises deathEvent.
    /// </summary>
    public override void Attacked()
    {
        // The defeated enemy is not struck.
        if (dead)
        {
            return;
        }
        if (blocking)
        {
            playerStunnedEvent.Raise();
            paradeSound.Play();
        }
        else
        {

            // For example, with a threshold of 60 and pressure 59.5 the enemy is hurt, and a
            // pressureBoost of 10 takes it to 69.5, so the next unblocked hit defeats it.
            if (pressure < lastBehaviour.vulnerabilityThreshold)
            {
                StopAllCoroutines();
                StopAllAbilities();
                attaque.SetActive(false);
                canBlock = false;
                stunned = false;
                isReseting = false;

                anim.SetTrigger("hurt");

                moveDir = Vector2.zero;
                addedForce.Force2D = -dirToTarget.normalized * 15f;
                StartCoroutine(KnockBack(0.4f, 0.1f));

                pressure += lastBehaviour.pressureBoost;
                anger += lastBehaviour.angerBoost;

                attacking = false;
                AddFleeUtility(4);

                if (!waveAbility.used)
                {
                    waveUtility += (anger * lastBehaviour.angerSensitivity * 1.8f);
                }

                // A player hit since the last hurt or reset raises lethality, which can later make
                // LaunchResetFight add attack score instead of backing off.
                if (hurtedPlayer)
                {
                    lethality += lastBehaviour.lethalityBoost;
                    hurtedPlayer = false;
                }
                Debug.Log("wasn't stressed enough");
            }
            else
            {
                StopAllCoroutines();
                StopAllAbilities();
                MoveDir = Vector2.zero;
                inAction = true;
                currentPlayer.GetComponent<EnemiesEngagedContainer>().RemoveEnemy(this);
                Debug.Log("about to be...");
                currentPlayer = null;
                Target = null;
                stunned = false;
                Debug.Log("...disabled");
                anim.SetTrigger("dead");
                dead = true;
                disabled = true;

                deathEvent.Raise();
            }
        }
    }
    public void Death()
    {

    }


    #endregion

    #region Mental Health Magement
    /// <summary>
    /// Makes the enemy back off to its liked distance. If lethality has reached the threshold, it
    /// only adds 3 to attack for the next choice. It does nothing without a target.
    /// </summary>
    public void LaunchResetFight()
    {
        if (Target == null)
        {
            return;
        }
        if (lethality >= lastBehaviour.lethalityThreshold)
        {
            attackUtility += 3;
            return;
        }
        StopAllCoroutines();
        attaque.SetActive(false);
        isReseting = true;
        ClassicActionBegin(0);
        StartCoroutine(ResetFight());
    }

    /// <summary>
    /// Fixes the target's current position as the measuring point, then branches on the distance at
    /// the start. Farther than liked minus 1, it waits 0.2 seconds and releases; closer, it backs
    /// off at twice walking speed until far enough. Each release restores the lock, block, dash and
    /// reset flags, clears the scores and turns a player hit into lethality.
    /// </summary>
    public IEnumerator ResetFight()
    {
        hitPlayerPos = Target.transform.position;
        Debug.Log(gameObject.name + " is reseting");
        if (distToPlayer > lastBehaviour.likeDistanceToPlayer - 1f)
        {
            yield return new WaitForSeconds(0.2f);

            inAction = false;
            canBlock = true;
            canDash = true;
            isReseting = false;

            Debug.Log(gameObject.name + " finished reseting and was too far");
            ResetUtilities();

            if (hurtedPlayer)
            {
                lethality += lastBehaviour.lethalityBoost;
                hurtedPlayer = false;
            }

            yield break;
        }
        else
        {
            if (distToPlayer < lastBehaviour.likeDistanceToPlayer + 1f)
            {
                // Distance here is to hitPlayerPos, which DetectOrientation keeps moving while
                // isReseting is true; it is checked every 0.15 seconds, so with liked 5 the loop
                // ends once it reads 6 or more.
                while (distToPlayer < lastBehaviour.likeDistanceToPlayer + 1f)
                {
                    MoveDir = directionFinder.GetBackDirection().normalized * (lastBehaviour.walkSpeed * 2f) * Time.fixedDeltaTime;
                    yield return new WaitForSeconds(0.15f);
                }

                inAction = false;
                canBlock = true;
                canDash = true;
                isReseting = false;

                Debug.Log(gameObject.name + " finished reseting and was too close");
                ResetUtilities();

                if (hurtedPlayer)
                {
                    lethality += lastBehaviour.lethalityBoost;
                    hurtedPlayer = false;
                }

                yield break;
            }
            else
            {
                if (distToPlayer < lastBehaviour.likeDistanceToPlayer - 1f && distToPlayer > lastBehaviour.likeDistanceToPlayer + 1f)
                {
                    yield return new WaitForSeconds(0.1f);

                    inAction = false;
                    canBlock = true;
                    canDash = true;
                    isReseting = false;
                    Debug.Log(gameObject.name + " finished reseting and was at good distance");
                    ResetUtilities();

                    if (hurtedPlayer)
                    {
                        lethality += lastBehaviour.lethalityBoost;
                        hurtedPlayer = false;
                    }

                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per choice, adding pressureOverTime and capping pressure at 100 minus patience.
    /// With patience 20 the cap is 80, so a vulnerability threshold above 80 can only be reached
    /// through hits.
    /// </summary>
    void UpdatePressureSensitivity()
    {
        pressure += lastBehaviour.pressureOverTime;
        if (pressure > 100 - lastBehaviour.patience)
        {
            pressure = 100 - lastBehaviour.patience;
        }
    }

    /// <summary>
    /// Within 14 units it rolls an integer from 1 to 99 and fires when the roll is below pressure,
    /// adding pressure as attack score and showing the breakdown text. Pressure 30 fires on rolls 1
    /// to 29, which is 29 chances in 99.
    /// </summary>
    public void PressureMentalBreak()
    {
        if (Target == null)
        {
            return;
        }
        if (Vector3.Distance(transform.position, Target.position) > 14)
        {
            return;
        }
        float roll = UnityEngine.Random.Range(1, 100);
        if (roll >= pressure)
        {
            return;
        }

        AddAttackUtility((int)pressure);
        breakdown.enabled = true;
    }

    public float Pressure
    {
        get
        {
            return pressure;
        }
    }

    public bool HasPassedPressureThreshold
    {
        get
        {
            if (lastBehaviour != null)
            {
                // From the threshold on, where Attacked defeats the enemy.
                return pressure >= lastBehaviour.vulnerabilityThreshold;
            }
            else
            {
                return false;
            }
        }
    }
    public bool HasPassedLethalityThreshold
    {
        get
        {
            if (lastBehaviour != null)
            {
                return lethality > lastBehaviour.lethalityThreshold;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Requires a non-empty milestone array. A milestone matches only when rounded pressure lands
    /// on it exactly; for example, with milestones {20, 50}, pressure 19.6 fires, the index moves
    /// to 1, and the +1 takes pressure to 20.6. The +1 also stops the last milestone, where the
    /// index stays, from matching again every frame.
    /// </summary>
    public void MentalMileStone()
    {
        nextMileStone = lastBehaviour.mentalMileStones[indexCurrentMileStone];
        if (Mathf.RoundToInt(pressure) == nextMileStone)
        {
            if (indexCurrentMileStone < lastBehaviour.mentalMileStones.Length - 1)
            {
                indexCurrentMileStone += 1;

            }
            Debug.Log("mile stone");
            PressureMentalBreak();
            pressure += 1;
        }
    }

    #endregion

    #region Fight End Management
    /// <summary>
    /// Ends the fight without a defeat: it stops everything, disengages, marks the enemy disabled
    /// and walks it away through GoAway.
    /// </summary>
    public void EndTheFight()
    {
        if (Target == null)
        {
            return;
        }
        Debug.Log("ended the fight");
        StopAllCoroutines();
        usingAbility = false;
        body.velocity = Vector2.zero;
        attaque.SetActive(false);
        isReseting = true;
        ClassicActionBegin(0);
        Disengage();

        disabled = true;

        StartCoroutine(GoAway());
    }

    IEnumerator GoAway()
    {
        // Moves away from the attack hitbox's side through MoveDir, which Update applies. Set each
        // frame, so that an action end still pending from the clip that was playing can't stop it.
        for (float t = 0; t < 4; t += Time.deltaTime)
        {
            MoveDir = (transform.position - attaque.transform.position).normalized * lastBehaviour.walkSpeed * Time.fixedDeltaTime;
            yield return null;
        }
        // After the 4-second walk, every ability's used flag is cleared and anger and pressure
        // return to 0, so a later fight starts fresh.
        StopAllAbilities();
        isReseting = false;
        canDash = true;
        canBlock = true;
        dDAbility.used = false;
        feintAbility.used = false;
        blastAbility.used = false;
        waveAbility.used = false;
        anger = 0;
        pressure = 0;
        MoveDir = Vector2.zero;

    }
    #endregion

    #region Misc Functions
    public float Impulsivity()
    {
        return UnityEngine.Random.Range((pressure * 0.01f) - 0.02f, (pressure * 0.01f) - 0.02f);
    }

    public bool GetBlocking()
    {
        return blocking;
    }

    public override void IsHitFXTrigger()
    {
        StartCoroutine(IsHitFX(6));
    }

    /// <summary>
    /// Toggles the material's _Blink float on and off once per blink, each half lasting 0.006 ×
    /// blinks seconds; 6 blinks give 0.036 seconds per half and about 0.43 seconds in all.
    /// </summary>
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

    /// <summary>
    /// Update applies this every frame, and some methods write the field moveDir directly with the
    /// same effect.
    /// </summary>
    public Vector2 MoveDir
    {
        get
        {
            return moveDir;
        }
        set
        {
            moveDir = value;
        }
    }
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
    /// <summary>
    /// True while attacking or within the liked distance, and false while resetting or before a
    /// profile and target exist. With liked 5, a distance of 4 counts even when idle.
    /// </summary>
    public bool MakeTargetInDanger
    {
        get
        {
            if (lastBehaviour == null || Target == null)
            {
                return false;
            }
            if (isReseting)
            {
                return false;
            }
            if (attacking)
            {
                return true;
            }
            if (distToPlayer <= lastBehaviour.likeDistanceToPlayer)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Last direction from the pivot to the target, written by DetectOrientation; it is not cleared
    /// on disengage.
    /// </summary>
    public Vector3 GetDirToPlayer()
    {
        return dirToTarget;
    }
    public Transform GetTarget()
    {
        return Target;
    }
    public float GetPressure()
    {
        return pressure;
    }

    /// <summary>
    /// Raises feintEnded once, when the loop reaches the feint, and clears usingAbility so
    /// ClassicActionEnd can release the lock.
    /// </summary>
    public void StopAllAbilities()
    {
        for (int i = 0; i < abilities.Length; i++)
        {
            abilities[i].StopAbility();
            if (abilities[i] == feintAbility)
            {
                feintEnded.Raise();
            }
        }
        usingAbility = false;
    }

    /// <summary>
    /// Moves to resetPoint and clears the reset, detected and disabled flags along with pressure
    /// and lethality; anger and the milestone index are kept.
    /// </summary>
    public void GoToResetPoint()
    {
        transform.position = resetPoint.position;
        isReseting = false;
        ClassicActionEnd();
        detected = false;
        disabled = false;
        pressure = 0f;
        lethality = 0f;
    }
    public bool TriggeredVulnerable
    {
        get
        {
            return triggeredVulnerable;
        }
        set
        {
            triggeredVulnerable = value;
        }
    }
    public bool TriggeredLethal
    {
        get
        {
            return triggeredLethal;
        }
        set
        {
            triggeredLethal = value;
        }
    }
    #endregion
}
