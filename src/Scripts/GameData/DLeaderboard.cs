/*
 * Wraps one Google Play leaderboard: showing it, submitting scores and fetching the top score
 * through PlayServicesManager, plus a helper that names the current weekday.
 */
using System;
using UnityEngine;

public class DLeaderboard
{
    public string id;
    public string idGooglePlay;
    public string idApple;

    public void ShowLeaderboard(bool showDaily = false)
    {
        PlayServicesManager.ShowLeaderboard(idGooglePlay, showDaily, true);
    }

    public void SubmitLeaderboardScore(float value)
    {
        // The cast truncates toward zero, so 12.9 is submitted as 12.
        SubmitLeaderboardScore((long)value);
    }

    public void SubmitLeaderboardScore(long value)
    {
        SubmitToServer(value);
    }

    void SubmitToServer(long value)
    {
        // Scores are sent only while connected; otherwise the submission is silently dropped.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            // A handler is subscribed per submission and removes itself when a result arrives.
            GooglePlayManager.ActionScoreSubmited += OnLeaderboardUpdated;
            GooglePlayManager.Instance.SubmitScoreById(idGooglePlay, value);
        }
    }

    public void GetTopScore(Action<string, long> gotBestScore, bool daily = false, bool friendsOnly = false)
    {
        PlayServicesManager.GetTopScore(gotBestScore, idGooglePlay, daily, friendsOnly);
    }

    void OnLeaderboardUpdated(GP_LeaderboardResult result)
    {
        GooglePlayManager.ActionScoreSubmited -= OnLeaderboardUpdated;
    }

    public static string GetDayOfWeekForLeaderboard()
    {
        // Uses UnbiasedTime rather than the device clock and returns a three-letter English
        // abbreviation such as "Mon"; the empty fallback is reached only for a value outside the
        // seven days.
        switch (UnbiasedTime.Instance.Now().DayOfWeek)
        {
            case DayOfWeek.Sunday:
                return "Sun";
            case DayOfWeek.Monday:
                return "Mon";
            case DayOfWeek.Tuesday:
                return "Tue";
            case DayOfWeek.Wednesday:
                return "Wed";
            case DayOfWeek.Thursday:
                return "Thu";
            case DayOfWeek.Friday:
                return "Fri";
            case DayOfWeek.Saturday:
                return "Sat";
        }

        return string.Empty;
    }
}
