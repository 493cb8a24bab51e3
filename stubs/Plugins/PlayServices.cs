// Stand-in for the Google Play services plugin (GooglePlayConnection, GooglePlayManager, GooglePlusAPI): sign-in,
// achievements and leaderboards kept in memory on this machine. Signing in succeeds while the device is online.
// A leaderboard keeps the player's best score: the larger, or the smaller for the ids in smallerIsBetter (set up
// as the Play console would).
using System;
using System.Collections.Generic;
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

public class GPScore
{
    public string PlayerName;
    public long Score;
}

public class GooglePlayManager
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };
    public static GooglePlayManager Instance { get; } = new GooglePlayManager();

    public readonly HashSet<string> smallerIsBetter = new HashSet<string>();
    public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
    public readonly HashSet<string> unlockedAchievements = new HashSet<string>();
    public string playerName = "Player";

    static bool Connected => GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;

    public void SubmitScoreById(string leaderboardId, long score)
    {
        bool ok = Connected;
        if (ok)
        {
            bool smaller = smallerIsBetter.Contains(leaderboardId);
            if (!bestScores.TryGetValue(leaderboardId, out long best) || (smaller ? score < best : score > best))
                bestScores[leaderboardId] = score;
        }
        ActionScoreSubmited(new GP_LeaderboardResult { LeaderboardId = leaderboardId, IsSucceeded = ok });
    }

    /// <summary>The best score on the board, or null when there is none or the player is signed out.</summary>
    public GPScore GetTopScore(string leaderboardId) =>
        Connected && bestScores.TryGetValue(leaderboardId, out long s) ? new GPScore { PlayerName = playerName, Score = s } : null;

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
    public void ShowLeaderBoardById(string leaderboardId)
    {
        GPScore top = GetTopScore(leaderboardId);
        Console.WriteLine("[Play services] leaderboard " + leaderboardId + ": " + (top == null ? "no score" : top.PlayerName + " " + top.Score));
    }
}

public class GooglePlusAPI
{
    public static GooglePlusAPI Instance { get; } = new GooglePlusAPI();
    public void ClearDefaultAccount() { GooglePlayConnection.Disconnect(); }
}
