/*
 * Builds the game's two scenes in code and starts the first. Start resets the engine with the data
 * folder and clears marks. It then registers Splash and Game in that order and loads the first,
 * which is the splash. Splash makes a SkipScene pointed at scene 1, the Game builder, and sets up
 * the plugin object with its product ids and settings. Game builds the camera, audio, player
 * character, floor, box pools, scrollers and the menu and in-game canvases, and hands GM and the
 * other components their references. Each Click binds a Button to a handler that runs only when
 * Program.Press invokes it, so fields set after the Click call are still filled in time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the two scenes that Unity would load, built in code with the values the
/// inspector would hold. Art is blank, texts are placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>The panels and marks that the screen lists while they are on.</summary>
    public static readonly HashSet<GameObject> marks = new HashSet<GameObject>();

    /// <summary>
    /// Call once before any frame runs; the scene builders only run when Engine loads them.
    /// </summary>
    public static void Start(string dataPath)
    {
        Engine.Reset(dataPath);
        // Emptied here so that a second Start lists no objects built by an earlier one.
        marks.Clear();
        // The order of these two calls gives the indices that LoadScene(0) and skip.scene = 1
        // refer to.
        Engine.scenes.Add(Splash);
        Engine.scenes.Add(Game);
        Engine.LoadScene(0);
    }

    static void Splash()
    {
        SkipScene skip = Make("splash").AddComponent<SkipScene>();
        skip.delay = 2;
        skip.scene = 1;

        GameObject plugin = Make("WelvaLor");
        WelvaLor welvaLor = plugin.AddComponent<WelvaLor>();
        // The analytics component sits on the same object as WelvaLor and is handed to it
        // directly.
        welvaLor.googleAnalyticsPublic = plugin.AddComponent<GoogleAnalyticsV4>();
        welvaLor._EnableAnalytics = true;
        welvaLor._AmazonPlatform = false;
        welvaLor._products = new[] { "hhh_30lives", "hhh_130lives", "hhh_removeads" };
        welvaLor._promoImage = new Texture2D(64, 64) { name = "promo" };
        welvaLor._base64Key = "BASE64_KEY_PLACEHOLDER";
        welvaLor._GooglePlayAppID = "APP_ID_PLACEHOLDER";
        welvaLor._GooglePlayVidZoneID = "VIDEO_ZONE_PLACEHOLDER";
    }

    static void Game()
    {
        GameObject camera = Make("main camera", null, 0, 0);
        // Camera.main in the stubs finds the first live object with this tag and a Camera, so
        // without the tag it would give null.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        AudioManagement audio = Make("audio").AddComponent<AudioManagement>();
        audio.musicSource = Make("music", audio.gameObject).AddComponent<AudioSource>();
        audio.sfxSource = Make("sfx", audio.gameObject).AddComponent<AudioSource>();
        audio.menuMusic = Clip("menu music", 120);
        audio.playMusic = Clip("play music", 90);
        audio.buttonClip = Clip("button click", 0.2f);
        audio.shingClip = Clip("shing", 1);

        GameObject character = Make("character", null, 0, 0);
        character.tag = "Player";
        // Boxes are centred on the position, so this one spans x -0.25 to 0.25 and y -0.5 to 0.5
        // at the start.
        character.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        PcMovement movement = character.AddComponent<PcMovement>();
        movement.power = 8;
        movement.collisionSfxSource = character.AddComponent<AudioSource>();
        movement.blockSfx = Clip("block hit", 0.3f);
        movement.bombSfx = Clip("bomb hit", 0.5f);
        GameObject body = Make("body", character);
        Animator animator = body.AddComponent<Animator>();
        AnimationClip run = Animation("run", "RunSound");
        // Keys follow the stub Animator's lookup. "Rebind" and SetFloat("Jump", 0), which forms
        // "Jump=0", start the run clip, and the trigger "Jumped" starts the jump clip. A float
        // such as 0.5 forms "Jump=0.5" and finds no clip.
        animator.transitions["Rebind"] = run;
        animator.transitions["Jump=0"] = run;
        animator.transitions["Jumped"] = Animation("jump", "JumpSound");
        // Clip events go out through SendMessage on the body object only, so the receiver of
        // RunSound and JumpSound has to sit here, beside the Animator.
        PcSounds sounds = body.AddComponent<PcSounds>();
        sounds.source = body.AddComponent<AudioSource>();
        sounds.run = Clip("run step", 0.4f);
        sounds.jump = Clip("jump whoosh", 0.4f);

        GameObject floor = Make("floor", null, 0, -2);
        floor.tag = "Floor";
        // Centred at y -2, this floor spans x -15 to 15 and y -3 to -1.
        floor.AddComponent<BoxCollider2D>().size = new Vector2(30, 2);

        GM gm = Make("GM").AddComponent<GM>();
        gm.pcMove = movement;
        gm.AM = audio;
        gm.invokeSpeed = 1;
        gm.globalSpeed = 0.1f;
        gm.bombChance = 40;
        gm.blocksArray = Pool("block", false);
        gm.bombsArray = Pool("bomb", true);
        gm.scrollers = new[] { Scroller("sky", 0.002f, false), Scroller("ground", 0.01f, true) };

        GameObject overlay = Make("overlay");
        gm.flashObj = Mark(Make("flash", overlay), false);
        gm.tickerTape = Mark(Make("ticker tape", overlay), false);

        GameObject inGame = gm.inGameCanvas = Make("in-game canvas");
        // Starts hidden; the menu canvas below starts shown.
        inGame.SetActive(false);
        gm.scoreInGameText = Label("score", inGame, "0");
        gm.missInGameText = Label("miss", inGame, "0");
        GameObject timer = Make("timer", inGame);
        timer.AddComponent<Text>();
        timer.AddComponent<TimerCounting>();
        GameObject image = Make("dirty image", inGame);
        image.AddComponent<Image>();
        image.AddComponent<dirty>();

        GameObject menu = gm.menuCanvas = Make("menu canvas");
        LivesCounter lives = gm.mainMenuLivesText = Make("lives", menu).AddComponent<LivesCounter>();
        lives.gm = gm;
        lives.text = lives.gameObject.AddComponent<Text>();

        PlayButton play = gm.playButton = Make("play", menu).AddComponent<PlayButton>();
        // The listener is bound before play.gm and the other fields are set, which is harmless
        // because it only runs on a press.
        Click(play.gameObject, play.Play);
        play.gm = gm;
        play.mainMenuLivesText = lives.text;
        play.playIcon = Make("play icon", play.gameObject);
        // Texts go in the same order as the three flags given to LocalisationManager below:
        // English, Spanish, French.
        Localised(play.playIcon, "Play", "Jugar", "Jouer");
        // The countdown label lives inside this hidden holder, so Show lists it only while the
        // holder is active and its text is not empty.
        play.outOfLivesHolder = Mark(Make("out of lives holder", play.gameObject), false);
        play.countDownText = Label("countdown", play.outOfLivesHolder, "");

        gm.lastText = Scores("last", menu, "Last", "Última", "Dernière");
        gm.bestText = Scores("best", menu, "Best", "Mejor", "Meilleure");
        gm.highestText = Scores("highest", menu, "Highest", "Máxima", "Maximale");

        GameObject language = Make("language", menu);
        LocalisationManager localisation = language.AddComponent<LocalisationManager>();
        localisation.languageSprite = new[] { Blank("English flag"), Blank("Spanish flag"), Blank("French flag") };
        localisation.languageButtonImage = language.AddComponent<Image>();
        Click(language, localisation.Flip);

        GameObject titles = gm.titlesPanel = Make("titles panel", menu);
        titles.SetActive(false);
        // Flips the panel from its own activeSelf, so presses alternate between showing and hiding
        // it.
        Click(Make("titles", menu), () => titles.SetActive(!titles.activeSelf));
        HighScoreTitle title = Make("title", titles).AddComponent<HighScoreTitle>();
        title.gameObject.AddComponent<Text>();
        title.titles = new[] { "Rookie", "Runner", "Sprinter", "Legend" };
        // Four ascending boundries, one per title.
        title.boundries = new[] { 0, 10, 25, 50 };
        ScoreGraber graber = Make("highest score", titles).AddComponent<ScoreGraber>();
        graber.gm = gm;
        graber.text = graber.gameObject.AddComponent<Text>();

        IAPs iaps = Make("store", menu).AddComponent<IAPs>();
        iaps.gm = gm;
        iaps.audioMan = audio;
        iaps.playbuttonSCript = play;
        iaps.liveCounter = lives;
        Click(Make("buy30", iaps.gameObject), iaps.Purchase30);
        Click(Make("buy130", iaps.gameObject), iaps.Purchase130);
        // Click returns the object, so removeAdsButton holds the GameObject and not the Button.
        iaps.removeAdsButton = Click(Make("noads", iaps.gameObject), iaps.PurchaseNoAds);
        Click(Make("restore", iaps.gameObject), iaps.RestoreIAP);
        iaps.priceOf30 = Label("price 30 lives", iaps.gameObject, "...");
        iaps.priceOf130 = Label("price 130 lives", iaps.gameObject, "...");
        iaps.priceOfRemoveAds = Label("price remove ads", iaps.gameObject, "...");
        // Mark wraps Click, so the video button is both listed and hidden from the start.
        play.videoHolder = Mark(Click(Make("video", menu), iaps.WatchVideoAd), false);
        Click(Make("shop", menu), gm.AnalIAPButton);
        Click(Make("moregames", menu), gm.AnalMoreGames);

        ConfirmDownload confirm = Mark(Make("confirm dialog", menu), false).AddComponent<ConfirmDownload>();
        confirm.titles = new[] { "Game 1", "Game 2", "Game 3", "Game 4", "Game 5", "Game 6" };
        confirm.icons = new GameObject[confirm.titles.Length];
        for (int i = 0; i < confirm.icons.Length; i++)
        {
            // A copy per pass: the loop variable i is shared by all passes, so a lambda capturing
            // it would see 6 on every promo button.
            int index = i;
            confirm.icons[i] = Mark(Make("icon " + i, confirm.gameObject), false);
            Click(Make("promo " + i, menu), () => confirm.Open(index));
        }
        confirm.title = Label("promo title", confirm.gameObject, "");
        Click(Make("confirm", confirm.gameObject), confirm.Confirm);

        GameObject social = Make("social links", menu);
        social.AddComponent<SocialLinks>();
        foreach (string site in new[] { "facebook", "twitter", "instagram" })
        {
            GoToWebsite website = Make("website " + site, social).AddComponent<GoToWebsite>();
            website.audioManager = audio;
            // site and website are new variables on each pass, so each button visits its own site.
            Click(website.gameObject, () => website.VisitWebpage(site));
        }

        gm.sharingPanel = Mark(Make("sharing panel", menu), false);
        ShareGeneric share = gm.sharingPanel.AddComponent<ShareGeneric>();
        // The twitter button passes true and the facebook button passes false.
        Click(Make("twitter", gm.sharingPanel), () => share.Share(true));
        Click(Make("facebook", gm.sharingPanel), () => share.Share(false));
    }

    /// <summary>
    /// Parents the new object when parent is given and places it at (x, y, 0). Only the camera,
    /// character, floor and pool boxes pass a position; the others stay at the origin.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Returns the same object so calls nest, as in Mark(Click(...), false).
    /// </summary>
    static GameObject Mark(GameObject g, bool active)
    {
        marks.Add(g);
        g.SetActive(active);
        return g;
    }

    static GameObject Click(GameObject g, Action handler)
    {
        g.AddComponent<Button>().onClick.AddListener(handler);
        return g;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Adds a child named after the parent plus " label", holding an empty Text and a LocalisedText
    /// with the given texts in order.
    /// </summary>
    static void Localised(GameObject parent, params string[] texts)
    {
        GameObject label = Make(parent.name + " label", parent);
        label.AddComponent<Text>();
        label.AddComponent<LocalisedText>().localisedString = texts;
    }

    /// <summary>
    /// Builds a localised heading, three empty labels named, for "last", "last hits", "last misses"
    /// and "last percentage", and a hidden best mark.
    /// </summary>
    static ScoreGenericTextHolder Scores(string name, GameObject parent, params string[] heading)
    {
        ScoreGenericTextHolder box = Make(name, parent).AddComponent<ScoreGenericTextHolder>();
        Localised(box.gameObject, heading);
        box.hitText = Label(name + " hits", box.gameObject, "");
        box.missedText = Label(name + " misses", box.gameObject, "");
        box.percentageText = Label(name + " percentage", box.gameObject, "");
        box.bestObj = Mark(Make(name + " best mark", box.gameObject), false);
        return box;
    }

    /// <summary>
    /// Makes five boxes named e.g. "block 0" to "block 4" at (8, -1), tagged Bomb or Block, each
    /// 0.5 by 0.5. Only blocks get a particle child.
    /// </summary>
    static BoxController[] Pool(string name, bool bomb)
    {
        var pool = new BoxController[5];
        for (int i = 0; i < pool.Length; i++)
        {
            GameObject box = Make(name + " " + i, null, 8, -1);
            box.tag = bomb ? "Bomb" : "Block";
            box.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            pool[i] = box.AddComponent<BoxController>();
            pool[i].bomb = bomb;
            if (!bomb) Make(box.name + " particles", box).AddComponent<ParticleSystem>();
        }
        return pool;
    }

    static MaterialScroller Scroller(string name, float speed, bool floor)
    {
        GameObject g = Make(name);
        g.AddComponent<Renderer>();
        MaterialScroller scroller = g.AddComponent<MaterialScroller>();
        // Speed goes into x only: 0.002 for the sky, 0.01 for the ground.
        scroller.scroll = new Vector2(speed, 0);
        scroller.floor = floor;
        return scroller;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // Samples are seconds times 44100 at 44100 Hz, so the stub's length equals seconds; 0.2
        // gives 8820 samples, which is 0.2 s.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static AnimationClip Animation(string name, string eventFunction)
    {
        // One event per clip, calling the named function when the Animator starts the clip.
        return new AnimationClip { name = name, events = new[] { new AnimationEvent { functionName = eventFunction } } };
    }

    static Sprite Blank(string name)
    {
        // The stub's Sprite.Create keeps only the texture's name, so the sprite is called e.g.
        // "English flag", which is what Show prints in brackets.
        return Sprite.Create(new Texture2D(8, 8) { name = name }, new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
    }
}
