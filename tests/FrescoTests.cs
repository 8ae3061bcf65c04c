/*
 * Tests the fresco gallery: picking up a part in a FrescoZone, opening and scrolling the gallery,
 * reveal animations, culling of parts by distance and the shake effect. The storage class D is
 * static, so the constructor resets its count and last position along with Host. Scene wires a
 * FrescoComponent by hand with eight parts spaced 1500 units apart from x -2375, a zone at x 10
 * for part 3, and six particle systems shared by all parts. Input goes through Host buttons, the
 * LeftJoyHori axis and keys, each followed by a Step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BossFightScene;
using static Xunit.Assert;
using D = FrescoDataStorageComponent;

public class FrescoTests
{
    PlayerComponent p;
    FrescoComponent fc;
    Animator u;
    FrescoPart[] ps = new FrescoPart[8];
    ParticleSystem[] fx = new ParticleSystem[6];
    /// <summary>
    /// Own and Done are static lists in D, so they are shared across FrescoInitializer, the parts
    /// and the tests.
    /// </summary>
    List<bool> Own => D.frescoPartPossessedByPlayer;
    List<bool> Done => D.frescoPartHasPlayedAnim;

    public FrescoTests()
    {
        Host.Reset(); Host.logToConsole = false;
        // -2375 is part 0's local x, so it serves as the starting last-obtained position.
        D.numberFrescoPartsObtained = 0; D.lastFrescoPartObtainedTransformX = -2375;
    }

    void Init(bool cheat) { Make<FrescoInitializer>("I").unlockAllFrescoPartCheatCode = cheat; Host.Step(); }
    void Press(string b) { Host.PressButton(b); Host.Step(); }
    void Stick(float v, params KeyCode[] keys) { Host.SetAxis("LeftJoyHori", v); foreach (var k in keys) Host.PressKey(k); Host.Step(); }
    /// <summary>
    /// Owned(n) marks the first n of eight parts, e.g. Owned(1) is true only for part 0.
    /// </summary>
    IEnumerable<bool> Owned(int n) => Enumerable.Range(0, 8).Select(i => i < n);
    void X(Component c, float x) { c.transform.localPosition = Vector3.right * x; Host.Step(); }
    void Move(float x) { X(p, x); Host.Step(); }
    bool On(int i) => ps[i].gameObject.activeSelf;
    float Tx => fc.transformTarget.localPosition.x;
    float Cam => fc.camFresco.transform.localPosition.x;

    void Scene(bool cheat = false)
    {
        Init(cheat);
        fc = Make<FrescoComponent>("G");
        fc.playerComponent = p = MakePlayer();
        fc.fresco = Make("F"); fc.camFresco = Make("C"); fc.unlockText = Make("U");
        fc.parallaxDeadZone = fc.parallaxSmoothness = .5f;
        fc.transformTarget = (RectTransform)new GameObject("T", typeof(RectTransform)).transform;
        fc.numberOfPartsObtainedText = Make<Text>("N"); fc.frescoUnlocked = Make<AudioSource>("S");
        fc.frescoShownEvent = Asset<GameEvent>(); fc.frescoHideEvent = Asset<GameEvent>();
        var s = fc.fresco.AddComponent<FrescoShake>(); s.frescoComponent = fc;
        var h = fc.fresco.AddComponent<FrescoPartHolder>(); h.margeOptimization = 1000; h.margePlayAnim = 500;
        var opt = Make("O", fc.camFresco.transform);
        for (int i = 0; i < 6; i++) fx[i] = Make<ParticleSystem>("P");
        for (int i = 0; i < 8; i++)
        {
            var g = new GameObject("P", typeof(RectTransform));
            // Part i sits at 1500 i - 2375, so part 3 is at 2125 and part 7 at 8125.
            g.transform.SetParent(fc.fresco.transform); g.transform.localPosition = new Vector3(1500 * i - 2375, 0, 0);
            var f = ps[i] = g.AddComponent<FrescoPart>();
            f.frescoPartIndex = i; f.frescoPartHolder = h; f.frescoComponent = fc; f.optimization = opt;
            f.anim = g.GetComponent<Animator>(); f.anim.updateMode = AnimatorUpdateMode.UnscaledTime;
            f.mesh = g.GetComponent<MeshRenderer>(); f.particles = Make("P", g.transform);
            var a = g.GetComponent<FrescoPartAnimations>(); a.frescoShake = s;
            a.smokeRight = fx[0]; a.smokeLeft = fx[1]; a.rockRight = fx[2]; a.rockLeft = fx[3]; a.dust01 = fx[4]; a.dust02 = fx[5];
            fc.frescoParts.Add(g);
        }
        fc.fresco.SetActive(false);
        var z = Make<FrescoZone>("Z", null, 10, 0);
        z.gameObject.AddComponent<BoxCollider2D>().isTrigger = true; z.audioSource = fc.frescoUnlocked;
        z.frescoComponent = fc; z.playerComponent = p; z.frescoPartIndex = 3;
        u = z.newFrescoPartUnlockedAnim = Make<Animator>("U"); Host.Step();
    }

    [Fact]
    public void StartState()
    {
        // Without the cheat only part 0 is owned.
        Init(false); Equal(Owned(1), Own);
        Done[0] = true;
        Init(true); Equal(Owned(8), Own);
        // A later non-cheat Init restores single ownership and also clears Done, which was set by
        // hand above.
        Init(false); Equal(Owned(1), Own); Equal(Owned(0), Done);
    }

    [Fact]
    public void PickUp()
    {
        Scene(); Move(10); Press("A");
        // The part is counted on the button press, but the gallery only opens 0.1 s later.
        True(D.numberFrescoPartsObtained == 1 && !fc.frescoShown);
        Host.Run(.1f);
        // Opening pauses time and centres the target on part 3 at 2125, which is also stored as
        // the last position.
        True(Own[3] && fc.frescoShown && On(3) && Time.timeScale == 0 && Tx == 2125 && D.lastFrescoPartObtainedTransformX == 2125);
        Host.Run(3.4f); Equal(new[] { "Unlocked" }, u.triggersSet);
        // Unlocked fires 3.5 s after the pickup and Out 0.1 s later.
        Host.Run(.1f); Equal(new[] { "Unlocked", "Out" }, u.triggersSet);
    }

    [Fact]
    public void ZoneOnce()
    {
        // Pressing A outside the zone does nothing, so the first press and the one after leaving
        // count no part.
        Scene(); Press("A"); Move(10); Move(0); Press("A");
        Equal(0, D.numberFrescoPartsObtained);
        Move(10); Press("A"); Press("A"); Host.Run(.1f);
        Press("B"); Move(0); Move(10); Press("A"); Host.Run(4);
        // Repeated presses, closing with B and re-entering the zone still give one part and only
        // the two unlock triggers.
        True(D.numberFrescoPartsObtained == 1 && u.triggersSet.Count == 2);
    }

    [Fact]
    public void Gallery()
    {
        Scene(); int shown = 0, hidden = 0;
        Listen(fc.frescoShownEvent, () => shown++); Listen(fc.frescoHideEvent, () => hidden++);
        D.numberFrescoPartsObtained = 2; Own[5] = true; D.lastFrescoPartObtainedTransformX = 1000;
        Press("Select");
        // Select opens the gallery at the stored x 1000, with the camera at 500. Only owned parts
        // are shown: 0 and 5, but not 1.
        True(shown == 1 && Time.timeScale == 0 && On(0) && !On(1) && On(5) && Tx == 1000 && Cam == 500);
        True(fc.numberOfPartsObtainedText.text == "2" && fc.unlockText.transform.localPosition.x == 650);
        // KeypadPlus raises parallaxSpeed from its start value to 3, and a full stick moves the
        // target by 3 in one frame.
        Stick(1, KeyCode.KeypadPlus);
        True(fc.camFresco.activeSelf && fc.parallaxSpeed == 3 && Tx == 1003 && Cam == 750);
        Press("Select"); True(hidden == 1 && Time.timeScale == 1 && !fc.fresco.activeSelf);
        // Select opens the gallery again and B closes it, giving a second pair of events.
        Press("Select"); Press("B"); True(shown + hidden == 4);
    }

    [Fact]
    public void ScrollBounds()
    {
        // A stick value of -1 cannot go below the first part, and 0.5 equals parallaxDeadZone and
        // leaves the target where it is.
        Scene(); fc.parallaxSpeed = 99; Press("Select"); Stick(-1); Stick(.5f);
        Equal(-2375f, Tx);
        // Plus raises the speed from 99 to 100, and a stick of 0.6 moves the target by 0.6 × 100 =
        // 60, from -2375 to -2315.
        Stick(.6f, KeyCode.KeypadPlus); True(fc.parallaxSpeed == 100 && Tx == -2315);
        Stick(1); Host.Run(3); float end = Tx;
        // Scrolling right stops with the target in [8425, 8525) and the camera at 8425.
        True(end >= 8425 && end < 8525 && Cam == 8425);
        // Minus takes the speed from 2 down to 0, so a full left stick no longer moves the target.
        fc.parallaxSpeed = 2; Stick(-1, KeyCode.KeypadMinus); True(fc.parallaxSpeed == 0 && Tx == end);
    }

    [Fact]
    public void Reveal()
    {
        // Adds an Impact event 0.3 s into part 0's In clip.
        Scene(); ps[0].anim.AddClipEvent("In", "Impact", .3f);
        Make<FrescoColliderOptimization>("O").gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var smoke = Make<BoxCollider>("P"); smoke.tag = "ParticleFresco";
        // A collider tagged ParticleFresco that is moved into the optimization trigger is
        // deactivated.
        Host.Step(); X(smoke, 5); False(smoke.gameObject.activeSelf);
        Press("Select"); Host.Run(.2f);
        Equal(new[] { "In" }, ps[0].anim.triggersSet);
        True(ps[0].anim.GetBool("isActivated") && !fc.frescoUnlocked.isPlaying);
        // Once the Impact event fires, the fresco is shaken off x 0, the unlock sound plays and
        // all six particle systems start.
        Host.Run(.2f); True(fc.fresco.transform.position.x != 0 && fc.frescoUnlocked.isPlaying && fx.All(f => f.isPlaying));
    }

    [Fact]
    public void CullingMargins()
    {
        Scene(true); fc.parallaxSmoothness = 1; Press("Select"); Host.Step();
        FrescoPart a = ps[0], b = ps[1];
        // With the cheat every part is owned, but only part 0, at the view's start, has played its
        // animation, and part 1 is still drawn.
        True(Done[0] && !Done[1] && b.mesh.enabled && b.particles.activeSelf);
        foreach (float dx in new[] { 1001f, 999f, -1001f, -999f })
        {
            X(a, dx - 2375);
            // Parts farther than margeOptimization (1000) from their home position hide both mesh
            // and particles: 999 stays visible, 1001 does not.
            True(a.mesh.enabled == Mathf.Abs(dx) < 1000 && a.particles.activeSelf == a.mesh.enabled);
        }
        X(b, -2876); False(Done[1]);
        // Part 1 plays its animation once within margePlayAnim (500) of -2375: at -2876 it is 501
        // away and does not, at -2874 it is 499 away and does.
        X(b, -2874); True(Done[1] && b.mesh.enabled);
        // Moving part 0 about does not restart its In animation.
        Equal(new[] { "In" }, a.anim.triggersSet);
    }

    [Fact]
    public void ShakeFades()
    {
        Scene(); Random.InitState(3); Press("Select"); Host.Step();
        // The Impact message starts the shake.
        Host.SendMessage(ps[0].gameObject, "Impact");
        var at = new Vector3[60];
        for (int k = 0; k < 60; k++) { at[k] = fc.fresco.transform.position; Host.Step(); }
        True(at[0].x != 0);
        // The offset in frame k stays below (50 - k) × 0.1415, so it shrinks to zero by frame 50
        // and then stays exactly at zero.
        for (int k = 0; k < 50; k++) True(at[k].magnitude < (50 - k) * .1415f);
        All(at.Skip(50), v => Equal(Vector3.zero, v));
    }
}
