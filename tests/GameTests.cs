/*
 * Drives the game through the engine helpers (Scenes.Start, Application.LoadLevel, Engine.Frame
 * and Engine.Wait, and Program's click, trigger, swipe and collide calls) and checks the results
 * by finding objects by name and reading their Text and Image components, PlayerPrefs, which audio
 * sources are playing and what was printed to the console. Each test instance clears PlayerPrefs,
 * resets the static GamePlay.isGamePlay flag and sends Console output to its own writer, so stored
 * progress, a running round and printed lines from one test do not reach another. Round, Baskets
 * and RunOut build the usual states: a loaded round, scored baskets and a finished clock. Time
 * moves only when a test calls Frame or Wait, so every timing check is counted in those simulated
 * seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Each test starts from a fresh install and drives the game as the host does.</summary>
public class GameTests
{
    /// <summary>
    /// Holds everything the game prints, such as the ad request, analytics events and the opened
    /// URL, so tests can assert on it.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// The static isGamePlay flag is reset along with PlayerPrefs, because a static field is not
    /// cleared by a fresh PlayerPrefs store.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        GamePlay.isGamePlay = false;
        Console.SetOut(output);
    }

    /// <summary>
    /// An object counts as shown when GameObject.Find returns it.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }
    /// <summary>
    /// Text and Image call GetComponent on the result of Find, so they throw when the name is not
    /// found; use them only for objects expected to be present.
    /// </summary>
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static Image Image(string name) { return GameObject.Find(name).GetComponent<Image>(); }
    static string Scene() { return SceneManager.GetActiveScene().name; }
    /// <summary>
    /// The ring's side-to-side movement is measured on its local x, which starts at 0.
    /// </summary>
    static float RingX() { return GameObject.Find("Ring").transform.localPosition.x; }

    /// <summary>
    /// Returns the clip names of whichever of the four Audio_Controller sources are playing; an
    /// empty array means silence, which the music-off tests check.
    /// </summary>
    static string[] Playing()
    {
        Audio_Controller a = Audio_Controller.Instance;
        return new[] { a.soundSource, a.musicSource, a.OtherSource, a.OtherSource1 }.Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();
    }

    /// <summary>GamePlay at that round of level 1 with the carried score, after its countdown unless told not.</summary>
    static void Round(int round, int carried = 0, bool countdown = true)
    {
        // The three prefs are written after the menu starts and before the load, so GamePlay opens
        // at that level, round and carried score.
        Scenes.Start();
        PlayerPrefs.SetInt("LevelNo", 1);
        PlayerPrefs.SetInt("RoundNo", round);
        PlayerPrefs.SetInt("CurrentScore", carried);
        Application.LoadLevel("GamePlay");
        // Two frames let the load finish and the new scene's objects start up, the same wait
        // PlayOtherLevelLoadsItsLevelObject uses.
        Engine.Frame();
        Engine.Frame();
        // The countdown test shows isGamePlay true after 0.5 + 1 + 2.7 = 4.2 s, so this wait
        // leaves the round playable.
        if (countdown) Engine.Wait(4.2f);
    }

    static void Baskets(int count)
    {
        // At 2 points per basket without the double pickup, 15 baskets make 30, round 1's target.
        for (int i = 0; i < count; i++) Program.Trigger("Hoop", "Ball1");
    }

    /// <summary>
    /// Waits one second longer than the clock shows, e.g. 41 s for "40", so the round is always
    /// over afterwards.
    /// </summary>
    static void RunOut() { Engine.Wait(int.Parse(Text("txtTime")) + 1f); }

    static void OpenLevels()
    {
        // The level canvas appears only after a short delay (MenuButtonsOpenAndCloseTheirCanvases
        // finds it missing right after the click), hence the 0.1 s wait.
        Program.Click("BtnPlay");
        Engine.Wait(0.1f);
    }

    [Fact]
    public void MenuOpensWithStoredCoinsUnlocksLeaderboardAndSound()
    {
        // Stored coins, the level 3 unlock and the top leaderboard entry are set before the menu
        // starts, to check that it reads them.
        PlayerPrefs.SetInt("Coins", 250);
        PlayerPrefs.SetInt("Lock3", 1);
        PlayerPrefs.SetInt("Leaderboard0", 40);
        Scenes.Start();
        Assert.Equal("250", Text("txtCoin"));
        Assert.True(Shown("CnvsMain"));
        Assert.False(Shown("CnvsScroll") || Shown("CnvsScore") || Shown("CnvsHelp"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal("on", Image("SoundBtn").sprite.name);
        Program.Click("BtnScore");
        Assert.Equal("40", Text("Leaderboard0"));
        OpenLevels();
        Assert.True(Image("btnPlay_3").enabled && Image("Title_3").enabled && !Shown("Lock_3"));
        Assert.True(!Image("btnPlay_2").enabled && !Image("Title_2").enabled && Shown("Lock_2"));

        // A second start with Music stored as 0 checks that the stored choice is kept and not
        // replaced by the default of 1.
        PlayerPrefs.SetInt("Music", 0);
        Scenes.Start();
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("off", Image("SoundBtn").sprite.name);
    }

    [Fact]
    public void MenuButtonsOpenAndCloseTheirCanvases()
    {
        Scenes.Start();
        Program.Click("BtnPlay");
        Assert.False(Shown("btnPlay") || Shown("CnvsScroll"));
        Engine.Wait(0.1f);
        Assert.True(Shown("CnvsScroll") && !Shown("CnvsMain"));
        Program.Click("BtnScore");
        Assert.True(Shown("CnvsScore"));
        Program.Click("BtnBackLeader");
        Assert.False(Shown("CnvsScore"));
        Program.Click("BtnHelp");
        Assert.True(Shown("CnvsHelp"));
        Program.Click("BtnBackHelp");
        Assert.False(Shown("CnvsHelp"));
    }

    [Theory]
    [InlineData(2, 100)]
    [InlineData(3, 500)]
    [InlineData(4, 1500)]
    public void LevelIsBoughtOnlyWithEnoughCoins(int level, int cost)
    {
        // One coin short changes nothing; then cost + 500 coins leave exactly 500 after buying,
        // e.g. level 3: 1000 - 500 = 500.
        PlayerPrefs.SetInt("Coins", cost - 1);
        Scenes.Start();
        Program.Click("BtnLock_" + level);
        Assert.Equal(0, PlayerPrefs.GetInt("Lock" + level));
        Assert.Equal("" + (cost - 1), Text("txtCoin"));

        PlayerPrefs.SetInt("Coins", cost + 500);
        Program.Click("BtnLock_" + level);
        Assert.Equal(1, PlayerPrefs.GetInt("Lock" + level));
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("500", Text("txtCoin"));
        OpenLevels();
        Assert.True(Image("btnPlay_" + level).enabled && Image("Title_" + level).enabled && !Shown("Lock_" + level));
    }

    [Fact]
    public void PlayLevelOneAnimatesTheButtonThenLoadsRoundOne()
    {
        // A stale round and score are stored so the test shows that playing level 1 resets them to
        // round 1 and score 0.
        PlayerPrefs.SetInt("RoundNo", 3);
        PlayerPrefs.SetInt("CurrentScore", 50);
        Scenes.Start();
        OpenLevels();
        Transform button = GameObject.Find("btnPlay_1").transform;
        Program.Click("BtnPlay_1", "btnPlay_1");
        // By 0.25 s the button has turned past 100 degrees, by 1.0 s it has moved left of -10
        // while the menu is still loaded, and by 1.6 s GamePlay is active.
        Engine.Wait(0.25f);
        Assert.True(button.eulerAngles.y > 100f);
        Engine.Wait(0.75f);
        Assert.True(button.position.x < -10f);
        Assert.Equal("Main", Scene());
        Engine.Wait(0.6f);
        Assert.Equal("GamePlay", Scene());
        Assert.Equal(new[] { 1, 1, 0 }, new[] { "LevelNo", "RoundNo", "CurrentScore" }.Select(PlayerPrefs.GetInt));
        Assert.True(Shown("Level1"));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void PlayOtherLevelLoadsItsLevelObject(int level)
    {
        Scenes.Start();
        // Levels 2 to 4 need only two frames to load, and exactly one of Level1 to Level4 is
        // shown: the chosen one.
        Program.Click("BtnPlay_" + level);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("GamePlay", Scene());
        Assert.Equal(new[] { "Level" + level }, Enumerable.Range(1, 4).Select(i => "Level" + i).Where(Shown));
    }

    [Fact]
    public void RoundStartsWithCountdownThenTheClockRuns()
    {
        // Without Round's countdown wait, the test watches each number grow and then shrink to
        // zero, the clock start at 40 and tick once per second, and the round 1 ring stay at 0.
        Round(1, countdown: false);
        Assert.Equal("Round 1, Target 30", Text("txtRoundAnim"));
        GameObject[] numbers = GamePlay.Instance.Number;
        Engine.Wait(0.5f);
        Assert.Contains("Countdown", Playing());
        Assert.True(numbers[0].transform.localScale.x > 0f);
        Engine.Wait(1f);
        Assert.True(numbers[0].transform.localScale.x == 0f && numbers[1].transform.localScale.x > 0f);
        Engine.Wait(2.7f);
        Assert.True(GamePlay.isGamePlay);
        Assert.All(numbers, n => Assert.Equal(0f, n.transform.localScale.x));
        Assert.Equal("40", Text("txtTime"));
        Engine.Wait(2f);
        Assert.Equal("38", Text("txtTime"));
        Assert.Equal(0f, RingX());
    }

    /// <summary>
    /// Each row is the round, the carried score, the shown target, the clock's starting seconds and
    /// the ring's movement per frame.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 30, 40, 0f)]
    [InlineData(2, 10, 40, 40, 0.003f)]
    [InlineData(3, 50, 70, 30, 0.005f)]
    [InlineData(4, 50, 70, 25, 0.007f)]
    [InlineData(5, 50, 70, 20, 0.008f)]
    [InlineData(6, 50, 70, 18, 0.009f)]
    [InlineData(7, 50, 70, 16, 0.011f)]
    public void EachRoundHasItsTargetClockAndRingSpeed(int round, int carried, int target, int seconds, float speed)
    {
        Round(round, carried, false);
        Assert.Equal("Round " + round + ", Target " + target, Text("txtRoundAnim"));
        Assert.Equal("" + seconds, Text("txtTime"));
        Assert.Equal("" + carried, Text("txtScore"));
        // After these frames the ring sits at -20 × speed, e.g. -0.14 in round 4 and 0 in round 1;
        // after a further 5 s it stays within 0.35 plus one step of the centre.
        for (int i = 1; i < 20; i++) Engine.Frame();
        Assert.Equal(-20f * speed, RingX(), 4);
        Engine.Wait(5f);
        Assert.InRange(RingX(), -0.35f - speed, 0.35f + speed);
    }

    [Fact]
    public void SwipeThrowsTheBallOnlyAfterTheCountdown()
    {
        // A swipe during the countdown leaves the ball still; afterwards a swipe of 50 gives the
        // fixed velocity (-0.5, 4, -3) and puts Ball2 alone on layer 9, and 0.1 s later all four
        // balls are on layer 10.
        Round(1, countdown: false);
        Rigidbody ball = GameObject.Find("Ball2").GetComponent<Rigidbody>();
        Program.Swipe("Ball2", 50f);
        Assert.Equal(0f, ball.velocity.magnitude);
        Engine.Wait(4.2f);
        Program.Swipe("Ball2", 50f);
        Assert.Equal("(-0.5, 4, -3)", ball.velocity.ToString());
        Assert.Equal(new[] { 0, 9, 0, 0 }, Enumerable.Range(1, 4).Select(i => GameObject.Find("Ball" + i).layer));
        Engine.Wait(0.1f);
        Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(10, GameObject.Find("Ball" + i).layer));
    }

    [Fact]
    public void BasketScoresAndReachingTheTargetCheers()
    {
        // The first basket gives 2 points, plays the ring animation and the Basket sound, and
        // starts exactly one of the four praise particle systems; 13 more make 28, below the
        // target, and one more makes 30, which starts the win particles and cheer on the next
        // frame.
        Round(1);
        Program.Trigger("Hoop", "Ball1");
        Assert.Equal("2", Text("txtScore"));
        Assert.True(GameObject.Find("Ring").GetComponent<Animation>().isPlaying);
        Assert.Single(Enumerable.Range(0, 4), i => GameObject.Find("appresiateParticale" + i).GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("Basket", Playing());
        Baskets(13);
        Engine.Frame();
        Assert.False(GamePlay.Instance.WinParticale.isPlaying);
        Baskets(1);
        Engine.Frame();
        Assert.True(GamePlay.Instance.WinParticale.isPlaying);
        Assert.Contains("cheer", Playing());
    }

    [Fact]
    public void OnlyAFastBounceSounds()
    {
        // A collision at speed 2 stays silent, while one at speed 5 plays the bounce clip.
        Round(1, countdown: false);
        Program.Collide("Ball1", 2f);
        Assert.DoesNotContain("b1", Playing());
        Program.Collide("Ball1", 5f);
        Assert.Contains("b1", Playing());
    }

    [Fact]
    public void DoublePickupDoublesBasketsForFiveSecondsAndUnusedPickupsVanish()
    {
        // After the power-up button hides, a frame places the double pickup at x -0.45 and the
        // coin pickup at 0.45; a basket then scores 4, the progress bar is about half full at 2.5
        // s, and after 5.1 s the bar and the unused pickups are gone and a basket is back to 2, so
        // 4 + 2 = 6.
        Round(1);
        Program.Click("BtnPowerUps");
        Assert.False(Shown("btnPowerUps"));
        Engine.Frame();
        Assert.Equal(new[] { -0.45f, 0.45f }, new[] { "Power2X", "PowerCoin" }.Select(p => GameObject.Find(p).transform.position.x));
        Program.Trigger("Power2X", "Ball1");
        Baskets(1);
        Assert.Equal("4", Text("txtScore"));
        Engine.Wait(2.5f);
        Assert.InRange(Image("PowerUpProgress").fillAmount, 0.4f, 0.6f);
        Engine.Wait(2.6f);
        Assert.False(Shown("PowerUpProgress") || Shown("PowerCoin") || Shown("Power2X"));
        Baskets(1);
        Assert.Equal("6", Text("txtScore"));
    }

    [Fact]
    public void CoinTimeAndRingPickups()
    {
        // In round 4 the coin pickup adds one coin to a fresh install's 0, and the time pickup
        // leaves the clock showing 30; in round 2 the ring pickup holds the ring still, with the
        // progress bar shown, for about 5 s.
        Round(4);
        Program.Click("BtnPowerUps");
        Engine.Frame();
        Program.Trigger("PowerCoin", "Ball1");
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Program.Trigger("PowerTime", "Ball1");
        Assert.Equal("30", Text("txtTime"));

        Round(2);
        Program.Click("BtnPowerUps");
        Engine.Frame();
        Program.Trigger("PowerRing", "Ball1");
        float x = RingX();
        Engine.Wait(4.9f);
        Assert.True(RingX() == x && Shown("PowerUpProgress"));
        Engine.Wait(0.2f);
        Assert.True(RingX() != x && !Shown("PowerUpProgress"));
    }

    [Fact]
    public void LostRoundWarnsAsksForTheAdAndShowsTheRetryPanel()
    {
        // Two baskets make 4; at 35.1 s of 40 the clock shows 5 and the warning sound plays, and
        // once time runs out the ad is requested, the warning stops and the retry panel shows
        // round 1, score 4, best 4 and the 7 coins, with 4 stored in the top leaderboard slot.
        PlayerPrefs.SetInt("Coins", 7);
        Round(1);
        Baskets(2);
        Engine.Wait(35.1f);
        Assert.Equal("5", Text("txtTime"));
        Assert.Contains("out", Playing());
        Engine.Wait(5f);
        Assert.Contains("ad: full-screen ad asked for", output.ToString());
        Assert.DoesNotContain("out", Playing());
        Assert.True(Shown("CnvsRetryGO") && !Shown("CnvsClearGO"));
        Assert.Equal(new[] { "1", "4", "4", "7" }, new[] { "txtRoundGO", "txtScoreGO", "txtHighScoreGO", "txtCoinGO" }.Select(Text));
        Assert.Equal(4, PlayerPrefs.GetInt("Leaderboard0"));
    }

    [Fact]
    public void ClearedRoundShowsTheClearPanelAndRoundSevenGoesToTheMenu()
    {
        // Carried 10 plus 15 baskets makes 40, round 2's target, so the clear panel shows and
        // BestScore becomes 40; in round 7, 10 + 40 = 50 sends the game back to the menu and
        // raises BestScore to 50.
        Round(2, 10);
        Baskets(15);
        RunOut();
        Assert.True(Shown("CnvsClearGO") && !Shown("CnvsRetryGO"));
        Assert.Equal(new[] { "2", "40" }, new[] { "txtRoundGO", "txtScoreGO" }.Select(Text));
        Assert.Equal(40, PlayerPrefs.GetInt("BestScore"));

        Round(7, 10);
        Baskets(20);
        RunOut();
        Assert.Equal("Main", Scene());
        Assert.Equal(50, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void AfterARoundNextRetryMenuAndSubmit()
    {
        // After clearing round 1 with 30, Next opens round 2 with target 60 and keeps the score;
        // Submit keeps the same GamePlay instance, Retry restarts round 1 at 0, and Menu returns
        // to the menu scene, each after about 0.5 s.
        Round(1);
        Baskets(15);
        RunOut();
        Program.Click("BtnNext");
        Engine.Wait(0.52f);
        Assert.Equal("Round 2, Target 60", Text("txtRoundAnim"));
        Assert.Equal("30", Text("txtScore"));
        GamePlay game = GamePlay.Instance;
        Program.Click("BtnSubmit");
        Engine.Wait(0.52f);
        Assert.Same(game, GamePlay.Instance);
        Program.Click("BtnRetry");
        Engine.Wait(0.52f);
        Assert.Equal("Round 1, Target 30", Text("txtRoundAnim"));
        Assert.Equal("0", Text("txtScore"));
        Program.Click("BtnMenu");
        Engine.Wait(0.52f);
        Assert.Equal("Main", Scene());
    }

    [Fact]
    public void LeaderboardKeepsDescendingOrderAndTheMenuShowsIt()
    {
        // The stored board is 20, 18, ..., 2; three baskets make 6, which ScoreHandler places
        // after the existing 6, pushing 2 off the tenth slot.
        for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("Leaderboard" + i, 20 - 2 * i);
        Round(1, countdown: false);
        Baskets(3);
        GamePlay.Instance.ScoreHandler();
        Assert.Equal(new[] { 20, 18, 16, 14, 12, 10, 8, 6, 6, 4 }, Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetInt("Leaderboard" + i)));
        Program.Click("BtnMenu");
        Engine.Wait(0.52f);
        Program.Click("BtnScore");
        Assert.Equal("4", Text("Leaderboard9"));
    }

    [Fact]
    public void SoundSwitchesToggleMusicAndTheChoiceSurvivesARestart()
    {
        Scenes.Start();
        // The toggle switches between Music 0 with the off sprite and silence, and Music 1 with
        // only the background music; the separate on and off buttons swap which of the two is
        // shown, and the off choice is kept across a restart.
        Program.Click("SoundOnOFFController");
        Assert.True(PlayerPrefs.GetInt("Music") == 0 && Image("SoundBtn").sprite.name == "off" && Playing().Length == 0);
        Program.Click("SoundOnOFFController");
        Assert.True(PlayerPrefs.GetInt("Music") == 1 && Image("SoundBtn").sprite.name == "on");
        Assert.Equal(new[] { "bg" }, Playing());
        Program.Click("BtnSoundOFF");
        Assert.True(PlayerPrefs.GetInt("Music") == 0 && Shown("btnSoundOn") && !Shown("btnSoundOff") && Playing().Length == 0);
        Scenes.Start();
        Assert.True(Image("SoundBtn").sprite.name == "off" && Playing().Length == 0);
        Program.Click("BtnSoundON");
        Assert.True(PlayerPrefs.GetInt("Music") == 1 && !Shown("btnSoundOn") && Shown("btnSoundOff"));
        Assert.Equal(new[] { "bg" }, Playing());
    }

    [Fact]
    public void WithMusicOffNoSoundPlays()
    {
        // With the install flag already set and Music never stored, nothing plays, including the
        // cheer after 15 baskets and a fast bounce.
        PlayerPrefs.SetInt("IsInstalledFirst", 1);
        Round(1);
        Baskets(15);
        Program.Collide("Ball1", 5f);
        Engine.Frame();
        Assert.Empty(Playing());
    }

    [Fact]
    public void AnalyticsSetsUpLogsOnStartAndOnEachCall()
    {
        // Starting the menu prints three setup lines and then the five events; after the writer is
        // cleared, each named click prints only its own event, in the same order.
        Scenes.Start();
        string[] events = { "analytics: login", "analytics: progress percent=0.4", "analytics: post_score score=42",
            "analytics: join_group group_id=spoon_welders", "analytics: level_up level=5 character=mrspoon hit_accuracy=3.14" };
        string[] start = { "analytics: collection enabled", "analytics: user property sign_up_method=Google", "analytics: user id EXAMPLE_USER_ID" };
        Assert.Equal(start.Concat(events), output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd()));
        output.GetStringBuilder().Clear();
        foreach (string method in new[] { "AnalyticsLogin", "AnalyticsProgress", "AnalyticsScore", "AnalyticsGroupJoin", "AnalyticsLevelUp" })
            Program.Click(method);
        Assert.Equal(events, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd()));
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        // Only the store page prefix is checked, not the id that follows it.
        Scenes.Start();
        Program.Click("morebtn");
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=", output.ToString());
    }
}
