using System.IO;
using UnityEngine;

/// <summary>Points PlayerPrefs at a fresh file; Reload rereads that file as a new session would.</summary>
static class Prefs
{
    public static string Fresh()
    {
        string path = Path.Combine(Path.GetTempPath(), "omb-prefs-" + Path.GetRandomFileName() + ".json");
        // All later PlayerPrefs reads and writes go to this new, empty file.
        PlayerPrefs.FilePath = path;
        return path;
    }

    public static void Reload(string path)
    {
        // Setting the path again rereads the file.
        PlayerPrefs.FilePath = path;
    }
}
