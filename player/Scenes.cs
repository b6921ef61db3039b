/*
 * Builds the game's three scenes in code and, after each frame, sends the messages that the game's
 * animation clips would otherwise send. Register hands each builder to Engine under the scene
 * names from Global. Engine.Load later runs one builder and only then wakes the active root
 * objects, so every field a builder assigns is set before any Awake runs. MainScene arms riseDue,
 * and FireEvents reads it together with the popups table; the player calls FireEvents after each
 * Engine.Frame. Both values are static and outlive scene loads. Prefab templates (text characters,
 * the bird, its feather and its score popup) are built with Make and then taken out of the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's loading of the game's three scenes: builds, in code, the objects that the scripts
/// look up, with blank placeholder sprites and silent clips, and fires the animation events that
/// the game's flow waits for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Game time at which the Slingshot gets EndAnimationUp. float.MaxValue means nothing is
    /// pending. MainScene arms it, and FireEvents resets it after sending, so the message goes once
    /// per load of the main scene.
    /// </summary>
    static float riseDue = float.MaxValue;
    /// <summary>
    /// The game time at which FireEvents first saw each score popup object; the one-second clip is
    /// measured from that time.
    /// </summary>
    static readonly Dictionary<GameObject, float> popups = new Dictionary<GameObject, float>();

    /// <summary>
    /// Must run before Engine.Load is given any of these names, because Load looks the builder up
    /// by name and only logs and returns when it is missing.
    /// </summary>
    public static void Register()
    {
        Engine.Register(AssemblyCSharp.Global.IntroScene, Intro);
        Engine.Register(AssemblyCSharp.Global.MainScene, MainScene);
        Engine.Register(AssemblyCSharp.Global.SumaryScene, Summary);
    }

    /// <summary>
    /// After each frame: the slingshot's rise clip ends about 1 s after scene6 loads, and each
    /// score popup's clip about 1 s after it appears.
    /// </summary>
    public static void FireEvents()
    {
        // Time.time advances by deltaTime scaled by Time.timeScale, so while the game is paused
        // (scale 0) the due time is never reached and the rise waits.
        if (Time.time >= riseDue)
        {
            riseDue = float.MaxValue;
            // If no object named Slingshot is found, the null-conditional skips the send; the due
            // time is cleared either way.
            GameObject.Find("Slingshot")?.SendMessage("EndAnimationUp");
        }
        // The popups are copied into a list first, so the messages sent inside the loop cannot
        // change the sequence being enumerated.
        foreach (ScoreUpController popup in Engine.sceneObjects.Select(o => o.GetComponent<ScoreUpController>()).Where(c => c != null).ToList())
        {
            // On the first sighting only the time is recorded. Example: a popup first seen at t =
            // 2.0 gets DestroySelf on the first later frame with t ≥ 3.0, about 60 frames of 1/60
            // s on.
            if (!popups.ContainsKey(popup.gameObject)) popups[popup.gameObject] = Time.time;
            else if (Time.time - popups[popup.gameObject] >= 1)
            {
                popup.gameObject.SendMessage("DestroySelf");
                popups.Remove(popup.gameObject);
            }
        }
    }

    /// <summary>
    /// The sprite's name is what Show and Drawn print, so it stands for the art in the player's
    /// output.
    /// </summary>
    static Sprite Art(string name, float width, float height)
    {
        return new Sprite { name = name, size = new Vector2(width, height) };
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// The local position is set after parenting, so x and y are relative to the parent, and z is
    /// always 0. A SpriteRenderer is added only when a sprite is given. SetActive comes last, so an
    /// object built inactive still has its renderer.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, Sprite sprite = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = sprite;
        go.SetActive(active);
        return go;
    }

    static void Camera()
    {
        GameObject camera = Make("Main Camera");
        // Tagged so that Camera.main finds it. Player's press and move commands and Engine's
        // pointer hit test use Camera.main to convert between pixels and world points.
        camera.tag = "MainCamera";
        // z = -10 puts the camera in front of every object built here, all of which sit at z = 0.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
    }

    static void Ads(bool showBannerView)
    {
        // Set to true in the intro and summary scenes and to false in the main scene.
        Make("Ads").AddComponent<AdsController>().showBannerView = showBannerView;
    }

    /// <summary>A button whose first child holds the up art, pressed on its collider.</summary>
    static GameObject Button(string name, Transform parent, float x, float y)
    {
        // The art sprite is named after the button in lower case. For example, "PauseButton" gets
        // a child "PauseButtonArt" drawing the sprite "pausebutton".
        GameObject button = Make(name, parent, x, y);
        Make(name + "Art", button.transform, 0, 0, Art(name.ToLower(), 1.6f, 0.6f));
        // The collider matches the 1.6 by 0.6 art, so a press inside that box is what Engine's hit
        // test reports for this button.
        button.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 0.6f);
        return button;
    }

    static GameObject Button(string name, Transform parent, float x, float y, SumaryButtonController.ButtonLabel label)
    {
        GameObject button = Button(name, parent, x, y);
        SumaryButtonController controller = button.AddComponent<SumaryButtonController>();
        controller.label = label;
        // The pressed art adds "_down" to the lower-case name; for example, "Replay" gives
        // "replay_down".
        controller.button_down = Art(name.ToLower() + "_down", 1.6f, 0.6f);
        return button;
    }

    /// <summary>Characters are blank sprites named "0".."9", "+", "-", ":".</summary>
    static TextObject Text(GameObject go, int maxLength)
    {
        // Each text gets its own character template. Engine.Prefab takes it out of the scene, so
        // it gets no messages and is not listed, and it is then handed to the TextObject as
        // char_source.
        GameObject character = Make("Char");
        character.AddComponent<SpriteRenderer>();
        Engine.Prefab(character);
        TextObject text = go.AddComponent<TextObject>();
        // Thirteen sprites indexed by position: digits 0 to 9 at indexes 0 to 9, "+" at 10, "-" at
        // 11 and ":" at 12. Each sprite is named by its own character, so Drawn spells out the
        // text.
        text.char_sprite = "0123456789+-:".Select(c => Art(c.ToString(), 0.3f, 0.45f)).ToArray();
        text.char_source = character;
        text.max_length = maxLength;
        text.text_space = 0.05f;
        return text;
    }

    static void Intro()
    {
        Camera();
        GameObject ui = Make("UI");
        // The group is built inactive and passed to UIController, together with the Play button it
        // holds.
        GameObject group = Make("UIGroup", null, 0, 0, null, false);
        ui.AddComponent<UIController>().UIGroup = group;
        ui.AddComponent<AudioSource>().clip = Clip("intro");
        group.AddComponent<Animator>();
        ButtonController play = Button("Play", group.transform, 0, -1).AddComponent<ButtonController>();
        play.label = ButtonController.ButtonLabel.Play;
        play.button_down = Art("play_down", 1.6f, 0.6f);
        Ads(true);
    }

    static void MainScene()
    {
        Camera();
        GameObject state = Make("GameStateController");
        GameStateController game = state.AddComponent<GameStateController>();
        state.AddComponent<AudioSource>();
        // The state object gets two audio sources: the first has no clip and the second plays
        // "whoosh".
        state.AddComponent<AudioSource>().clip = Clip("whoosh");
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        Make("Background", canvas.transform).AddComponent<UnityEngine.UI.Image>();

        GameObject slingshot = Make("Slingshot");
        GameObject left = Make("LeftPivot", slingshot.transform, -0.8f, -2.5f);
        GameObject right = Make("RightPivot", slingshot.transform, 0.8f, -2.5f);
        GameObject top = Make("Top", slingshot.transform, 0, -2.3f, Art("slingshot_top", 2, 1));
        GameObject band = Make("Band", slingshot.transform);
        // Both band halves take their width from BandDraggingController.ow.
        GameObject leftBand = Make("LeftBand", band.transform, 0, 0, Art("band", BandDraggingController.ow, 0.1f));
        GameObject rightBand = Make("RightBand", band.transform, 0, 0, Art("band", BandDraggingController.ow, 0.1f));
        leftBand.AddComponent<HalfBandController>();
        rightBand.AddComponent<HalfBandController>();
        // The pad sits ball_distance below the slingshot top at y = -2.3.
        GameObject pad = Make("Pad", band.transform, 0, -2.3f - AssemblyCSharp.Global.ball_distance, Art("pad", 0.9f, 0.3f));
        pad.AddComponent<PadTransform>().textures = Enumerable.Range(0, 4).Select(i => Art("pad_" + i, 0.9f, 0.3f)).ToArray();
        pad.AddComponent<Rigidbody2D>().isKinematic = true;

        // The idle ball starts inactive, and both balls are put on layer 8.
        GameObject ballIdle = Make("BallIdle", null, 0, -2.3f, Art("ball", 0.5f, 0.5f), false);
        ballIdle.layer = 8;
        ballIdle.AddComponent<CircleCollider2D>().radius = 0.25f;
        GameObject reload = Make("BallReload", ballIdle.transform);
        reload.AddComponent<Animator>();
        GameObject ball = Make("Ball2", null, 0, -2.3f, Art("ball", 0.5f, 0.5f), false);
        ball.layer = 8;
        ball.AddComponent<Rigidbody2D>().gravityScale = 0;
        CircleCollider2D ballCollider = ball.AddComponent<CircleCollider2D>();
        ballCollider.radius = 0.25f;
        // With its collider disabled, Ball2 is ignored by the hit test and by physics contact
        // until the game enables it.
        ballCollider.enabled = false;
        Make("Blur", ball.transform, 0, 0, Art("blur", 0.5f, 1.5f), false);
        ballIdle.AddComponent<BallIdleController>().ball_drag = ball;

        BallDragController drag = ball.AddComponent<BallDragController>();
        drag.band_drag = band;
        drag.LeftPivot = left;
        drag.RightPivot = right;
        drag.ball_idle = ballIdle;
        // This matches the y of -2.3 that BallIdle, Ball2 and the Top art start at.
        drag.idle_position = new Vector2(0, -2.3f);
        drag.force = 15;
        drag.gameStateController = state;
        BandDraggingController bandController = band.AddComponent<BandDraggingController>();
        bandController.na_top = top;
        bandController.left_band = leftBand;
        bandController.right_band = rightBand;
        bandController.pad = pad;
        bandController.ball = ball;
        bandController.LeftPivot = left;
        bandController.RightPivot = right;
        band.AddComponent<AudioSource>().clip = Clip("drag");
        slingshot.AddComponent<SlingShotController>().ball_idle = ballIdle;
        slingshot.AddComponent<Animator>();
        slingshot.AddComponent<BandController>().ball = reload;
        slingshot.AddComponent<BallAnimator>().pad = pad;
        Make("Debug");

        GameObject scorePanel = Make("ScorePanel");
        GameObject score = Make("Score", scorePanel.transform);
        GameObject title = Make("ScoreTitle", scorePanel.transform, 0, 1.628925f, Art("score_title", 1.2f, 0.4f));
        title.AddComponent<Rigidbody2D>().gravityScale = 0;
        score.AddComponent<ScoreController>().score_title = title;
        Text(score, 5);
        GameObject timer = Make("Timer");
        // The TextObject and the TimerController go on the TimerText child, not on Timer itself.
        Text(Make("TimerText", timer.transform), 5).gameObject.AddComponent<TimerController>();
        GameObject pause = Button("PauseButton", null, 0, 0, SumaryButtonController.ButtonLabel.Pause);
        pause.AddComponent<PauseController>();
        GameObject menu = Make("PauseMenu", null, 0, 0, null, false);
        Button("Resume", menu.transform, 0, 1.5f, SumaryButtonController.ButtonLabel.Resume);
        Button("Replay", menu.transform, 0, 0.5f, SumaryButtonController.ButtonLabel.Replay);
        Button("Home", menu.transform, 0, -0.5f, SumaryButtonController.ButtonLabel.Home);
        game.ballIdle = ballIdle;
        game.ballDrag = ball;
        game.slingshot = slingshot;
        game.scorePanel = scorePanel;
        game.timeOutSprite = Art("time_out", 3, 1);
        game.pauseMenu = menu;
        // Bird() returns a template that is already out of the scene, so only its clones take part
        // in play.
        Make("BirdCreator").AddComponent<BirdCreator>().bird = Bird();
        Ads(false);
        // Example: if the main scene loads at t = 12.5, EndAnimationUp is sent after the first
        // frame with t ≥ 13.5.
        riseDue = Time.time + 1;
    }

    /// <summary>The bird prefab, with its feather and score popup prefabs.</summary>
    static GameObject Bird()
    {
        GameObject feather = Make("Feather");
        feather.AddComponent<FeatherController>();
        GameObject featherArt = Make("FeatherArt", feather.transform, 0, 0, Art("feather", 0.3f, 0.15f));
        featherArt.AddComponent<Animator>();
        featherArt.AddComponent<FeatherAnimation>();
        // The feather and its art child leave the scene together, because Prefab recurses into the
        // children.
        Engine.Prefab(feather);

        GameObject scoreUp = Make("ScoreUp");
        GameObject scoreUpAnimation = Make("ScoreUpAnimation", scoreUp.transform);
        scoreUpAnimation.AddComponent<ScoreUpController>();
        scoreUpAnimation.AddComponent<Animator>();
        GameObject scoreUpText = Make("ScoreUpText", scoreUpAnimation.transform);
        scoreUpText.AddComponent<ScoreUpDisplayController>();
        Text(scoreUpText, 3);
        // Clones of this template carry ScoreUpController on their ScoreUpAnimation child, and
        // that component is what FireEvents times.
        Engine.Prefab(scoreUp);

        GameObject bird = Make("Bird");
        bird.tag = "Bird";
        BirdController controller = bird.AddComponent<BirdController>();
        controller.feather = feather;
        controller.scoreUp = scoreUp;
        controller.normal = Art("bird", 1.2f, 0.9f);
        controller.laugh = Art("bird_laugh", 1.2f, 0.9f);
        controller.beat_audio = Clip("beat");
        controller.scream_audio = Clip("scream");
        controller.chuckle_audio = Clip("chuckle");
        controller.angulaVelocity = 300;
        bird.AddComponent<Rigidbody2D>().gravityScale = 0;
        bird.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.9f);
        GameObject bob = Make("Bob", bird.transform, 0, 0, Art("bird_body", 1.2f, 0.9f));
        bob.AddComponent<Animator>();
        bob.AddComponent<BirdBob>();
        Make("Wings", bob.transform, 0, 0.2f, Art("bird_wings", 1.2f, 0.6f));
        Make("Laugh", bob.transform, 0, 0, Art("bird_laugh", 0.6f, 0.4f), false);
        Make("Eye", bob.transform, 0.3f, 0.1f, Art("bird_eye", 0.2f, 0.2f));
        // This is called only after every reference above has been set, so the template is
        // complete when it leaves the scene.
        Engine.Prefab(bird);
        return bird;
    }

    static void Summary()
    {
        Camera();
        // The bar and the button group both start inactive and are handed to BarController.
        GameObject bar = Make("SumaryBar", null, 0, 0, null, false);
        GameObject buttons = Make("Buttons", null, 0, 0, null, false);
        BarController barController = Make("Bar").AddComponent<BarController>();
        barController.SumaryBar = bar;
        barController.Buttons = buttons;
        Text(Make("ScoreSum", bar.transform, -0.5f, 1), 5).gameObject.AddComponent<ScoreSumController>();
        GameObject best = Make("BestScore", bar.transform, -0.5f, 0);
        Text(best, 5);
        BestScoreController bestController = best.AddComponent<BestScoreController>();
        // The background starts inactive and is handed to BestScoreController.
        bestController.ColorfulBackground = Make("ColorfulBackground", bar.transform, 0, 0, Art("colorful_background", 6, 10), false);
        bestController.winAudio = Clip("win");
        Button("Replay", buttons.transform, -1.8f, -2, SumaryButtonController.ButtonLabel.ReplaySum);
        Button("Share", buttons.transform, 0, -2, SumaryButtonController.ButtonLabel.Share);
        Button("Rate", buttons.transform, 1.8f, -2, SumaryButtonController.ButtonLabel.Rate);
        Ads(true);
    }
}
