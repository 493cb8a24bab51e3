/*
 * Checks the stats screen and Play services reporting through whole game sessions. Community
 * totals come from a JSON file passed to the host. The tests then check how personal figures,
 * global totals, achievements and the endless leaderboard change after runs in the same session.
 */
using System.IO;
using Xunit;

public class StatsTests
{
    [Fact]
    public void StatsShowThePlayersAndTheCommunitysFiguresAndSignInAndOut()
    {
        string totals = Path.GetTempFileName();
        // The screen shows distance in tenths, so a stored TotalDistance of 20 reads as 200.
        // Pickups are shown with a thousands separator.
        File.WriteAllText(totals, "{\"TotalBounces\": 100, \"TotalDistance\": 20, \"TotalPickups\": 12345}");
        using var game = new Game(null, totals);
        State s = new State(game.Do("tap HomeScreen.OnClickStats", "wait 1.2", "show"));
        Assert.Equal(("100", "200", "12,345", "0"), (s["globalBounces"], s["globalDistance"], s["globalPickups"], s["personalDeaths"]));

        // Signed in at the start; the button signs out and in again.
        Assert.Equal("LOG OUT", s["logInText"]);
        // Each tap flips the sign-in state, and the label follows it.
        Assert.Equal("LOG IN", new State(game.Do("tap StatsScreen.OnClickLogin", "wait 0.1", "show"))["logInText"]);
        Assert.Equal("LOG OUT", new State(game.Do("tap StatsScreen.OnClickLogin", "wait 0.1", "show"))["logInText"]);

        // A death, then the level completed.
        game.Do("key escape", "wait 1.2");
        // The first try at level 0 ends in a death. The replay completes the level, and its Deaths
        // count of 1 carries over the earlier death.
        game.StartLevel(0);
        Assert.Equal("GameEnd", Player.Drop(game).Menu);
        game.Do("tap GameEndScreen.OnClickReplay", "wait 1.5");
        State end = game.PlayToTheEnd();
        Assert.Equal(("GameEnd", 1), (end.Menu, end.Deaths));
        // The win counts in no death achievement: one death, and the streak of short deaths ends.
        Assert.Contains("\"achievement_Die_5\":[\"int\",\"1\"]", File.ReadAllText(game.PrefsPath));
        Assert.Contains("\"achievement_Under10\":[\"int\",\"0\"]", File.ReadAllText(game.PrefsPath));
        game.Do("tap GameEndScreen.OnClickHome", "wait 1.5");

        s = new State(game.Do("tap HomeScreen.OnClickStats", "wait 1.2", "show"));
        // One death, one of 120 set levels completed, and one death on a set level.
        Assert.Equal(("1", "1/120", "1"), (s["personalDeaths"], s["levelsCompleted"], s["setLevelDeaths"]));
        Assert.Equal(end.Bounces.ToString(), s["personalBounces"]);
        // Worked example for a run of 3.4: personal distance shows 34. Global distance adds only
        // the whole part, 3, to the stored 20 and scales by ten, giving 230. Global bounces add
        // the run's bounces to 100.
        Assert.Equal((end.Distance * 10).ToString("#,##0"), s["personalDistance"]);
        Assert.Equal((100 + end.Bounces).ToString(), s["globalBounces"]);
        Assert.Equal((10 * (20 + (int)end.Distance)).ToString(), s["globalDistance"]);
        Assert.Equal("12,345", s["globalPickups"]);
        // Tapping achievements logs the unlocked list, and that list includes the finish
        // achievement.
        Assert.Matches(@"\[Play services\] achievements: .*GOOGLE_PLAY_ACHIEVEMENT_FINISH_01", game.Do("tap StatsScreen.OnClickAchievements"));
    }

    [Fact]
    public void AnEndlessRunUnlocksItsDistanceAchievementAndPostsTheBestDistance()
    {
        // The prefs hold enough completed levels to open marathon, with the rate-us prompt already
        // answered.
        using var game = new Game(Player.Prefs(GameSettings.LevelsToUnlockMarathon, ("rateUs_answered", 1)));
        Assert.Null(Player.Endless(game)["bestScorePlayerText"]);   // nothing on the leaderboard yet
        // A flight of 5.2 reads as 52 in tenths. If a revive offer opens, it is declined before
        // the unlock is awaited.
        Player.Fly(game, 5.2f);
        if (Player.Drop(game).Menu == "GameEndAds") game.Do("tap GameEndAdsScreen.OnClickIgnore", "wait 1.5");
        Assert.Contains("[Play services] achievement unlocked: GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_50",
            Player.WaitFor(game, "GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_50"));

        string shown = game.Do("tap GameEndScreen.OnClickHome", "wait 1.5", "tap HomeScreen.OnClickStats", "wait 1.2", "tap StatsScreen.OnClickAchievements");
        Assert.Matches(@"\[Play services\] achievements: .*GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_50", shown);

        // The next run shows the leaderboard's best: the player's own distance.
        game.Do("key escape", "wait 1.2");
        State next = Player.Endless(game);
        // The next run reads the leaderboard back: the top entry is the player's own name and
        // best, which is at least 52.
        Assert.Equal("PLAYER", next["bestScorePlayerText"]);
        Assert.Equal(next["yourBestScoreText"], next["bestScoreText"]);
        Assert.True(int.Parse(next["bestScoreText"]) >= 52);
    }
}
