/*
 * Drives the store, achievement and leaderboard classes directly on a fresh prefs file. Each test
 * changes shared static state inside a try block: network reachability, the play services
 * singleton's lists, or the time offset. The finally block restores that state, so later tests
 * start from the same point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServiceRulesTests
{
    [Fact]
    public void PurchaseFailsOfflineAndWhilePendingEachWithItsCode()
    {
        Prefs.Fresh();
        // The order is reset, local init, then plugin init. The callback has already reported true
        // by the time InitPlugins returns.
        UnityHost.Reset();
        DIap.InitIapLocal();
        bool storeReady = false;
        DIap.InitPlugins(ok => storeReady = ok);
        Assert.True(storeReady);
        DIap removeAds = Data.Iap.RemoveAds;
        var first = new List<(DIap.PurchaseState, int)>();
        var second = new List<(DIap.PurchaseState, int)>();
        NetworkReachability reachability = Application.internetReachability;
        try
        {
            // Offline, the attempt is turned down before any sheet opens, and its single callback
            // carries code -404.
            Application.internetReachability = NetworkReachability.NotReachable;
            removeAds.AttemptPurchase((state, code) => first.Add((state, code)));
            Assert.Equal((DIap.PurchaseState.Fail, -404), Assert.Single(first));
            // Reachability comes back before the second part, so the refusal that follows comes
            // from the pending purchase, not from the network check.
            Application.internetReachability = reachability;

            // While the store's sheet is open a second attempt is refused at once.
            first.Clear();
            // The first attempt stays pending, and its callback has not run yet. The second
            // attempt, made while the first is still open, gets code -111 at once.
            removeAds.AttemptPurchase((state, code) => first.Add((state, code)));
            removeAds.AttemptPurchase((state, code) => second.Add((state, code)));
            Assert.Empty(first);
            Assert.Equal((DIap.PurchaseState.Fail, -111), Assert.Single(second));
        }
        finally
        {
            Application.internetReachability = reachability;
            UnityHost.Step();
        }
    }

    [Fact]
    public void AchievementsUnlockAtTheirValueAndAForcedValueRestartsThem()
    {
        Prefs.Fresh();
        GooglePlayManager play = GooglePlayManager.Instance;
        // GooglePlayManager.Instance is shared across tests, so its steps, unlocks and scores are
        // emptied before and after each test that uses it.
        ClearPlayServices();
        bool signedIn = false;
        PlayServicesManager.Connect(ok => signedIn = ok);
        Assert.True(signedIn);
        try
        {
            DAchievement die = Data.Achievements.Die_5; // unlocks at 10 deaths
            // After nine steps Die_5 is still locked, and the tenth step unlocks it.
            for (int i = 0; i < 9; i++) die.IncrementAchievement(1);
            Assert.DoesNotContain(die.idGooglePlay, play.unlockedAchievements);
            die.IncrementAchievement(1);
            Assert.Contains(die.idGooglePlay, play.unlockedAchievements);

            // With force the value is set even when lower: a run of 4 restarts from 0 and needs 5 more.
            DAchievement under10 = Data.Achievements.Under10;
            for (int i = 0; i < 4; i++) under10.IncrementAchievement(1);
            // Trace for Under10: four steps give 4, the forced set gives 0, four more give 4 and
            // it is still locked, and the fifth step unlocks it.
            under10.SetAchievementValue(0, true);
            for (int i = 0; i < 4; i++) under10.IncrementAchievement(1);
            Assert.DoesNotContain(under10.idGooglePlay, play.unlockedAchievements);
            under10.IncrementAchievement(1);
            Assert.Contains(under10.idGooglePlay, play.unlockedAchievements);
        }
        finally
        {
            PlayServicesManager.Disconnect();
            ClearPlayServices();
        }
    }

    [Fact]
    public void TheDailyTopScoreLeavesOutAnEarlierDaysBest()
    {
        Prefs.Fresh();
        ClearPlayServices();
        PlayServicesManager.Connect(null);
        // The saved offset is put back in finally, because moving it shifts the clock that every
        // later caller of UnbiasedTime reads.
        TimeSpan offset = UnbiasedTime.Instance.offset;
        try
        {
            // The weekday's board is used again each week: last week's best, then today's lower score.
            DLeaderboard board = Data.Leaderboards["DailyEndless" + DLeaderboard.GetDayOfWeekForLeaderboard()];
            // Moving the clock back seven days files 150 under last week's date on the same
            // weekday board.
            UnbiasedTime.Instance.offset = offset - TimeSpan.FromDays(7);
            board.SubmitLeaderboardScore(150L);
            UnbiasedTime.Instance.offset = offset;
            board.SubmitLeaderboardScore(80L);
            long daily = 0, allTime = 0;
            // The boolean picks the scope: true gives the day's top, 80, which leaves out last
            // week's 150, and false gives the all-time top, 150. Both callbacks have run before
            // the assert.
            board.GetTopScore((name, score) => daily = score, true);
            board.GetTopScore((name, score) => allTime = score, false);
            Assert.Equal((80L, 150L), (daily, allTime));
        }
        finally
        {
            UnbiasedTime.Instance.offset = offset;
            PlayServicesManager.Disconnect();
            ClearPlayServices();
        }
    }

    static void ClearPlayServices()
    {
        GooglePlayManager.Instance.achievementSteps.Clear();
        GooglePlayManager.Instance.unlockedAchievements.Clear();
        GooglePlayManager.Instance.scores.Clear();
    }
}
