/*
 * Tests the scanning overlay with xUnit against a simulated Unity host. Each test builds a player
 * and a pool of analysis components through BossFightScene helpers, places detectable targets, and
 * advances time with Host.Step or Host.Run. It then asserts on what the first analysis shows.
 * Scene or Boss must run first, because they fill the fields p and a that every later assertion
 * reads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using B = BossFightScene;
using K = Detectable.detectableType;

public class ScanTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test and keeps
    /// host state from carrying over.
    /// </summary>
    public ScanTests() { Host.Reset(); Host.logToConsole = false; }

    AnalyseComponent a;
    PlayerComponent p;

    /// <summary>
    /// n is the pool size passed to MakeScans, and x is the player's start. Only analyses[0] is
    /// observed afterwards.
    /// </summary>
    void Scene(int n = 1, float x = 0)
    {
        p = B.MakePlayer(x, 0);
        a = B.MakeScans(p, n).analyses[0];
    }

    B Boss(float x)
    {
        // Seeding Unity's generator with 1 makes the boss scene build the same way on every run,
        // so the exact BPM strings asserted later stay stable.
        UnityEngine.Random.InitState(1);
        B s = B.Build();
        p = s.player;
        a = s.scans.analyses[0];
        Move(p, x);
        return s;
    }

    /// <summary>
    /// Makes a target of type D and kind k at (x, y). The BoxCollider2D gives it a physical shape
    /// next to the spots set by Spots.
    /// </summary>
    static D T<D>(K k, float x, float y = 0) where D : Detectable
    {
        D d = B.Make<D>("T", null, x, y);
        B.Spots(d, k);
        d.gameObject.AddComponent<BoxCollider2D>();
        return d;
    }

    static void Move(Component c, float x) { c.transform.position = new Vector3(x, 0, 0); }

    string Shown()
    {
        // The fields are joined in a fixed order: title, description, BPM text, indicator bpm,
        // lethal sound playing, vulnerable sound playing. For example,
        // "Title|Description||60|False|False" means a framed target with empty BPM text and both
        // sounds silent.
        return string.Join("|", a.titleText.text, a.descriptionText.text, a.bpmText.text, a.stressIndicator.bpm, a.lethalSound.isPlaying, a.vulnerableSound.isPlaying);
    }

    EnemyBehaviourComponent Enemy(float reach, float lethal, float vulnerable)
    {
        // The enemy sits at x = 4, four units from a player at the origin. With reach 1 its
        // trigger circle does not touch the player, but with radius 5 it does.
        var e = T<EnemyBehaviourComponent>(K.Enemy, 4);
        e.body = e.GetComponent<Rigidbody2D>();
        e.addedForce = e.gameObject.AddComponent<SimulatedForceComponent>();
        e.anim = e.gameObject.AddComponent<Animator>();
        e.pivot = B.Make("Pivot", e.transform);
        e.directionFinder = e.pivot.AddComponent<AiDirectionFinder_Comp>();
        var o = e.behaviour = B.Asset<EnemyBehaviourObject>();
        // Only lethal and vulnerable vary between tests. Patience and pressureOverTime are the
        // same for every enemy built here.
        o.patience = -100; o.pressureOverTime = 200; o.lethalityThreshold = lethal; o.vulnerabilityThreshold = vulnerable;
        var c = e.gameObject.AddComponent<CircleCollider2D>();
        c.isTrigger = true; c.radius = reach;
        return e;
    }

    [Fact]
    public void TargetEnteringIsFramed()
    {
        Scene();
        var w = T<WonderComp>(K.Wonder, 6);
        // A single step is enough for the target to be flagged and for the analysis to be taken
        // from the pool (dispo false) and shown.
        Host.Step();
        Assert.True(w.Detected && !a.dispo && a.gameObject.activeSelf);
        Host.Run(2);
        Assert.True(a.detectionSound.isPlaying && a.icon.activeSelf && !a.trail.enabled && a.anim.triggersSet.Contains("angle"));
        Assert.True(a.topSprite.sprite == a.topIcons[2] && a.botSprite.sprite == a.botIcons[2]);
        Assert.Equal("Title|Description||60|False|False", Shown());
        // The summed distance below 0.1 checks both corners at once: the analysis on analyseSpot
        // and botAngle on bottomAnalyseSpot.
        Assert.True(Vector3.Distance(w.analyseSpot.position, a.transform.position) + Vector3.Distance(w.bottomAnalyseSpot.position, a.botAngle.transform.position) < 0.1f);
    }

    [Fact]
    public void DisabledTargetEndsScan()
    {
        Scene();
        var u = T<UpgradeAnalysisComponent>(K.Trigger, 6);
        Host.Run(2);
        u.Disabled = true;
        Host.Step();
        Assert.True(a.titleText.text == "" && !a.icon.activeSelf && a.trail.enabled);
        Assert.True(a.anim.triggersSet.Contains("over") && a.botAngle.anim.triggersSet.Contains("over"));
        // Together these two waits check the release timing: still busy at 0.44 s, and returned to
        // the pool by 0.5 s.
        Host.Run(0.44f);
        Assert.False(a.dispo);
        Host.Run(0.06f);
        Assert.True(a.dispo && !a.gameObject.activeSelf && !u.Detected && !u.Disabled);
        // Moving the target out to x = 30 and back to 6 shows that a target reset on release can
        // be detected again.
        Move(u, 30);
        Host.Step();
        Move(u, 6);
        Host.Step();
        Assert.True(u.Detected && !a.dispo);
    }

    [Theory]
    [InlineData(K.Collectible, 0, "|||60|False|False")]
    [InlineData(K.People, 1, "Title|Description||60|False|False")]
    [InlineData(K.Trigger, 3, "Title|Description||60|False|False")]
    [InlineData(K.AlterEgoClone, 5, "Title|Description|BPM : 40|55|False|False")]
    public void EachType(K k, int i, string shown)
    {
        Scene();
        // Every kind gets a Patrol with a dialog line, but only People (icon 1) is expected to
        // show it. That is why the other cases return early.
        T<UpgradeAnalysisComponent>(k, 6).gameObject.AddComponent<Patrol>().dialogLine = "hey";
        Host.Run(3);
        Assert.True(a.topSprite.sprite == a.topIcons[i] && a.botSprite.sprite == a.botIcons[i]);
        Assert.Equal(shown, Shown());
        if (i != 1) return;
        Assert.Equal("Translation : hey", a.translationText.text + a.dialogLineText.text);
        Host.Run(6);
        Assert.Equal("", a.translationText.text + a.dialogLineText.text);
        Assert.False(a.equalizer.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyIdleThenFighting()
    {
        Scene();
        var e = Enemy(1, 30, 1000);
        float max = 0;
        // The loop's increment records the highest local y of analyseSpot after each step. A value
        // above 3.4 shows that the spot rose while the enemy was idle.
        for (int f = 0; f < 100; f++, max = Math.Max(max, e.analyseSpot.localPosition.y)) Host.Step();
        Assert.True(max > 3.4f);
        Assert.Equal("Title|Description|BPM : 50|35|False|False", Shown());
        Assert.Same(a.topIcons[4], a.topSprite.sprite);
        Assert.True(a.stressIndicator.CurvePos.y > 0);
        // A threshold of -1 with the wider radius of 5 puts the player inside the enemy's reach.
        // The display then switches to the lethal state.
        e.behaviour.lethalityThreshold = -1;
        e.GetComponent<CircleCollider2D>().radius = 5;
        Host.Run(2);
        Assert.Equal("stable|lethal|BPM : 100|10|True|False", Shown());
        Assert.True(a.warningAnim.GetBool("danger") && a.icon.GetComponent<Animator>().triggersSet.Contains("over"));
        e.behaviour.vulnerabilityThreshold = 50;
        Host.Run(2);
        Assert.Equal("vulnerable|lethal|BPM : 100|10|True|True", Shown());
    }

    [Fact]
    public void EnemyLethalAtArrival()
    {
        Scene();
        Enemy(5, -1, 1000);
        Host.Run(2);
        // When the enemy is lethal on arrival, the idle icon is never set, so the top sprite stays
        // null.
        Assert.Null(a.topSprite.sprite);
        Assert.Equal("stable|lethal|BPM : 100|10|True|False", Shown());
    }

    [Fact]
    public void BossIdleThenFighting()
    {
        B s = Boss(-11);
        Host.Run(3);
        Assert.Equal("Alter Ego|calm|BPM : 40|50|False|False", Shown());
        // All three threshold objects are changed so that the boss turns lethal whichever side the
        // player ends up on.
        foreach (var t in new[] { s.front, s.back, s.sides }) { t.lethalityThreshold = -1; t.patience = -100; }
        s.boss.AddPressure(200);
        Move(p, -3);
        Host.Step();
        s.boss.isDummy = true;
        Host.Run(2);
        Assert.Equal("vulnerable|lethal|BPM : 90|10|True|True", Shown());
        Assert.True(a.warningAnim.GetBool("danger") && s.boss.TriggeredLethal && s.boss.TriggeredVulnerable);
        Move(p, -30);
        Host.Run(1.1f);
        Assert.True(a.dispo);
        // Stopping both sounds before returning to -3 shows that a second scan keeps the same text
        // but does not replay the sounds.
        a.lethalSound.Stop(); a.vulnerableSound.Stop();
        Move(p, -3);
        Host.Run(2);
        Assert.Equal("vulnerable|lethal|BPM : 90|10|False|False", Shown());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EndsOnFadeOrVanish(bool clone)
    {
        // In the clone case the player starts at -40, six units from the clone at -34. Otherwise
        // the clone is deactivated and the player at -8 scans the boss itself.
        B s = Boss(clone ? -40 : -8);
        var c = s.clonePool.clones[0];
        c.Target = p.transform;
        Move(c, -34);
        c.gameObject.SetActive(clone);
        Host.Step();
        s.boss.isDummy = true;
        Host.Run(2);
        Assert.True((clone ? c : (Detectable)s.boss).Detected && !a.dispo);
        if (clone) c.LaunchDisapear(); else s.boss.dDAbility.LaunchAbility();
        Host.Run(1.1f);
        Assert.True(a.dispo && !a.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PathThenBounce(bool door)
    {
        Scene(1, 20);
        Detectable d = door ? T<DoorUnlockedZone1>(K.Trigger, 11, -3) : (Detectable)T<UpgradeAnalysisComponent>(K.Trigger, 11, -3);
        float max = 0, min = 9, bot = 0; bool n1 = false, n2 = false;
        for (int f = 0; f < 100; f++)
        {
            Host.Step();
            Vector3 v = a.transform.position;
            // n1 and n2 record whether the analysis passed within 0.4 of each waypoint on any
            // frame on its way from x = 20 to the target at (11, -3).
            n1 |= Vector3.Distance(v, new Vector3(17, 1)) < 0.4f;
            n2 |= Vector3.Distance(v, new Vector3(14, -2.5f)) < 0.4f;
            float y = d.analyseSpot.localPosition.y;
            max = Math.Max(max, y);
            // min is tracked only after the spot has peaked above 3.4, so it measures the bounce
            // back down.
            if (max > 3.4f) min = Math.Min(min, y);
            bot = Math.Min(bot, d.bottomAnalyseSpot.localPosition.y);
        }
        Assert.True(n1 && n2 && a.icon.activeSelf && max < 3.6f && min < 0.6f && bot < -2.4f);
        Assert.InRange(d.analyseSpot.localPosition.y, 1.4f, 1.6f);
    }

    [Fact]
    public void PoolRules()
    {
        Scene(2);
        // Five targets sit at y = 5, with x = 6, -6, 3, -3 and 0, against a pool of two. The
        // expected result skips the disabled target and leaves the one at x = 0 undetected.
        var t = new[] { 6, -6, 3, -3, 0 }.Select(x => T<UpgradeAnalysisComponent>(K.Trigger, x, 5)).ToArray();
        t[0].Detected = true;
        t[1].Disabled = true;
        Host.Step();
        Assert.True(!t[1].Detected && t[2].Detected && t[3].Detected && !t[4].Detected);
    }
}
