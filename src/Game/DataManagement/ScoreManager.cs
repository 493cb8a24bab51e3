/*
 * Tracks the current run's bounces, distance, time and coins in static fields, and keeps per-mode
 * records in stored preferences read and written through GameSettings by string keys. Run values
 * go into the stored lifetime totals through UpdateToTotalStats, once per run. Each game mode has
 * its own key prefix for deaths, bests and played/completed flags. Set-level unlocking is worked
 * out from completion flags in groups of 12 levels, or from a crown count and unlock flags.
 * Pickups in the marathon and daily modes are kept in a 50-slot stored table per mode and mirrored
 * in a shared in-memory dictionary that a Load call must set up first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class ScoreManager
{
  /// <summary>
  /// Number of stored pickup slots per mode; piece indexes wrap into slots 000–049.
  /// </summary>
  private const int PersistantPickupsCount = 50;

  private static float currentDistance;
  private static bool hasSetStartDistance;
  private static float currentTime;
  private static int currentCoins;
  private static Boolean recordedTotals;
  private static string currentID;

  /// <summary>
  /// Maps piece index to OR-combined pickup flags for the mode last loaded; null until
  /// LoadPickupPoints runs and again after UnloadCurrentPickups.
  /// </summary>
  private static Dictionary<int, int> pointsDict;


  private static int currentBounces = 0;
  public static int CurrentBounces { get { return currentBounces; } }
  public static void BallBounced() { currentBounces++; }

  public static float CurrentDistance
  {
    get { return currentDistance; }
    // Negative values are ignored and distance only grows. The first accepted value after a reset
    // also becomes RestartDistance. For example, setting 10 and then 40 gives CurrentDistance 40,
    // RestartDistance 10 and DistanceSinceRestart 30.
    set
    {
      if (value < 0) return;
      if (value > currentDistance)
        currentDistance = value;
      if (!hasSetStartDistance)
      {
        hasSetStartDistance = true;
        RestartDistance = value;
      }
    }
  }

  public static float RestartDistance { get; private set; }

  public static float DistanceSinceRestart { get { return currentDistance - RestartDistance; } }


  /// <summary>
  /// Values of zero or less are dropped, so the setter can't clear the time; only
  /// FullResetGeneralStats does.
  /// </summary>
  public static float CurrentTime { get { return currentTime; } set { if (value <= 0) return; currentTime = value; } }


  public static int CurrentCoins { get { return currentCoins; } set { currentCoins = value; } }

  /// <summary>
  /// Resets run values after a death but keeps currentTime, so time builds up across deaths until a
  /// full reset. Clearing recordedTotals lets the next UpdateToTotalStats add to the totals again.
  /// </summary>
  public static void DeathResetGeneralStats()
  {
    currentBounces = 0;
    currentDistance = 0;
    currentCoins = 0;
    hasSetStartDistance = false;
    RestartDistance = 0;
    recordedTotals = false;
  }


  public static void FullResetGeneralStats()
  {
    DeathResetGeneralStats();
    currentTime = 0;
  }

  public static long TotalBounces
  {
    get { return GameSettings.GetPrefs<long>("TotalBounces", 0); }
    private set { GameSettings.SetPrefs<long>("TotalBounces", value); }
  }

  public static double TotalDistance
  {
    get { return GameSettings.GetPrefs<double>("TotalDistance", 0); }
    private set { GameSettings.SetPrefs<double>("TotalDistance", value); }
  }

  public static double TotalTime
  {
    get { return GameSettings.GetPrefs<double>("TotalTime", 0); }
    private set { GameSettings.SetPrefs<double>("TotalTime", value); }
  }


  /// <summary>
  /// Sums every mode's stored death counter, including one stored read per set level and per
  /// minimum-bounce level, so its cost grows with the level count.
  /// </summary>
  public static long TotalDeaths
  {
    get
    {
      long total = 0;
      for (int i = 0; i < Data.SetLevels.Length; ++i)
        total += GetDeathsForSetLevel(Data.SetLevels[i].id);
      total += GetDeathsForMarathon();
      total += GetDeathsForDaily();
      total += GetDeathsForDailyEndless();
      for (int i = 0; i < Data.MinimumBounceLevels.Length; ++i)
        total += GetDeathsForMinBounceLevel(Data.MinimumBounceLevels[i].id);
      total += GetDeathsForSurvival();
      return total;
    }
  }


  /// <summary>
  /// Guarded by recordedTotals so repeated calls in one run add nothing more. Distance adds
  /// DistanceSinceRestart, not CurrentDistance, so distance before the first recorded position
  /// isn't counted.
  /// </summary>
  public static void UpdateToTotalStats()
  {
    if (recordedTotals)
      return;

    recordedTotals = true;
    TotalBounces += currentBounces;
    TotalDistance += DistanceSinceRestart;
    TotalTime += currentTime;
  }

  #region Set Levels

  public static int GetDeathsForSetLevel(string levelID)
  {
    if (string.IsNullOrEmpty(levelID))
      return 0;

    return GameSettings.GetPrefs<int>("set_deaths_" + levelID, 0);
  }

  public static void IncrementDeathsForSetLevel(string levelID)
  {
    if (string.IsNullOrEmpty(levelID))
      return;
    GameSettings.SetPrefs<int>("set_deaths_" + levelID, GetDeathsForSetLevel(levelID) + 1);
  }


  /// <summary>
  /// Unlike the death and time methods, this has no null or empty check on levelID.
  /// </summary>
  public static float GetDistanceForSetLevel(string levelID)
  {
    return GameSettings.GetPrefs<float>("set_dist_" + levelID, 0);
  }

  /// <summary>
  /// Stores the larger of the new and saved distance and returns true when the new value is at
  /// least the saved one, ties included. For example, with 50 saved, passing 40 keeps 50 and
  /// returns false.
  /// </summary>
  public static Boolean SetDistanceForSetLevel(string levelID, float distance)
  {
    float savedDistance = distance;

    savedDistance = Mathf.Max(distance, GetDistanceForSetLevel(levelID));

    GameSettings.SetPrefs<float>("set_dist_" + levelID, savedDistance);
    return savedDistance == distance;
  }

  public static float GetTimeForSetLevel(string levelID)
  {
    if (string.IsNullOrEmpty(levelID))
      return 0;

    return GameSettings.GetPrefs<float>("set_time_" + levelID, 0);
  }

  /// <summary>
  /// Lower times are better, and a saved 0 counts as no record yet. With 12.5 saved, passing 10
  /// saves 10 and returns true, while passing 15 keeps 12.5 and returns false.
  /// </summary>
  public static Boolean SetTimeForSetLevel(string levelID, float time)
  {
    if (string.IsNullOrEmpty(levelID))
      return false;

    float savedTime = time;

    if (GetTimeForSetLevel(levelID) > 0)
      savedTime = Mathf.Min(time, GetTimeForSetLevel(levelID));

    GameSettings.SetPrefs<float>("set_time_" + levelID, savedTime);
    return savedTime == time;
  }

  public static Boolean IsCollectedForSetLevel(string levelID, int index)
  {
    if (string.IsNullOrEmpty(levelID))
      return false;
    // Each set level has exactly three pickups, at indexes 0 to 2.
    if (index < 0 || index >= 3)
      return false;
    return GameSettings.GetPrefs<Boolean>("set_pickup_" + index + "_" + levelID, false);
  }

  public static int GetCollectedCountForSetLevel(string levelID)
  {
    if (string.IsNullOrEmpty(levelID))
      return 0;

    int total = 0;
    for (int i = 0; i < 3; i++)
    {
      if (IsCollectedForSetLevel(levelID, i))
        total++;
    }
    return total;
  }

  /// <summary>
  /// A level counts as perfect only when all three pickups are collected.
  /// </summary>
  public static int GetPerfectLevelCount()
  {
    int count = 0;
    for (int i = 0; i < Data.SetLevels.Length; ++i)
    {
      if (GetCollectedCountForSetLevel(Data.SetLevels[i].id) >= 3)
        ++count;
    }
    return count;
  }

  public static int GetTotalCollectedCountForSetLevel()
  {
    int total = 0;
    for (int i = 0; i < Data.SetLevels.Length; ++i)
      total += GetCollectedCountForSetLevel(Data.SetLevels[i].id);
    return total;
  }

  /// <summary>
  /// No index or ID check here, unlike IsCollectedForSetLevel; the key puts the index before the
  /// level ID.
  /// </summary>
  public static void SetCollectedForSetLevel(string levelID, int index)
  {
    GameSettings.SetPrefs<Boolean>("set_pickup_" + index + "_" + levelID, true);
  }

  public static Boolean IsSetLevelComplete(string levelID)
  {
    return GameSettings.GetPrefs<Boolean>("set_done_" + levelID, false);
  }

  public static int GetTotalCompletedSetLevels()
  {
    int total = 0;
    for (int i = 0; i < Data.SetLevels.Length; ++i)
    {
      if (IsSetLevelComplete(Data.SetLevels[i].id))
        total++;
    }
    return total;
  }

  public static void SetLevelCompleted(string levelID)
  {
    GameSettings.SetPrefs<Boolean>("set_done_" + levelID, true);
  }

  public static Boolean IsSetLevelPlayed(string levelID)
  {
    return GameSettings.GetPrefs<Boolean>("set_played_" + levelID, false);
  }

  public static void SetLevelPlayed(string levelID)
  {
    GameSettings.SetPrefs<Boolean>("set_played_" + levelID, true);
  }

  #endregion

  #region Set Levels - Run Stats

  public static long GetTotalDeathsForSetLevels()
  {
    long total = 0;
    for (int i = 0; i < Data.SetLevels.Length; ++i)
      total += GetDeathsForSetLevel(Data.SetLevels[i].id);
    return total;
  }

  /// <summary>
  /// Returns the highest completed index, starting from 1, so level 0's completion never changes
  /// the result, and 0 is returned when none of levels 1 onward is complete.
  /// </summary>
  public static int GetFurthestPlayedLevel()
  {
    int furthest = 0;
    for (int i = 1; i < Data.SetLevels.Length; ++i)
    {
      if (IsSetLevelComplete(Data.SetLevels[i].id))
        furthest = i;
    }
    return furthest;
  }

  public static Boolean IsLevelUnlocked(int levelNum, int crowns)
  {
    if (levelNum < 0 || levelNum >= Data.SetLevels.Length)
      return false;

    // Levels are grouped 12 to a set; for example, level 25 falls in set 2 and uses that set's
    // unlock rule.
    DLevelSet currentSet = Data.LevelSets[levelNum / 12];
    switch (currentSet.unlockType)
    {
      case DLevelSet.eUnlockType.Crowns:
        // Crown sets unlock by cost or by any of the three social unlock flags, whatever the
        // level's position.
        return crowns >= currentSet.unlockCost
         || currentSet.WasUnlockedViaTwitter
         || currentSet.WasUnlockedViaFacebook
         || currentSet.WasUnlockedViaYoutube;

      case DLevelSet.eUnlockType.LevelsComplete:
        // Level 0 is always open and levels 1–3 need the level right before them; from level 4 on,
        // completing either of the two previous levels is enough.
        if (levelNum == 0)
          return true;
        else if (levelNum <= 3)
          return IsSetLevelComplete(Data.SetLevels[levelNum - 1].id);
        else
        {
          if (IsSetLevelComplete(Data.SetLevels[levelNum - 1].id) ||
              IsSetLevelComplete(Data.SetLevels[levelNum - 2].id))
            return true;

          // At the first two levels of a set (remainder 0 or 1), the previous set's levels at the
          // same offsets are also checked.
          if (levelNum % 12 == 0)
          {
            if (IsLevelCompleteInPreviousSet(levelNum - 1) ||
              IsLevelCompleteInPreviousSet(levelNum - 2))
              return true;
          }

          if (levelNum % 12 == 1)
          {
            if (IsLevelCompleteInPreviousSet(levelNum - 2))
              return true;
          }

          return false;
        }
    }
    return false;
  }

  /// <summary>
  /// Splits the index into set and offset and rebuilds it as setNum*12+subLevelNum, which for any
  /// non-negative index is the same index; the while body returns on its first pass, so false comes
  /// back only for a negative index.
  /// </summary>
  private static Boolean IsLevelCompleteInPreviousSet(int levelNum)
  {
    int setNum = levelNum / 12;
    int subLevelNum = levelNum % 12;

    while (setNum >= 0)
      return IsSetLevelComplete(Data.SetLevels[setNum * 12 + subLevelNum].id);

    return false;
  }

  /// <summary>
  /// Uses the perfect-level count as the crown count, and allows moving on if either of the next
  /// two levels is unlocked, which mirrors the skip-one rule above.
  /// </summary>
  public static Boolean CanGoToNextSetLevel(int currentLevel)
  {
    int perfectCount = GetPerfectLevelCount();
    return IsLevelUnlocked(currentLevel + 1, perfectCount) ||
      IsLevelUnlocked(currentLevel + 2, perfectCount);
  }
  #endregion

  #region Marathon

  public static int GetDeathsForMarathon()
  {
    return GameSettings.GetPrefs<int>("marathon_deaths", 0);
  }

  public static void IncrementDeathsForMarathon()
  {
    GameSettings.SetPrefs<int>("marathon_deaths", GetDeathsForMarathon() + 1);
  }


  public static int GetFurthestCheckpointForMarathon()
  {
    // The default of -1 means no checkpoint reached yet, so any piece index of 0 or more counts as
    // further.
    return GameSettings.GetPrefs<int>("marathon_cp", -1);
  }

  /// <summary>
  /// Keeps the furthest piece index and returns true when the given index is at least the saved
  /// one.
  /// </summary>
  public static Boolean SetFurthestCheckpointForMarathon(int pieceIndex)
  {
    int savedPieceIndex = pieceIndex;

    savedPieceIndex = Mathf.Max(pieceIndex, GetFurthestCheckpointForMarathon());

    GameSettings.SetPrefs<int>("marathon_cp", savedPieceIndex);
    return savedPieceIndex == pieceIndex;
  }

  public static float GetDistanceForMarathon()
  {
    return GameSettings.GetPrefs<float>("marathon_dist", 0);
  }

  public static Boolean SetDistanceForMarathon(float distance)
  {
    float savedDistance = distance;

    savedDistance = Mathf.Max(distance, GetDistanceForMarathon());

    GameSettings.SetPrefs<float>("marathon_dist", savedDistance);
    return savedDistance == distance;
  }

  public static Boolean IsMarathonPlayed()
  {
    return GameSettings.GetPrefs<Boolean>("marathon_played", false);
  }

  public static void SetMarathonPlayed()
  {
    GameSettings.SetPrefs<Boolean>("marathon_played", true);
  }

  #endregion

  #region Daily

  public static int GetDeathsForDaily()
  {
    return GameSettings.GetPrefs<int>("daily_deaths", 0);
  }

  public static void IncrementDeathsForDaily()
  {
    GameSettings.SetPrefs<int>("daily_deaths", GetDeathsForDaily() + 1);
  }


  public static float GetTimeForDaily()
  {
    return GameSettings.GetPrefs<float>("daily_time", 0);
  }

  /// <summary>
  /// Same lower-is-better rule as SetTimeForSetLevel, where a saved 0 means no time yet.
  /// </summary>
  public static Boolean SetTimeForDaily(float time)
  {
    float savedTime = time;
    Debug.Log(GetTimeForDaily());
    if (GetTimeForDaily() > 0)
      savedTime = Mathf.Min(time, GetTimeForDaily());

    GameSettings.SetPrefs<float>("daily_time", savedTime);
    return savedTime == time;
  }

  public static Boolean IsDailyComplete()
  {
    return GameSettings.GetPrefs<Boolean>("daily_done", false);
  }

  public static void SetDailyCompleted()
  {
    GameSettings.SetPrefs<Boolean>("daily_done", true);
  }

  public static Boolean IsDailyPlayed()
  {
    return GameSettings.GetPrefs<Boolean>("daily_played", false);
  }

  public static void SetDailyPlayed()
  {
    GameSettings.SetPrefs<Boolean>("daily_played", true);
  }

  /// <summary>
  /// Clears every stored daily value so a new daily starts with no deaths, time or flags.
  /// </summary>
  public static void ResetDaily()
  {
    GameSettings.SetPrefs<int>("daily_deaths", 0);
    GameSettings.SetPrefs<float>("daily_time", 0);
    GameSettings.SetPrefs<Boolean>("daily_done", false);
    GameSettings.SetPrefs<Boolean>("daily_played", false);
  }

  #endregion

  #region Daily Endless

  public static int GetDeathsForDailyEndless()
  {
    return GameSettings.GetPrefs<int>("dailyEndless_deaths", 0);
  }

  public static void IncrementDeathsForDailyEndless()
  {
    GameSettings.SetPrefs<int>("dailyEndless_deaths", GetDeathsForDailyEndless() + 1);
  }

  public static float GetDistanceForDailyEndless()
  {
    return GameSettings.GetPrefs<float>("dailyEndless_dist", 0);
  }

  public static Boolean SetDistanceForDailyEndless(float distance)
  {
    float savedDistance = distance;

    savedDistance = Mathf.Max(distance, GetDistanceForDailyEndless());

    GameSettings.SetPrefs<float>("dailyEndless_dist", savedDistance);
    return savedDistance == distance;
  }

  public static Boolean IsDailyEndlessPlayed()
  {
    return GameSettings.GetPrefs<Boolean>("dailyEndless_played", false);
  }

  public static void SetDailyEndlessPlayed()
  {
    GameSettings.SetPrefs<Boolean>("dailyEndless_played", true);
  }

  /// <summary>
  /// Clears every stored daily endless value; its pickups are cleared separately by
  /// ClearDailyEndlessPickups.
  /// </summary>
  public static void ResetDailyEndless()
  {
    GameSettings.SetPrefs<int>("dailyEndless_deaths", 0);
    GameSettings.SetPrefs<float>("dailyEndless_dist", 0);
    GameSettings.SetPrefs<Boolean>("dailyEndless_played", false);
  }

  #endregion

  /// <summary>
  /// Target bounces for the current level minus bounces so far; this goes negative once the target
  /// is passed.
  /// </summary>
  public static int BouncesRemaining {
    get { return Data.MinimumBounceLevels[LevelCommon.CurrentLevel.LevelName].bounceTarget - CurrentBounces; }
  }

  public static void SetMinBounceLevelComplete(string levelID)
  {
    GameSettings.SetPrefs<Boolean>("minBounce_done_" + levelID, true);
  }

  public static Boolean IsMinBounceLevelComplete(string levelID)
  {
    return GameSettings.GetPrefs<Boolean>("minBounce_done_" + levelID, false);
  }

  public static Boolean IsMinBounceLevelPlayed(string levelID)
  {
    return GameSettings.GetPrefs<Boolean>("minBounce_played_" + levelID, false);
  }

  public static void SetMinBounceLevelPlayed(string levelID)
  {
    GameSettings.SetPrefs<Boolean>("minBounce_played_" + levelID, true);
  }

  public static int GetDeathsForMinBounceLevel(string levelID)
  {
    if (string.IsNullOrEmpty(levelID))
      return 0;

    return GameSettings.GetPrefs<int>("minBounce_deaths_" + levelID, 0);
  }

  public static void IncrementDeathsForMinBounceLevel(string levelID)
  {
    if (string.IsNullOrEmpty(levelID))
      return;
    GameSettings.SetPrefs<int>("minBounce_deaths_" + levelID, GetDeathsForMinBounceLevel(levelID) + 1);
  }

  /// <summary>
  /// Fewer bounces is better, and -1 means no best yet, so the first value is always stored. With a
  /// best of 7, passing 5 saves 5 and returns true, while passing 9 keeps 7 and returns false.
  /// </summary>
  public static Boolean SetMinBounceBest(string levelID, int value)
  {
    if (string.IsNullOrEmpty(levelID))
      return false;

    int score = GetMinBouncesBest(levelID);
    if (score == -1)
      score = value;
    else
      score = Mathf.Min(score, value);

    GameSettings.SetPrefs<int>("minBounce_best_" + levelID, score);
    return score == value;
  }

  public static int GetMinBouncesBest(string levelID)
  {
    if (string.IsNullOrEmpty(levelID))
      return -1;

    return GameSettings.GetPrefs<int>("minBounce_best_" + levelID, -1);
  }

  public static int GetTotalCompletedMinBounceLevels()
  {
    int total = 0;
    for (int i = 0; i < Data.MinimumBounceLevels.Length; ++i)
    {
      if (IsMinBounceLevelComplete(Data.MinimumBounceLevels[i].id))
        total++;
    }
    return total;
  }

  public static int GetBestSurvivalScore()
  {
    return GameSettings.GetPrefs<int>("survial_best", 0);
  }

  /// <summary>
  /// Higher is better; returns true when value is at least the saved score, so a tie also returns
  /// true.
  /// </summary>
  public static Boolean SetSurvivalBest(int value)
  {
    int score = GetBestSurvivalScore();
    score = Mathf.Max(score, value);

    GameSettings.SetPrefs<int>("survial_best", score);
    return score == value;
  }

  public static Boolean IsSurvivalPlayed()
  {
    return GameSettings.GetPrefs<Boolean>("survival_played", false);
  }

  public static void SetSurvivalPlayed()
  {
    GameSettings.SetPrefs<Boolean>("survival_played", true);
  }

  public static int GetDeathsForSurvival()
  {
    return GameSettings.GetPrefs<int>("survival_deaths", 0);
  }

  public static void IncrementDeathsForSurvival()
  {
    GameSettings.SetPrefs<int>("survival_deaths", GetDeathsForSurvival() + 1);
  }

  #region Persistent Pickups

  public static void LoadMarathonPickups()
  {
    LoadPickupPoints("Marathon");
  }


  public static void LoadDailyPickups()
  {
    LoadPickupPoints("Daily");
  }


  public static void LoadDailyEndlessPickups()
  {
    LoadPickupPoints("DailyEndless");
  }


  /// <summary>
  /// Returns the shared dictionary itself, so later loads, pickups or unloads change what callers
  /// hold; it is null if nothing is loaded.
  /// </summary>
  public static Dictionary<int, int> GetCurrentPickupPoints()
  {
    return pointsDict;
  }

  public static void ClearMarathonPickups()
  {
    ClearDataForLevel("Marathon");
  }

  public static void ClearDailyPickups()
  {
    ClearDataForLevel("Daily");
  }

  public static void ClearDailyEndlessPickups()
  {
    ClearDataForLevel("DailyEndless");
  }

  /// <summary>
  /// Clearing before setting to null empties the dictionary for any caller still holding the
  /// reference from GetCurrentPickupPoints or PickupCollected.
  /// </summary>
  public static void UnloadCurrentPickups()
  {
    if (pointsDict != null)
      pointsDict.Clear();
    pointsDict = null;
    currentID = null;
  }

  /// <summary>
  /// Sets currentID, which PickupCollected later uses to build keys, so a Load must come before any
  /// pickup is recorded. The dictionary object is reused rather than replaced.
  /// </summary>
  private static void LoadPickupPoints(string id)
  {
    currentID = id;

    // Load pickup data from memory into dictionary
    if (pointsDict == null)
      pointsDict = new Dictionary<int, int>();
    else
      pointsDict.Clear();

    for (int i = 0; i < PersistantPickupsCount; ++i)
    {
      // A slot loads only when its index key exists; the -10 defaults apply only when a key read
      // finds nothing, so a missing flags key yields -10.
      if (GameSettings.HasPref<Int32>(("pp_" + id + "_idx") + i.ToString("000")))
        AddPointToDict(GameSettings.GetPrefs<Int32>(("pp_" + id + "_idx") + i.ToString("000"), -10),
          GameSettings.GetPrefs<Int32>("pp_" + id + "_flg" + i.ToString("000"), -10));
    }
  }

  /// <summary>
  /// Flags for the same piece are OR-combined, so earlier pickups aren't lost; for example, stored
  /// 1 and new 4 give 5.
  /// </summary>
  private static void AddPointToDict(int index, int pickupFlags)
  {
    if (!pointsDict.ContainsKey(index))
      pointsDict.Add(index, pickupFlags);
    else
      pointsDict[index] = pointsDict[index] | pickupFlags;
  }

  /// <summary>
  /// Deletes the index and flags keys of each slot that has an index key; the in-memory dictionary
  /// isn't touched.
  /// </summary>
  private static void ClearDataForLevel(string id)
  {
    GameSettings.DeletePref("pp_" + id + "_index");
    for (int i = 0; i < PersistantPickupsCount; ++i)
    {
      if (GameSettings.HasPref<Int32>(("pp_" + id + "_idx") + i.ToString("000")))
      {
        GameSettings.DeletePref(("pp_" + id + "_idx") + i.ToString("000"));
        GameSettings.DeletePref("pp_" + id + "_flg" + i.ToString("000"));
      }
    }
    GameSettings.DeletePref("pp_" + id + "_index");
  }

  /// <summary>
  /// Needs a prior Load, since it writes into pointsDict and keys off currentID. When scoring is
  /// disabled, nothing is merged or stored.
  /// </summary>
  public static Dictionary<int, int> PickupCollected(int pieceIndex, int pickupFlags)
  {
    if (GameSettings.DisableScoringAndProgress)
      return pointsDict;

    AddPointToDict(pieceIndex, pickupFlags);
    // The merged flags are read back so the stored value holds every pickup collected on this
    // piece, not just the new one.
    pickupFlags = pointsDict[pieceIndex];

    // Save pickup to pref memory
    GameSettings.SetPrefs<Int32>(("pp_" + currentID + "_idx") + (pieceIndex % PersistantPickupsCount).ToString("000"), pieceIndex);
    // The slot is pieceIndex mod 50, so piece 123 goes to slot 023 and replaces whatever piece was
    // stored there before.
    GameSettings.SetPrefs<Int32>("pp_" + currentID + "_flg" + (pieceIndex % PersistantPickupsCount).ToString("000"), pickupFlags);

    return pointsDict;
  }

  #endregion
}
