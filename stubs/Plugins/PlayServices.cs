// Stand-in for the Google Play services plugin (GooglePlayConnection, GooglePlayManager, GooglePlusAPI): sign-in,
// achievements and leaderboards kept in memory on this machine. Signing in succeeds while the device is online.
// A leaderboard keeps every score the player submits with the day (UnbiasedTime) it was submitted on; its top score
// is the best of them, the larger or the smaller for the ids in smallerIsBetter (set up as the Play console would):
// of all time, or of the current day's only for today's time span. With no other players here, the friends
// collection holds the player's own scores, as the global one does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}

public static class GooglePlayConnection
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };
    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

    public static void Connect()
    {
        State = GPConnectionState.STATE_CONNECTING;
        bool online = Application.internetReachability != NetworkReachability.NotReachable;
        State = online ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("[Play services] sign-in " + (online ? "succeeded" : "failed"));
        ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = online });
    }

    public static void Disconnect()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("[Play services] signed out");
    }
}

public class GP_LeaderboardResult
{
    public string LeaderboardId;
    public bool IsSucceeded;
}

public enum GPBoardTimeSpan { ALL_TIME, TODAY }

public enum GPCollectionType { GLOBAL, FRIENDS }

public class GooglePlayerTemplate
{
    public string name;
}

public class GPScore
{
    public GooglePlayerTemplate Player;
    public long LongScore;
}

public class GooglePlayManager
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };
    public static GooglePlayManager Instance { get; } = new GooglePlayManager();

    public readonly HashSet<string> smallerIsBetter = new HashSet<string>();
    public readonly List<(string leaderboardId, DateTime day, long score)> scores = new List<(string, DateTime, long)>();
    public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
    public readonly HashSet<string> unlockedAchievements = new HashSet<string>();
    public string playerName = "Player";

    static bool Connected => GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;

    public void SubmitScoreById(string leaderboardId, long score)
    {
        bool ok = Connected;
        if (ok) scores.Add((leaderboardId, UnbiasedTime.Instance.Now().Date, score));
        ActionScoreSubmited(new GP_LeaderboardResult { LeaderboardId = leaderboardId, IsSucceeded = ok });
    }

    /// <summary>The best score on the board in the time span, or null when there is none or the player is signed out.</summary>
    public GPScore GetTopScore(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection)
    {
        DateTime today = UnbiasedTime.Instance.Now().Date;
        List<long> board = scores.Where(s => s.leaderboardId == leaderboardId && (span == GPBoardTimeSpan.ALL_TIME || s.day == today)).Select(s => s.score).ToList();
        if (!Connected || board.Count == 0) return null;
        return new GPScore { Player = new GooglePlayerTemplate { name = playerName }, LongScore = smallerIsBetter.Contains(leaderboardId) ? board.Min() : board.Max() };
    }

    public void UnlockAchievementById(string achievementId)
    {
        if (Connected && unlockedAchievements.Add(achievementId)) Debug.Log("[Play services] achievement unlocked: " + achievementId);
    }

    public void IncrementAchievementById(string achievementId, int steps)
    {
        if (!Connected) return;
        achievementSteps.TryGetValue(achievementId, out int current);
        achievementSteps[achievementId] = current + steps;
    }

    public void ShowAchievementsUI() { Console.WriteLine("[Play services] achievements: " + string.Join(", ", unlockedAchievements)); }
    public void ShowLeaderBoardsUI() { Console.WriteLine("[Play services] leaderboards"); }
    public void ShowLeaderBoardById(string leaderboardId, GPBoardTimeSpan span)
    {
        GPScore top = GetTopScore(leaderboardId, span, GPCollectionType.GLOBAL);
        Console.WriteLine("[Play services] leaderboard " + leaderboardId + ": " + (top == null ? "no score" : top.Player.name + " " + top.LongScore));
    }
}

public class GooglePlusAPI
{
    public static GooglePlusAPI Instance { get; } = new GooglePlusAPI();
    public void ClearDefaultAccount() { GooglePlayConnection.Disconnect(); }
}
