/*
 * A one-shot switch: a hit from the player's attack hitbox or a Clone-tagged object runs Attacked,
 * which swaps the sprite, fires the trigger animations and raises activateurEvent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActivateurBehaviour : Attackable {

    public GameEvent activateurEvent;
    public Sprite sprite;
    public SpriteRenderer sr;
    public TriggerAnims trigger;
    public PlayerComponent player;
    bool touchable = true;

    void Start () {
        sr = GetComponent<SpriteRenderer>();
        HeritedStart();
    }

    void Update () {
        HeritedUpdate();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {

        if (coll.GetComponent<PlayerAttaqueHitBoxComp>() != null)
        {
            Attacked();
        }

        if (coll.gameObject.tag == "Clone")
        {
            Attacked();
        }
    }

    public override void Attacked()
    {
        // A hit during a fight is dropped without using up the switch; once touchable goes false,
        // every later hit does nothing.
        if (touchable && !player.isInFighting)
        {

            base.Attacked();
            sr.sprite = sprite;
            trigger.TriggerActivated();
            activateurEvent.Raise();
            touchable = false;
        }
    }
}
