/*
 * Tests the boss's decision loop, damage and pressure, parry stun, reset, end of fight and
 * knockback force, in a scene from BossFightScene.Build. Private fields are read and written by
 * reflection through F and G. Decide steps the clock until the boss's stat text changes, which the
 * tests take as a new decision. Action builds on it: it clears the animator triggers first and
 * names the decision by the first new trigger, or, when none was set, by whether MoveDir points at
 * the player. Tune applies one change to all three behaviour objects: front, back and sides.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossFightTests
{
    readonly BossFightScene s;
    AlterEgoBehaviour B => s.boss;
    PlayerComponent Pl => s.player;

    public BossFightTests()
    {
        Host.Reset();
        Host.logToConsole = false;
        Random.InitState(1);
        s = BossFightScene.Build();
    }

    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;
    static FieldInfo F(string n) => typeof(AlterEgoBehaviour).GetField(n, Priv);
    object G(string n) => F(n).GetValue(B);
    /// <summary>
    /// y defaults to -0.5, the height the tests use for the player.
    /// </summary>
    void At(float x, float y = -0.5f) => Pl.transform.position = new Vector3(x, y, 0);
    void Tune(System.Action<AlterEgoBehaviourObject> f) { f(s.front); f(s.back); f(s.sides); }
    bool Has(string t) => s.bossAnim.triggersSet.Contains(t);

    /// <summary>
    /// Places the player 1.5 units left of and 0.5 below the boss, and keeps the attack hit box
    /// active for exactly one frame.
    /// </summary>
    void Strike()
    {
        Vector3 b = B.transform.position;
        At(b.x - 1.5f, b.y - 0.5f);
        Pl.attaqueHitBox.SetActive(true);
        Host.Step();
        Pl.attaqueHitBox.SetActive(false);
    }

    bool Decide(float max = 3)
    {
        string t = B.stat.text;
        // Counts up to max in 0.02 steps, so the default of 3 allows 150 frames.
        for (float k = 0; k < max; k += 0.02f)
        {
            Host.Step();
            if (B.stat.text != t) return true;
        }
        return false;
    }

    string Action()
    {
        s.bossAnim.triggersSet.Clear();
        Assert.True(Decide());
        if (s.bossAnim.triggersSet.Count > 0) return s.bossAnim.triggersSet[0];
        Vector3 toP = Pl.pivot.transform.position - B.transform.position;
        // A dot product above 0.9 means MoveDir lies within about 26 degrees of the direction to
        // the player.
        return Vector3.Dot(B.MoveDir.normalized, toP.normalized) > 0.9f ? "move" : "wait";
    }

    [Fact]
    public void EngagesDecidesDisengages()
    {
        Host.Step();
        Assert.True(Pl.isInFighting);
        Assert.Same(Pl.pivot.transform, B.Target);
        // On the first frame the stat text shows a move utility of 3.
        Assert.Contains(" move : 3\n", B.stat.text);
        // At x -120 the player is out of reach, so the boss drops its target and the fight ends.
        At(-120);
        Host.Step();
        Assert.Null(B.Target);
        Assert.False(Pl.isInFighting);
    }

    [Fact]
    public void StruckByP_AtThresholdEdges()
    {
        bool stunned = false;
        int deaths = 0;
        BossFightScene.Listen(s.stunEvent, () => stunned = true);
        BossFightScene.Listen(s.deathEvent, () => deaths++);
        // With dashing disabled, the boss parries at x -2.8.
        Tune(t => t.canDash = false);
        At(-2.8f);
        Assert.Equal("parade", Action());
        Strike();
        Assert.True(stunned && B.paradeSound.isPlaying);
        // A parried strike still raises pressure to 1.
        Assert.Equal(1, B.Pressure);
        Host.Run(0.8f);
        // Raises pressure to exactly 39, which is still below the threshold.
        B.AddPressure(39 - (int)B.Pressure);
        Assert.False(B.HasPassedPressureThreshold);
        F("canDash").SetValue(B, false);
        Strike();
        // An unparried strike plays hurt and pushes the boss toward +x at more than 10.
        Assert.True(Has("hurt") && B.addedForce.Force2D.x > 10);
        // The hit restores canBlock and canDash, raises pressure from 39 to 47 and sets anger to
        // 2.
        Assert.True(B.canBlock && (bool)G("canDash"));
        Assert.Equal(47, B.Pressure);
        Assert.Equal(2f, G("anger"));
        Host.Step();
        // 47 - 7 = 40, which has passed the threshold while 39 had not.
        B.AddPressure(-7);
        Assert.True(B.HasPassedPressureThreshold);
        B.MoveDir = new Vector2(20, 0);
        Strike();
        // A strike past the threshold kills the boss: dead trigger, one death event, boss disabled
        // and fight over.
        Assert.True(Has("dead") && deaths == 1 && B.Disabled);
        Assert.False(Pl.isInFighting);
        Host.Run(3);
        Assert.InRange(B.body.velocity.magnitude, 0, 0.1f);
        Strike();
        // Striking the dead boss does not raise the death event again.
        Assert.Equal(1, deaths);
    }

    [Fact]
    public void BossStrikesP()
    {
        At(-1.5f);
        Host.Run(0.2f);
        Assert.Contains("knockDown", Pl.anim.triggersSet);
        Assert.False(Pl.ControlsActive);
        // The boss's attack pushes the player toward -x, with a force between 9 and 10.
        Assert.InRange(Pl.addedForce.Force.x, -10, -9);
        Assert.True(B.EnemyWhoHurtPlayer);
    }

    [Fact]
    public void ParadeStunsBoss()
    {
        At(-1.5f);
        Pl.parade.SetActive(true);
        Host.Step();
        // Clearing both flags before the stun lets the test check that the stun restores them.
        B.canBlock = false;
        F("canDash").SetValue(B, false);
        Host.Run(0.12f);
        // Calling LaunchResetFight during the parry does not prevent the stun.
        B.LaunchResetFight();
        Host.Run(0.08f);
        Assert.True(Has("stun") && s.bossAnim.GetBool("stunned"));
        Assert.True(B.canBlock && (bool)G("canDash"));
        Assert.False(B.EnemyWhoHurtPlayer);
        // The stunned boss is pushed toward +x.
        Assert.True(B.addedForce.Force2D.x > 3);
        string st = B.stat.text;
        Host.Run(1.1f);
        Assert.False(s.bossAnim.GetBool("stunned"));
        // After 1.1 s the stun is over and a new decision has been made, and two more follow.
        Assert.NotEqual(st, B.stat.text);
        Assert.True(Decide() && Decide());
    }

    [Fact]
    public void ClipEventsEndActionsAndCooldowns()
    {
        At(-4);
        Assert.Equal("prepareDash", Action());
        Host.Run(0.32f);
        Assert.True(Has("dash") && B.dashSound.isPlaying);
        // Waits up to 50 frames for canDash to clear, i.e. for the dash to take effect.
        for (int i = 0; i < 50 && (bool)G("canDash"); i++) Host.Step();
        // Placing the player 2.8 units left of the boss makes it parry.
        At(B.transform.position.x - 2.8f);
        Assert.Equal("parade", Action());
        Host.Run(0.8f);
        Assert.True(Decide(0.1f));
        // The next decision comes within 0.1 s of the parade, with both block and dash still
        // cooling.
        Assert.False(B.canBlock || (bool)G("canDash"));
        Host.Run(2f);
        // Both cooldowns are over 2 s later.
        Assert.True(B.canBlock && (bool)G("canDash"));
    }

    [Fact]
    public void AbilityHoldsDecisionsUntilItsDash()
    {
        F("anger").SetValue(B, 10f);
        At(-3.5f);
        // Anger 10 at x -3.5 makes the boss pick the feint.
        Assert.Equal("F", Action());
        string st = B.stat.text;
        Host.Run(1.8f);
        Assert.True(Has("FCircleFormed"));
        // While the ring forms, the stat text does not change, so no new decision is made.
        Assert.Equal(st, B.stat.text);
        Assert.True(Decide(1));
        // The first decision after the ring is a dash.
        Assert.True(Has("dash"));
    }

    [Fact]
    public void EndFightResetPointAndBreak()
    {
        At(-4);
        Assert.Equal("prepareDash", Action());
        Host.Run(0.32f);
        // used is set before ending the fight so the test can check that the fight end clears it.
        B.dDAbility.used = true;
        B.EndTheFight();
        Assert.False(Pl.isInFighting);
        Assert.True(B.Disabled);
        Host.Run(2);
        // After the fight ends the boss moves toward +x, then stops, with pressure and ability
        // flags cleared.
        Assert.True(B.body.velocity.x > 1);
        Host.Run(2.1f);
        Assert.InRange(B.body.velocity.magnitude, 0, 0.1f);
        Assert.False(B.dDAbility.used);
        Assert.Equal(0, B.Pressure);
        B.GoToResetPoint();
        // GoToResetPoint teleports the boss and re-enables it.
        Assert.Equal(B.resetPoint.position, B.transform.position);
        Assert.False(B.Disabled);
        Tune(t => t.mentalMileStones = new[] { 100 });
        // Reaching the single milestone of 100 re-engages the player within one step, enables
        // breakdown and starts a dash.
        B.AddPressure(100);
        s.bossAnim.triggersSet.Clear();
        Host.Step();
        Assert.True(Pl.isInFighting && B.breakdown.enabled);
        Assert.True(Has("prepareDash"));
    }

    [Fact]
    public void ForceEasesAndMovesBoss()
    {
        At(-50);
        Host.Step();
        B.addedForce.Force2D = new Vector2(5, 0);
        Host.Step();
        // A force of 5 on x moves the boss at more than 4 in the next frame.
        Assert.True(B.body.velocity.x > 4);
        Host.Run(3);
        // Over 3 s the force fades to near zero, having moved the boss between 1 and 3 units.
        Assert.InRange(B.transform.position.x, 1, 3);
        Assert.InRange(B.addedForce.Force.magnitude, 0, 0.01f);
        B.addedForce.Force2D = new Vector2(5, 0);
        B.addedForce.StopForce();
        // StopForce zeroes a force at once.
        Assert.Equal(Vector3.zero, B.addedForce.Force);
    }

    [Theory]
    [InlineData(-8, true, "move")]
    [InlineData(-5, false, "wait")]
    [InlineData(-5, true, "prepareDash")]
    [InlineData(-3.5f, true, "prepareDash")]
    [InlineData(-2.8f, false, "parade")]
    [InlineData(-1.5f, true, "attack")]
    public void UtilityChoice(float x, bool dash, string act)
    {
        Tune(t => t.canDash = dash);
        At(x);
        // Clears utilities left over from the first frame, so the choice comes only from this
        // distance and dash setting.
        B.ResetUtilities();
        Assert.Equal(act, Action());
    }

    [Fact]
    public void StrikesInPlaceWithDashCooling()
    {
        At(-2.3f);
        // At x -2.3 the boss attacks in place even while its dash is cooling, and decides again
        // within 1 s.
        F("canDash").SetValue(B, false);
        Assert.Equal("attack", Action());
        Assert.True(Decide(1));
    }

    [Fact]
    public void AllNegativeUtilitiesGiveWait()
    {
        foreach (string n in new[] { "wait", "attack", "flee", "block", "dD", "feint", "blast", "wave" })
        {
            F(n + "Utility").SetValue(B, -20f);
        }
        // This field name differs in spelling from the others, so it is set outside the loop.
        F("moveTowardutility").SetValue(B, -20f);
        Assert.Equal("wait", Action());
    }

    [Theory]
    [InlineData("FourSides", -0.26f, "Front")]
    [InlineData("FourSides", -0.25f, "Sides")]
    [InlineData("FourSides", 0.75f, "Sides")]
    [InlineData("FourSides", 0.76f, "Back")]
    [InlineData("TwoSides", 0, "Front")]
    [InlineData("TwoSides", 0.01f, "Back")]
    public void SideSelection(string m, float scale, string name)
    {
        // FourSides and TwoSides are private, so they are called by reflection. FourSides gives
        // Front up to -0.26, Sides from -0.25 to 0.75 and Back from 0.76; TwoSides gives Front at
        // 0 and Back at 0.01.
        object o = typeof(AlterEgoBehaviour).GetMethod(m, Priv).Invoke(B, new object[] { scale });
        Assert.Equal(name, ((AlterEgoBehaviourObject)o).name);
    }

    [Theory]
    [InlineData(3, 5, 7, 8)]
    [InlineData(4, 5, 6, 7)]
    public void Milestones(int p, int a, int b, int c)
    {
        // With milestones 3 and 5, starting pressure 3 is read as 5, 7 and 8 after the next three
        // decisions, and starting pressure 4 as 5, 6 and 7.
        Tune(t => t.mentalMileStones = new[] { 3, 5 });
        B.AddPressure(p);
        foreach (int e in new[] { a, b, c })
        {
            Assert.True(Decide());
            Assert.Equal(e, B.Pressure);
        }
    }

    [Theory]
    [InlineData(-2, 30)]
    [InlineData(-10, 30)]
    [InlineData(-10, 0)]
    public void ResetBranches(float x, float lethal)
    {
        Tune(t => t.lethalityThreshold = lethal);
        At(x);
        Host.Step();
        float bx = B.transform.position.x;
        B.LaunchResetFight();
        // A reset only starts when lethalityThreshold is above 0.
        Assert.Equal(lethal > 0, (bool)G("isReseting"));
        if (lethal == 0)
        {
            Assert.True(Decide());
            // With no reset, the next decision line starts with an attack score of 3.
            Assert.StartsWith(" att  3", B.stat.text);
            return;
        }
        string st = B.stat.text;
        Host.Run(0.25f);
        // After 0.25 s only the close case at x -2 is still resetting.
        Assert.Equal(x == -2, (bool)G("isReseting"));
        for (int i = 0; i < 50 && (bool)G("isReseting"); i++)
        {
            // While the boss resets, it makes no new decision.
            Assert.Equal(st, B.stat.text);
            Host.Step();
        }
        // Only the reset at x -2 moves the boss more than 2 units toward +x, and one step after
        // the reset a new decision follows.
        Assert.Equal(x == -2, B.transform.position.x > bx + 2);
        Host.Step();
        Assert.NotEqual(st, B.stat.text);
    }

    [Fact]
    public void ScanFrameBouncesOnBoss()
    {
        At(-50);
        Host.Step();
        B.BounceAnalyseSpots();
        Host.Step();
        // One step after BounceAnalyseSpots, the analyse spot sits above a local y of 1.6.
        Assert.True(B.analyseSpot.localPosition.y > 1.6f);
    }
}
