/*
 * Tests for zone components: boosters, screams, tile map depth, respawn points, shadow with
 * stairs, storm, water, sky parallax, control lock, slow motion and the baby. Zones are square 2D
 * trigger boxes on the x axis. The manta and player are pushed through them by velocity while
 * Host.Run advances time. Go here moves an object without stepping.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static BossFightScene;

public class ZoneTests
{
    public ZoneTests() { Host.Reset(); Host.logToConsole = false; }

    /// <summary>
    /// A w by w trigger box centred at x; a 2-wide zone at 3 spans x 2 to 4.
    /// </summary>
    static T Zone<T>(float x, float w = 2) where T : Component
    {
        T z = Make<T>("Zone", null, x);
        var b = z.gameObject.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, w);
        b.isTrigger = true;
        return z;
    }

    /// <summary>
    /// A manta moving right at 10 units per second, with a circle collider, a BoostCount and child
    /// sprite and shadow objects.
    /// </summary>
    static MantaComponent Manta()
    {
        var m = Make<MantaComponent>("Manta");
        var g = m.gameObject;
        m.body = g.AddComponent<Rigidbody2D>();
        m.body.velocity = new Vector2(10, 0);
        g.AddComponent<CircleCollider2D>();
        g.AddComponent<BoostCount>();
        m.sprite = Make<SpriteRenderer>("S", g.transform).gameObject;
        m.spriteShadow = Make<SpriteRenderer>("Sh", g.transform).gameObject;
        return m;
    }

    static Transform Point(float x)
    {
        // The component's object is expected to carry a CircleCollider2D already, since it is
        // fetched rather than added.
        var r = Make<RespawnPointComponent>("R", null, x);
        r.GetComponent<CircleCollider2D>().isTrigger = true;
        return r.transform;
    }

    static void Go(Component c, float x, float y = 0) { c.transform.position = new Vector3(x, y, 0); }

    /// <summary>
    /// Small boosters sit at 2, 6 (and 10) with the big one 4 units further on. At 10 units per
    /// second the manta crosses them all within 2 s. Two small boosters before the big one give 25,
    /// and three give 40.
    /// </summary>
    [Theory]
    [InlineData(2, 25)]
    [InlineData(3, 40)]
    public void BoostThreshold(int small, float v)
    {
        var m = Manta();
        var snd = Make<AudioSource>("A");
        for (int i = 0; i < small; i++) Zone<MantaBooster>(2 + 4 * i).sound = snd;
        var big = Zone<BigMantaBooster>(2 + 4 * small);
        big.sound = Make<AudioSource>("A");
        Host.Run(2);
        Assert.Equal(v, m.body.velocity.x, 3);
        Assert.True(snd.isPlaying && big.sound.isPlaying);
    }

    [Fact]
    public void Screams()
    {
        Random.InitState(1);
        var s = Make<MantaScreams>("S");
        s.sources = new[] { Make<AudioSource>("A"), Make<AudioSource>("B"), Make<AudioSource>("C") };
        // The first entry is a starting time with no source. Because null counts as a distinct
        // value, the count of 4 needs each of the three sources to play at least once.
        var hits = new List<(double, AudioSource)> { (0.02, null) };
        for (int i = 0; i < 3000; i++)
        {
            Host.Step();
            // Each source found playing is logged and stopped, so its next start shows up as a new
            // entry.
            foreach (AudioSource a in s.sources.Where(a => a.isPlaying)) { hits.Add((Host.time, a)); a.Stop(); }
        }
        var gaps = hits.Skip(1).Select((h, i) => h.Item1 - hits[i].Item1);
        // Successive screams are expected between about 2 s and 7 s apart.
        Assert.InRange(gaps.Min(), 1.95, 3);
        Assert.InRange(gaps.Max(), 6, 7.05);
        Assert.Equal(4, hits.Select(h => h.Item2).Distinct().Count());
    }

    [Fact]
    public void TileMapDepth()
    {
        var p = MakePlayer();
        p.body.velocity = new Vector2(10, 0);
        var m = Manta();
        Zone<TileMapDepth>(3);
        var r = new[] { p.sprite, m.sprite.GetComponent<SpriteRenderer>(), m.spriteShadow.GetComponent<SpriteRenderer>() };
        // The player and manta are both moving at 10 units per second. They should be inside the
        // zone at x = 3 after 0.3 s and back on the entity layer after 0.8 s.
        Host.Run(0.3f);
        Assert.All(r, s => Assert.Equal("BackTileMap", s.sortingLayerName));
        Host.Run(0.5f);
        Assert.All(r, s => Assert.Equal("entity", s.sortingLayerName));
    }

    /// <summary>
    /// The first point is taken at start. With an enemy engaged, reaching the second point leaves
    /// the respawn unchanged, but after death the second point is taken. Respawn then moves the
    /// player onto it.
    /// </summary>
    [Fact]
    public void RespawnRule()
    {
        var p = MakePlayer();
        var rc = p.GetComponent<RespawnComp>();
        Transform a = Point(0), b = Point(20);
        Host.Run(0.1f);
        Assert.Equal(a, rc.respawnPoint);
        p.GetComponent<EnemiesEngagedContainer>().AddEnemy(null);
        Go(p, 20);
        Host.Run(0.1f);
        Assert.Equal(a, rc.respawnPoint);
        p.dead = true;
        Host.Run(0.1f);
        Assert.Equal(b, rc.respawnPoint);
        Go(p, 5);
        rc.Respawn();
        Assert.Equal(b.position, p.transform.position);
    }

    /// <summary>
    /// Inside the zone the stairs halve the velocity from 10 to 5, tint the sprite and hide the
    /// shadow. Past the zone, all three are restored.
    /// </summary>
    [Fact]
    public void ShadowAndStairs()
    {
        var p = MakePlayer();
        var z = Zone<ShadowZone>(3);
        z.shadowColor = Color.blue;
        z.defaultColor = Color.green;
        z.gameObject.AddComponent<EscalierScript>().rb = p.body;
        p.body.velocity = new Vector2(10, 0);
        Host.Run(0.3f);
        Assert.Equal(5, p.body.velocity.x, 3);
        Assert.Equal(Color.blue, p.sprite.color);
        Assert.False(p.ombreChara.activeSelf);
        Host.Run(1);
        Assert.Equal(10, p.body.velocity.x, 3);
        Assert.Equal(Color.green, p.sprite.color);
        Assert.True(p.ombreChara.activeSelf);
    }

    [Fact]
    public void Storm()
    {
        var p = MakePlayer();
        var z = Zone<TempeteZoneComp>(0);
        z.colliderInvisible = Make<BoxCollider2D>("W");
        // The invisible wall stays disabled at 1.9 s and is enabled by 4.9 s. The storm object
        // then sits with z between -2 and -1.5.
        Host.Run(1.9f);
        Assert.False(z.colliderInvisible.enabled);
        Host.Run(3);
        Assert.True(z.colliderInvisible.enabled);
        Assert.True(p.tempete.activeSelf);
        Assert.InRange(p.tempete.transform.position.z, -2, -1.5f);
    }

    [Fact]
    public void StormHideThreshold()
    {
        var p = MakePlayer();
        Zone<TempeteZoneComp>(0).colliderInvisible = Make<BoxCollider2D>("W");
        Host.Run(5);
        Go(p, 20);
        // At every step after leaving, the storm object must be active exactly while its z is at
        // least -11.
        for (int i = 0; i < 150; i++)
        {
            Host.Step();
            Assert.Equal(p.tempete.transform.position.z >= -11, p.tempete.activeSelf);
        }
        Assert.False(p.tempete.activeSelf);
        Go(p, 0);
        Host.Run(0.1f);
        Assert.True(p.tempete.activeSelf);
    }

    /// <summary>
    /// A water zone at x = 3 that starts solid. A reset time of 0.5 s is set before SetToTrigger.
    /// </summary>
    static WaterZoneComponent Water()
    {
        var w = Zone<WaterZoneComponent>(3);
        w.waterZone = w.GetComponent<BoxCollider2D>();
        w.waterZone.isTrigger = false;
        w.resetTime = 0.5f;
        w.SetToTrigger();
        return w;
    }

    /// <summary>
    /// The player starts at -1. In the water an attack is blocked, and within 0.7 s the player is
    /// sent back to -1, where attacks work again.
    /// </summary>
    [Fact]
    public void WaterSendsBack()
    {
        var p = MakePlayer(-1);
        var w = Water();
        Host.Step();
        Go(p, 3);
        Host.Run(0.3f);
        p.Attack();
        Assert.False(p.attaqueHitBox.activeSelf);
        Host.Run(0.4f);
        Assert.Equal(-1, p.transform.position.x);
        p.Attack();
        Assert.True(p.attaqueHitBox.activeSelf);
    }

    [Fact]
    public void WaterWindow()
    {
        var p = MakePlayer(10);
        var w = Water();
        Host.Run(0.3f);
        // The second call at 0.3 s restarts the 0.5 s window, so the zone turns solid again
        // between 0.7 s and 1.0 s, as if expiring at 0.8 s.
        w.SetToTrigger();
        Host.Run(0.4f);
        Assert.True(w.waterZone.isTrigger);
        Host.Run(0.3f);
        Assert.False(w.waterZone.isTrigger);
        Go(p, 3);
        Host.Run(0.2f);
        w.SetToTrigger();
        Host.Run(0.2f);
        // SetToCollider makes the zone solid at once. The player stays at 3, with no send-back.
        w.SetToCollider();
        Assert.False(w.waterZone.isTrigger);
        Host.Run(1);
        Assert.Equal(3, p.transform.position.x);
    }

    [Fact]
    public void Sky()
    {
        // Inside the 30-wide zone the sky settles at local y 3.5. At y = 40 the player is above
        // the zone's top at 15, and the sky keeps that value.
        var p = MakePlayer(0, 10);
        var f = Zone<FalaiseSkyParallaxComponent>(0, 30);
        f.sky = Make("Sky");
        Host.Run(5);
        Assert.Equal(3.5f, f.sky.transform.localPosition.y, 2);
        Go(p, 0, 40);
        Host.Run(1);
        Assert.Equal(3.5f, f.sky.transform.localPosition.y, 2);
    }

    [Fact]
    public void ControlsLocked()
    {
        var p = MakePlayer();
        var b = Make<BlockMouvPersoComp>("B");
        b.player = p;
        b.delay = 1;
        // With a delay of 1, controls are locked at 0.9 s and free at 1.1 s.
        Host.Run(0.9f);
        Assert.False(p.ControlsActive);
        Host.Run(0.2f);
        Assert.True(p.ControlsActive);
    }

    [Fact]
    public void SlowMo()
    {
        var t = Make<Tutoriel_SlowMo>("T");
        t.howToblock = Make<TextMeshProUGUI>("Text");
        // The first two activations set timeScale to 0.01 and show the hint. The second
        // deactivation passes true, after which activations leave timeScale at 1 and the hint
        // hidden.
        for (int i = 0; i < 4; i++)
        {
            t.ActivateSlowMo();
            Assert.Equal(i < 2 ? 0.01f : 1, Time.timeScale);
            Assert.Equal(i < 2, t.howToblock.gameObject.activeSelf);
            t.DeactivateSlowMo(i == 1);
        }
    }

    [Fact]
    public void Baby()
    {
        var p = MakePlayer();
        var b = Make<BabyComponent>("Baby");
        var a = b.gameObject.AddComponent<AudioSource>();
        b.player = p;
        b.bebeSad1 = b.bebeSad2 = new AudioClip();
        // Steps are 0.1 s. The enemy is engaged from 1 s to 1.3 s, and the single sad one-shot is
        // expected by then. No more one-shots come by 60.3 s, and a second entry, recorded as
        // null, comes by 121.3 s.
        Host.Run(1, 0.1f);
        var c = p.GetComponent<EnemiesEngagedContainer>();
        c.AddEnemy(null);
        Host.Run(0.3f, 0.1f);
        c.RemoveEnemy(null);
        Assert.Equal(new[] { b.bebeSad1 }, a.oneShots);
        Host.Run(59, 0.1f);
        Assert.Single(a.oneShots);
        Host.Run(61, 0.1f);
        Assert.Equal(new[] { b.bebeSad1, null }, a.oneShots);
    }
}
