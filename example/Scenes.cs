// The host's two scenes, in build order: the objects Unity's scene files would hold, with the
// scripts and the inspector values they read. Art and sound are named placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The first name must stay at index 0, because MakeAudio sets that clip as the music source's
    /// clip; each name is also registered as the clipName of its own entry.
    /// </summary>
    static readonly string[] clips = { "bg", "Basket", "b1", "cheer", "Countdown", "out" };

    /// <summary>Registers Main (0) and GamePlay (1) and loads Main.</summary>
    public static void Start()
    {
        // The pair order is the build order, so Main is level 0 and GamePlay is level 1 for
        // Application.LoadLevel(int). Engine.Start loads Main and runs one frame, so Main's Awake
        // and Start have run before the first command is read.
        Engine.Start(new KeyValuePair<string, Action>("Main", MakeMain), new KeyValuePair<string, Action>("GamePlay", MakeGamePlay));
    }

    /// <summary>
    /// Each new GameObject adds itself to Engine.objects in creation order, and Find, Show and the
    /// frame messages walk that order. An inactive object still exists, but Find skips it and its
    /// scripts get no messages; its children count as inactive too.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent.transform);
        o.SetActive(active);
        return o;
    }

    static Text MakeText(string name, GameObject parent = null) { return Make(name, parent).AddComponent<Text>(); }

    /// <summary>
    /// When shown is false, only the Image component is disabled and the object stays active and
    /// findable, so Show prints it as "hidden". With no sprite name, Show prints plain "image".
    /// </summary>
    static GameObject MakeImage(string name, GameObject parent = null, bool shown = true, string sprite = null)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.enabled = shown;
        image.sprite = sprite == null ? null : new Sprite(sprite);
        return image.gameObject;
    }

    static void MakeMain()
    {
        GameObject main = Make("CnvsMain");
        foreach (string button in new[] { "btnPlay", "btnPlayP", "btnSoundOn", "btnSoundOff" }) MakeImage(button, main);
        MakeText("txtCoin", main);
        GameObject soundButton = MakeImage("SoundBtn", main);
        GameObject scroll = Make("CnvsScroll");
        MakeImage("btnPlay_1", scroll);
        // Only level 1's play button starts active: for levels 2 to 4 the button and title start
        // inactive, so GameObject.Find cannot reach them until something activates them, while
        // each lock starts shown.
        for (int n = 2; n <= 4; n++)
        {
            MakeImage("btnPlay_" + n, scroll, false);
            MakeImage("Title_" + n, scroll, false);
            MakeImage("Lock_" + n, scroll);
        }
        GameObject score = Make("CnvsScore");
        GUImanager gui = Make("GUImanager").AddComponent<GUImanager>();
        // The ten leaderboard texts go into GUImanager's list in order 0 to 9, so list index i is
        // text Leaderboard{i} under CnvsScore.
        for (int i = 0; i < 10; i++) gui.txtLeaderBoard.Add(MakeText("Leaderboard" + i, score));
        MakeImage("HelpPage", Make("CnvsHelp"));
        Make("UIHandler").AddComponent<UIHandler>();
        // Main passes its sound button so the controller has a button to swap between the
        // SoundONOFF sprites; GamePlay passes null.
        MakeAudio(soundButton);
    }

    static void MakeAudio(GameObject soundButton)
    {
        GameObject o = Make("Audio_Controller");
        Audio_Controller audio = o.AddComponent<Audio_Controller>();
        audio.soundSource = o.AddComponent<AudioSource>();
        audio.musicSource = o.AddComponent<AudioSource>();
        audio.OtherSource = o.AddComponent<AudioSource>();
        audio.OtherSource1 = o.AddComponent<AudioSource>();
        // Index 0 is the "off" sprite and index 1 is the "on" sprite.
        audio.SoundONOFF = new[] { new Sprite("off"), new Sprite("on") };
        audio.SoundBtn = soundButton;
        foreach (string clip in clips) audio.clipsData.Add(new Audio_Controller.AudioClipsa { clip = new AudioClip(clip), clipName = clip });
        audio.musicSource.clip = audio.clipsData[0].clip;
    }

    static void MakeGamePlay()
    {
        // Both canvases hold a txtRoundGO and a txtScoreGO. Find returns the first active match in
        // creation order, so the CnvsClearGO copy wins whenever both canvases are active.
        GameObject clear = Make("CnvsClearGO");
        MakeText("txtRoundGO", clear);
        MakeText("txtScoreGO", clear);
        GameObject retry = Make("CnvsRetryGO");
        foreach (string text in new[] { "txtRoundGO", "txtScoreGO", "txtHighScoreGO", "txtCoinGO" }) MakeText(text, retry);
        MakeText("txtTime");
        MakeText("txtScore");
        MakeText("txtRoundAnim");

        GamePlay game = Make("GamePlay").AddComponent<GamePlay>();
        game.Number = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            game.Number[i] = Make("Number" + i);
            game.Number[i].transform.localScale = new Vector3(0f, 0f, 0f);
        }
        // Court level n is objLvl[n - 1], and all four courts start inactive.
        for (int level = 1; level <= 4; level++)
        {
            game.objLvl.Add(MakeImage("Level" + level, null, true, "court" + level));
            game.objLvl[level - 1].SetActive(false);
        }
        game.btnPowerUps = MakeImage("btnPowerUps");
        // PowerUpProgress is a child of the inactive progressBar, so it stays hidden until the bar
        // is activated; MoveRing is given these same two references below.
        game.progressBar = Make("progressBar", null, false);
        game.PowerUpProgress = MakeImage("PowerUpProgress", game.progressBar).GetComponent<Image>();
        // Prefabs is inactive, so the pickup templates under it never get Awake or Start and
        // cannot be hit or found. Instantiate places copies at the scene root, where they are
        // active and get their messages in the next frame.
        GameObject prefabs = Make("Prefabs", null, false);
        foreach (string pickup in new[] { "Power2X", "PowerCoin", "PowerRing", "PowerTime" })
        {
            GameObject prefab = Make(pickup, prefabs);
            prefab.AddComponent<PowerUps>();
            // The stub raycast hits a sphere when a press falls within its radius in x and y, so a
            // pickup catches presses within 0.1 of its centre.
            prefab.AddComponent<SphereCollider>().radius = 0.1f;
            prefab.transform.localPosition = new Vector3(0f, 0.9f, -0.5f);
            game.objPowerUps.Add(prefab);
        }
        game.bg = new Material("bg");
        game.ringmat = new Material("ringmat");
        game.bgTexture = new[] { new Texture("bg1"), new Texture("bg2"), new Texture("bg3") };
        game.ringtext = new[] { new Texture("ring1"), new Texture("ring2") };
        game.WinParticale = Make("WinParticale").AddComponent<ParticleSystem>();

        GameObject ring = Make("Ring");
        // Hoop is a child at local zero, so its world position equals the ring's position.
        ring.transform.localPosition = new Vector3(0f, 1.272f, -0.794f);
        MoveRing moveRing = ring.AddComponent<MoveRing>();
        moveRing.progressBar = game.progressBar;
        moveRing.PowerUpProgress = game.PowerUpProgress;
        // The clip is registered so that the Animation indexer returns a state for "Take 001"
        // instead of null.
        ring.AddComponent<Animation>().AddClip("Take 001");
        GameObject hoop = Make("Hoop", ring);
        Score score = hoop.AddComponent<Score>();
        score.objRing = ring;
        score.appresiateParticale = new ParticleSystem[4];
        for (int i = 0; i < 4; i++) score.appresiateParticale[i] = Make("appresiateParticale" + i).AddComponent<ParticleSystem>();
        hoop.AddComponent<SphereCollider>().radius = 0.1f;

        for (int i = 1; i <= 4; i++)
        {
            GameObject ball = Make("Ball" + i);
            ball.tag = "Ball";
            // The x positions are -0.5 + 0.2 × i: Ball1 at -0.3, Ball2 at -0.1, Ball3 at 0.1 and
            // Ball4 at 0.3. With a 0.08 radius the press circles of neighbouring balls never
            // overlap, so a swipe at one ball's position picks only that ball.
            ball.transform.localPosition = new Vector3(-0.5f + 0.2f * i, 0.4f, 0.9195266f);
            SwipeControll swipe = ball.AddComponent<SwipeControll>();
            swipe.rugbyBall = ball;
            swipe.yAngle = 4f;
            swipe.zAngle = -3f;
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>().radius = 0.08f;
        }

        GameObject camera = Make("Main Camera");
        // The MainCamera tag is what Camera.main looks for. The camera's z of 3 becomes the ray
        // origin's z, and the raycast uses it to choose the nearest sphere.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().transform.localPosition = new Vector3(0f, 1f, 3f);
        Make("admobdemo").AddComponent<admobdemo>();
        // Loading GamePlay destroys Main's objects, so this scene builds its own audio controller,
        // with no sound button.
        MakeAudio(null);
    }
}
