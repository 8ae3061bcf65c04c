/*
 * Tests the older guardian enemy: a full scripted fight, the utility scores behind its choices and
 * two positioning rules. Build wires a guardian by hand with detection spots, an attack hit box,
 * an animator and four events. Each raise of an event is logged by name in log, which the tests
 * read as an ordered record. Probe subclasses the guardian to set the distance and the dash and
 * block availability and to read back the five utilities.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using S = BossFightScene;

public class GuardianTests
{
    public GuardianTests() { Host.Reset(); Host.logToConsole = false; }

    PlayerComponent p;
    EnemyBehaviourObject t;
    List<string> log = new List<string>();

    class Probe : OldGuardianBehaviour
    {
        public float[] Rate(float d, bool dash, bool block)
        {
            // These fields are set before ResetUtilities and AnalysePositions, so the scores come
            // from the given distance and flags; the returned order is wait, attack, flee, move
            // toward and block.
            lastBehaviour = behaviour;
            distToPlayer = d;
            canDash = dash;
            canBlock = block;
            directionFinder.SetValues(behaviour.width, behaviour.range, behaviour.concernedColliders);
            ResetUtilities();
            AnalysePositions();
            return new[] { waitUtility, attackUtility, fleeUtility, moveTowardutility, blockUtility };
        }
    }

    T Build<T>(float px) where T : OldGuardianBehaviour
    {
        p = S.MakePlayer(px, 0);
        t = S.Asset<EnemyBehaviourObject>("Guardian");
        GameObject go = S.Make("Guardian");
        T g = go.AddComponent<T>();
        S.Spots(g, Detectable.detectableType.Enemy);
        g.behaviour = t;
        g.body = go.GetComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        g.addedForce = go.AddComponent<SimulatedForceComponent>();
        CircleCollider2D e = S.Make<CircleCollider2D>("Engage", go.transform);
        e.isTrigger = true;
        // The trigger that engages the player has radius 8.
        e.radius = 8;
        g.resetPoint = S.Make("Reset").transform;
        g.pivot = S.Make("Pivot", go.transform);
        g.directionFinder = g.pivot.AddComponent<AiDirectionFinder_Comp>();
        g.attaque = S.Make("Attaque", g.pivot.transform, 1, 0);
        g.attaque.AddComponent<BoxCollider2D>().isTrigger = true;
        g.attaque.AddComponent<EnemyAttaqueHitBoxComp>().attachedEnemy = g;
        g.attaque.SetActive(false);
        g.sprite = S.Make<SpriteRenderer>("Sprite", go.transform);
        g.anim = g.sprite.gameObject.AddComponent<Animator>();
        g.sprite.gameObject.AddComponent<EnemyAnimTransmitter>().enemy = g;
        S.AttachClipEvents(g.anim);
        g.attackingSound = go.AddComponent<AudioSource>();
        g.dashSound = go.AddComponent<AudioSource>();
        g.paradeSound = go.AddComponent<AudioSource>();
        g.attackingEvent = Ev("attacking");
        g.stoppedAttackEvent = Ev("stopped");
        g.stunnedEvent = Ev("stunned");
        g.deadEvent = Ev("dead");
        return g;
    }

    GameEvent Ev(string name)
    {
        GameEvent e = S.Asset<GameEvent>(name);
        S.Listen(e, () => log.Add(name));
        return e;
    }

    [Fact]
    public void GuardianFightsUntilDefeated()
    {
        var g = Build<OldGuardianBehaviour>(-4);
        Transform pt = p.transform, gt = g.transform;
        Host.Step();
        Assert.True(p.isInFighting);
        while (Host.time < 30 && !log.Contains("dead"))
        {
            Vector3 to = gt.position - pt.position;
            // The scripted player walks toward the guardian at speed 4 until within 1.8 units,
            // then stops.
            p.body.velocity = to.magnitude > 1.8f ? (Vector2)(to.normalized * 4f) : Vector2.zero;
            // The player holds the parade once the guardian has stopped attacking, until it is
            // stunned.
            p.parade.SetActive(log.Contains("stopped") && !log.Contains("stunned"));
            // Once the guardian has been stunned, the player attacks every 25th frame, with the
            // hit box placed one unit toward it.
            if (log.Contains("stunned") && Host.frameCount % 25 == 0)
            {
                p.attaqueHitBox.transform.position = pt.position + to.normalized;
                p.Attack();
            }
            Host.Step();
        }
        Assert.Equal(new[] { "attacking", "stopped" }, log.Take(2));
        // The first two events are attacking then stopped, and over the whole fight the distinct
        // events come in the order attacking, stopped, stunned, dead.
        Assert.Equal(new[] { "attacking", "stopped", "stunned", "dead" }, log.Distinct());
        Assert.Contains("knockDown", p.anim.triggersSet);
        Assert.Contains("hurt", g.anim.triggersSet);
        Assert.False(p.isInFighting);
        Assert.True(g.Disabled);
    }

    // flags: 1 ranged, 2 front blocked, 4 dash not ready, 8 block not ready, 16 strayed 4 units
    [Theory]
    [InlineData(5f, 2, "3,0,0,1,0")]
    [InlineData(5f, 3, "3,3,0,1,0")]
    [InlineData(6f, 0, "1,3,0,0,0")]
    [InlineData(6f, 2, "1,0,0,0,0")]
    [InlineData(4f, 0, "1,3,0,2,0")]
    [InlineData(2f, 12, "2,3,2.5,2,1")]
    [InlineData(2f, 1, "1,0,4,2,1")]
    [InlineData(7f, 16, "3,0,0,0,0")]
    public void Rules(float d, int f, string want)
    {
        // The player is placed far away at x -30, so only the values passed to Rate matter.
        var g = Build<Probe>(-30);
        // Bit 1 makes the guardian ranged, bit 2 puts a rock at (3, 0) into concernedColliders,
        // and bit 16 moves the reset point to (0, 4). Bits 4 and 8 are inverted into dash and
        // block readiness, so f = 12 means neither is ready.
        t.ranged = (f & 1) != 0;
        if ((f & 2) != 0) t.concernedColliders = new Collider2D[] { S.Make<BoxCollider2D>("Rock", null, 3, 0) };
        if ((f & 16) != 0) g.resetPoint.position = new Vector3(0, 4, 0);
        Assert.Equal(want, string.Join(",", g.Rate(d, (f & 4) == 0, (f & 8) == 0)));
    }

    [Fact]
    public void StrikesInPlaceWithDashCooling()
    {
        var g = Build<OldGuardianBehaviour>(-2.3f);
        // canDash is declared on EnemyBehaviourComponent, so reflection must look it up on that
        // type.
        typeof(EnemyBehaviourComponent).GetField("canDash", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(g, false);
        Host.Run(0.6f);
        Assert.Equal(new[] { "attack" }, g.anim.triggersSet.Take(1));
        Assert.Contains("attacking", log);
    }

    [Fact]
    public void WaitsWithin2UnitsOfResetPointElseWalksBack()
    {
        var g = Build<OldGuardianBehaviour>(-7);
        g.transform.position = new Vector3(0, 1.9f, 0);
        Host.Step();
        Assert.True(p.isInFighting);
        Assert.Empty(g.anim.triggersSet);
        // At y 1.9 the guardian is within 2 units of its reset point, so it waits: no trigger and
        // no velocity.
        Assert.Equal(Vector2.zero, g.body.velocity);
        g.transform.position = new Vector3(0, 2.1f, 0);
        Host.Run(0.7f);
        // At y 2.1 it walks back straight down at speed 8.
        Assert.Equal(new Vector2(0, -8), g.body.velocity);
    }
}
