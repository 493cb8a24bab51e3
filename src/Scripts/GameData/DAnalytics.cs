/*
 * Turns analytics calls into log lines. Each instance carries an event id, and Log, Log(value) and
 * LogEvent all produce one line with the value, category, action, label and any int-keyed
 * parameters. LogScreen writes a screen line named by the id plus its parameters. Events and
 * Params both use keys 2 to 5.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// There is no analytics SDK here: every log is one line through Debug.Log.

public class DAnalytics
{
    public enum Events
    {
        GameType = 2,
        LevelName = 3,
        DayOfWeekOrLevelNum = 4,
        DistanceCompleted = 5
    }

    public string id;

    public DAnalytics(string id)
    {
        this.id = id;
    }

    public void Log()
    {
        LogEvent(0);
    }

    public void Log(long value)
    {
        LogEvent(value);
    }

    public void LogEvent(long value, string category = "", string action = "", string label = "", Dictionary<int, string> parameters = null)
    {
        Debug.Log("[Analytics] " + id + " value=" + value + " category=" + category + " action=" + action + " label=" + label + FormatParameters(parameters));
    }

    public void LogScreen(Dictionary<int, string> parameters)
    {
        LogScreen(id + FormatParameters(parameters));
    }

    public static void LogScreen(string screen)
    {
        Debug.Log("[Analytics] screen " + screen);
    }

    static string FormatParameters(Dictionary<int, string> parameters)
    {
        // Null or empty parameters add nothing. Otherwise the output is a leading space then
        // pairs, for example {2: "Set"} gives " 2=Set".
        if (parameters == null || parameters.Count == 0)
            return string.Empty;

        return " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value).ToArray());
    }
}

public enum Params
{
    GameType = 2,
    Level = 3,
    LevelCount = 4,
    Distance = 5
}
