using System.Collections;
using UnityEngine;

/// <summary>
/// The player. The walk is the body's velocity, set by the player's controller; pushes from
/// addedForce move the player on top of it.
/// </summary>
public class PlayerComponent : MonoBehaviour
{
    #region Serialize Fields
    public PlayerActionsObject playerActionsObject;

    //Components.
    public GameObject pivot;
    public GameObject parade;
    public GameObject ombreChara;
    public GameObject tempete;
    public GameObject attaqueHitBox;
    public SlashFX_comp slash;
    public SimulatedForceComponent addedForce;
    public SpriteRenderer sprite;
    public Animator anim;
    public Rigidbody2D body;

    public Color playerColor = Color.white;

    [HideInInspector]
    public bool isInFighting;
    public bool hasCloneCapacity;
    [HideInInspector]
    public bool dead;

    public float attackTime = 0.2f;
    public float knockDownTime = 0.5f;
    #endregion

    #region Private Fields
    bool controllersActive = true;
    bool knockedDown;
    bool canAttack = true;

    //Last position outside water, where the player is sent back by ResetPosToDashBegin.
    Vector3 dashBeginPos;
    #endregion

    #region Awake & Update
    void Awake()
    {
        // Enemies aim at the pivot through the shared actions object.
        playerActionsObject.pivotTransform = pivot.transform;
    }

    void Update()
    {
        sprite.color = playerColor;

        // canAttack is false only inside water, so this keeps the last position on dry ground.
        if (canAttack)
        {
            dashBeginPos = transform.position;
        }

        if (!ControlsActive)
        {
            body.velocity = Vector2.zero;
        }

        transform.position += addedForce.Force * Time.deltaTime;
    }
    #endregion

    #region Fight
    public bool IsDead()
    {
        return dead;
    }

    /// <summary>
    /// scale is the attacker's side, from -1 (front) to 1 (back). Controls are off for
    /// knockDownTime.
    /// </summary>
    public void KnowckDown(float scale)
    {
        anim.SetFloat("knockDownSide", scale);
        anim.SetTrigger("knockDown");
        StartCoroutine(KnockDownDelay());
    }

    IEnumerator KnockDownDelay()
    {
        knockedDown = true;
        yield return new WaitForSeconds(knockDownTime);
        knockedDown = false;
    }

    /// <summary>
    /// The strike does nothing while the controls are off or inside water.
    /// </summary>
    public void Attack()
    {
        if (ControlsActive && canAttack)
        {
            attaqueHitBox.SetActive(true);
            slash.Appear(attaqueHitBox.transform.position);
            StartCoroutine(AttackDelay());
        }
    }

    IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(attackTime);
        attaqueHitBox.SetActive(false);
        slash.Disappear();
    }

    /// <summary>
    /// While the parade is up, an enemy's attack hitbox entering is blocked. Blasts handle their
    /// own block.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (parade.activeSelf)
        {
            EnemyAttaqueHitBoxComp enemyAttack = coll.GetComponent<EnemyAttaqueHitBoxComp>();
            if (enemyAttack != null)
            {
                enemyAttack.Blocked();
            }
        }
    }
    #endregion

    #region Controls
    public void ActivateControllers(bool active)
    {
        controllersActive = active;
    }

    public bool ControlsActive
    {
        get { return controllersActive && !knockedDown; }
    }

    public bool CanAttack
    {
        get { return canAttack; }
        set { canAttack = value; }
    }

    /// <summary>
    /// Back on dry ground, the player can strike again.
    /// </summary>
    public void ResetPosToDashBegin()
    {
        transform.position = dashBeginPos;
        canAttack = true;
        body.velocity = Vector2.zero;
        addedForce.StopForce();
    }
    #endregion
}
