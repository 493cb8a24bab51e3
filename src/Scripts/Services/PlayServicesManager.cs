using System;
using UnityEngine;

public static class PlayServicesManager
{
    static Action<bool> connectedCallback;

    public static bool Connecting
    {
        get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTING; }
    }

    public static bool IsConnected
    {
        get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
    }

    /// <summary>
    /// When already connected, the callback runs at once. Otherwise callbacks pile up until the
    /// next result, which they all share. Removing the handler before adding it keeps one
    /// subscription across repeated calls.
    /// </summary>
    public static void Connect(Action<bool> onConnected)
    {
        if (IsConnected)
        {
            if (onConnected != null)
                onConnected(true);
            return;
        }

        connectedCallback += onConnected;
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
        GooglePlayConnection.Connect();
    }

    static void OnConnectionResult(GooglePlayConnectionResult result)
    {
        // The handler is removed after each result and the callback list cleared, success or not.
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
        Debug.Log("Play services connected: " + result.IsSuccess);

        if (connectedCallback != null)
            connectedCallback(result.IsSuccess);
        connectedCallback = null;
    }

    public static void Disconnect()
    {
        GooglePlayConnection.Disconnect();
    }

    public static void ShowAchievments()
    {
        Connect(success => { if (success) GooglePlayManager.Instance.ShowAchievementsUI(); });
    }

    public static void ShowLeaderboards()
    {
        Connect(success => { if (success) GooglePlayManager.Instance.ShowLeaderBoardsUI(); });
    }

    /// <summary>
    /// When not connected and connectIfNeeded is false, this returns without showing anything.
    /// </summary>
    public static void ShowLeaderboard(string leaderboardId, bool daily, bool connectIfNeeded)
    {
        if (!IsConnected && !connectIfNeeded)
            return;

        Connect(success => { if (success) GooglePlayManager.Instance.ShowLeaderBoardById(leaderboardId, daily ? GPBoardTimeSpan.TODAY : GPBoardTimeSpan.ALL_TIME); });
    }

    /// <summary>
    /// Never connects. It answers synchronously from what GooglePlayManager holds, with (null, -1)
    /// when there is no score. A null callback does nothing.
    /// </summary>
    public static void GetTopScore(Action<string, long> gotTopScore, string leaderboardId, bool daily, bool friendsOnly)
    {
        if (gotTopScore == null)
            return;

        GPScore top = GooglePlayManager.Instance.GetTopScore(leaderboardId, daily ? GPBoardTimeSpan.TODAY : GPBoardTimeSpan.ALL_TIME,
            friendsOnly ? GPCollectionType.FRIENDS : GPCollectionType.GLOBAL);
        if (top == null)
            gotTopScore(null, -1);
        else
            gotTopScore(top.Player.name, top.LongScore);
    }
}
