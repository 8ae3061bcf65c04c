/*
 * Builds the whole boss fight from code. The helpers make named GameObjects under an optional
 * parent at a local position, add components, and create in-memory ScriptableObject assets. Build
 * chains them into a player with a scan pool, four event assets, three tuning assets, the boss
 * with its abilities and double-dash clone, the blast and clone pools, and the music. The public
 * fields keep the pieces that callers steer or listen to. The order inside Build matters:
 * BuildBoss copies the events and tunings into the boss, and BuildMusic hooks onto deathEvent, so
 * those fields must be filled first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds the boss-fight scene in code, as the editor would: GameObjects, components, fields and
/// references, and assets made with ScriptableObject.CreateInstance. The example runs it; the tests
/// build their scenes with it too. Objects are built first and woken by the host's first Step.
/// </summary>
public class BossFightScene
{
    public PlayerComponent player;
    public AlterEgoBehaviour boss;
    public Animator bossAnim;
    /// <summary>
    /// The boss's three tunings; Build changes back and sides after creating them so the three
    /// differ.
    /// </summary>
    public AlterEgoBehaviourObject front, back, sides;
    /// <summary>
    /// The same event assets go to the boss, and Listen hangs responses on them, so every listener
    /// shares one asset per event.
    /// </summary>
    public GameEvent stunEvent, deathEvent, feintUsed, feintEnded;
    public AlterEgoBlastPoolManager blastPool;
    public AlterEgoClonePoolManager clonePool;
    public MusicManagerComp music;
    public AnalysisPoolManager scans;

    #region Helpers
    /// <summary>
    /// SetParent with worldPositionStays false makes x and y local to the parent; with a null
    /// parent they are world coordinates, and z is always 0.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Returns only the added component; reach its GameObject through the component's gameObject
    /// property.
    /// </summary>
    public static T Make<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// The asset exists only in memory and is never saved; its name is what tells instances of one
    /// type apart.
    /// </summary>
    public static T Asset<T>(string name = "") where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    public static Sprite MakeSprite(float width = 1f)
    {
        // A fresh 100×100 texture at 100 pixels per unit: width 1 gives a 1×1 unit sprite and
        // width 0.5 a 50×100 pixel rect, 0.5 by 1 unit, pivoted at its bottom-left corner.
        return Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, width * 100, 100), Vector2.zero, 100);
    }

    /// <summary>The two markers that a scan frames.</summary>
    public static void Spots(Detectable detectable, Detectable.detectableType type)
    {
        detectable.type = type;
        // Both markers are children, so they follow the object: the top one 1.5 units above its
        // origin, the bottom one 0.5 below.
        detectable.analyseSpot = Make("AnalyseSpot", detectable.transform, 0, 1.5f).transform;
        detectable.bottomAnalyseSpot = Make("BottomAnalyseSpot", detectable.transform, 0, -0.5f).transform;
    }

    /// <summary>
    /// The renderer may sit on the same object, as for the clones and the boss's sprite child; the
    /// particles get their own child so they can be toggled apart from it.
    /// </summary>
    public static AlterEgoDisappearFX DisappearFX(GameObject on, SpriteRenderer sprite)
    {
        AlterEgoDisappearFX fx = on.AddComponent<AlterEgoDisappearFX>();
        sprite.sprite = MakeSprite();
        fx.sprite = sprite;
        fx.particlesDisappearObject = Make("DisappearParticles", on.transform);
        fx.particlesDisappear = fx.particlesDisappearObject.AddComponent<ParticleSystem>();
        return fx;
    }

    /// <summary>
    /// Each call makes a new root object, so any number of listeners can watch one event;
    /// AddListener adds a runtime, non-persistent response.
    /// </summary>
    public static GameEventListener Listen(GameEvent gameEvent, UnityAction response)
    {
        GameEventListener listener = Make<GameEventListener>("Listener");
        listener.gameEvent = gameEvent;
        listener.response.AddListener(response);
        return listener;
    }

    /// <summary>P: tagged "Player", with its pivot, parade, shadow, storm, sprite and attack hitbox.</summary>
    public static PlayerComponent MakePlayer(float x = 0, float y = 0)
    {
        GameObject p = Make("Player", null, x, y);
        p.tag = "Player";
        // EnemyBehaviourComponent engages only colliders whose object carries PlayerComponent, so
        // the body and BoxCollider2D sit on this same root.
        PlayerComponent player = p.AddComponent<PlayerComponent>();
        player.body = p.AddComponent<Rigidbody2D>();
        p.AddComponent<BoxCollider2D>();
        p.AddComponent<EnemiesEngagedContainer>();
        p.AddComponent<RespawnComp>();
        player.addedForce = p.AddComponent<SimulatedForceComponent>();
        // Each player gets its own actions asset; enemies take their target from its
        // pivotTransform, which this code does not set.
        player.playerActionsObject = Asset<PlayerActionsObject>("PlayerActions");
        player.pivot = Make("Pivot", p.transform, 0, 0.5f);
        player.parade = Make("Parade", p.transform);
        // Parade, tempete and the attack hitbox start inactive, so nothing they carry runs until
        // they are switched on.
        player.parade.SetActive(false);
        player.ombreChara = Make("Ombre", p.transform);
        player.tempete = Make("Tempete", p.transform);
        player.tempete.SetActive(false);
        player.sprite = Make<SpriteRenderer>("Sprite", p.transform);
        player.anim = player.sprite.gameObject.AddComponent<Animator>();
        player.attaqueHitBox = Make("AttaqueHitBox", p.transform, 1, 0);
        player.attaqueHitBox.AddComponent<PlayerAttaqueHitBoxComp>();
        // The hitbox is a trigger one unit along the player's local x, so it reports overlaps
        // without pushing anything.
        player.attaqueHitBox.AddComponent<BoxCollider2D>().isTrigger = true;
        player.attaqueHitBox.SetActive(false);
        // The slash is a root object, not a child of the player, and is wired by reference to the
        // hitbox component and the player.
        player.slash = Make<SlashFX_comp>("Slash");
        player.slash.atkHitBoxComp = player.attaqueHitBox.GetComponent<PlayerAttaqueHitBoxComp>();
        player.slash.attachedPlayer = player;
        player.slash.anim = player.slash.gameObject.AddComponent<Animator>();
        player.slash.sprite = player.slash.gameObject.AddComponent<SpriteRenderer>();
        return player;
    }

    /// <summary>The scan zone on P (its own kinematic body) and a pool of scans.</summary>
    public static AnalysisPoolManager MakeScans(PlayerComponent player, int count)
    {
        GameObject zone = Make("AnalysisZone", player.transform);
        // The zone's own Rigidbody2D makes its trigger belong to the zone rather than to the
        // player's body, so the pool's trigger callbacks on this object receive the enters and
        // exits.
        zone.AddComponent<Rigidbody2D>();
        CircleCollider2D range = zone.AddComponent<CircleCollider2D>();
        range.isTrigger = true;
        // At scale 1 scans reach 12 units, so the boss 8 units away in Build is already inside the
        // zone.
        range.radius = 12;
        AnalysisPoolManager pool = zone.AddComponent<AnalysisPoolManager>();
        pool.playerHead = Make("Head", player.transform, 0, 1).transform;
        // The pool's size is fixed here; when every entry is busy, AnalysisPoolManager scans
        // nothing new.
        pool.analyses = new AnalyseComponent[count];
        for (int i = 0; i < count; i++)
        {
            pool.analyses[i] = MakeAnalyse(i);
        }
        return pool;
    }

    static AnalyseComponent MakeAnalyse(int i)
    {
        // Each scan is a root object with an index in its name, so several can fly at once without
        // sharing a parent's transform.
        GameObject g = Make("Analyse" + i);
        AnalyseComponent a = g.AddComponent<AnalyseComponent>();
        a.anim = g.AddComponent<Animator>();
        a.trail = g.AddComponent<TrailRenderer>();
        a.warningAnim = Make<Animator>("Warning", g.transform);
        a.warningAnim.gameObject.AddComponent<SpriteRenderer>();
        a.botAngle = Make<BotAngleAnalyseComp>("BotAngle", g.transform);
        a.botAngle.anim = a.botAngle.gameObject.AddComponent<Animator>();
        a.botAngleSprite = a.botAngle.gameObject.AddComponent<SpriteRenderer>();
        a.topAngleSprite = Make<SpriteRenderer>("TopAngle", g.transform);
        a.icon = Make("Icon", g.transform);
        a.icon.AddComponent<Animator>();
        a.icon.SetActive(false);
        a.topSprite = Make<SpriteRenderer>("TopIcon", a.icon.transform);
        a.botSprite = Make<SpriteRenderer>("BotIcon", a.icon.transform);
        a.equalizer = Make<SpriteRenderer>("Equalizer", g.transform);
        a.lethalSprite = Make<SpriteRenderer>("Lethal", g.transform).transform;
        a.vulnerableSprite = Make<SpriteRenderer>("Vulnerable", g.transform).transform;
        // Six generated sprites per row, so any icon index from 0 to 5 finds a sprite.
        a.topIcons = new Sprite[6];
        a.botIcons = new Sprite[6];
        for (int k = 0; k < 6; k++)
        {
            a.topIcons[k] = MakeSprite();
            a.botIcons[k] = MakeSprite();
        }
        a.titleText = Make<TextMeshProUGUI>("Title", g.transform);
        a.descriptionText = Make<TextMeshProUGUI>("Description", g.transform);
        a.translationText = Make<TextMeshProUGUI>("Translation", g.transform);
        a.dialogLineText = Make<TextMeshProUGUI>("DialogLine", g.transform);
        a.bpmText = Make<TextMeshProUGUI>("Bpm", g.transform);
        a.stressIndicator = Make<HeartBeat>("Stress", g.transform);
        a.stressIndicator.sprite = a.stressIndicator.gameObject.AddComponent<SpriteRenderer>();
        // One beat rises from 0 to a peak of 1 at the curve's midpoint and falls back to 0.
        a.stressIndicator.beat = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        a.neutralColor = Color.white;
        a.lethalColor = new Color(1, 0, 0);
        a.detectionSound = g.AddComponent<AudioSource>();
        a.vulnerableSound = g.AddComponent<AudioSource>();
        a.lethalSound = g.AddComponent<AudioSource>();
        // Built inactive; AnalysisPoolManager activates a scan when it hands it out and
        // deactivates it in RemoveAnalyse.
        g.SetActive(false);
        return a;
    }

    public static AlterEgoBehaviourObject Tuning(string name)
    {
        AlterEgoBehaviourObject t = Asset<AlterEgoBehaviourObject>(name);
        // A straight line from 0 to 1, which reaches 1 as the wave's radius curve should.
        t.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        t.mentalMileStones = new int[] { 20, 30, 40 };
        // In EnemyBehaviourComponent's rule a hit below the threshold adds pressureBoost, so from
        // 0 pressure five hits of 8 reach 40, and a hit at 40 defeats; pressureOverTime added at
        // each decision shortens that.
        t.vulnerabilityThreshold = 40;
        t.pressureBoost = 8;
        t.angerBoost = 2;
        return t;
    }
    #endregion

    /// <summary>P at (-8, 0), the boss at (0, 0) with its reset point, the pools and the music.</summary>
    public static BossFightScene Build()
    {
        BossFightScene s = new BossFightScene();
        // At x = -8 the player starts inside the boss's 10-unit engage zone, and its 12-unit scan
        // zone already reaches the boss.
        s.player = MakePlayer(-8, 0);
        s.scans = MakeScans(s.player, 3);
        s.stunEvent = Asset<GameEvent>("PlayerStunned");
        s.deathEvent = Asset<GameEvent>("AlterEgoDeath");
        s.feintUsed = Asset<GameEvent>("FeintUsed");
        s.feintEnded = Asset<GameEvent>("FeintEnded");
        s.front = Tuning("Front");
        s.back = Tuning("Back");
        // aggressitvity multiplies the attack and move-toward utilities in ChooseAction, so the
        // back tuning leans more toward attacking.
        s.back.aggressitvity = 1.5f;
        s.sides = Tuning("Sides");
        // fear multiplies the flee and block utilities, so the sides tuning leans more toward
        // flight and guarding.
        s.sides.fear = 1.2f;
        // BuildBoss reads the events and tunings set above, and BuildMusic reads deathEvent, so
        // these calls must come last and in this order.
        s.BuildBoss();
        s.BuildPools();
        s.BuildMusic();
        return s;
    }

    void BuildBoss()
    {
        GameObject b = Make("AlterEgo");
        boss = b.AddComponent<AlterEgoBehaviour>();
        Spots(boss, Detectable.detectableType.AlterEgo);
        boss.title = "Alter Ego";
        boss.description = "calm";
        boss.body = b.AddComponent<Rigidbody2D>();
        boss.bodyCollider = b.AddComponent<BoxCollider2D>();
        boss.addedForce = b.AddComponent<SimulatedForceComponent>();
        // A child trigger on the boss's Rigidbody2D, so its enters also reach the boss's own
        // scripts, whose OnTriggerEnter2D engages the player within 10 units.
        CircleCollider2D engage = Make<CircleCollider2D>("EngageZone", b.transform);
        engage.isTrigger = true;
        engage.radius = 10;
        boss.sideNumber = AlterEgoBehaviour.SideNumber.four;
        boss.frontBehaviour = front;
        boss.backBehaviour = back;
        boss.sidesBehaviour = sides;
        // A root object, so it stays at the boss's start point while the boss moves.
        boss.resetPoint = Make("ResetPoint", null, 0, 0).transform;
        boss.feedbacks = Asset<AlterEgoFeedBacks>("Feedbacks");
        boss.feedbacks.animator = new RuntimeAnimatorController();

        boss.pivot = Make("Pivot", b.transform);
        boss.directionFinder = boss.pivot.AddComponent<AiDirectionFinder_Comp>();
        // One unit along the pivot's local x, which points at the target, so the hitbox sits in
        // front of the boss; it stays inactive until an attack event switches it on.
        boss.attaque = Make("Attaque", boss.pivot.transform, 1, 0);
        boss.attaque.AddComponent<BoxCollider2D>().isTrigger = true;
        boss.attaque.AddComponent<EnemyAttaqueHitBoxComp>().attachedAlterEgo = boss;
        boss.attaque.SetActive(false);

        boss.sprite = Make<SpriteRenderer>("Sprite", b.transform);
        // bossAnim and boss.anim hold the same Animator, placed on the sprite child.
        bossAnim = boss.anim = boss.sprite.gameObject.AddComponent<Animator>();
        // Animation events reach components on the Animator's own object, so the transmitter sits
        // on the sprite child and holds the boss.
        boss.sprite.gameObject.AddComponent<AlterEgoAnimTransmitter>().alterEgo = boss;
        boss.disapearFX = DisappearFX(boss.sprite.gameObject, boss.sprite);
        // Both texts are root objects; Program reads stat.text each frame to detect a new
        // decision.
        boss.stat = Make<TextMeshProUGUI>("Stat");
        boss.breakdown = Make<TextMeshProUGUI>("Breakdown");
        boss.breakdown.enabled = false;
        boss.attackingSound = b.AddComponent<AudioSource>();
        boss.dashSound = b.AddComponent<AudioSource>();
        boss.paradeSound = b.AddComponent<AudioSource>();
        boss.blastSound = b.AddComponent<AudioSource>();
        boss.waveSound = b.AddComponent<AudioSource>();
        boss.disappearSound = b.AddComponent<AudioSource>();
        boss.reappearSound = b.AddComponent<AudioSource>();
        boss.playerStunnedEvent = stunEvent;
        boss.deathEvent = deathEvent;
        boss.feintUsed = feintUsed;
        boss.feintEnded = feintEnded;

        boss.dDAbility = b.AddComponent<DoubleDashAbility>();
        boss.feintAbility = b.AddComponent<FeintAbility>();
        boss.blastAbility = b.AddComponent<BlastAbility>();
        boss.waveAbility = b.AddComponent<WaveAbility>();
        // A root object at the origin, disabled until needed, so it does not move with the boss.
        boss.cloneCircle = Make<CircleCollider2D>("CloneCircle", null, 0, 0);
        boss.cloneCircle.radius = 6;
        boss.cloneCircle.enabled = false;
        boss.waveCollider = Make<CircleCollider2D>("Wave", b.transform);
        boss.waveCollider.isTrigger = true;
        boss.waveCollider.enabled = false;
        boss.dezoomZone = Make<BoxCollider2D>("DezoomZone", b.transform);
        boss.dezoomZone.isTrigger = true;
        boss.dezoomZone.enabled = false;

        // A root object apart from the boss, built inactive with its own body and trigger.
        GameObject clone = Make("DoubleDashClone");
        boss.doubleDashClone = clone.AddComponent<AlterEgoDDCloneComp>();
        Spots(boss.doubleDashClone, Detectable.detectableType.AlterEgoClone);
        boss.doubleDashClone.body = clone.AddComponent<Rigidbody2D>();
        clone.AddComponent<BoxCollider2D>().isTrigger = true;
        boss.doubleDashClone.anim = clone.AddComponent<Animator>();
        boss.doubleDashClone.disapearFX = DisappearFX(clone, clone.AddComponent<SpriteRenderer>());
        boss.doubleDashClone.disappearSound = clone.AddComponent<AudioSource>();
        boss.doubleDashClone.reappearSound = clone.AddComponent<AudioSource>();
        clone.SetActive(false);
        // Must run after bossAnim is assigned above.
        AttachClipEvents(bossAnim);
    }

    /// <summary>The events that the boss's clips fire, by the trigger that starts each clip.</summary>
    public static void AttachClipEvents(Animator anim)
    {
        anim.AddClipEvent("", "TriggerClassicActionEnd", 0.6f);
        // In the attack clip the hitbox is live from 0.15 to 0.3, and the action ends at 0.5.
        anim.AddClipEvent("attack", "TriggerAttackSound", 0.1f);
        anim.AddClipEvent("attack", "TriggerActivateStoppedAttack", 0.15f);
        anim.AddClipEvent("attack", "TriggerDeactivateAttack", 0.3f);
        anim.AddClipEvent("attack", "TriggerAttackActionEnd", 0.5f);
        anim.AddClipEvent("prepareDash", "TriggerDash", 0.3f);
        anim.AddClipEvent("dash", "TriggerDashSound", 0f);
        // The dash hitbox is live from 0.05 to 0.3, and the action ends at 0.35.
        anim.AddClipEvent("dash", "TriggerActivateAttack", 0.05f);
        anim.AddClipEvent("dash", "TriggerDeactivateAttack", 0.3f);
        anim.AddClipEvent("dash", "TriggerDashActionEnd", 0.35f);
        anim.AddClipEvent("parade", "TriggerBlockActionEnd", 0.8f);
        anim.AddClipEvent("flee", "TriggerFleeActionEnd", 0.4f);
        anim.AddClipEvent("stun", "Empty", 1f);
        anim.AddClipEvent("hurt", "Empty", 0.5f);
        anim.AddClipEvent("dead", "TriggerDeath", 1f);
        // Placement at 0.5, then two dashes 0.3 apart, at 0.8 and 1.1.
        anim.AddClipEvent("DD", "TriggerDDPlacement", 0.5f);
        anim.AddClipEvent("DD", "TriggerOneDoubleDash", 0.8f);
        anim.AddClipEvent("DD", "TriggerOneDoubleDash", 1.1f);
        anim.AddClipEvent("DDDash", "TriggerDashActionEnd", 0.35f);
        anim.AddClipEvent("DDDash", "StopDDAbility", 0.35f);
        anim.AddClipEvent("F", "TriggerFormCircle", 0.6f);
        // The ring's clip holds until the feint's exit and dash take over.
        anim.AddClipEvent("FCircleFormed", "Empty", 3f);
        anim.AddClipEvent("Blast", "ShootBlasts", 0.5f);
        anim.AddClipEvent("Blast", "TriggerBlastSound", 0.5f);
        anim.AddClipEvent("Blast", "TriggerClassicActionEnd", 0.8f);
        // Growth, effect and sound all fire at 0.3; the action only ends at 1.6.
        anim.AddClipEvent("Wave", "GrowWave", 0.3f);
        anim.AddClipEvent("Wave", "SpawnWaveFX", 0.3f);
        anim.AddClipEvent("Wave", "TriggerWaveSound", 0.3f);
        anim.AddClipEvent("Wave", "TriggerClassicActionEnd", 1.6f);
    }

    void BuildPools()
    {
        blastPool = Make<AlterEgoBlastPoolManager>("BlastPool");
        // Three blasts can fly at once; impacts, blocked effects and wave effects get two each.
        blastPool.blastPool = new BlastComponent[3];
        blastPool.impactPool = new AlterEgoBlastImpactObject[2];
        blastPool.blockedPool = new AlterEgoBlastBlockedObject[2];
        blastPool.wavePool = new AlterEgoWaveObjectCOmp[2];
        for (int i = 0; i < 3; i++)
        {
            BlastComponent blast = Make<BlastComponent>("Blast" + i);
            blast.body = blast.GetComponent<Rigidbody2D>();
            CircleCollider2D c = blast.gameObject.AddComponent<CircleCollider2D>();
            c.isTrigger = true;
            // A small trigger, so blasts report overlaps without physically pushing what they
            // touch.
            c.radius = 0.3f;
            // Every pooled object is built inactive, to be switched on when used.
            blast.gameObject.SetActive(false);
            blastPool.blastPool[i] = blast;
        }
        for (int i = 0; i < 2; i++)
        {
            blastPool.impactPool[i] = Make<AlterEgoBlastImpactObject>("Impact" + i);
            blastPool.impactPool[i].sound = blastPool.impactPool[i].gameObject.AddComponent<AudioSource>();
            blastPool.impactPool[i].gameObject.SetActive(false);
            blastPool.blockedPool[i] = Make<AlterEgoBlastBlockedObject>("Blocked" + i);
            blastPool.blockedPool[i].sound = blastPool.blockedPool[i].gameObject.AddComponent<AudioSource>();
            blastPool.blockedPool[i].gameObject.SetActive(false);
            blastPool.wavePool[i] = Make<AlterEgoWaveObjectCOmp>("WaveFX" + i);
            blastPool.wavePool[i].gameObject.SetActive(false);
        }

        clonePool = Make<AlterEgoClonePoolManager>("ClonePool");
        clonePool.clones = new AlterEgoFCloneComp[8];
        // The loop reads the array's Length, so the clone count is set in one place.
        for (int i = 0; i < clonePool.clones.Length; i++)
        {
            AlterEgoFCloneComp clone = Make<AlterEgoFCloneComp>("FeintClone" + i);
            Spots(clone, Detectable.detectableType.AlterEgoClone);
            clone.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            clone.anim = clone.gameObject.AddComponent<Animator>();
            clone.pivot = Make("Pivot", clone.transform).transform;
            // Each clone gets a pivot with its own direction finder, as the boss has.
            clone.directionFinder = clone.pivot.gameObject.AddComponent<AiDirectionFinder_Comp>();
            clone.disapearFX = DisappearFX(clone.gameObject, clone.gameObject.AddComponent<SpriteRenderer>());
            clone.disappearSound = clone.gameObject.AddComponent<AudioSource>();
            clone.reappearSound = clone.gameObject.AddComponent<AudioSource>();
            clone.gameObject.SetActive(false);
            clonePool.clones[i] = clone;
        }
    }

    void BuildMusic()
    {
        music = Make<MusicManagerComp>("Music");
        music.clips = Asset<MusicManagerObject>("Musics");
        // Each clip is made only to carry a name; nothing here loads sound data into it.
        music.clips.ExploClip = new AudioClip { name = "explo" };
        music.clips.FrescoAmbientClip = new AudioClip { name = "fresco" };
        music.clips.DiscoverClip = new AudioClip { name = "discover" };
        music.clips.FightClip = new AudioClip { name = "fight" };
        music.clips.FightTradeClip = new AudioClip { name = "fightTrade" };
        music.clips.EndFightClip = new AudioClip { name = "endFight" };
        // Six sources on one object; which clip each source plays is not set here.
        music.exploMusic = music.gameObject.AddComponent<AudioSource>();
        music.discorverMusic = music.gameObject.AddComponent<AudioSource>();
        music.fightMusic = music.gameObject.AddComponent<AudioSource>();
        music.fightTradeMusic = music.gameObject.AddComponent<AudioSource>();
        music.frescoAmbient = music.gameObject.AddComponent<AudioSource>();
        music.endFightSound = music.gameObject.AddComponent<AudioSource>();
        // Needs deathEvent, created in Build before this runs.
        Listen(deathEvent, music.PlayOneEndFightJingle);
    }
}
