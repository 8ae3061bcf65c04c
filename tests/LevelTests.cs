/*
 * Tests for level objects: switches, energy props, pressure plates with the teleporter, the
 * sanctuary door, the passage with its ambush, the arch and the clone upgrade. Each test gets a
 * fresh player p and places trigger objects along the x axis with Trig. It moves p with Go or
 * strikes with Strike, then checks animator triggers, director states, control locks and the event
 * counter n.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;
using static BossFightScene;

public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so p and n start fresh every time.
    /// </summary>
    PlayerComponent p;
    /// <summary>
    /// Counts raises of the switch's activateurEvent; the listener is added in Switch.
    /// </summary>
    int n;

    public LevelTests() { Host.Reset(); Host.logToConsole = false; p = MakePlayer(); }

    static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();
    static Animator A() => Make<Animator>("A");
    static PlayableDirector D() => Make<PlayableDirector>("D");
    /// <summary>
    /// A director counts as running once its state is Playing.
    /// </summary>
    static bool On(PlayableDirector d) => d.state == PlayState.Playing;

    /// <summary>
    /// Creates a T at x with a trigger BoxCollider2D. If T is a Detectable, it is also registered
    /// with Spots under its own type.
    /// </summary>
    static T Trig<T>(float x) where T : Component
    {
        var t = Make<T>("T", null, x);
        Add<BoxCollider2D>(t).isTrigger = true;
        if (t is Detectable d) Spots(d, d.type);
        return t;
    }

    /// <summary>
    /// One step per position, so each position gets a frame of trigger checks. For example, Go(p,
    /// 3, 6, 9) walks over the three plates.
    /// </summary>
    static void Go(Component c, params float[] xs)
    {
        foreach (float x in xs) { c.transform.position = new Vector3(x, 0, 0); Host.Step(); }
    }

    /// <summary>
    /// The hit box is put on the target before the attack, and 0.3 s is given for the hit to land.
    /// </summary>
    void Strike(Component t)
    {
        p.attaqueHitBox.transform.position = t.transform.position;
        p.Attack();
        Host.Run(0.3f);
    }

    ActivateurBehaviour Switch()
    {
        var a = Trig<ActivateurBehaviour>(3);
        // Registered again, this time under the Trigger type.
        Spots(a, Detectable.detectableType.Trigger);
        Add<SpriteRenderer>(a);
        (a.trigger = Add<TriggerAnims>(a)).anim = Add<Animator>(a);
        (a.sprite, a.player, a.attackSound, a.activateurEvent) = (MakeSprite(), p, Add<AudioSource>(a), Asset<GameEvent>());
        Listen(a.activateurEvent, () => n++);
        return a;
    }

    /// <summary>
    /// One strike is expected to swap in the switch sprite, set "activated" once and raise the
    /// event once.
    /// </summary>
    [Fact]
    public void StruckSwitchActivates()
    {
        var a = Switch();
        Strike(a);
        Assert.Same(a.sprite, a.sr.sprite);
        Assert.Equal(new[] { "activated" }, a.trigger.anim.triggersSet);
        Assert.Equal(1, n);
    }

    /// <summary>
    /// A strike during a fight must change nothing. Afterwards, with a Clone-tagged body also on
    /// the switch, a strike still raises the event only once in total.
    /// </summary>
    [Fact]
    public void SwitchOnceAndNotInFight()
    {
        var a = Switch();
        p.isInFighting = true;
        Strike(a);
        Assert.Null(a.sr.sprite);
        p.isInFighting = false;
        Trig<Rigidbody2D>(3).tag = "Clone";
        Strike(a);
        Assert.Equal(1, n);
    }

    /// <summary>
    /// The third prop is disabled after the first step, so only the first two get one "activated"
    /// each.
    /// </summary>
    [Fact]
    public void EnergyTriggersProps()
    {
        var t = Trig<EnergyTriggerComponent>(3);
        t.attackSound = Add<AudioSource>(t);
        var props = new[] { Make<EnergyPropComponent>("A"), Make<EnergyPropComponent>("B"), Make<EnergyPropComponent>("C") };
        foreach (var e in props) (e.trigger, e.anim) = (t, Add<Animator>(e));
        Host.Step();
        props[2].enabled = false;
        Strike(t);
        Assert.True(t.attackSound.isPlaying);
        Assert.Equal(new[] { 1, 1, 0 }, props.Select(e => e.anim.triggersSet.Count(x => x == "activated")));
    }

    /// <summary>
    /// Builds a teleporter at x = 20 with plates at 3, 6 and 9. One Animator serves all three wave
    /// slots. Each plate uses one AudioSource for both on and off. The camera animator starts
    /// disabled so the test can see it switched on.
    /// </summary>
    TeleporteurComponent Teleporter()
    {
        var tp = Trig<TeleporteurComponent>(20);
        (tp.playerComponent, tp.playerAnim) = (p, p.anim);
        tp.animBottomWave = tp.animLeftWave = tp.animRightWave = A();
        var m = tp.mantaTransitionManager = Make<MantaTransitionManager>("M");
        (m.playerCamAnim = A()).enabled = false;
        PressurePlate Plate(float x)
        {
            var pl = Trig<PressurePlate>(x);
            (pl.teleporterComponent, pl.anim, pl.waveAnim) = (tp, A(), A());
            pl.on = pl.off = Add<AudioSource>(pl);
            return pl;
        }
        (tp.plate00, tp.plate01, tp.plate02) = (Plate(3), Plate(6), Plate(9));
        return tp;
    }

    /// <summary>
    /// The exit at x = -5 places the player on the first step. Walking the three plates sets
    /// "Complete". Then, at the teleporter, pressing A is expected to keep plate00 on, enable the
    /// camera animator and cast the manta.
    /// </summary>
    [Fact]
    public void PlatesReadyTeleporter()
    {
        var tp = Teleporter();
        var exit = Make<TeleporteurExitComponent>("E", null, -5);
        (exit.playerObject, exit.spawnPlayerPosition) = (p.gameObject, exit.transform);
        Host.Step();
        Assert.Equal(-5, p.transform.position.x);
        Go(p, 3, 6, 9);
        Assert.Contains("Complete", tp.animLeftWave.triggersSet);
        Go(p, 20);
        Host.Run(1);
        Host.PressButton("A");
        Host.Step();
        Assert.True(tp.plate00.isActivated && tp.mantaTransitionManager.playerCamAnim.enabled);
        Assert.Contains("castManta", p.anim.triggersSet);
    }

    /// <summary>
    /// The clone and the player share plate00 until the clone leaves. The player leaves, returns
    /// after 0.3 s and leaves again. The plate is still on 0.4 s after that last exit and off 0.2 s
    /// later, and the whole run yields a single On and a single Off.
    /// </summary>
    [Fact]
    public void PlateOnWhileOccupied()
    {
        var pl = Teleporter().plate00;
        var c = Trig<Rigidbody2D>(3);
        c.tag = "Clone";
        Go(p, 3);
        Go(c, -3);
        Host.Run(1);
        Go(p, 0);
        Host.Run(0.3f);
        Go(p, 3, 0);
        Host.Run(0.4f);
        Assert.True(pl.isActivated);
        Host.Run(0.2f);
        Assert.False(pl.isActivated);
        Assert.Equal(new[] { "On", "Off" }, pl.anim.triggersSet);
    }

    /// <summary>
    /// Door sequence: for about 10 s the controls are locked while timeline3 plays, and they come
    /// back by 10.4 s. Each Ouverture call plays one pillar's particles and hides its light within
    /// 5 s. Only the third call opens the door, disables the wonder and plays timeline2.
    /// </summary>
    [Fact]
    public void DoorEntryThenThreeSteps()
    {
        var d = Make<PorteSanctuaireBehaviour>("D");
        var l = new LoupioteBehaviour[3];
        var f = new PilierActivatedFX[3];
        for (int i = 0; i < 3; i++)
        {
            Add<SpriteRenderer>(l[i] = Make<LoupioteBehaviour>("L"));
            (f[i] = Make<PilierActivatedFX>("F")).particles = Add<ParticleSystem>(f[i]);
        }
        (d.loupiote1, d.loupiote2, d.loupiote3, d.trigger1, d.trigger2, d.trigger3) = (l[0], l[1], l[2], f[0], f[1], f[2]);
        (d.timeline, d.timeline2, d.timeline3) = (D(), D(), D());
        var w = Make<WonderComp>("W");
        Spots(w, Detectable.detectableType.Wonder);
        (d.porteLocked, d.porteUnlocked) = (w.gameObject, Make("Open"));
        d.porteUnlocked.SetActive(false);
        (d.player, d.playerScript, d.audioSource) = (p.gameObject, p, Add<AudioSource>(d));
        Host.Run(10.2f);
        // Requires controls locked and timeline3 playing.
        Assert.False(p.ControlsActive || !On(d.timeline3));
        Host.Run(0.2f);
        Assert.True(p.ControlsActive);
        for (int i = 0; i < 3; i++)
        {
            d.Ouverture();
            Host.Run(5);
            Assert.True(f[i].particles.isPlaying && !l[i].gameObject.activeSelf);
            Assert.Equal(i == 2, d.porteUnlocked.activeSelf && w.Disabled && On(d.timeline2));
            Host.Run(8);
        }
        Assert.True(On(d.timeline) && p.ControlsActive && p.enabled);
    }

    /// <summary>
    /// Without clone capacity, stepping on the passage does nothing. With it, controls lock, the
    /// fade starts and the first timeline plays. Within 2 s the player is at the ambush spawn at x
    /// = 50, the profile and second camera are applied, and timeline2 plays. A trip to the other
    /// activator at 52 and back starts the ambush timeline and timeline3. Controls stay locked for
    /// at least 2.6 s and are free again later.
    /// </summary>
    [Fact]
    public void PassageAndAmbush()
    {
        var a = Trig<TransitionSanctuaire>(3);
        var e = Trig<EmbuscadeScript>(50);
        (a.inOrOut, a.playerScript, a.spawn) = (true, p, e.transform);
        (a.timeline, a.timeline2, a.timeline3, e.timeline, e.player) = (D(), D(), D(), D(), p);
        Add<Image>(a.fadeIn = Make<FadeInScript>("F"));
        (a.postprocesScript, a.postProcessProfile) = (Make<PostProcessingBehaviour>("PP"), Asset<PostProcessingProfile>());
        (a.camera1, a.camera2, a.colliderEmbuscade) = (Make("C1"), Make("C2"), e.gameObject);
        a.AutreActivateur = Trig<TransitionSanctuaire>(52);
        e.gameObject.SetActive(false);
        Go(p, 3, 0);
        Assert.False(On(a.timeline));
        p.hasCloneCapacity = true;
        Go(p, 3);
        Assert.False(p.ControlsActive || a.fadeIn.InAndOut || !On(a.timeline));
        Host.Run(2);
        Assert.Same(a.postProcessProfile, a.postprocesScript.profile);
        Assert.True(p.transform.position.x == 50 && a.fadeIn.InAndOut && On(a.timeline2));
        Assert.True(a.camera2.activeSelf && !a.camera1.activeSelf);
        Go(p, 52, 50);
        Host.Run(2);
        Assert.True(On(e.timeline) && On(a.timeline3));
        Host.Run(2.6f);
        Assert.False(p.ControlsActive);
        Host.Run(3.5f);
        Go(p, 45, 50);
        Assert.True(p.ControlsActive);
    }

    /// <summary>
    /// Each left/right pair shares one Animator, so a count of 2 means both sides fired. The clip
    /// events at 0.5 s and 1 s reach the arch through the transmitter.
    /// </summary>
    [Fact]
    public void MantaDeploysArch()
    {
        var a = Trig<ArcheDeployment>(3);
        a.pillarRightAnim = a.pillarLeftAnim = A();
        a.smallSphereRightAnim = a.smallSphereLeftAnim = A();
        a.bigSphereRightAnim = a.bigSphereLeftAnim = A();
        Add<PilierAnimTransmitter>(a.pillarLeftAnim).arche = a;
        a.pillarLeftAnim.AddClipEvent("activate", "DeploySmallSphere", 0.5f);
        a.pillarLeftAnim.AddClipEvent("activate", "DeployBigSphere", 1f);
        Add<Rigidbody2D>(Trig<MantaComponent>(3));
        Host.Run(1.1f);
        Assert.Equal(2, a.pillarRightAnim.triggersSet.Count);
        Assert.Equal(2, a.smallSphereLeftAnim.triggersSet.Count);
        Assert.Equal(2, a.bigSphereLeftAnim.triggersSet.Count);
    }

    /// <summary>
    /// Stepping on the upgrade grants clone capacity and shows the first panel. The second panel
    /// appears between 6.9 s and 7.1 s, when the first panel's detectable is disabled.
    /// </summary>
    [Fact]
    public void CloneUpgrade()
    {
        var o = Trig<ObtainCloneUpgrade>(3);
        var u = Make<UpgradeAnalysisComponent>("P0");
        Spots(u, u.type);
        (o.upgradeAnalysis00, o.upgradeAnalysis01) = (u.gameObject, Make("P1"));
        u.gameObject.SetActive(false);
        o.upgradeAnalysis01.SetActive(false);
        Go(p, 3);
        Assert.True(p.hasCloneCapacity && u.gameObject.activeSelf);
        Host.Run(6.9f);
        Assert.False(o.upgradeAnalysis01.activeSelf);
        Host.Run(0.2f);
        Assert.True(o.upgradeAnalysis01.activeSelf && u.Disabled);
    }
}
