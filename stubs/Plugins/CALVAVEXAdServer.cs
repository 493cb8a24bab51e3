// Stand-in for CALVAVEXAdServer, the publisher's ad and daily-data service. It derives each day's challenge seeds
// from the date (UnbiasedTime), keeps the global totals that SendTrackerData adds to (in the JSON file named by
// the setting CALVAVEX_TOTALS_PATH, else in memory, starting at 0), and answers GetDataFromServer while the
// device is online.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class CALVAVEXAdServer
{
    static readonly string totalsPath = Environment.GetEnvironmentVariable("CALVAVEX_TOTALS_PATH");
    static readonly Dictionary<string, long> totals = totalsPath != null && File.Exists(totalsPath)
        ? JsonSerializer.Deserialize<Dictionary<string, long>>(File.ReadAllText(totalsPath)) : new Dictionary<string, long>();

    public static bool DataGotFromServer { get; private set; }

    public static void GetDataFromServer(Action<bool> onComplete, bool forceRefresh = false)
    {
        bool online = Application.internetReachability != NetworkReachability.NotReachable;
        if (online) DataGotFromServer = true;
        if (onComplete != null) onComplete(online);
    }

    public static void SendTrackerData(string tracker, int amount)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) return;
        totals[tracker] = GetTrackerTotal(tracker) + amount;
        if (totalsPath != null) File.WriteAllText(totalsPath, JsonSerializer.Serialize(totals));
    }

    public static long GetTrackerTotal(string tracker) => totals.TryGetValue(tracker, out long v) ? v : 0;

    public static int DailyChallengeSeed => SeedFor(UnbiasedTime.Instance.Now().Date, 1);
    public static int DailyEndlessSeed => SeedFor(UnbiasedTime.Instance.Now().Date, 2);

    public static float SecondsUntilNextDay
    {
        get
        {
            DateTime now = UnbiasedTime.Instance.Now();
            return (float)(now.Date.AddDays(1) - now).TotalSeconds;
        }
    }

    static int SeedFor(DateTime day, int mode)
    {
        unchecked
        {
            int h = day.Year * 10000 + day.Month * 100 + day.Day;
            h = h * 16777619 ^ mode * 92821;
            return h ^ (h >> 13);
        }
    }
}
