using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>The game run by the example host in its own process, driven by the host's typed commands.</summary>
sealed class Game : IDisposable
{
    readonly Process process;
    readonly StringBuilder output = new StringBuilder();
    public readonly StringBuilder Errors = new StringBuilder();
    public readonly string PrefsPath;
    public string Booted { get; }

    /// <summary>Starts the game; pass the prefs file of an earlier run to play on the same device.</summary>
    public Game(string prefsPath = null, string totalsPath = null)
    {
        // A random name gives every new game an empty device unless an earlier prefs path is
        // passed.
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "omb-game-" + Path.GetRandomFileName() + ".json");
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        info.Environment["PLAYERPREFS_PATH"] = PrefsPath;
        // A separate data folder per run keeps files from one game out of the next.
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = Path.Combine(Path.GetTempPath(), "omb-data-" + Path.GetRandomFileName());
        if (totalsPath != null) info.Environment["CALVAVEX_TOTALS_PATH"] = totalsPath;
        process = Process.Start(info);
        // The handler runs on another thread, so every use of Errors takes its lock.
        process.ErrorDataReceived += (s, e) => { lock (Errors) Errors.AppendLine(e.Data); };
        process.BeginErrorReadLine();
        // Standard output is read one char at a time because the prompt "> " ends without a
        // newline, so a line read would block.
        new Thread(() =>
        {
            int c;
            while ((c = process.StandardOutput.Read()) >= 0) lock (output) output.Append((char)c);
        }) { IsBackground = true }.Start();
        Booted = Read();
    }

    /// <summary>Output up to the host's next prompt.</summary>
    string Read()
    {
        var watch = Stopwatch.StartNew();
        while (watch.Elapsed < TimeSpan.FromSeconds(60))
        {
            lock (output)
            {
                string text = output.ToString();
                // The prompt marks the end of a command's output; clearing leaves the next Read
                // only new text.
                if (text.EndsWith("> "))
                {
                    output.Clear();
                    return text.Substring(0, text.Length - 2).TrimEnd();
                }
            }
            // Once the host has exited, no prompt can come, so the loop stops and the exception
            // carries standard error.
            if (process.HasExited) break;
            Thread.Sleep(2);
        }
        throw new Exception("The host stopped answering. " + Errors);
    }

    public string Do(params string[] commands)
    {
        var all = new StringBuilder();
        foreach (string command in commands)
        {
            process.StandardInput.WriteLine(command);
            all.AppendLine(Read());
        }
        return all.ToString().Trim();
    }

    public State Show() => new State(Do("show"));

    /// <summary>Taps through the menus to the given challenge level (0 is the first) and waits for it to start.</summary>
    public State StartLevel(int level)
    {
        Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickSetLevels", "wait 1.2",
           "tap LevelSelectScreen.OnClickPlayLevel " + level, "wait 1.5");
        return Show();
    }

    /// <summary>Draws a line between two world points on the screen, as a finger would.</summary>
    public void DrawLine(State s, float x1, float y1, float x2, float y2)
    {
        var (sx1, sy1) = s.ToScreen(x1, y1);
        var (sx2, sy2) = s.ToScreen(x2, y2);
        // The stroke goes through its midpoint, so the host gets a move between the touch and the
        // end.
        Do(F("touch {0} {1}", sx1, sy1), F("move {0} {1}", (sx1 + sx2) / 2, (sy1 + sy2) / 2), F("move {0} {1}", sx2, sy2), "release");
    }

    /// <summary>Keeps the ball in the air, bouncing it to the right off lines drawn under it, until the screen
    /// changes from the game or the time runs out.</summary>
    public State PlayToTheEnd(float seconds = 30)
    {
        State s = Show();
        for (float t = 0; t < seconds && s.Menu == "Game"; t += 0.05f)
        {
            // Draws only when the ball is falling fast below -0.5, or still, as before a run's
            // first touch.
            if (s.BallVelocityY < -2f && s.BallY < -0.5f || s.BallVelocityX == 0 && s.BallVelocityY == 0)
            {
                DrawLine(s, s.BallX - 1f, s.BallY - 1f, s.BallX + 4f, s.BallY - 3.5f);
                // Waits up to 40 × 0.05 = 2 s of game time for the ball to start rising.
                for (int i = 0; i < 40 && s.Menu == "Game" && (s.BallVelocityY <= 0); i++) s = new State(Do("wait 0.05", "show"));
            }
            s = new State(Do("wait 0.05", "show"));
        }
        return s;
    }

    /// <summary>
    /// Invariant culture keeps a dot in the coordinates sent to the host, whatever the test
    /// machine's culture.
    /// </summary>
    static string F(string format, params object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);

    public void Dispose()
    {
        try
        {
            process.StandardInput.WriteLine("quit");
            // Allows 10 s to quit, then kills; the second wait lets the kill complete.
            if (!process.WaitForExit(10000)) process.Kill();
            process.WaitForExit();
        }
        catch (InvalidOperationException) { }
        // Any exception the host logged fails the test, even when every assert passed.
        Assert.DoesNotContain("[Exception]", Errors.ToString());
    }
}

/// <summary>What the host's show command printed.</summary>
sealed class State
{
    public readonly string Text;
    public string Menu => Match(@"^menu: (\w+)");
    public string Level => Match(@"^level: (.*)$");
    public float BallX => Number(@"^ball: world (\S+)");
    public float BallY => Number(@"^ball: world \S+ (\S+)");
    public float BallVelocityX => Number(@"velocity (\S+)");
    public float BallVelocityY => Number(@"velocity \S+ (\S+)");
    public float Distance => Number(@"^distance: (\S+)");
    public float Time => Number(@" time: (\S+)");
    public int Bounces => (int)Number(@" bounces: (\S+)");
    public int Coins => (int)Number(@" coins: (\S+)");
    public int Deaths => (int)Number(@" deaths: (\S+)");

    public State(string text) { Text = text; }

    /// <summary>The text of the screen's label with that name, or null.</summary>
    public string this[string label] => Match(@"^  " + Regex.Escape(label) + @": (.*)$");

    public (float, float) ToScreen(float x, float y)
    {
        float cx = Number(@"^camera: world (\S+)"), cy = Number(@"^camera: world \S+ (\S+)"), size = Number(@" size (\S+)");
        // The screen is 1280 × 720; a world point at the camera maps to (640, 360), and size ×
        // 16/9 world units to the right maps to x = 1280.
        return (((x - cx) / (size * 1280f / 720f) + 1) * 640f, ((y - cy) / size + 1) * 360f);
    }

    string Match(string pattern)
    {
        Match m = Regex.Match(Text, pattern, RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value : null;
    }

    /// <summary>
    /// A missing field gives NaN, and every comparison with NaN is false, so loops testing it stop
    /// or skip.
    /// </summary>
    float Number(string pattern) => float.Parse(Match(pattern) ?? "NaN", CultureInfo.InvariantCulture);

    public override string ToString() => Text;
}
