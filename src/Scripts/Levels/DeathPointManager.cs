/*
 * Keeps up to 50 recent death positions per level key in a ring buffer stored through GameSettings
 * prefs, and mirrors them in memory as a dictionary grouped by piece index. One of the Load
 * methods must run first: it sets the shared currentID, rebuilds pointsDict and reads the next
 * write slot. After that, PlayerDied appends to both the dictionary and the prefs slot. Each slot
 * uses the keys "dp_<id>_pc###", "_lpX###" and "_lpY###", and "dp_<id>_index" holds the next slot
 * to write.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DeathPointManager 
{
	/// <summary>
	/// Ring buffer size, so slots are numbered 0 to 49.
	/// </summary>
	private const int PersistantDeathsCount = 50;

	private static string currentID;
	private static Dictionary<int, List<DeathPoint>> pointsDict;
	private static int currentIndex;

	public static void LoadSetLevelDeaths(string levelID)
	{
		LoadDeathPoints(levelID);
	}

	public static void LoadMarathonDeaths()
	{
		LoadDeathPoints("Marathon");
	}

	public static void LoadDailySetLevelsDeaths()
	{
		LoadDeathPoints("Daily");
	}

    public static void LoadDailyEndlessDeaths()
    {
        LoadDeathPoints("DailyEndless");
    }

    public static void LoadMinBounceDeaths(string levelID)
	{
		LoadDeathPoints("minBounce_" + levelID);
	}

	public static Dictionary<int, List<DeathPoint>> GetCurrentDeathPoints()
	{
		return pointsDict;
	}

	public static void ClearMarathonDeaths()
	{
		ClearDataForLevel("Marathon");
	}

	public static void ClearDailyDeaths()
	{
		ClearDataForLevel("Daily");
	}

    public static void ClearDailyEndlessDeaths()
    {
        ClearDataForLevel("DailyEndless");
    }

    /// <summary>
    /// Slots are written in order from 0, so loading stops at the first slot with no piece key;
    /// after a wrap all 50 exist. i.ToString("000") pads the slot number, e.g. 7 becomes "007".
    /// </summary>
    private static void LoadDeathPoints(string id)
	{
		currentID = id;

		if (pointsDict == null)
		{
			pointsDict = new Dictionary<int, List<DeathPoint>>();
		}
		else
		{
			pointsDict.Clear();
		}

		currentIndex = GameSettings.GetPrefs<int>("dp_" + id + "_index", 0);
		// DeathPoint is a struct, so each call to AddPointToDict receives its own copy even though
		// p is reused across iterations.
		DeathPoint p = default(DeathPoint);

		for (int i = 0; i < PersistantDeathsCount; i++)
		{
			if (GameSettings.HasPref<int>("dp_" + id + "_pc" + i.ToString("000")))
			{
				p.pieceIndex = GameSettings.GetPrefs<int>("dp_" + id + "_pc" + i.ToString("000"), -10);

				p.localPos.x = GameSettings.GetPrefs<float>("dp_" + id + "_lpX" + i.ToString("000"), -10.0f);
				p.localPos.y = GameSettings.GetPrefs<float>("dp_" + id + "_lpY" + i.ToString("000"), -10.0f);

				AddPointToDict(p);
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// Creates the list for a piece on its first point, so the dictionary only holds keys for
	/// pieces with at least one death.
	/// </summary>
	private static void AddPointToDict(DeathPoint point)
	{
		if (!pointsDict.ContainsKey(point.pieceIndex))
		{
			pointsDict.Add(point.pieceIndex, new List<DeathPoint>());
		}

		pointsDict[point.pieceIndex].Add(point);
	}

	private static void ClearDataForLevel(string id)
	{
		GameSettings.DeletePref("dp_" + id + "_index");

		for (int i = 0; i < PersistantDeathsCount; i++)
		{
			if (GameSettings.HasPref<int>("dp_" + id + "_pc" + i.ToString("000")))
			{
				GameSettings.DeletePref("dp_" + id + "_pc" + i.ToString("000"));
				GameSettings.DeletePref("dp_" + id + "_lpX" + i.ToString("000"));
				GameSettings.DeletePref("dp_" + id + "_lpY" + i.ToString("000"));
			}
			else
			{
				break;
			}
		}

		GameSettings.DeletePref("dp_" + id + "_index");
	}

	/// <summary>
	/// Returns the shared dictionary unchanged when scoring is disabled; otherwise it needs
	/// pointsDict and currentID already set by a Load call.
	/// </summary>
	public static Dictionary<int, List<DeathPoint>> PlayerDied(int pieceIndex, Vector2 pieceLocalPoint)
	{
		if (GameSettings.DisableScoringAndProgress)
			return pointsDict;

		DeathPoint p;
		p.pieceIndex = pieceIndex;
		p.localPos = pieceLocalPoint;

		AddPointToDict(p);

		GameSettings.SetPrefs<int>("dp_" + currentID + "_pc" + currentIndex.ToString("000"), pieceIndex);
		GameSettings.SetPrefs<float>("dp_" + currentID + "_lpX" + currentIndex.ToString("000"), pieceLocalPoint.x);
		GameSettings.SetPrefs<float>("dp_" + currentID + "_lpY" + currentIndex.ToString("000"), pieceLocalPoint.y);

		// Wraps the next slot: after slot 49 is written the index becomes 0, and the next death
		// overwrites slot 0 in prefs. The point that slot held stays in pointsDict until the next
		// load.
		currentIndex++;
		if (currentIndex >= PersistantDeathsCount)
			currentIndex = 0;

		GameSettings.SetPrefs<int>("dp_" + currentID + "_index", currentIndex);

		return pointsDict;
	}
}
