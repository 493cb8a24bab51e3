using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

/// <summary>The modes opened from the mode-select screen, each played through the example host.</summary>
public class ModeSelectTests
{
    [Fact]
    public void EndlessOpensAtEnoughCompletedLevelsAndKeepsTheBestDistance()
    {
        // The marathon button needs this many completed set levels, so the first session is one
        // short and the second has exactly enough.
        int needed = GameSettings.LevelsToUnlockMarathon;
        using (var game = new Game(PrefsFile(Completed(needed - 1))))
        {
            // The locked label counts completed levels over those needed: with 4 of 5 done it
            // reads "4/5".
            Assert.Equal((needed - 1) + "/" + needed, ToModes(game)["marathonLockedText"]);
            // A tap on the locked button opens no run, so the screen stays on ModeSelect.
            game.Do("tap ModeSelectScreen.OnClickMarathon", "wait 1.5");
            Assert.Equal("ModeSelect", game.Show().Menu);
        }

        using (var game = new Game(PrefsFile(Completed(needed))))
        {
            ToModes(game);
            Assert.StartsWith("Marathon ", StartMode(game, "OnClickMarathon").Level);
            State end = game.PlayToTheEnd();
            Assert.True(end.Distance > 1, end.Text);
            // Converts the run's distance to the figure the screen shows as best, e.g. 12.34
            // becomes "123".
            string best = Tenths(end.Distance);
            Assert.Equal(best, Back(game)["marathonDistanceText"]);

            // A shorter run (the ball drops straight into the floor) leaves the best as it was.
            State again = StartMode(game, "OnClickMarathon");
            // The run screen shows the stored best before the line is drawn.
            Assert.Equal(best, again["yourBestScoreText"]);
            game.DrawLine(again, 4, 4, 5, 4);
            game.Do("wait 3");
            // The best is replaced only by a longer run, so it still matches the first run's
            // figure.
            Assert.Equal(best, Back(game)["marathonDistanceText"]);
        }
    }

    [Fact]
    public void DailyModesGiveTheDaysLevelAgainAndANewDayClearsTheirScores()
    {
        // As after playing yesterday: yesterday's seeds with yesterday's scores.
        string prefs = PrefsFile(Completed(GameSettings.LevelsToUnlockDailyEndless),
            ("lastDailySeed", "int", "1"), ("daily_played", "int", "1"), ("daily_done", "int", "1"), ("daily_time", "float", "42.5"),
            ("lastDailyEndlessSeed", "int", "2"), ("dailyEndless_played", "int", "1"), ("dailyEndless_dist", "float", "9.9"),
            ("pp_Daily_idx049", "int", "49"), ("pp_Daily_flg049", "int", "1"), ("pp_DailyEndless_idx049", "int", "49"), ("pp_DailyEndless_flg049", "int", "1"));
        // Both sessions share this prefs file, so the second one reads what the first one wrote.
        var (newDay, played, today) = PlayTheDailies(prefs);
        // Pickup entries for the daily modes are deleted along with the old day's scores.
        Assert.DoesNotContain("_idx049", File.ReadAllText(prefs)); // yesterday's pickups go with its scores
        // A new day clears the old scores, so the screen opens with no daily figures.
        Assert.Null(newDay["dailyTimeText"]);
        Assert.Null(newDay["dailyEndlessDistanceText"]);
        Assert.NotNull(today["dailyTimeText"]);
        Assert.NotNull(today["dailyEndlessDistanceText"]);

        // Later the same day on the same device: the day's scores stand, and the same moves meet the same levels.
        var (sameDay, playedAgain, _) = PlayTheDailies(prefs);
        // Within the same day the second session must neither reset nor lower the scores.
        Assert.Equal(today["dailyTimeText"], sameDay["dailyTimeText"]);
        Assert.Equal(today["dailyEndlessDistanceText"], sameDay["dailyEndlessDistanceText"]);
        // Each line of the record holds a level name and its outcome, so equal records mean equal
        // levels and equal runs.
        Assert.Equal(played, playedAgain);
    }

    /// <summary>A session that plays the daily challenge, then the daily endless, with the bot: the mode-select
    /// screen before, what each run came to (the same moves from the start of a session give the same runs), and
    /// the mode-select screen after.</summary>
    static (State, string, State) PlayTheDailies(string prefs)
    {
        using (var game = new Game(prefs))
        {
            // after starts out as before and is replaced by the mode-select screen once each run
            // has ended.
            State before = ToModes(game), after = before;
            string played = "";
            foreach (string mode in new[] { "OnClickDailyChallenge", "OnClickDailyEndless" })
            {
                string level = StartMode(game, mode).Level;
                State end = game.PlayToTheEnd();
                // Records each level and how its run ended, one line per mode, for comparison with
                // a later session.
                played += level + ": " + end.Distance + " " + end.Time + " " + end.Bounces + "\n";
                after = Back(game);
            }
            return (before, played, after);
        }
    }

    [Fact]
    public void MinimumBounceLevelFailsOutOfBouncesAndCompletesWithinTheTarget()
    {
        using (var game = new Game(PrefsFile(Completed(GameSettings.LevelsToUnlockMinimal))))
        {
            // No minimum-bounce level is done yet, so the counter reads 0 over the number of
            // levels.
            Assert.Equal("0/" + Data.MinimumBounceLevels.Length, ToModes(game)["minBounceLevelsText"]);
            game.Do("tap ModeSelectScreen.OnClickMinimumBounces", "wait 1.2");

            // Paths Of Glory allows 2 bounces: past them no line can be drawn and the ball falls.
            int pathsOfGlory = 2;
            // Pins the target so the bounce and death counts below still hold if the level data
            // changes.
            Assert.Equal(2, Data.MinimumBounceLevels[pathsOfGlory].bounceTarget);
            game.Do("tap LevelSelectScreen.OnClickPlayLevel " + pathsOfGlory, "wait 1.5");
            State failed = game.PlayToTheEnd();
            // The bot uses both allowed bounces and then dies once.
            Assert.Equal(2, failed.Bounces);
            Assert.Equal(1, failed.Deaths);

            // Escalator allows 5, and the bot finishes it in fewer.
            Back(game);
            game.Do("tap LevelSelectScreen.OnClickPlayLevel 0", "wait 1.5");
            State won = game.PlayToTheEnd();
            Assert.InRange(won.Bounces, 1, Data.MinimumBounceLevels[0].bounceTarget);
            Assert.Equal(0, won.Deaths);

            // The first Back leaves the finished level and the second leaves level select, where
            // one level now counts as done.
            Back(game);
            Assert.Equal("1/" + Data.MinimumBounceLevels.Length, Back(game)["minBounceLevelsText"]);
        }
    }

    [Fact]
    public void SurvivalSwitchingAndColourMatchEachStartAndScore()
    {
        using (var game = new Game())
        {
            ToModes(game);

            // Survival scores the time the ball stays alive: here until it drops into the floor.
            State survival = StartMode(game, "OnClickSurvival");
            Assert.StartsWith("Survival ", survival.Level);
            game.DrawLine(survival, 4, 4, 5, 4);
            State dead = new State(game.Do("wait 1.5", "show"));
            // The clock shows whole seconds as mm:ss, so a run of about a second and a half reads
            // "00:01".
            Assert.Equal("00:01", dead["scoreText"]);
            Back(game);

            // Switching scores each bounce off a safe wall and keeps the best score.
            Assert.StartsWith("Switching ", StartMode(game, "OnClickSwitching").Level);
            Assert.Equal("1", BounceOffASafeWall(game)["scoreText"]);
            State end = WaitForTheEnd(game);
            // The Switching best appears on the mode-select screen under survivalBestText.
            Assert.Equal(end["scoreText"], Back(game)["survivalBestText"]);

            // Colour match: the ball lives on off the wall of its colour, and the clock keeps scoring.
            Assert.StartsWith("ColorMatch ", StartMode(game, "OnClickColorMatch").Level);
            State bounced = BounceOffASafeWall(game);
            State later = new State(game.Do("wait 0.2", "show"));
            // The ball is still in play 0.2 s after the bounce and the clock is still counting.
            Assert.Equal("Game", later.Menu);
            Assert.True(later.Time > bounced.Time, later.Text);
        }
    }

    /// <summary>Lines that kick the ball from the arena's middle at the middle of one wall piece: the bottom,
    /// right, top and left walls, each with the way towards that wall.</summary>
    static readonly (float x1, float y1, float x2, float y2, float dx, float dy)[] Kicks =
    {
        (-1, -1.49f, 1, -1.51f, 0, -1), (-4, 2.5f, 4, -5.5f, 1, 0), (-6, -1.47f, 6, -1.53f, 0, 1), (-4, -5.5f, 4, 2.5f, -1, 0),
    };

    /// <summary>Which walls are safe is random: kicks the ball at one wall after another, playing again after
    /// each death, until it comes back off a wall alive.</summary>
    static State BounceOffASafeWall(Game game)
    {
        // Forty attempts cycle through the four kicks, so each wall is tried ten times.
        for (int attempt = 0; attempt < 40; attempt++)
        {
            var k = Kicks[attempt % Kicks.Length];
            State s = game.Show();
            game.DrawLine(s, k.x1, k.y1, k.x2, k.y2);
            // Polls for up to 150 × 0.02 s = 3 s, or until the run leaves the game screen.
            for (int i = 0; i < 150 && s.Menu == "Game"; i++)
            {
                s = new State(game.Do("wait 0.02", "show"));
                // The ball is more than 6 past the middle towards the wall and moving back at over
                // 1, so it has bounced and is still alive.
                if (s.BallX * k.dx + s.BallY * k.dy > 6 && s.BallVelocityX * k.dx + s.BallVelocityY * k.dy < -1) return s;
            }
            // The ball died off an unsafe wall, so the level is replayed and the next wall is
            // tried.
            WaitForTheEnd(game);
            game.Do("tap GameEndScreen.OnClickReplay", "wait 1.5");
        }
        throw new Exception("The ball never came back off a wall.");
    }

    /// <summary>Waits for the run to end and the end screen to open.</summary>
    static State WaitForTheEnd(Game game)
    {
        State s = game.Show();
        // Waits up to 60 × 0.5 s = 30 s for the run to end, then 1.2 s for the end screen to open.
        for (int i = 0; i < 60 && s.Menu == "Game"; i++) s = new State(game.Do("wait 0.5", "show"));
        return new State(game.Do("wait 1.2", "show"));
    }

    static string Tenths(float distance) => Math.Floor(distance * 10).ToString("#,##0", CultureInfo.InvariantCulture);

    internal static State ToModes(Game game) => new State(game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "show"));

    static State StartMode(Game game, string button) => new State(game.Do("tap ModeSelectScreen." + button, "wait 1.5", "show"));

    /// <summary>The back key, once the run has ended (declining a revive video if one is offered).</summary>
    static State Back(Game game)
    {
        // The revive offer must be declined first, or the back key would act on that screen.
        if (WaitForTheEnd(game).Menu == "GameEndAds") game.Do("tap GameEndAdsScreen.OnClickIgnore", "wait 1.2");
        return new State(game.Do("key escape", "wait 1.2", "show"));
    }

    /// <summary>
    /// Marks the first `levels` set levels as done, in data order.
    /// </summary>
    internal static IEnumerable<(string, string, string)> Completed(int levels) =>
        Data.SetLevels.ToArray().Take(levels).Select(l => ("set_done_" + l.id, "int", "1"));

    /// <summary>A prefs file holding these entries (key, type, value), as the game writes it.</summary>
    internal static string PrefsFile(IEnumerable<(string key, string type, string value)> entries, params (string, string, string)[] more)
    {
        // A random file name keeps each test's prefs apart.
        string path = Path.Combine(Path.GetTempPath(), "omb-game-" + Path.GetRandomFileName() + ".json");
        // Each entry is written as "key":["type","value"]. ToDictionary throws if a key appears
        // twice.
        File.WriteAllText(path, JsonSerializer.Serialize(entries.Concat(more).ToDictionary(e => e.Item1, e => new[] { e.Item2, e.Item3 })));
        return path;
    }
}
