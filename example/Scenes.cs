/*
 * Builds each scene's objects in code and registers one builder per scene name. Register creates
 * the shared mixer and hands the four builders to Engine. Each builder starts with ProjectSettings
 * and a camera, then creates objects through small helpers and fills the scripts' public fields
 * directly, or their private ones through Serialized. The two game scenes share GameScene,
 * MakePrefabs, PlayerWithArrows and MakeHud, and Wire copies the Hud's objects into StageUI or
 * FrenzyUI by matching field name.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the objects each scene file holds, with their components and
/// wired fields, and registers each builder under its scene's name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These layer numbers feed both the collision matrix in ProjectSettings and the layer assigned
    /// to arrows, the player, bubbles and bonuses.
    /// </summary>
    public const int ArrowLayer = 8, PlayerLayer = 9, BubblesLayer = 10, BonusLayer = 11;

    /// <summary>
    /// The project's one audio mixer, shared by every scene as an asset is.
    /// </summary>
    public static AudioMixer Mixer;

    /// <summary>
    /// The mixer is created here, once per call, before any builder runs. Every builder reads its
    /// snapshots from it, so Register must precede the first scene load.
    /// </summary>
    public static void Register()
    {
        Mixer = new AudioMixer();
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Main", MainMenu);
        Engine.RegisterScene("Stage", Stage);
        Engine.RegisterScene("Frenzy", Frenzy);
    }

    /// <summary>
    /// A parented object is placed at its parent's origin until At moves it. Active state is set
    /// last, so an inactive child only hides itself.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent.transform);
            g.transform.localPosition = new Vector3(0, 0, 0);
        }
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// This sets the world position, not the local one, so children placed with At use scene
    /// coordinates whatever their parent is.
    /// </summary>
    static GameObject At(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The sprite takes the object's name, so show prints lines such as "Fire [Fire]".
    /// </summary>
    static Image Picture(string name, GameObject parent, bool active = true)
    {
        Image image = Obj(name, parent, active).AddComponent<Image>();
        image.sprite = new Sprite(name);
        return image;
    }

    /// <summary>
    /// Every button sits on a Picture, so it always has an Image. When onClick is null no listener
    /// is added, as for the Left and Right buttons.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        Button b = Picture(name, parent, active).gameObject.AddComponent<Button>();
        if (onClick != null)
            b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// This writes a non-public instance field by reflection. The field must be visible to GetField
    /// on the target's runtime type; otherwise GetField yields null and SetValue throws.
    /// </summary>
    static void Serialized(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The project's collision matrix.
    /// </summary>
    static void ProjectSettings()
    {
        // Arrows pass through the player and through each other, and bubbles pass through each
        // other and through bonuses. Every builder repeats this call, which sets the same flags
        // each time.
        Physics2D.IgnoreLayerCollision(ArrowLayer, PlayerLayer, true);
        Physics2D.IgnoreLayerCollision(ArrowLayer, ArrowLayer, true);
        Physics2D.IgnoreLayerCollision(BubblesLayer, BubblesLayer, true);
        Physics2D.IgnoreLayerCollision(BubblesLayer, BonusLayer, true);
    }

    static Camera MainCamera()
    {
        GameObject g = Obj("Main Camera");
        // The tag is what lets Camera.main find this camera.
        g.tag = "MainCamera";
        return g.AddComponent<Camera>();
    }

    static GameObject Block(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject g = At(Obj(name, parent), x, y);
        // A block has a collider and no renderer, so it blocks bodies but draws nothing.
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return g;
    }

    static void Arena()
    {
        // The floor and ceiling span x from -15 to 15, and the walls stand at x = -10 and 10.
        Block("Floor", null, 0, -5.6f, 30, 1);
        Block("LeftWall", null, -10, 0, 1, 14);
        Block("RightWall", null, 10, 0, 1, 14);
        Block("Ceiling", null, 0, 6.5f, 30, 1);
    }

    static void Loading()
    {
        ProjectSettings();
        // The Loading camera gets FitRes, while the menu camera gets AspectRatioScript instead.
        MainCamera().gameObject.AddComponent<FitRes>();

        // GameLoading gets the Full and Mute snapshots, likely to pick between them from the sound
        // setting.
        GameLoading loading = Obj("GameLoading").AddComponent<GameLoading>();
        loading.FullSnapshot = Mixer.FindSnapshot("Full");
        loading.MuteSnapshot = Mixer.FindSnapshot("Mute");

        AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();
        // These names must match the private fields declared on AdsManager, or Serialized throws.
        Serialized(ads, "AdmobAppId", "app-id-placeholder");
        Serialized(ads, "BannerAdId", "banner-top-placeholder");
        Serialized(ads, "BannerAdId2", "banner-bottom-placeholder");
        Serialized(ads, "InterstitialAdId", "interstitial-placeholder");
        Serialized(ads, "RewardedVideoId", "rewarded-placeholder");
        ads.Banner_Size = AdsManager.BannerSize.Simple;
        ads.Banner_Position = AdsManager.BannerAt.Top;
        ads.Banner_Size2 = AdsManager.BannerSize2.Simple;
        ads.Banner_Position2 = AdsManager.BannerAt2.Bottom;

        Obj("SoundManager").AddComponent<SoundManager>();
        Serialized(Obj("RateUsMoreGamesShareMe").AddComponent<RateUsMoreGamesShareMe>(), "RateUsPackageNameAndroid", "com.example.bubbles");
    }

    static void MainMenu()
    {
        ProjectSettings();
        // A target aspect of 1.5 means width over height, for example 3:2.
        MainCamera().gameObject.AddComponent<AspectRatioScript>().targetAspect = 1.5f;
        Main main = Obj("Main").AddComponent<Main>();
        main.FullSnapshot = Mixer.FindSnapshot("Full");
        main.MuteSnapshot = Mixer.FindSnapshot("Mute");
        main.SoundOn = new Sprite("SoundOn");
        main.SoundOff = new Sprite("SoundOff");

        main.Title = Obj("Title");
        Picture("TitleImage", main.Title);
        Block("TitleFloor", main.Title, 0, -5.6f, 30, 1);
        GameObject runner = At(Obj("Runner", main.Title), -8, -4.1f);
        runner.AddComponent<SpriteRenderer>().sprite = new Sprite("Runner");
        // The runner's speech bubble is built as a child of the runner and starts hidden.
        runner.AddComponent<MainRun>().bubble = Picture("RunnerSpeech", runner, false).gameObject;
        GameObject figure = At(Obj("Figure", main.Title), 0, -4.1f);
        // The menu figure carries the same "Player" tag and a box collider like the game's player.
        figure.tag = "Player";
        figure.AddComponent<SpriteRenderer>().sprite = new Sprite("Figure");
        figure.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        GameObject bubble = At(Obj("TitleBubble", main.Title), 0, 3);
        bubble.transform.localScale = new Vector3(2, 2, 1);
        bubble.AddComponent<SpriteRenderer>().sprite = new Sprite("Bubble");
        bubble.AddComponent<Rigidbody2D>();
        bubble.AddComponent<CircleCollider2D>();
        bubble.AddComponent<AudioSource>();
        // The title bubble has a Rigidbody2D and a collider, so it falls and bounces against
        // TitleFloor.
        MainBubble mainBubble = bubble.AddComponent<MainBubble>();
        mainBubble.JumpHeight = 3;
        mainBubble.Celebarate = Picture("Celebarate", main.Title, false).gameObject;
        mainBubble.No = Picture("No", main.Title, false).gameObject;
        mainBubble.HeartBeat = Picture("HeartBeat", main.Title).gameObject;

        // The header and every panel below start inactive, so none of their buttons appear in show
        // or respond to press until they are activated.
        main.HeaderObj = Obj("HeaderObj", null, false);
        main.TotalGemsText = Label("TotalGemsText", main.HeaderObj);
        main.RemoveAdsHeaderBtn = Btn("RemoveAdsHeaderBtn", main.HeaderObj, main.OpenRemoveAdsPanel).gameObject;
        Btn("Gems", main.HeaderObj, main.OpenGemsPanel);
        Btn("Upgrades", main.HeaderObj, main.OpenUpgradesPanel);
        main.Sound = Btn("Sound", main.HeaderObj, main.SoundOnOff);
        Btn("RateUs", main.HeaderObj, main.RateUs);
        Btn("MoreGames", main.HeaderObj, main.MoreGames);

        main.MainPanel = Obj("MainPanel", null, false);
        Btn("Stages", main.MainPanel, main.OnStageButtonPressed);
        Btn("AllInOne", main.MainPanel, main.AllInOneShot);
        Btn("Frenzy", main.MainPanel, main.LoadFrenzy);
        // An alpha of 0 makes the UnlockAll button invisible, but it can still be pressed.
        Btn("UnlockAll", main.MainPanel, main.Unlockalllevels).image.color = new Color32(0, 0, 0, 0);

        main.StageSelectionPanel = Obj("StageSelectionPanel", null, false);
        main.Stage = new Button[25];
        for (int i = 0; i < 25; i++)
        {
            // Each lambda captures its own copy of i + 1, so Stage7 calls LoadStage(7). Capturing
            // the loop variable itself would give every button the value 25 once the loop ends.
            int stage = i + 1;
            main.Stage[i] = Btn("Stage" + stage, main.StageSelectionPanel, () => main.LoadStage(stage));
            // Every stage button starts disabled with a hidden LockImage child, for all 25 stages
            // that GameManger tracks.
            main.Stage[i].enabled = false;
            Picture("LockImage", main.Stage[i].gameObject, false);
        }
        // Back passes its panel's name to BackFrom.
        Btn("Back", main.StageSelectionPanel, () => main.BackFrom("StageSelectionPanel"));
        main.StagesBest = Label("StagesBest", main.StageSelectionPanel);
        main.AllInOneBest = Label("AllInOneBest", main.StageSelectionPanel);
        main.FrenzyBest = Label("FrenzyBest", main.StageSelectionPanel);

        main.RemoveAdsPanel = Obj("RemoveAdsPanel", null, false);
        Btn("Buy", main.RemoveAdsPanel, main.OnRemoveAdsClick);
        Btn("CloseRemoveAds", main.RemoveAdsPanel, main.CloseRemoveAdsPanel);
        main.RemoveAdsResultPanel = Obj("RemoveAdsResultPanel", null, false);
        main.RemoveAdsResultText = Label("RemoveAdsResultText", main.RemoveAdsResultPanel);

        main.UpgradesPanel = Obj("UpgradesPanel", null, false);
        string[] arrows = { "Single", "Double", "Triple" };
        GameObject[] price = new GameObject[3], select = new GameObject[3], selected = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Arrow numbers run from 1 to 3 for Single, Double and Triple. The price button and
            // the select button of one kind both call SelectArrowOrUpgrade with the same number.
            int arrow = i + 1;
            price[i] = Btn(arrows[i] + "ArrowPrice", main.UpgradesPanel, () => main.SelectArrowOrUpgrade(arrow), false).gameObject;
            select[i] = Btn(arrows[i] + "ArrowSelect", main.UpgradesPanel, () => main.SelectArrowOrUpgrade(arrow), false).gameObject;
            selected[i] = Picture(arrows[i] + "ArrowSelected", main.UpgradesPanel, false).gameObject;
        }
        main.SingleArrowPrice = price[0];
        main.SingleArrowSelect = select[0];
        main.SingleArrowSelected = selected[0];
        main.DoubleArrowPrice = price[1];
        main.DoubleArrowSelect = select[1];
        main.DoubleArrowSelected = selected[1];
        main.TripleArrowPrice = price[2];
        main.TripleArrowSelect = select[2];
        main.TripleArrowSelected = selected[2];
        // Only the double and triple price buttons carry a cost label.
        Label("DoubleArrowCost", price[1], "500");
        Label("TripleArrowCost", price[2], "5000");
        Btn("CloseUpgrades", main.UpgradesPanel, main.CloseUpgradesPanel);
        main.UpgradeOrNotPanel = Obj("UpgradeOrNotPanel", null, false);
        main.UpgradedOrNotText = Label("UpgradedOrNotText", main.UpgradeOrNotPanel);

        main.GemsPurchasePanel = Obj("GemsPurchasePanel", null, false);
        Btn("PurchaseOne", main.GemsPurchasePanel, main.PurchaseOne);
        Btn("PurchaseTwo", main.GemsPurchasePanel, main.PurchaseTwo);
        Btn("PurchaseThird", main.GemsPurchasePanel, main.PurchaseThird);
        // IAPPurchaserManager.ConvertToLocal writes the store's localized prices into these three
        // labels.
        main.PurchaseOneInLocalCurrencyText = Label("PurchaseOnePrice", main.GemsPurchasePanel);
        main.PurchaseTwoInLocalCurrencyText = Label("PurchaseTwoPrice", main.GemsPurchasePanel);
        main.PurchaseThreeInLocalCurrencyText = Label("PurchaseThreePrice", main.GemsPurchasePanel);
        Btn("CloseGems", main.GemsPurchasePanel, main.CloseGemsPanel);
        main.GemsPurchaseOrNotPanel = Obj("GemsPurchaseOrNotPanel", null, false);
        main.GemsPurchaseOrNotText = Label("GemsPurchaseOrNotText", main.GemsPurchaseOrNotPanel);
    }

    /// <summary>
    /// The prefabs a game scene refers to, kept under an inactive holder so they run nothing.
    /// </summary>
    class Prefabs
    {
        /// <summary>
        /// Holder is the inactive parent; every other field points to one of its children.
        /// </summary>
        public GameObject Holder, DeathParticle, PopParticle, TimeBonus, BombBonus, LifeBonus, BlastBubble;
        public GameObject[] Bubbles, Arrows;
    }

    /// <summary>
    /// These three tables run in parallel by size index 0 to 4. For example, size 2 is tag
    /// "SmallBubble" with scale 1 and jump height -0.6.
    /// </summary>
    static readonly string[] BubbleTags = { "BigBubble", "MediumBubble", "SmallBubble", "SmallMediumBubble", "SmallestBubble" };
    static readonly float[] BubbleScales = { 2f, 1.5f, 1f, 0.7f, 0.45f };
    static readonly float[] BubbleHeights = { 4.5f, 3f, -0.6f, -2.5f, -2.9f };

    static GameObject Body(string name, GameObject parent, string tag, int layer, float scale)
    {
        // One name serves as the object's name and its sprite, and the tag is given separately.
        GameObject g = Obj(name, parent);
        g.tag = tag;
        g.layer = layer;
        g.transform.localScale = new Vector3(scale, scale, 1);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        g.AddComponent<Rigidbody2D>();
        return g;
    }

    static GameObject Bubble(int size, GameObject parent, float x, float y, float xSpeed, bool active = true)
    {
        // The bubble's name and tag are both its size's tag, and it is placed on the bubbles
        // layer.
        GameObject g = At(Body(BubbleTags[size], parent, BubbleTags[size], BubblesLayer, BubbleScales[size]), x, y);
        g.AddComponent<CircleCollider2D>();
        BubblesMovement movement = g.AddComponent<BubblesMovement>();
        movement.JumpHeight = BubbleHeights[size];
        movement.Xspeed = xSpeed;
        // Activation comes after every component is added, so inactive bubbles are built complete.
        g.SetActive(active);
        return g;
    }

    static GameObject BonusBody(string name, GameObject parent)
    {
        // A bonus's tag equals its name, for example "TimeBonus".
        GameObject g = Body(name, parent, name, BonusLayer, 1);
        g.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        g.AddComponent<AudioSource>();
        g.AddComponent<DestroyBonusesIfNotPick>();
        BonusesMovement movement = g.AddComponent<BonusesMovement>();
        movement.Xspeed = 2;
        movement.Yspeed = 2;
        movement.JumpHeight = -2;
        return g;
    }

    static GameObject Particle(string name, GameObject parent, float seconds)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        // The particle's lifetime comes from the value given here: 1 second for death and 0.2 for
        // pop.
        g.AddComponent<DestroyHimself>().destroyafter = seconds;
        return g;
    }

    static Prefabs MakePrefabs()
    {
        // The holder starts inactive, so every prefab under it is inactive in the hierarchy.
        var p = new Prefabs { Holder = Obj("Prefabs", null, false) };
        p.DeathParticle = Particle("DeathParticle", p.Holder, 1f);
        p.PopParticle = Particle("PopParticle", p.Holder, 0.2f);
        p.Bubbles = new GameObject[5];
        // The bubbles are built before the bombs and arrows because both store this same p.Bubbles
        // array, not a copy of it.
        for (int i = 0; i < 5; i++)
            p.Bubbles[i] = Bubble(i, p.Holder, 0, 0, 2);

        p.TimeBonus = BonusBody("TimeBonus", p.Holder);
        p.TimeBonus.AddComponent<TimerBonus>();
        p.BombBonus = BonusBody("BombBonus", p.Holder);
        p.BombBonus.AddComponent<Bomb>().Bubble = p.Bubbles;
        p.LifeBonus = BonusBody("LifeBonus", p.Holder);
        p.LifeBonus.AddComponent<Bonuses>();

        // The shock wave is tagged "Explosion" and only reaches play through the BlastBubble's
        // Wave field.
        GameObject wave = Obj("ShockWave", p.Holder);
        wave.tag = "Explosion";
        wave.AddComponent<SpriteRenderer>().sprite = new Sprite("ShockWave");
        wave.AddComponent<CircleCollider2D>();
        wave.AddComponent<DestroyOnHitWithShockFlame>();
        p.BlastBubble = Blast(p.Holder, 0, 0, wave);

        // Index 0 is the single straight arrow, 1 and 2 are the double pair at 8 and -8 degrees,
        // and 3 to 5 are the triple at 0, 12 and -12 degrees. PlayerWithArrows reads them back in
        // this same order.
        float[] angles = { 0, 8, -8, 0, 12, -12 };
        string[] names = { "Arrow", "DoubleArrow1", "DoubleArrow2", "TripleArrow1", "TripleArrow2", "TripleArrow3" };
        p.Arrows = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject arrow = Body(names[i], p.Holder, "Fire", ArrowLayer, 1);
            arrow.transform.rotation = Quaternion.Euler(0, 0, angles[i]);
            // With zero gravity scale the arrows are not pulled down.
            arrow.GetComponent<Rigidbody2D>().gravityScale = 0;
            arrow.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 1);
            FireController fire = arrow.AddComponent<FireController>();
            fire.speed = 15;
            fire.SplitBubble = p.Bubbles;
            fire.particle = p.PopParticle;
            p.Arrows[i] = arrow;
        }
        return p;
    }

    static GameObject Blast(GameObject parent, float x, float y, GameObject wave)
    {
        GameObject g = At(Body("BlastBubble", parent, "BlastBubble", BubblesLayer, 1), x, y);
        g.AddComponent<CircleCollider2D>();
        // The Wave passed in is shared, not copied, which is how layouts reuse the prefab's wave.
        g.AddComponent<Blast>().Wave = wave;
        g.AddComponent<BubblesMovement>().JumpHeight = 3;
        return g;
    }

    static GameObject Brick(GameObject parent, float x, float y)
    {
        // Each brick is a 2 by 0.5 block, named "BreakableBrick" but drawn with the "Brick"
        // sprite.
        GameObject g = Block("BreakableBrick", parent, x, y, 2, 0.5f);
        g.tag = "BreakableBrick";
        g.AddComponent<SpriteRenderer>().sprite = new Sprite("Brick");
        return g;
    }

    /// <summary>
    /// The 25 stage layouts: six kinds, one for each stage script, repeated.
    /// </summary>
    static GameObject[] Layouts(Prefabs p)
    {
        var stages = new GameObject[25];
        for (int i = 0; i < 25; i++)
        {
            GameObject s = Obj("Stage" + (i + 1), p.Holder);
            // The layout kind is the stage index modulo 6. Stage 1 (i = 0) and stage 7 (i = 6) are
            // both kind 0, and stage 25 (i = 24) is kind 0 as well.
            switch (i % 6)
            {
                case 0:
                    Bubble(0, s, -4, 2, 2);
                    break;
                case 1:
                    Bubble(0, s, -4, 2, 2);
                    // Breaking this brick drops the TimeBonus prefab.
                    Brick(s, 4, 1).AddComponent<DropAnyBonusFromBreakableTile>().BonusToDrop = p.TimeBonus;
                    break;
                case 2:
                    Bubble(1, s, -5, 2, 2);
                    Bubble(1, s, 5, 2, -2);
                    Brick(s, 0, 1).AddComponent<DropAnyBonusFromBreakableTile>().BonusToDrop = p.BombBonus;
                    break;
                case 3:
                    // The blast bubble sits still at the centre with its X speed set to 0, and two
                    // small bubbles stand at x = -1.2 and 1.2, each with a jump height of 3.
                    Blast(s, 0, 1, p.BlastBubble.GetComponent<Blast>().Wave).GetComponent<BubblesMovement>().Xspeed = 0;
                    Bubble(2, s, -1.2f, 1, 0).GetComponent<BubblesMovement>().JumpHeight = 3;
                    Bubble(2, s, 1.2f, 1, 0).GetComponent<BubblesMovement>().JumpHeight = 3;
                    break;
                case 4:
                    Stage2 release = s.AddComponent<Stage2>();
                    release._bubbles = new GameObject[8];
                    for (int b = 0; b < 8; b++)
                        release._bubbles[b] = Bubble(4, s, -7 + 2 * b, 3, b % 2 == 0 ? 2 : -2, false);
                    break;
                default:
                    Stage3 pairs = s.AddComponent<Stage3>();
                    pairs._bubbles = new GameObject[4];
                    for (int b = 0; b < 4; b++)
                        pairs._bubbles[b] = Bubble(2, s, -6 + 4 * b, 3, b % 2 == 0 ? 2 : -2, false);
                    At(Obj("Rotator", s), 0, 4).AddComponent<Rotations>();
                    SetBubblesHeight height = Brick(s, 0, 2).AddComponent<SetBubblesHeight>();
                    height.NewJumpHeight = 2;
                    // Only the first two bubbles, at x = -6 and -2, take the brick's new jump
                    // height of 2.
                    height.bubbles = new[] { pairs._bubbles[0], pairs._bubbles[1] };
                    break;
            }
            stages[i] = s;
        }
        return stages;
    }

    /// <summary>
    /// The player, standing on the floor, and its arrow launcher.
    /// </summary>
    static ArrowFire PlayerWithArrows(Prefabs p)
    {
        GameObject g = At(Obj("Player"), 0, -4.08f);
        g.tag = "Player";
        // The player layer is what lets arrows pass through it, per ProjectSettings.
        g.layer = PlayerLayer;
        g.AddComponent<Animator>();
        // Zero gravity keeps the player at y = -4.08 instead of falling.
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        g.AddComponent<SpriteRenderer>().sprite = new Sprite("Player");
        g.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.8f);
        g.AddComponent<CircleCollider2D>().radius = 0.3f;
        g.AddComponent<AudioSource>();
        g.AddComponent<Player>().CelebrateParticleOnPlayerDie = p.DeathParticle;

        // ArrowFire is a child placed at the player's origin, so arrows start from the player.
        ArrowFire fire = Obj("ArrowFire", g).AddComponent<ArrowFire>();
        fire.fireRate = 0.3f;
        fire.Singlefire = p.Arrows[0];
        fire.DoubleFire1 = p.Arrows[1];
        fire.DoubleFire2 = p.Arrows[2];
        fire.TripleFire1 = p.Arrows[3];
        fire.TripleFire2 = p.Arrows[4];
        fire.TripleFire3 = p.Arrows[5];
        return fire;
    }

    /// <summary>
    /// The panels both game screens share; the UI script's own methods are handed in.
    /// </summary>
    class Hud
    {
        /// <summary>
        /// These field names must match fields on StageUI and FrenzyUI, because Wire copies them by
        /// name.
        /// </summary>
        public GameObject FireText, PlayPanel, GameOverPanel, GameCompletePanel, PausePanel, ResumeButton, RewardedOrNotPanel, RewardedImage, NotRewardedImage, AdResponseText;
        public Button Leftbtn, Rightbtn;
    }

    static Hud MakeHud(ArrowFire fire, UnityAction pause, UnityAction resumeVideo, System.Action<string> load, System.Action<string> close, UnityAction rateUs, UnityAction moreGames, string scene)
    {
        var h = new Hud();
        h.FireText = Label("FireText", null, "TAP TO FIRE", false).gameObject;
        h.PlayPanel = Obj("PlayPanel");
        Btn("Pause", h.PlayPanel, pause);
        // Fire is the one HUD button wired straight to a gameplay script rather than to the UI
        // script.
        Btn("Fire", h.PlayPanel, fire.Fire);
        h.Leftbtn = Btn("Left", h.PlayPanel, null);
        h.Rightbtn = Btn("Right", h.PlayPanel, null);
        // The Left and Right buttons are invisible and have no listeners; in this host,
        // Program.Hold calls the Player directly.
        h.Leftbtn.image.color = h.Rightbtn.image.color = new Color32(0, 0, 0, 0);

        h.GameOverPanel = Obj("GameOverPanel", null, false);
        // ResumeButton is inactive even inside its inactive panel.
        h.ResumeButton = Btn("ResumeButton", h.GameOverPanel, resumeVideo, false).gameObject;
        Btn("GameOverHome", h.GameOverPanel, () => load("Loading"));
        // Restart reloads the scene named by the scene parameter, while Home always loads
        // "Loading".
        Btn("GameOverRestart", h.GameOverPanel, () => load(scene));

        h.GameCompletePanel = Obj("GameCompletePanel", null, false);
        Btn("CompleteHome", h.GameCompletePanel, () => load("Loading"));

        h.PausePanel = Obj("PausePanel", null, false);
        Btn("Resume", h.PausePanel, () => close("PausePanel"));
        Btn("Home", h.PausePanel, () => load("Loading"));
        Btn("Restart", h.PausePanel, () => load(scene));
        Btn("RateUs", h.PausePanel, rateUs);
        Btn("MoreGames", h.PausePanel, moreGames);
        SoundOnOffUi icon = Picture("SoundIcon", h.PausePanel).gameObject.AddComponent<SoundOnOffUi>();
        icon.SoundOnSprite = new Sprite("SoundOn");
        icon.SoundOffSprite = new Sprite("SoundOff");

        h.RewardedOrNotPanel = Obj("RewardedOrNotPanel", null, false);
        h.RewardedImage = Picture("RewardedImage", h.RewardedOrNotPanel, false).gameObject;
        h.NotRewardedImage = Picture("NotRewardedImage", h.RewardedOrNotPanel, false).gameObject;
        h.AdResponseText = Label("AdResponseText", h.RewardedOrNotPanel, "", false).gameObject;
        return h;
    }

    /// <summary>
    /// What both game scenes open with: the settings, camera, arena and the UI script's holder.
    /// </summary>
    static T GameScene<T>(string uiTag) where T : MonoBehaviour
    {
        ProjectSettings();
        MainCamera();
        Arena();
        GameObject holder = Obj(uiTag);
        // The holder's name and tag are both the UI script's name, for example "StageUI".
        holder.tag = uiTag;
        holder.AddComponent<AudioSource>();
        return holder.AddComponent<T>();
    }

    static void Stage()
    {
        StageUI ui = GameScene<StageUI>("StageUI");
        Prefabs p = MakePrefabs();
        ArrowFire fire = PlayerWithArrows(p);
        Hud h = MakeHud(fire, ui.OnPausePressed, ui.OnResume, ui.LoadLevel, ui.CloseByTypeMyName, ui.RateUs, ui.MoreGames, "Stage");
        // Next exists only in the Stage scene and is added to the shared complete panel.
        ui.NextButton = Btn("Next", h.GameCompletePanel, ui.PlayNext).gameObject;

        ui.LowSnapshot = Mixer.FindSnapshot("Low");
        // The layouts are built from the same prefabs the player's arrows use.
        ui.Stages = Layouts(p);
        ui.LevelTimer = Label("LevelTimer", null);
        ui.TimeBonus = Label("TimeBonus", null);
        // The TimeBonus text component starts disabled, so show omits its text.
        ui.TimeBonus.enabled = false;
        ui.CurrentStage = Label("CurrentStage", null);
        Wire(ui, h);
    }

    static void Frenzy()
    {
        FrenzyUI ui = GameScene<FrenzyUI>("FrenzyUI");
        Prefabs p = MakePrefabs();
        ArrowFire fire = PlayerWithArrows(p);
        Hud h = MakeHud(fire, ui.OnPausePressed, ui.OnResume, ui.LoadLevel, ui.CloseByTypeMyName, ui.RateUs, ui.MoreGames, "Frenzy");

        ui.LowSnapshot = Mixer.FindSnapshot("Low");
        ui.MasterMusic = Mixer;
        ui.Level = Obj("Level").AddComponent<Slider>();
        ui.CurrentLevelText = Label("CurrentLevelText", null, "Level : 1/10");
        ui.RemainingLifesText = Label("RemainingLifesText", null, "*1");
        ui.TimerText = Label("TimerText", null);
        // The TimerText component starts disabled, so show omits its text.
        ui.TimerText.enabled = false;
        Wire(ui, h);

        // The spawner holds references to the prefabs, not clones of them.
        SpawnManager spawner = Obj("SpawnManager").AddComponent<SpawnManager>();
        spawner.BubblesToSpawn = p.Bubbles;
        spawner.TimeBubble = p.TimeBonus;
        spawner.Bonus = p.LifeBonus;
        spawner.Blast = p.BlastBubble;
        spawner.Bomb = p.BombBonus;
    }

    /// <summary>
    /// Sets the fields StageUI and FrenzyUI share under the same names.
    /// </summary>
    static void Wire(MonoBehaviour ui, Hud h)
    {
        // For each public Hud field, a public field of the same name is looked up on the UI
        // script's runtime type. If a name is missing there, GetField returns null and SetValue
        // throws.
        foreach (FieldInfo f in typeof(Hud).GetFields())
            ui.GetType().GetField(f.Name).SetValue(ui, f.GetValue(h));
    }
}
