/*
 * Tests for game events and the music manager. Each test starts from Host.Reset() with console
 * logging off and builds objects with the BossFightScene helpers. It advances time with Host.Step
 * or Host.Run and then checks which AudioSources play and at what volume.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BossFightScene;

public class EventMusicTests
{
    public EventMusicTests() { Host.Reset(); Host.logToConsole = false; }

    /// <summary>
    /// The first listener turns itself off inside its own callback, so it counts only the first of
    /// the two raises. The second counts both, and the third was disabled before any raise, giving
    /// {1, 2, 0}.
    /// </summary>
    [Fact]
    public void RaiseRunsEnabledListeners()
    {
        GameEvent e = Asset<GameEvent>();
        int[] n = new int[3];
        GameEventListener self = null;
        self = Listen(e, () => { n[0]++; self.enabled = false; });
        Listen(e, () => n[1]++);
        GameEventListener off = Listen(e, () => n[2]++);
        // One frame runs with all three listeners enabled before `off` is turned off.
        Host.Step();
        off.enabled = false;
        e.Raise();
        e.Raise();
        Assert.Equal(new[] { 1, 2, 0 }, n);
    }

    /// <summary>
    /// After one step the clips are expected to be assigned and the exploration music playing; each
    /// Play call then swaps which track plays.
    /// </summary>
    [Fact]
    public void StartPlaysExploAndCallsSwitch()
    {
        BossFightScene s = Build();
        MusicManagerComp m = s.music;
        Host.Step();
        Assert.Same(m.clips.FightTradeClip, m.fightTradeMusic.clip);
        Assert.Same(m.clips.DiscoverClip, m.discorverMusic.clip);
        Assert.True(m.exploMusic.isPlaying);
        m.PlayFightMusic();
        Assert.True(m.fightMusic.isPlaying && !m.exploMusic.isPlaying);
        m.PlayFightTradeMusic();
        Assert.True(m.fightTradeMusic.isPlaying && !m.fightMusic.isPlaying);
        // Fight music is restarted by hand while trade music already plays; the second
        // PlayFightTradeMusic is expected to leave it playing.
        m.fightMusic.Play();
        m.PlayFightTradeMusic();
        Assert.True(m.fightMusic.isPlaying);
        m.PlayExploMusic();
        Assert.True(m.exploMusic.isPlaying && !m.fightMusic.isPlaying && !m.fightTradeMusic.isPlaying);
    }

    [Fact]
    public void BossDeathPlaysJingle()
    {
        BossFightScene s = Build();
        // All three parts get a zero threshold, so the one attack below is expected to end the
        // fight.
        foreach (AlterEgoBehaviourObject t in new[] { s.front, s.back, s.sides }) t.vulnerabilityThreshold = 0;
        s.player.transform.position = new Vector3(-2, 0, 0);
        Host.Run(0.1f);
        s.player.attaqueHitBox.transform.position = Vector3.zero;
        s.player.Attack();
        Host.Run(0.1f);
        Assert.True(s.music.endFightSound.isPlaying);
    }

    [Fact]
    public void WonderRaisesDiscoverMusic()
    {
        BossFightScene s = Build();
        // The wonder sits at x = -300, far from the player, so the discover music stays silent for
        // the first 3 s.
        WonderComp w = Make<WonderComp>("Wonder", null, -300, 0);
        Spots(w, Detectable.detectableType.Wonder);
        w.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        w.enterDiscoverEvent = Asset<GameEvent>();
        w.exitDiscoverEvent = Asset<GameEvent>();
        Listen(w.enterDiscoverEvent, s.music.PlayDiscoverMusic);
        Listen(w.exitDiscoverEvent, s.music.StopDiscoverMusic);
        Host.Run(3);
        Assert.True(s.music.discorverMusic.volume < 0.05f && !s.music.discorverMusic.isPlaying);
        // Standing on the wonder raises the discover volume above 0.95 within 4 s. Moving 20 units
        // past it fades the volume below 0.05 again.
        s.player.transform.position = w.transform.position;
        Host.Run(4);
        Assert.True(s.music.discorverMusic.volume > 0.95f && s.music.discorverMusic.isPlaying);
        s.player.transform.position = new Vector3(-320, 0, 0);
        Host.Run(4);
        Assert.True(s.music.discorverMusic.volume < 0.05f);
    }

    [Fact]
    public void FrescoAmbientFades()
    {
        BossFightScene s = Build();
        MusicManagerComp m = s.music;
        // A volume other than 1 shows that the fade restores each track to its own earlier level:
        // 0.72 here, 1 for the others.
        m.fightMusic.volume = 0.72f;
        FrescoComponent f = Make<FrescoComponent>("Fresco");
        f.playerComponent = s.player;
        f.fresco = Make("Gallery");
        f.camFresco = Make("Cam");
        f.unlockText = Make("Unlock");
        f.transformTarget = new GameObject("Target", typeof(RectTransform)).GetComponent<RectTransform>();
        f.numberOfPartsObtainedText = Make<Text>("Count");
        f.frescoShownEvent = Asset<GameEvent>();
        f.frescoHideEvent = Asset<GameEvent>();
        Listen(f.frescoShownEvent, m.PlayFrescoAmbient);
        Listen(f.frescoHideEvent, m.StopFrescoAmbient);
        Host.Step();
        // Four presses: the first opens the fresco, setting timeScale to 0 and halving the
        // exploration volume. The second brings the volume back above 0.9. The third mutes all
        // three tracks while the ambient plays at 1 and exploration keeps playing. The fourth
        // restores 1, 0.72, 1 and stops the ambient.
        Select();
        Host.Run(1);
        // The volume fade is expected to progress even though Time.timeScale is 0 here.
        Assert.Equal(0, Time.timeScale);
        Assert.InRange(m.exploMusic.volume, 0.4f, 0.6f);
        Assert.True(m.frescoAmbient.isPlaying);
        Select();
        Host.Run(1);
        Assert.True(m.exploMusic.volume > 0.9f);
        Select();
        Host.Run(2.5f);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { m.exploMusic.volume, m.fightMusic.volume, m.fightTradeMusic.volume });
        Assert.True(m.frescoAmbient.isPlaying && m.frescoAmbient.volume == 1 && m.exploMusic.isPlaying);
        Select();
        Host.Run(3);
        Assert.Equal(new[] { 1f, 0.72f, 1f }, new[] { m.exploMusic.volume, m.fightMusic.volume, m.fightTradeMusic.volume });
        Assert.False(m.frescoAmbient.isPlaying);
    }

    /// <summary>
    /// The button press is followed by one step so that a frame sees it.
    /// </summary>
    static void Select()
    {
        Host.PressButton("Select");
        Host.Step();
    }

    /// <summary>
    /// The ambient volume is expected to rise from 0 without any Play call, ease down after Stop
    /// and ease up again after Play, each within 4 s.
    /// </summary>
    [Fact]
    public void AmbientEasesVolume()
    {
        AmbientMusic a = Make<AmbientMusic>("Ambient");
        a.sound = a.gameObject.AddComponent<AudioSource>();
        a.sound.volume = 0;
        Host.Run(4);
        Assert.True(a.sound.volume > 0.95f);
        a.Stop();
        Host.Run(4);
        Assert.True(a.sound.volume < 0.05f);
        a.Play();
        Host.Run(4);
        Assert.True(a.sound.volume > 0.95f);
    }
}
