using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Helpers of these job tests: a device's prefs before the game starts, and a player who keeps the
/// ball flying through the endless mode or lets it drop.</summary>
static class Player
{
    /// <summary>A prefs file holding the given int prefs, and the first levels completed.</summary>
    public static string Prefs(int levelsDone, params (string key, int value)[] ints)
    {
        // Each pref is stored as a type and value pair, which is why Pref returns element 1.
        var prefs = ints.ToDictionary(p => p.key, p => new[] { "int", p.value.ToString() });
        for (int i = 0; i < levelsDone; i++) prefs["set_done_" + Data.SetLevels[i].id] = new[] { "int", "1" };
        string path = Path.Combine(Path.GetTempPath(), "omb-jobs-" + Path.GetRandomFileName() + ".json");
        File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        return path;
    }

    /// <summary>
    /// Re-reads the file on every call; null when the key was never written.
    /// </summary>
    public static string Pref(Game game, string key) =>
        JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(game.PrefsPath)).TryGetValue(key, out var v) ? v[1] : null;

    /// <summary>Opens the endless mode (five levels must be done).</summary>
    public static State Endless(Game game)
    {
        game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickMarathon", "wait 1.5");
        return game.Show();
    }

    /// <summary>Bounces the ball to the right off short flat lines until it has gone the distance (or collected
    /// the coins), or the run stands still; the ball stays in the air.</summary>
    public static State Fly(Game game, float distance, int coins = 0)
    {
        State s = game.Show();
        float last = -1;
        // Stops after 30 checks in a row with the run's time unchanged, or once both the distance
        // and the coins are reached.
        for (int still = 0; still < 30 && s.Menu == "Game" && (s.Distance < distance || s.Coins < coins); )
        {
            if (s.BallVelocityY <= 0 && s.BallY < -2.5f || s.BallVelocityX == 0 && s.BallVelocityY == 0)
            {
                game.DrawLine(s, s.BallX - 2f, s.BallY - 1f, s.BallX + 2f, s.BallY - 1.2f);
                // Gives the ball up to 20 × 0.05 = 1 s to start rising off the line.
                for (int i = 0; i < 20 && s.Menu == "Game" && s.BallVelocityY <= 0; i++) s = new State(game.Do("wait 0.05", "show"));
            }
            s = new State(game.Do("wait 0.1", "show"));
            // A missing time is NaN, which never equals the last value, so it resets the count.
            still = s.Time == last ? still + 1 : 0;
            last = s.Time;
        }
        return s;
    }

    /// <summary>Lets the ball fall (a tap starts a run that waits for the first touch) until the game screen closes.</summary>
    public static State Drop(Game game)
    {
        // A touch with no stroke starts the run without a line, so the ball falls.
        game.Do("touch 1200 700", "release");
        State s = game.Show();
        // Allows up to 20 × 0.5 = 10 s for the fall to end the game screen.
        for (int i = 0; i < 20 && s.Menu == "Game"; i++) s = new State(game.Do("wait 0.5", "show"));
        return new State(game.Do("wait 1.5", "show"));
    }

    /// <summary>The host's standard error once it holds the line that many times (it is read as it comes).</summary>
    public static string WaitFor(Game game, string line, int times = 1)
    {
        for (int i = 0; ; i++)
        {
            string errors;
            lock (game.Errors) errors = game.Errors.ToString();
            // Gives up after 200 × 50 ms, about 10 s, and returns what came, so the count check
            // fails instead of hanging.
            if (Regex.Matches(errors, Regex.Escape(line)).Count >= times || i == 200) return errors;
            Thread.Sleep(50);
        }
    }

    public static int Count(string text, string what) => Regex.Matches(text, Regex.Escape(what)).Count;
}

public class GameEndTests
{
    [Fact]
    public void AfterADeathARewardedVideoRevivesTheRunAndAnotherDoublesItsCoins()
    {
        using var game = new Game(Player.Prefs(GameSettings.LevelsToUnlockMarathon, ("rateUs_answered", 1)));
        Player.Endless(game);
        // A distance of 0 makes the coins the only goal: five are collected before the drop.
        Player.Fly(game, 0, coins: 5);
        State dead = Player.Drop(game);
        Assert.Equal("GameEndAds", dead.Menu);
        Assert.Equal("REVIVE", dead["rewardText"]);

        // The run goes on from where the ball died, with its distance and coins.
        State revived = new State(game.Do("tap GameEndAdsScreen.OnClickWatchAds", "wait 1.5", "show"));
        Assert.Equal("Game", revived.Menu);
        // Deaths reads 1 after the revive, while the distance and coins carry over unchanged.
        Assert.Equal((dead.Distance, dead.Coins, 1), (revived.Distance, revived.Coins, revived.Deaths));
        Assert.True(Player.Fly(game, dead.Distance + 1).Distance >= dead.Distance + 1);

        // The second death plays the revive's video and offers no second revive, but double coins.
        State second = Player.Drop(game);
        Assert.Equal(1, Player.Count(Player.WaitFor(game, "[Ads] rewarded video watched"), "[Ads] rewarded video watched"));
        Assert.Equal("EARN DOUBLE", second["rewardText"]);
        // Doubling these five coins gives the 10 shown and stored below.
        Assert.Equal("5", second["coinsCollectedText"]);

        State end = new State(game.Do("tap GameEndAdsScreen.OnClickWatchAds", "wait 1.5", "show"));
        Assert.Equal(2, Player.Count(Player.WaitFor(game, "[Ads] rewarded video watched", 2), "[Ads] rewarded video watched"));
        Assert.Equal("GameEnd", end.Menu);
        Assert.Equal("+ 10", end["collectedCoinsText"]);
        Assert.Equal("10", end["totalCoinsText"]);
        Assert.Equal("10", Player.Pref(game, "coins"));
    }

    [Fact]
    public void LeavingARevivedRunPlaysItsVideoOnceAndTheNextRunOffersARevive()
    {
        using var game = new Game(Player.Prefs(GameSettings.LevelsToUnlockMarathon, ("rateUs_answered", 1)));
        Player.Endless(game);
        Player.Fly(game, 1);
        Assert.Equal("REVIVE", Player.Drop(game)["rewardText"]);
        // Leaves the revived run through the pause menu without dying again.
        game.Do("tap GameEndAdsScreen.OnClickWatchAds", "wait 1.5", "tap GameScreen.PauseButtonClicked", "tap GameScreen.ReturnToLevelSelectClicked", "wait 1.5");
        game.Do("tap ModeSelectScreen.OnClickMarathon", "wait 1.5");
        Player.Fly(game, 1);
        Assert.Equal("REVIVE", Player.Drop(game)["rewardText"]);
        // One video in all: leaving the revived run did not play it again.
        Assert.Equal(1, Player.Count(Player.WaitFor(game, "[Ads] rewarded video watched"), "[Ads] rewarded video watched"));
    }

    [Fact]
    public void WhenTheVideoARevivePaysForDoesNotPlayTheRunStillEnds()
    {
        // The reachability switch and the screen manager checked below are statics of this
        // process, shared with this host.
        using var host = new LocalHost(Player.Prefs(GameSettings.LevelsToUnlockMarathon, ("rateUs_answered", 1)));
        State s = host.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickMarathon", "wait 1.5");
        // At most 300 × 0.1 = 30 s of game time.
        for (int i = 0; i < 300 && s.Menu == "Game"; i++) // bounces the ball on for a piece, then lets it drop
        {
            // Lines are drawn only until the distance reaches 1, after which the ball drops.
            if (s.Distance < 1 && (s.BallVelocityY <= 0 && s.BallY < -2.5f || s.BallVelocityX == 0 && s.BallVelocityY == 0))
            {
                var (x1, y1) = s.ToScreen(s.BallX - 2f, s.BallY - 1f);
                var (x2, y2) = s.ToScreen(s.BallX + 2f, s.BallY - 1.2f);
                host.Do(FormattableString.Invariant($"touch {x1} {y1}"), FormattableString.Invariant($"move {x2} {y2}"), "release");
            }
            s = host.Do("wait 0.1");
        }
        Assert.Equal("REVIVE", host.Do("wait 1")["rewardText"]);
        host.Do("tap GameEndAdsScreen.OnClickWatchAds", "wait 1.5");

        // Offline at the next death: the video is not shown and no reward comes.
        NetworkReachability reachability = Application.internetReachability;
        Application.internetReachability = NetworkReachability.NotReachable;
        // Restored in finally so tests that follow are not left offline.
        try { s = host.Do("touch 1200 700", "release", "wait 5"); }
        finally { Application.internetReachability = reachability; }
        Assert.Equal("GameEnd", s.Menu);
        // The input lock taken for the video is released even though it never played.
        Assert.False(MonoSingleton<UIScreenManager>.Instance.IsInputLocked);
    }

    [Fact]
    public void AnInterstitialWaitsForEnoughDeathsDistanceAndTime()
    {
        using var game = new Game(Player.Prefs(GameSettings.LevelsToUnlockMarathon, ("rateUs_answered", 1)));
        Player.Endless(game);
        int ends = 0;
        // Plays one run to its end and returns the total interstitials so far; ends counts
        // level-fail screens, so WaitFor waits for the newest.
        int Interstitials(bool far)
        {
            if (ends > 0) game.Do("tap GameEndScreen.OnClickReplay", "wait 1.5");
            // A far run flies to a distance of 5.2; a short one drops right away.
            if (far) Player.Fly(game, 5.2f);
            // Declining the revive offer goes on to the end screen.
            if (Player.Drop(game).Menu == "GameEndAds") game.Do("tap GameEndAdsScreen.OnClickIgnore", "wait 1.5");
            string errors = Player.WaitFor(game, "screen Screen_LevelFail", ++ends);
            return Player.Count(errors, "[Ads] interstitial shown");
        }

        Assert.Equal(0, Interstitials(far: true));   // the first death
        Assert.Equal(0, Interstitials(far: false));
        Assert.Equal(0, Interstitials(far: false));
        Assert.Equal(0, Interstitials(far: false));  // the fourth, but a short run
        Assert.Equal(1, Interstitials(far: true));
        Assert.Equal(1, Interstitials(far: false));
        Assert.Equal(1, Interstitials(far: false));
        Assert.Equal(1, Interstitials(far: false));
        Assert.Equal(1, Interstitials(far: true));   // four deaths and far, but too soon after the last
    }

    [Fact]
    public void TheRunsGifIsSharedToTwitterAndThroughTheUploadToTheNativeShare()
    {
        using var game = new Game();
        game.StartLevel(0);
        Assert.Equal("GameEnd", game.PlayToTheEnd().Menu);

        string twitter = game.Do("tap GifPreview.OnPressShareTwitter", "wait 1");
        string gif = Regex.Match(twitter, @"\[Share\] Twitter gif (\S+\.gif): \S").Groups[1].Value;
        // A GIF file starts with the "GIF89a" header.
        Assert.StartsWith("GIF89a", File.ReadAllText(gif));

        string native = game.Do("tap GifPreview.OnPressShareNative");
        // Up to 250 tries, each 20 ms of real time and 0.1 s of game time.
        for (int i = 0; i < 250 && !native.Contains("[Share]"); i++)
        {
            Thread.Sleep(20); // the upload goes over HTTP while the frames run
            native = game.Do("wait 0.1");
        }
        // Giphy id of the upload; its file is kept in an uploads folder beside the GIF and must
        // match it byte for byte.
        string id = Regex.Match(native, @"\[Share\] Share Gif: http://giphy.com/gifs/(\w+)\n\S").Groups[1].Value;
        Assert.Equal(File.ReadAllBytes(gif), File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(gif), "uploads", id + ".gif")));
    }

    [Fact]
    public void AfterAFailedUploadTheNextShareUploadsAgain()
    {
        using var host = new LocalHost(Prefs.Fresh());
        host.StartLevel(0);
        host.Do("touch 900 600", "release", "wait 3");
        var shared = new StringWriter();
        TextWriter console = Console.Out;
        // The share lines are written to Console.Out, so it is captured to check them.
        Console.SetOut(shared);
        string address = WWW.baseAddress;
        try
        {
            WWW.baseAddress = null; // no network: the upload fails
            host.Do("tap GifPreview.OnPressShareNative", "wait 1");
            WWW.baseAddress = address;
            host.Do("tap GifPreview.OnPressShareNative");
            for (int i = 0; i < 250 && !shared.ToString().Contains("[Share] Share Gif"); i++) { Thread.Sleep(20); host.Do("wait 0.1"); }
        }
        finally { Console.SetOut(console); WWW.baseAddress = address; }
        Assert.Contains("[Share] Share Gif: http://giphy.com/gifs/", shared.ToString());
    }
}
