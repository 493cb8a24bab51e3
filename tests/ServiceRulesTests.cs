using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServiceRulesTests
{
    [Fact]
    public void PurchaseFailsOfflineWhilePendingAndUnpaidEachWithItsCode()
    {
        Prefs.Fresh();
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
            Application.internetReachability = NetworkReachability.NotReachable;
            removeAds.AttemptPurchase((state, code) => first.Add((state, code)));
            Assert.Equal((DIap.PurchaseState.Fail, -404), Assert.Single(first));
            Application.internetReachability = reachability;

            // While the store's sheet is open a second attempt is refused at once; the first hears the store next frame.
            first.Clear();
            removeAds.AttemptPurchase((state, code) => first.Add((state, code)));
            removeAds.AttemptPurchase((state, code) => second.Add((state, code)));
            Assert.Empty(first);
            Assert.Equal((DIap.PurchaseState.Fail, -111), Assert.Single(second));
            UnityHost.Step();
            Assert.Equal((DIap.PurchaseState.Fail, 1), Assert.Single(first));
            Assert.False(removeAds.IsPurchased);

            // The unpaid answer ends the pending purchase: the next attempt reaches the store again.
            first.Clear();
            removeAds.AttemptPurchase((state, code) => first.Add((state, code)));
            UnityHost.Step();
            Assert.Equal((DIap.PurchaseState.Fail, 1), Assert.Single(first));
            Assert.False(removeAds.IsPurchased);
        }
        finally
        {
            Application.internetReachability = reachability;
            UnityHost.Step();
        }
    }

    [Fact]
    public void AchievementsUnlockAtTheirValueAndLeaderboardsKeepTheBest()
    {
        Prefs.Fresh();
        GooglePlayManager play = GooglePlayManager.Instance;
        ClearPlayServices();
        bool signedIn = false;
        PlayServicesManager.Connect(ok => signedIn = ok);
        Assert.True(signedIn);
        try
        {
            DAchievement die = Data.Achievements.Die_5; // unlocks at 10 deaths
            for (int i = 0; i < 9; i++) die.IncrementAchievement(1);
            Assert.DoesNotContain(die.idGooglePlay, play.unlockedAchievements);
            die.IncrementAchievement(1);
            Assert.Contains(die.idGooglePlay, play.unlockedAchievements);
            die.IncrementAchievement(1);
            Assert.Equal(10, play.achievementSteps[die.idGooglePlay]); // no steps past the unlock

            // Without force a lower value is ignored: 49, then 10, then one step more reaches 50.
            DAchievement endless = Data.Achievements.Endless_50;
            endless.SetAchievementValue(49, false);
            endless.SetAchievementValue(10, false);
            Assert.DoesNotContain(endless.idGooglePlay, play.unlockedAchievements);
            endless.IncrementAchievement(1);
            Assert.Contains(endless.idGooglePlay, play.unlockedAchievements);

            // With force the value is set even when lower: a run of 4 restarts from 0 and needs 5 more.
            DAchievement under10 = Data.Achievements.Under10;
            for (int i = 0; i < 4; i++) under10.IncrementAchievement(1);
            under10.SetAchievementValue(0, true);
            for (int i = 0; i < 4; i++) under10.IncrementAchievement(1);
            Assert.DoesNotContain(under10.idGooglePlay, play.unlockedAchievements);
            under10.IncrementAchievement(1);
            Assert.Contains(under10.idGooglePlay, play.unlockedAchievements);

            DLeaderboard marathon = Data.Leaderboards.Marathon;
            long top = 0;
            marathon.SubmitLeaderboardScore(120f);
            marathon.SubmitLeaderboardScore(80f);
            PlayServicesManager.GetTopScore((name, score) => top = score, marathon.idGooglePlay, false, false);
            Assert.Equal(120, top);
            marathon.SubmitLeaderboardScore(150f);
            PlayServicesManager.GetTopScore((name, score) => top = score, marathon.idGooglePlay, false, false);
            Assert.Equal(150, top);
        }
        finally
        {
            PlayServicesManager.Disconnect();
            ClearPlayServices();
        }
    }

    static void ClearPlayServices()
    {
        GooglePlayManager.Instance.achievementSteps.Clear();
        GooglePlayManager.Instance.unlockedAchievements.Clear();
        GooglePlayManager.Instance.bestScores.Clear();
    }

    [Fact]
    public void ANewDaysSeedResetsTheDailyScoresAndDeathPoints()
    {
        Prefs.Fresh();
        TimeSpan offset = UnbiasedTime.Instance.offset;
        // Noon today, so that a day later is tomorrow whenever the test runs.
        UnbiasedTime.Instance.offset = DateTime.Today.AddHours(12) - DateTime.Now;
        try
        {
            bool answered = false;
            CALVAVEXAdServer.GetDataFromServer(ok => answered = ok);
            Assert.True(answered);
            ProceduralLevel.GetDailyChallengeDifficulty();
            ProceduralLevel.GetDailyEndlessDifficulty();

            ScoreManager.SetTimeForDaily(30f);
            ScoreManager.IncrementDeathsForDaily();
            ScoreManager.SetDailyCompleted();
            ScoreManager.SetDistanceForDailyEndless(12f);
            ScoreManager.IncrementDeathsForDailyEndless();
            DeathPointManager.LoadDailySetLevelsDeaths();
            DeathPointManager.PlayerDied(2, new Vector2(1f, 1f));
            DeathPointManager.LoadDailyEndlessDeaths();
            DeathPointManager.PlayerDied(3, new Vector2(1f, 1f));

            // The same day keeps them.
            ProceduralLevel.GetDailyChallengeDifficulty();
            ProceduralLevel.GetDailyEndlessDifficulty();
            Assert.Equal(30f, ScoreManager.GetTimeForDaily());
            Assert.Equal(12f, ScoreManager.GetDistanceForDailyEndless());
            DeathPointManager.LoadDailySetLevelsDeaths();
            Assert.NotEmpty(DeathPointManager.GetCurrentDeathPoints());

            // The next day's challenge clears the challenge's own records only, until the endless mode asks too.
            UnbiasedTime.Instance.offset += TimeSpan.FromDays(1);
            ProceduralLevel.GetDailyChallengeDifficulty();
            Assert.Equal(0f, ScoreManager.GetTimeForDaily());
            Assert.Equal(0, ScoreManager.GetDeathsForDaily());
            Assert.False(ScoreManager.IsDailyComplete());
            DeathPointManager.LoadDailySetLevelsDeaths();
            Assert.Empty(DeathPointManager.GetCurrentDeathPoints());
            Assert.Equal(12f, ScoreManager.GetDistanceForDailyEndless());

            ProceduralLevel.GetDailyEndlessDifficulty();
            Assert.Equal(0f, ScoreManager.GetDistanceForDailyEndless());
            Assert.Equal(0, ScoreManager.GetDeathsForDailyEndless());
            DeathPointManager.LoadDailyEndlessDeaths();
            Assert.Empty(DeathPointManager.GetCurrentDeathPoints());
        }
        finally
        {
            UnbiasedTime.Instance.offset = offset;
        }
    }
}
