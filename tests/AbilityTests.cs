/*
 * Exercises the boss's special abilities (double dash, feint, blast and wave) and the blast and
 * clone pools, in a scene from BossFightScene.Build. Fight places the player and writes the boss's
 * private anger, then lets the boss decide. The tests then advance game time with Host.Run and
 * check animator triggers, the used and launched flags and object positions. The constructor
 * resets Host and reseeds Random before every test so the boss's choices repeat, and a test
 * reseeds mid-run only to fix a later random branch. Most tests end with Cools, after setting
 * isDummy, to check when the ability's used flag clears.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AbilityTests
{
    readonly BossFightScene s;
    readonly AlterEgoBehaviour b;
    /// <summary>
    /// Count raises of feintUsed and feintEnded through listeners added in the constructor; each
    /// test gets a new instance, so both start at zero.
    /// </summary>
    int used, ended;

    public AbilityTests()
    {
        // Host is reset before Build so every test gets a new scene, and seed 1 makes the boss's
        // random choices repeat between runs.
        Host.Reset();
        Host.logToConsole = false;
        Random.InitState(1);
        s = BossFightScene.Build();
        b = s.boss;
        BossFightScene.Listen(s.feintUsed, () => used++);
        BossFightScene.Listen(s.feintEnded, () => ended++);
    }

    // P at x, anger a; the boss decides.
    void Fight(float x, float a)
    {
        s.player.transform.position = new Vector3(x, 0);
        // anger is private, so reflection writes it; the single Step then makes one decision from
        // this position and anger.
        typeof(AlterEgoBehaviour).GetField("anger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(b, a);
        Host.Step();
    }

    bool Set(string t) => s.bossAnim.triggersSet.Contains(t);
    /// <summary>
    /// Rounds the distance to hundredths so tests can compare it with ==, e.g. 3.996 becomes 399.6,
    /// rounds to 400 and gives 4.
    /// </summary>
    static float D(Component c, Vector3 p) => Mathf.Round(Vector3.Distance(c.transform.position, p) * 100) / 100;
    Vector3 P => s.player.pivot.transform.position;
    static bool On(Component c) => c.gameObject.activeSelf;
    /// <summary>
    /// t defaults to 3; Pools passes 1 and expects every blast back in the pool 1.02 s later.
    /// </summary>
    static void Shoot(float x, float y, Vector3 d, float t = 3) => AlterEgoBlastPoolManager.SpawnBlast(new Vector3(x, y), d, 600, t, 0);

    static void Flies(Vector3 v, Vector3 to, float speed)
    {
        Assert.Equal(speed, v.magnitude, 3);
        // A dot product above 0.9998 allows only about 1.15 degrees between the velocity and the
        // expected direction.
        Assert.True(Vector3.Dot(v.normalized, to.normalized) > 0.9998f);
    }

    // used until game time t.
    static void Cools(AlterEgoAbility a, double t)
    {
        // Stops 0.1 s before t with used still true, then runs 0.2 s more, so the cooldown must
        // end inside that window; for t = 11.12 used is checked at 11.02 and again at 11.22.
        Host.Run((float)(t - Host.time) - 0.1f);
        Assert.True(a.used);
        Host.Run(0.2f);
        Assert.False(a.used);
    }

    [Fact]
    public void DoubleDash()
    {
        // At x -8 with anger 3 the boss picks double dash, shown by the DD trigger.
        Fight(-8, 3);
        var dd = b.dDAbility;
        var c = b.doubleDashClone;
        Assert.True(Set("DD") && dd.used && b.Disabled && !b.bodyCollider.enabled && b.disappearSound.isPlaying);
        Host.Run(0.5f);
        // Reseeding here fixes the later random draws, so the dash order and distances checked
        // below repeat.
        Random.InitState(0);
        Assert.True(On(c) && !c.Disabled && !b.Disabled && b.bodyCollider.enabled);
        // The boss reappears 1 unit from the origin and the clone 4 units from the boss.
        Assert.True(D(b, Vector3.zero) == 1 && D(c, b.transform.position) == 4);
        Host.Run(0.9f);
        Assert.True(Set("DDDash") && !dd.launched && D(b, P) < 3);
        Host.Run(0.3f);
        Assert.False(On(c));
        b.isDummy = true;
        // 11.12 is the game time at which the double dash must come off cooldown.
        Cools(dd, 11.12);
    }

    [Theory, InlineData(1, true), InlineData(0, false)]
    public void DoubleDashOrder(int seed, bool bossFirst)
    {
        Fight(-8, 3);
        Host.Run(0.7f);
        var c = b.doubleDashClone;
        // Seed 1 makes the boss dash first and seed 0 the clone, as the InlineData pairs state.
        Random.InitState(seed);
        Host.Run(0.1f);
        Assert.Equal(bossFirst, Set("DDDash"));
        if (!bossFirst)
        {
            // When the clone goes first it flies at the player at speed 20, and the extra 0.3 s
            // lets its dash finish.
            Flies(c.body.velocity, P - c.transform.position, 20);
            Host.Run(0.3f);
        }
        // Once both have gone, the ability is no longer launched and the clone is disabled and
        // stopped.
        Assert.True(!b.dDAbility.launched && c.Disabled && c.body.velocity.magnitude == 0);
        Flies(b.MoveDir, b.GetDirToPlayer(), 20);
        Host.Run(0.52f);
        Assert.False(On(c));
    }

    [Fact]
    public void Feint()
    {
        // At x -3 with anger 2 the boss picks the feint.
        Fight(-3, 2);
        var f = b.feintAbility;
        Assert.True(Set("F") && f.used && b.Disabled && !b.bodyCollider.enabled && b.dezoomZone.enabled);
        Host.Run(0.9f);
        var on = s.clonePool.clones.Where(On).ToList();
        Assert.True(used == 1 && on.Count == 2 && Set("Freappear") && !b.Disabled && b.bodyCollider.enabled);
        // The two active clones and the boss all stand 6 units from the origin.
        Assert.True(on.Append<Component>(b).All(x => D(x, Vector3.zero) == 6));
        Host.Run(0.98f);
        // Fexit must not be set at 1.88 s but must be set 0.02 s later; LastIndexOf takes the
        // latest Fexit, and the trigger right after it must be prepareDash.
        Assert.False(Set("Fexit"));
        Host.Run(0.02f);
        var t = s.bossAnim.triggersSet;
        Assert.Equal("prepareDash", t[t.LastIndexOf("Fexit") + 1]);
        Host.Run(1f);
        // A second later feintEnded has been raised once and every clone is back in the pool.
        Assert.True(ended == 1 && !f.launched && !b.dezoomZone.enabled && s.clonePool.clones.All(x => x.dispo));
        b.isDummy = true;
        Host.Run(2.1f);
        // The clones used in the feint end up both inactive and not Disabled.
        Assert.All(on, x => Assert.False(On(x) || x.Disabled));
        Cools(f, 17.92);
    }

    [Fact]
    public void FeintRingAfterTheFightEnds()
    {
        Fight(-3, 2);
        // Ending the fight right after the feint starts does not stop the clones from appearing
        // 1.5 s later.
        b.EndTheFight();
        Host.Run(1.5f);
        Assert.Contains(s.clonePool.clones, On);
    }

    [Theory, InlineData(0, 3), InlineData(40, 7)]
    public void FeintRing(float stress, int points)
    {
        Host.Step();
        b.isDummy = true;
        b.body.velocity = Vector2.zero;
        b.feintAbility.FormCircle(stress);
        // The second FormCircle call must not build a second ring: used rises once and Freappear
        // is set once.
        b.feintAbility.FormCircle(stress);
        // Allows 0.1 s per ring point.
        Host.Run(0.1f * points);
        // The boss is one of the ring points, so the ring holds the active clones plus the boss.
        var ring = s.clonePool.clones.Where(On).Select(x => x.transform.position).Append(b.transform.position).ToList();
        Assert.True(used == 1 && ring.Count == points && s.bossAnim.triggersSet.Count(x => x == "Freappear") == 1);
        // Atan2(x, y) measures the angle from the +y axis; adding 360 and taking the remainder
        // maps it into [0, 360).
        var deg = ring.Select(p => (Mathf.Atan2(p.x, p.y) * Mathf.Rad2Deg + 360) % 360).OrderBy(x => x).ToList();
        // Adding the first angle plus 360 at the end lets the last gap wrap around to the first
        // point.
        deg.Add(deg[0] + 360);
        for (int i = 0; i < points; i++)
        {
            Assert.Equal(6, ring[i].magnitude, 3);
            // Every gap must equal 360 / points: 120 degrees for stress 0 with 3 points and about
            // 51.4 degrees for stress 40 with 7 points.
            Assert.Equal(360f / points, deg[i + 1] - deg[i], 1);
        }
    }

    [Fact]
    public void Blast()
    {
        // With double dash marked used, the same position and anger lead to the blast instead.
        b.dDAbility.used = true;
        Fight(-8, 3);
        Assert.True(Set("Blast") && b.blastAbility.used);
        Host.Run(0.5f);
        var bl = s.blastPool.blastPool[0];
        Assert.True(On(bl) && !b.blastAbility.launched);
        Flies(bl.body.velocity, P - bl.transform.position, 12);
        Host.Run(0.7f);
        var fx = s.blastPool.impactPool[0];
        // After 0.7 s the blast has hit the player: it is back in the pool, and an impact effect
        // is active with its sound playing.
        Assert.True(bl.dispo && !On(bl) && On(fx) && fx.sound.isPlaying);
        // The hit knocks the player down with a push of more than 5 toward -x.
        Assert.True(s.player.anim.triggersSet.Contains("knockDown") && s.player.addedForce.Force2D.x < -5);
        Host.Run(1f);
        Assert.True(fx.dispo && !On(fx));
        b.isDummy = true;
        Cools(b.blastAbility, 8.52);
    }

    [Fact]
    public void BlastOnParadeOrWall()
    {
        Host.Step();
        s.player.parade.SetActive(true);
        // A wall collider at (0, 5) on layer 15 sits in the path of the upward shot.
        BossFightScene.Make<BoxCollider2D>("Wall", null, 0, 5).gameObject.layer = 15;
        Shoot(-6, 0, -Vector3.right);
        Shoot(0, 3, Vector3.up);
        Host.Run(0.2f);
        var p = s.blastPool;
        var fx = p.impactPool;
        // Both blasts return to the pool: one shows a blocked effect and the other an impact at
        // the wall, above y 4, so the second impact effect is never used.
        Assert.True(p.blastPool.All(x => x.dispo) && On(p.blockedPool[0]) && On(fx[0]) && !On(fx[1]) && fx[0].transform.position.y > 4);
        // Neither shot reaches the player while the parade is active.
        Assert.DoesNotContain("knockDown", s.player.anim.triggersSet);
        Host.Run(1f);
        Assert.True(p.blockedPool[0].dispo && !On(p.blockedPool[0]));
    }

    [Fact]
    public void Pools()
    {
        Host.Step();
        var p = s.blastPool.blastPool;
        for (int i = 0; i < 4; i++) Shoot(50, i * 5, Vector3.right, 1);
        // The pool holds three blasts, filled in index order, and the fourth spawn changes none of
        // them.
        Assert.Equal(new float[] { 0, 5, 10 }, p.Select(x => x.transform.position.y));
        Host.Run(1.02f);
        Assert.True(p.All(x => x.dispo && !On(x)));
        Shoot(50, 20, Vector3.right, 1);
        // Once all three are free, the next shot takes slot 0 again.
        Assert.True(On(p[0]) && p[1].dispo);
        var c = s.clonePool.clones;
        for (int i = 0; i < 9; i++) AlterEgoClonePoolManager.SpawnClone(new Vector3(50, i), b.pivot.transform);
        // Clones also fill their pool in index order, so the eighth spawn sits at y 7.
        Assert.True(c.All(On) && c[7].transform.position.y == 7);
        AlterEgoClonePoolManager.RemoveClone(c[3]);
        Host.Run(2.1f);
        // A removed clone ends up inactive and not Disabled, and its neighbour is untouched.
        Assert.False(On(c[3]) || c[3].Disabled || !On(c[4]));
        AlterEgoClonePoolManager.SpawnClone(new Vector3(60, 0), b.pivot.transform);
        // The next spawn takes the freed slot 3.
        Assert.Equal(60, c[3].transform.position.x);
    }

    [Fact]
    public void Wave()
    {
        // With feint marked used, x -2 and anger 2 lead to the wave.
        b.feintAbility.used = true;
        Fight(-2, 2);
        var w = b.waveAbility;
        var col = b.waveCollider;
        var fx = s.blastPool.wavePool[0];
        Assert.True(Set("Wave") && w.used);
        Host.Run(0.32f);
        Assert.True(On(fx) && col.enabled);
        b.addedForce.Force2D = new Vector2(5, 0);
        float r = 0;
        while (w.launched)
        {
            // While the wave runs its collider radius never shrinks and the boss stays at the
            // origin, even with the force applied above.
            Assert.True(col.radius >= r && b.transform.position.magnitude == 0);
            r = col.radius;
            Host.Step();
        }
        Assert.InRange(r, 7.5f, 8f);
        double end = Host.time;
        Host.Run(0.12f);
        // 0.12 s after the wave ends, the collider is reset to radius 0.5 and disabled and the
        // effect is back in the pool.
        Assert.True(col.radius == 0.5f && !col.enabled && fx.dispo && !On(fx));
        w.GrowWave();
        // Calling GrowWave directly re-enables the collider, starting from a radius below 0.1.
        Host.Step();
        Assert.True(col.enabled && col.radius < 0.1f);
        b.isDummy = true;
        // The cooldown ends 12 s after the wave stops.
        Cools(w, end + 12);
    }
}
