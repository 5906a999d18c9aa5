/*
 * Drives the sample scene through Game.Load and Game.Run as typed commands would, and checks the
 * objects in Engine.scene, the PlayerPrefs values and what the stubs print. Play returns all
 * console output, screen lines included, so one Contains can match either a sound line or a
 * screen. Time moves only through commands: tap and hit take one frame, a button command takes
 * two, and wait s takes s / 0.02 frames, so each delay below is a frame count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs through the start's scene and commands; one class, as the scripts keep static state.
public class JobTests
{
    const string Best = "maxScore_458624", Count = "playcount_485692";

    static string Capture(Action act)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        act();
        return output.ToString();
    }

    /// <summary>
    /// Seeds all three keys because PlayerPrefs keeps its values across tests; a test that passes
    /// nothing starts with no best and no plays.
    /// </summary>
    static string Load(int best = 0, int playCount = 0, int musicOff = 0)
    {
        PlayerPrefs.SetInt(Best, best);
        PlayerPrefs.SetInt(Count, playCount);
        PlayerPrefs.SetInt("MusicOff_1468523", musicOff);
        return Capture(() => Game.Load());
    }

    static string Play(params string[] commands) => Capture(() => Array.ForEach(commands, c => Console.WriteLine(Game.Run(c))));
    static GameObject Find(string name) => Engine.scene.Single(g => g.name == name);
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    static bool Shown(string name) => Find(name).activeSelf;

    [Fact]
    public void MenuAtLoad()
    {
        // With a best of 12, the menu should read 12 meters and exactly one of the four hidden
        // backgrounds should be active. A music-off flag of 1 should pause the music that Build
        // started.
        Assert.Contains("ad: banner shows at the bottom", Load(best: 12, musicOff: 1));
        Assert.Equal("12 meters", TextOf("menu"));
        Assert.Single(Engine.scene, g => g.name.StartsWith("background ") && g.activeSelf);
        Assert.False(Find("music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void StartARun()
    {
        Load();
        Assert.Contains("sound: slide", Play("MenuControl.StartGame"));
        Assert.True(Shown("score") && !Shown("settings") && Player.rb.velocity.y > 10);
        Assert.Equal(-5.89f, Player.rb.transform.position.x);
        var rows = string.Join(",", Engine.scene.Where(g => g.name.StartsWith("rock row")).Select(g => g.name));
        // rows must equal one whole string, so the scene must hold exactly one pair of row clones,
        // A or B, with up before down; the row prefabs are outside the scene and don't count.
        Assert.Contains(rows, new[] { "rock row A up(Clone),rock row A down(Clone)", "rock row B up(Clone),rock row B down(Clone)" });
        Play("wait 0.5");
        Assert.True(!Shown("menu") && Player.rb.GetComponent<CircleCollider2D>().isTrigger);
        Play("wait 0.5");
        // The collider should be a trigger 0.5 s in and solid by 1 s. The crash test depends on
        // this, because Engine.Collide ignores triggers.
        Assert.False(Player.rb.GetComponent<CircleCollider2D>().isTrigger);
    }

    [Fact]
    public void Scrolling()
    {
        Load();
        Play("wait 1", "MenuControl.StartGame", "wait 1");
        Assert.Equal(-2.04, Find("background").transform.position.x, 0.001);
        Assert.Contains(Math.Round(Engine.scene.Last().transform.position.x, 2), new[] { 12.96, 14.96 });
        Play("wait 9");
        Assert.InRange(Find("background").transform.position.x, -1f, 0f);
    }

    [Fact]
    public void Flap()
    {
        Load();
        Play("MenuControl.StartGame", "wait 1.5");
        Assert.Contains("sound: jump", Play("tap"));
        // The expected 6.2 − 0.1962 = 6.0038 is a force of 310 through AddForce (310 × 0.02) plus
        // one frame of gravity, with nothing left of the velocity held before the tap.
        Assert.Equal(310 * 0.02 - 9.81 * 0.02, Player.rb.velocity.y, 0.001);
    }

    [Fact]
    public void Distance()
    {
        Load();
        Play("MenuControl.StartGame", "wait 3.5");
        Assert.Equal("3 meters", TextOf("score"));
    }

    [Fact]
    public void FlagOnceARun()
    {
        Load(best: 13);
        Play("MenuControl.StartGame", "wait 3.9");
        // After StartGame and 3.9 s (195 frames), a single flag clone should sit at y −3.5 with x
        // between 14 and 16. Fifteen seconds later it should have been destroyed, which removes it
        // from Engine.scene.
        var flag = Assert.Single(Engine.scene, g => g.name == "flag(Clone)");
        Assert.Equal(-3.5f, flag.transform.position.y);
        Assert.InRange(flag.transform.position.x, 14f, 16f);
        Play("wait 15");
        Assert.DoesNotContain(Engine.scene, g => g.name == "flag(Clone)");
    }

    [Fact]
    public void CrashOnlyWhenSolidAndFallThroughOnTheSecondHit()
    {
        Load(best: 100);
        Play("MenuControl.StartGame", "wait 0.5", "hit");
        // Half a second in, the collider is still a trigger, so Engine.Collide sends no
        // OnCollisionEnter2D and the run goes on.
        Assert.False(MenuControl.gameOver);
        Play("wait 1");
        float velocity = Player.rb.velocity.y;
        Assert.Contains("sound: hit2\nsound: hit\n", Play("hit"));
        // The solid hit should take 200 × 0.02 = 4 from the velocity read just before it, plus one
        // frame of gravity, 0.1962.
        Assert.Equal(velocity - 200 * 0.02 - 9.81 * 0.02, Player.rb.velocity.y, 0.001);
        Assert.Contains("sound: go", Play("wait 1", "hit"));
        Assert.DoesNotContain("hit", Play("hit"));
        Assert.Equal((1, "1 meters"), (PlayerPrefs.GetInt(Count), TextOf("score")));
    }

    [Theory]
    [InlineData(100, "result", "Score: 1 meters", 100)]
    [InlineData(0, "new best", "1 meters", 1)]
    public void ResultOrNewBest(int best, string panel, string text, int storedBest)
    {
        Load(best, playCount: 3);
        // 2.9 s after the hit frame is 145 frames with no panel yet; 0.1 s more (5 frames) should
        // show the panel, with the slide sound.
        Play("MenuControl.StartGame", "wait 1.5", "hit", "wait 2.9");
        Assert.False(Shown(panel));
        Assert.Contains("sound: slide", Play("wait 0.1"));
        Assert.Equal(text, TextOf(panel));
        Assert.Equal(new[] { panel }, new[] { "result", "new best", "score" }.Where(Shown));
        Assert.Equal(storedBest, PlayerPrefs.GetInt(Best));
        Assert.Equal(1, PlayerPrefs.GetInt(Count));
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(0, false)]
    public void PlayAgainWithTheInterstitialAtThree(int playCount, bool interstitial)
    {
        Load(best: 0, playCount);
        Play("MenuControl.StartGame", "wait 1.5", "hit", "wait 3");
        var screen = Play("MenuControl.PlayAgain");
        Assert.Contains("sound: slide", screen);
        // A count of 2 before the run should bring the interstitial with PlayAgain, and 0 should
        // not; after 0.2 s (10 frames), no clone should remain in the scene.
        Assert.Equal(interstitial, screen.Contains("ad: interstitial shows"));
        Assert.True(Shown("settings") && Find("result").transform.localScale.x < 1);
        Play("wait 0.2");
        Assert.Equal("1 meters", TextOf("menu"));
        Assert.DoesNotContain(Engine.scene, g => g.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void ResetBest()
    {
        Load(best: 50, playCount: 2);
        Assert.StartsWith("2\n", Play("key R"));
        Assert.Equal(0, PlayerPrefs.GetInt(Best));
    }

    [Fact]
    public void Music()
    {
        Load();
        var music = Find("music").GetComponent<AudioSource>();
        // Run matches method names exactly, so these commands keep the methods' own spelling.
        Play("MenuControl.MusiOff");
        Assert.True(!music.isPlaying && Shown("music off button") && !Shown("music on button"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOff_1468523"));
        Play("MenuControl.MusiOn");
        Assert.True(music.isPlaying && Shown("music on button") && !Shown("music off button"));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOff_1468523"));
    }

    [Fact]
    public void Info()
    {
        Load();
        Assert.Contains("sound: click", Play("MenuControl.InfoPanel"));
        Assert.True(Shown("info") && !Shown("menu"));
        Play("MenuControl.Back");
        Assert.True(!Shown("info") && Shown("menu"));
    }

    [Fact]
    public void Contact()
    {
        Load();
        Assert.Contains("sound: click\nopen mailto:support@example.com", Play("MenuControl.MailTo"));
    }

    [Fact]
    public void Quit()
    {
        Load();
        Assert.Contains("sound: click\nquit", Play("MenuControl.Quit"));
        // isPlaying stays false for the rest of the process; Run never reads it, so later tests
        // are unaffected.
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void Banner()
    {
        Load();
        // Two parts means exactly one banner-removed line over both taps; the stub prints it only
        // while a banner shows.
        Assert.Equal(2, Play("tap", "tap").Split("banner removed").Length);
    }

    [Fact]
    public void LeaderboardSignInAndOut()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "ace");
        Load(best: 42);
        // The stub signs in as ace from the variable, keeps 42 as the board's best through
        // ReportScore, and prints it.
        Assert.Contains("sound: click\nUpdate Score Success\nleaderboard YOUR_LEADERBOARD_ID: ace best 42", Play("Leaderboard.LogIn"));
        Assert.False(Shown("loading") || Shown("connection failed"));
        Play("Leaderboard.OnLogOut");
        Assert.DoesNotContain("Update Score", Play("Leaderboard.OnAddScoreToLeaderBorad"));
    }

    [Fact]
    public void LeaderboardSignInFails()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
        Load();
        Assert.DoesNotContain("leaderboard", Play("Leaderboard.LogIn"));
        Assert.True(Shown("connection failed") && !Shown("loading"));
    }
}
