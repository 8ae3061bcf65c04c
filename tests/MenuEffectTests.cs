/*
 * Tests menu, scene-loading, camera, fade, rig, sound and visual-effect components, each driven by
 * Host keys, axes and game time. Fx makes most of these scripts runnable on their own: it adds the
 * component to a new object and fills its public GameObject fields with new objects. It also fills
 * public Component fields with components added to the same object. Scene checks the name of the
 * active scene.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;
using static BossFightScene;
using static UnityEngine.Host;
using static UnityEngine.KeyCode;
using static Xunit.Assert;

public class MenuEffectTests
{
    public MenuEffectTests() { Host.Reset(); logToConsole = false; }

    const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;
    static void Scene(string s) => Equal(s, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    static void Key(KeyCode k) { PressKey(k); Step(); }
    static float A(Component c) => c.GetComponent<UnityEngine.UI.CanvasRenderer>().GetAlpha();
    static T Fx<T>() where T : Component
    {
        T c = Make<T>("");
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name));
            else if (f.FieldType.IsSubclassOf(typeof(Component)) && f.FieldType.Namespace != null && f.FieldType != typeof(Transform))
                f.SetValue(c, c.gameObject.AddComponent(f.FieldType));
        return c;
    }
    static FadeInScript Fade() { var f = Fx<FadeInScript>(); f.vitesseDisp = 0.1f; return f; }

    [Fact]
    public void Scenes()
    {
        bool quit = false; Application.quitting += () => quit = true;
        Make<LoadScene>("L").LoadTheScene("01"); Scene("01");
        Make<LaunchThanks>("T").LoadThanks(); Scene("12_Thanks");
        Make<EndScript>("E"); Key(Escape); Scene("00_MainMenu");
        Make<PrezComponent>("P").scenes = "a b c d e f g h i j".Split();
        // PrezComponent maps Alpha1 to the first scene and Alpha0 to the tenth.
        Key(Alpha1); Scene("a");
        Key(Alpha0); Scene("j");
        // Escape here quits the application, while the earlier Escape with EndScript loaded the
        // main menu.
        Key(Escape); True(quit);
    }

    [Fact]
    public void Ending()
    {
        var fin = Fx<FinDuJeuComponent>(); var noir = fin.fadeInNoir = Fade(); fin.FadeIn = noir.gameObject;
        // F6 activates the fade object and starts the timeline.
        Key(F6); True(fin.FadeIn.activeSelf && fin.timeline.state == PlayState.Playing);
        Run(45.5f); True(A(noir) <= 0);
        // The black fade is fully clear at 45.5 s and fully opaque one second later.
        Run(1); True(A(noir) >= 1);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void Intro(bool left)
    {
        // The flag is static, so it must be set before the component is created.
        OuEstLePersoAuDebut.LePlayerEstAGauche = left;
        var o = Fx<OuEstLePersoAuDebut>(); o.fadeIn = Fade(); Run(0.1f);
        Equal(left ? PlayState.Playing : PlayState.Paused, o.DroiteEvent.state);
        NotEqual(o.DroiteEvent.state, o.GaucheEvent.state);
        // With the player on the right, the fade alpha is 0.5 after 0.1 s; on the left it is 0.
        Equal(left ? 0 : 0.5f, A(o.fadeIn), 3);
        Equal(left ? new Vector3(2419.7f, 1937.09f) : Vector3.zero, o.player.transform.position);
        // The camera is placed on the player either way.
        Equal(o.player.transform.position, o.laCamera.transform.position);
    }

    [Fact]
    public void FadeLimits()
    {
        var fade = Fade(); var blanc = Fx<FadeBlancScript>().sprite;
        Run(1); InRange(A(fade), -0.1f, 0);
        // Alpha stays close to its limits, between -0.1 and 0 while fading out and between 1 and
        // 1.1 once InAndOut is turned off.
        fade.InAndOut = false; Run(1); InRange(A(fade), 1, 1.1f);
        Run(2.9f); Equal(1, blanc.color.a);
        // The white sprite is still opaque at 4.9 s of game time and clear at 5.1 s.
        Run(0.2f); Equal(0, blanc.color.a);
    }

    [Fact]
    public void Credits()
    {
        var c = Fx<Credit>();
        c.ClickCredit(); Step(); True(c.anim.GetBool("isIn"));
        // Each ClickCredit toggles the isIn animator bool.
        c.ClickCredit(); Step(); False(c.anim.GetBool("isIn"));
    }

    [Fact]
    public void Cameras()
    {
        var hud = Fx<HUDCameraBehaviour>(); hud.mainCam.orthographicSize = 8;
        var f = Make<Follow>("F");
        f.target = Make("T", null, 3, 1).transform; f.offset = new Vector3(0, 2, -10);
        var menu = Make<MenuCameraParallax>("M");
        mousePosition = new Vector3(1440, 5000); Run(10);
        // After 10 s Follow sits exactly at target (3, 1) plus offset (0, 2, -10).
        Equal(new Vector3(3, 3, -10), f.transform.position);
        // The HUD camera copies the main camera's orthographic size of 8.
        Equal(8, hud.HUDCam.orthographicSize);
        // With the mouse at (1440, 5000), the menu camera settles within 0.001 of (2.5, 5, -10).
        True(Vector3.Distance(new Vector3(2.5f, 5, -10), menu.transform.position) < 1e-3f);
    }

    [Theory]
    [InlineData(12, 0, 1, 6, 2)]
    [InlineData(-12, 0, 1, 2, -2)]
    [InlineData(0, 0.5f, 1, -4, 0)]
    [InlineData(8, 0, 2, 2, 6)]
    public void SpriteCycleWraps(float camX, float offset, float scale, float x0, float x1)
    {
        Make<Camera>("Cam", null, camX, 4).tag = "MainCamera";
        var p = Make<SpriteCycleParallax>("P");
        p.factor = new Vector2(0.5f, 0.5f); p.transform.localScale = new Vector3(scale, 1, 1);
        var c = p.GetComponent<SpriteCycle>(); c.offset = offset;
        for (int i = 0; i < 2; i++) c.spriteRenderers.Add(Make<SpriteRenderer>("S", p.transform));
        c.spriteRenderers.ForEach(s => s.sprite = MakeSprite(4));
        Step();
        // With sprites 4 wide, camera x 12, offset 0 and scale 1 place them at local x 6 and 2;
        // camera x -12 gives 2 and -2.
        Equal(x0, c.spriteRenderers[0].transform.localPosition.x, 4);
        Equal(x1, c.spriteRenderers[1].transform.localPosition.x, 4);
    }

    [Fact]
    public void Rig()
    {
        var anim = Make<CharacterMotion>("C").gameObject.AddComponent<Animator>();
        var ctl = Make<Anima2D.Control>("Ctl");
        (ctl.bone = Make<Anima2D.Bone2D>("Bone", null, 2, 3)).color = new Color(1, 0, 0, 0.2f);
        Gizmos.wireSpheresDrawn = 0; SendMessage(Make<UnityChan.SpringCollider>("S").gameObject, "OnDrawGizmosSelected");
        // A Horizontal input of -0.5 turns the character to face -x and sets Forward to 0.5, and
        // the spring collider draws one wire sphere.
        SetAxis("Horizontal", -0.5f); Step(); Equal(1, Gizmos.wireSpheresDrawn);
        True(anim.transform.right.x < -0.99f);
        Equal(0.5f, anim.GetFloat("Forward"));
        Equal(new Vector3(2, 3), ctl.transform.position);
        // The control follows the bone's position (2, 3) and shows the bone's colour with alpha 1
        // instead of 0.2.
        Equal(1, ctl.color.a);
    }

    [Fact]
    public void Effects()
    {
        var dis = DisappearFX(Make("AE"), Make<SpriteRenderer>("S"));
        var ps = dis.particlesDisappear;
        var death = Fx<AlterEgoDeathFXAnimManager>(); death.shakeAmplitude = 3;
        var noise = death.cam.gameObject.AddComponent<Cinemachine.CinemachineBasicMultiChannelPerlin>();
        // The death clip is given three events at 0.5, 2 and 3 s.
        foreach (var (m, t) in new[] { ("CastBeacon", 0.5f), ("BigFlash", 2), ("Deactivate", 3) }) death.anim.AddClipEvent("Death", m, t);
        var hud = Fx<HudColorChangeKD>(); hud.lethalColor = Color.blue;
        var dead = Asset<GameEvent>("AlterEgoDeath");
        // A single AlterEgoDeath raise drives both the death effect and the HUD colour change.
        Listen(dead, death.DeathFX); Listen(dead, hud.SetLethalColor);
        var block = Fx<AlterEgoBlocksFX>(); block.anim.AddClipEvent("Block", "CastBlock", 0.1f);
        var special = Fx<AlterEgoSpecialAttackFX>();
        var lands = Fx<AlterEgoSpecialLandsFX>(); lands.anim.AddClipEvent("Explode", "ExplodeFX", 0.1f);
        var bulge = Fx<BulgingSprite>().bulgeObject;
        // After C and one second, the bulge object is inactive and the dissolve offset, particle
        // rate and particle height are all zero.
        Key(C); Run(1); False(bulge.activeSelf);
        Equal(0, dis.sprite.material.GetFloat("_Offset"));
        Equal(0, ps.emission.rateOverTime.constant + ps.transform.localPosition.y);
        // V raises the dissolve offset to 1.1 within a second.
        Key(V); Run(1); Equal(1.1f, dis.sprite.material.GetFloat("_Offset"), 4);
        Key(F); Key(G); Key(H); Run(0.2f);
        // F, G and H set Block twice, start the flash and the landing smoke, and fire
        // SpecialAttack.
        Equal(new[] { "Block", "Block" }, block.anim.triggersSet);
        True(block.flash.isPlaying && lands.smokeLeft.isPlaying);
        Equal("SpecialAttack", special.anim.triggersSet[0]);
        dead.Raise(); Equal(Color.blue, hud.sprite.color);
        // One second after the death raise the camera noise gain is 3 and the red beacon plays.
        Run(1); True(noise.m_AmplitudeGain == 3 && death.redBeacon.isPlaying);
        // 2.5 s after the raise the shake has stopped and both sprites are off, and a second later
        // the object is deactivated.
        Run(1.5f); False(noise.m_AmplitudeGain > 0 || death.bossSprite.enabled || death.shadowSprite.enabled);
        Run(1); False(death.alterEgoObject.activeSelf);
    }

    [Fact]
    public void Slash()
    {
        var p = MakePlayer();
        var s = Fx<SlashFX_comp>();
        s.attachedPlayer = p; s.atkHitBoxComp = p.attaqueHitBox.GetComponent<PlayerAttaqueHitBoxComp>();
        // Before Appear the slash sits at x 1, flipped and hidden; Appear moves it to -3, unflips
        // it and shows it.
        Step(); Equal(1, s.transform.position.x); True(s.sprite.flipX && !s.sprite.enabled);
        s.Appear(new Vector3(-3, 0)); Step(); Equal(-3, s.transform.position.x);
        False(s.sprite.flipX || !s.sprite.enabled);
    }

    [Fact]
    public void Sound()
    {
        var pack = Asset<SoundPackage>("metal");
        // Assets is private, so reflection adds one entry with one clip, and Awake is then called
        // by hand so the package processes it.
        var list = (System.Collections.IList)typeof(SoundPackage).GetField("Assets", Own).GetValue(pack);
        object e = System.Activator.CreateInstance(list.GetType().GetGenericArguments()[0], true);
        var clip = new AudioClip();
        e.GetType().GetField("AudioClips").SetValue(e, new System.Collections.Generic.List<AudioClip> { clip }); list.Add(e);
        typeof(SoundPackage).GetMethod("Awake", Own).Invoke(pack, null);
        // The package named metal gets the Dense mass factor, and the only footstep clip is the
        // one chosen.
        Equal(MaterialMassFactor.Dense, pack.massFactor);
        Same(clip, pack.Choose(SoundAssetType.Footstep));
    }

    [Fact]
    public void CurvePoints()
    {
        var c = Make<UnlockedBezierCurveComp>("C", null, 1, 2);
        // The Reset message on a curve at (1, 2) sets the last point to (4, 2).
        SendMessage(c.gameObject, "Reset"); Equal(new Vector3(4, 2), c.points[2]);
        // The middle control point (2, 3) is 2 above the midpoint (2, 1) of the two end points,
        // matching the third argument.
        c.CreateCurve(Vector3.zero, new Vector3(4, 2), 2); Equal(new Vector3(2, 3), c.points[1]);
        // The values fit a quadratic Bézier curve: at t = 0.5 the weights 0.25, 0.5 and 0.25 on
        // (0, 0), (2, 3) and (4, 2) give (2, 2), and at t = 0.25 the weights 0.5625, 0.375 and
        // 0.0625 give (1, 1.25).
        Equal(new Vector3(2, 2), c.GetPoint(0.5f)); Equal(new Vector3(1, 1.25f), c.GetPoint(0.25f));
    }
}
