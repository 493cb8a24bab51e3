/*
 * Tests that drive the game through text commands: taps on screen methods, waits in seconds, keys,
 * touches and "show", which reports the current screen's state. A Game instance is used where the
 * printed state is enough. LocalHost runs Example.GameHost inside the test process so a test can
 * also inspect the level's objects, such as death points and the tutorial. A saved prefs path is
 * handed from one instance to a new one to check that progress, deaths and death points survive a
 * reload. LocalHost's Dispose asserts that no exceptions were logged, so each using block is also
 * a check.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameScreenTests
{
    [Fact]
    public void FinishingLevelOneShowsItsTimeAndCountsAsCompleteAfterAReload()
    {
        string prefs;
        using (var game = new Game())
        {
            game.StartLevel(0);
            State end = game.PlayToTheEnd();
            Assert.Equal("GameEnd", end.Menu);
            Assert.True(end.Bounces > 0);
            Assert.Equal(0, end.Deaths);
            // The finish time is split over two labels, minutes:seconds and milliseconds, so they
            // are summed before comparing with the run's time; "01:05" and "250" give 65.25 s.
            TimeSpan shown = TimeSpan.ParseExact(end["scoreText"], @"mm\:ss", CultureInfo.InvariantCulture) + TimeSpan.FromMilliseconds(int.Parse(end["millisecondText"]));
            Assert.Equal(end.Time, shown.TotalSeconds, 0.01);
            // The path outlives the disposed game so that a second game can load the same save.
            prefs = game.PrefsPath;
        }
        // A fresh game on the saved prefs must count level one among the set levels completed.
        using (var game = new Game(prefs))
            Assert.Equal("1/" + Data.SetLevels.Length, new State(game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "show"))["levelsCompleteText"]);
    }

    [Fact]
    public void PauseStopsTheRunResumeCountsDownUnlessTheBallWaitsAndRestartGoesBackToTheStart()
    {
        using var game = new Game();
        State s = game.StartLevel(0);

        // Paused before the first line, resume lets the player draw at once.
        game.Do("tap GameScreen.PauseButtonClicked", "tap GameScreen.ResumeClicked", "wait 0.2");
        // No timer1 label in the show output means no countdown is running.
        Assert.Null(game.Show()["timer1"]);
        game.DrawLine(s, -1f, -1f, 4f, -3.5f);
        // The back key pauses in flight, and a positive time shows the run clock started once the
        // line was drawn.
        State paused = new State(game.Do("wait 0.5", "key escape", "show"));
        Assert.True(paused.Time > 0);

        // Paused in flight, nothing moves; resume counts down 3 seconds before the ball goes on.
        State counting = new State(game.Do("wait 1", "tap GameScreen.ResumeClicked", "wait 2.5", "show"));
        // 2.5 s after resume is still inside the 3 s countdown, so position and clock must match
        // the paused values exactly.
        Assert.Equal((paused.BallX, paused.BallY, paused.Time), (counting.BallX, counting.BallY, counting.Time));
        Assert.NotNull(counting["timer1"]);
        // Another 0.6 s brings it to 3.1 s past resume, so the countdown is over and the clock
        // moves again.
        State going = new State(game.Do("wait 0.6", "show"));
        Assert.True(going.Time > counting.Time);
        Assert.Null(going["timer1"]);

        // Restart from pause: back at the start with the clock at zero; a death only once past a quarter of a piece.
        State restarted = new State(game.Do("tap GameScreen.PauseButtonClicked", "tap GameScreen.RestartClicked", "wait 0.2", "show"));
        Assert.Equal((0f, 0f, 0f, 0), (restarted.BallX, restarted.BallY, restarted.Time, restarted.Deaths));
        // Playing 2.5 s takes the ball beyond the quarter-piece threshold, so the next restart
        // must add one death, as the following check expects.
        Assert.True(game.PlayToTheEnd(2.5f).Distance > 0.25f);
        restarted = new State(game.Do("tap GameScreen.PauseButtonClicked", "tap GameScreen.RestartClicked", "wait 0.2", "show"));
        Assert.Equal((0f, 0f, 0f, 1), (restarted.BallX, restarted.BallY, restarted.Time, restarted.Deaths));

        // The back key pauses, and pressed again on the pause screen leaves for the level select.
        Assert.Equal("LevelSelect", new State(game.Do("key escape", "key escape", "wait 1.2", "show")).Menu);
    }

    [Fact]
    public void DyingCountsTheDeathKeepsItsPointAndReplayRestartsTheLevel()
    {
        string prefs = Prefs.Fresh();
        Vector2 died;
        using (var host = new LocalHost(prefs))
        {
            host.StartLevel(0);
            State dead = host.Do("touch 900 600", "release", "wait 3"); // no line under the ball: it drops onto the bottom wall
            Assert.Equal("GameEnd", dead.Menu);
            // The death is counted both in the state and in the deathCounter label text.
            Assert.Equal((1, "1"), (dead.Deaths, dead["deathCounter"]));
            died = new Vector2(dead.BallX, dead.BallY);
            // Single also asserts that exactly one DeathPoint object was placed, within 0.01 of
            // where the ball stopped.
            Assert.True(Vector2.Distance(died, host.DeathPoints.Single()) < 0.01f);

            State replay = host.Do("tap GameEndScreen.OnClickReplay", "wait 2");
            Assert.Equal("Game", replay.Menu);
            Assert.Equal((0f, 0f, 0f, "1"), (replay.BallX, replay.BallY, replay.Time, replay["deathCounterSingle"]));
            // Replaying keeps the one death point rather than clearing it or adding a second.
            Assert.True(Vector2.Distance(died, host.DeathPoints.Single()) < 0.01f);
        }
        // A second host on the same prefs file checks that the death count and its point were
        // saved.
        using (var host = new LocalHost(prefs))
        {
            State again = host.StartLevel(0);
            Assert.Equal(1, again.Deaths);
            Assert.True(Vector2.Distance(died, host.DeathPoints.Single()) < 0.01f);
        }
    }

    [Fact]
    public void TheTutorialGoesAwayAtTheFirstInput()
    {
        using var host = new LocalHost(Prefs.Fresh());
        host.StartLevel(0);
        host.Do("wait 2");
        Assert.True(host.TutorialShown);
        host.Do("touch 900 600", "release");
        Assert.False(host.TutorialShown);
        host.Do("touch 900 500", "release", "wait 0.2"); // a second line, the ball already free: nothing more to remove
    }
}

/// <summary>The example host run inside the test process, for what its show command does not print: the level's objects.</summary>
sealed class LocalHost : IDisposable
{
    readonly Example.GameHost host = new Example.GameHost();

    public LocalHost(string prefsPath)
    {
        Prefs.Reload(prefsPath);
        // Each host gets its own random data directory so files written by other runs are not read
        // back.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "omb-data-" + Path.GetRandomFileName());
        // Cleared here so that Dispose judges only the exceptions logged by this host.
        Debug.exceptions.Clear();
        host.Boot();
    }

    public State Do(params string[] commands)
    {
        foreach (string command in commands) host.Execute(command);
        return new State(host.Show());
    }

    /// <summary>
    /// The waits let each screen transition finish before the next tap: 1.2 s between menus, 1.5 s
    /// for the level to open.
    /// </summary>
    public State StartLevel(int level) => Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickSetLevels", "wait 1.2",
                                             "tap LevelSelectScreen.OnClickPlayLevel " + level, "wait 1.5");

    /// <summary>
    /// Death points are found by name prefix among all transforms under the current level, as 2D
    /// positions.
    /// </summary>
    public Vector2[] DeathPoints => LevelCommon.CurrentLevel.GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("DeathPoint"))
                                                .Select(t => (Vector2)t.position).ToArray();

    /// <summary>
    /// The tutorial counts as shown while a Tutorial component exists anywhere under the current
    /// level.
    /// </summary>
    public bool TutorialShown => LevelCommon.CurrentLevel.GetComponentInChildren<Tutorial>() != null;

    public void Dispose() => Assert.Empty(Debug.exceptions);
}
