/*
 * Holds fixed tuning values and saved state kept in PlayerPrefs. GetPrefs and SetPrefs choose a
 * storage kind from the value's type, and each saved property goes through them with its own key
 * and default. Unlock points are the coin thresholds in Data.Unlock that have been reached, minus
 * characters and themes unlocked past the first of each. Daily seeds, time left and global totals
 * are read from CALVAVEXAdServer.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class GameSettings
{
  #region Tuning

  public const int CheckpointFrequency = 10;
  public const float CoinFrequency = 0.3f;
  public const int MaxCoinsPerPiece = 3;
  public const int HitsToSmashWall = 2;

  public const int LevelsToUnlockMarathon = 5;
  public const int LevelsToUnlockDaily = 8;
  public const int LevelsToUnlockDailyEndless = 10;
  public const int LevelsToUnlockMinimal = 12;

  public const int MinDeathsBetweenInterstitials = 3;
  public const int MinSecondsBetweenInterstitials = 90;
  public const float MinDistanceforInterstitials = 5f;
  public const int MinSurvivalPointsForInterstitials = 10;
  public const int MinCoinsForDoubleCoinsReward = 5;
  public const float MinDistanceFromCheckpointForReviveReward = 2f;

  public const int WatchVideoCoinReward = 20;
  private const int WatchVideoCoinRewardMinutes = 30;

  public const bool TopScoreIsFriends = false;
  public const bool CheckpointsInSetLevels = false;
  public const bool CheckpointsInDaily = true;
  public const bool DisableScoringAndProgress = false;

  #endregion

  #region Prefs

  // Kept in PlayerPrefs as int (int, bool, enums), float, or invariant text (string, long, double).
  public static T GetPrefs<T>(string key, T defaultValue)
  {
    // A missing key returns the default before any read, so no parsing is tried on an absent
    // value.
    if (!PlayerPrefs.HasKey(key))
      return defaultValue;

    Type type = typeof(T);
    // Enums are stored as their int value, and Convert.ToInt32 of the default gives the fallback.
    if (type.IsEnum)
      return (T)Enum.ToObject(type, PlayerPrefs.GetInt(key, Convert.ToInt32(defaultValue)));
    if (type == typeof(int))
      return (T)(object)PlayerPrefs.GetInt(key, (int)(object)defaultValue);
    // Bools are stored as 1 or 0; any stored int other than 1 reads as false.
    if (type == typeof(bool))
      return (T)(object)(PlayerPrefs.GetInt(key, (bool)(object)defaultValue ? 1 : 0) == 1);
    if (type == typeof(float))
      return (T)(object)PlayerPrefs.GetFloat(key, (float)(object)defaultValue);

    // Other types, such as string, long and double, are kept as text parsed with the invariant
    // culture, so 1.5 is always read from "1.5". Text that does not parse makes ChangeType throw.
    string text = PlayerPrefs.GetString(key, null);
    if (text == null)
      return defaultValue;
    return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
  }

  public static void SetPrefs<T>(string key, T value)
  {
    // Only enums and ints go to SetInt. A long falls through to text, so values beyond the int
    // range are kept whole.
    if (value is Enum || value is int)
      PlayerPrefs.SetInt(key, Convert.ToInt32(value));
    else if (value is bool)
      PlayerPrefs.SetInt(key, (bool)(object)value ? 1 : 0);
    else if (value is float)
      PlayerPrefs.SetFloat(key, (float)(object)value);
    else
      PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
  }

  /// <summary>
  /// T plays no part; only the key is checked.
  /// </summary>
  public static bool HasPref<T>(string key)
  {
    return PlayerPrefs.HasKey(key);
  }

  public static void DeletePref(string key)
  {
    PlayerPrefs.DeleteKey(key);
  }

  public static void DeleteAll()
  {
    PlayerPrefs.DeleteAll();
  }

  #endregion

  #region Saved State

  public static int CoinsCollected
  {
    get { return GetPrefs<int>("coins", 0); }
    set { SetPrefs<int>("coins", value); }
  }

  public static bool GifRecording
  {
    get { return GetPrefs<bool>("gifRecording", true); }
    set { SetPrefs<bool>("gifRecording", value); }
  }

  public static int LastDailyChallengeSeed
  {
    // Reads -1 until a seed has been saved.
    get { return GetPrefs<int>("lastDailySeed", -1); }
    set { SetPrefs<int>("lastDailySeed", value); }
  }

  public static int LastDailyEndlessSeed
  {
    get { return GetPrefs<int>("lastDailyEndlessSeed", -1); }
    set { SetPrefs<int>("lastDailyEndlessSeed", value); }
  }

  public static long WatchVideoCoinRewardLastWatched
  {
    get { return GetPrefs<long>("watchVideoCoinsTicks", 0); }
    set { SetPrefs<long>("watchVideoCoinsTicks", value); }
  }

  public static bool CanWatchCoins
  {
    // Ticks are 100 ns each, so 30 minutes is 18,000,000,000 ticks. With the default of 0 saved,
    // this is true at once.
    get { return UnbiasedTime.Instance.Now().Ticks - WatchVideoCoinRewardLastWatched >= TimeSpan.FromMinutes(WatchVideoCoinRewardMinutes).Ticks; }
  }

  #endregion

  #region Unlocks

  // Data.Unlock holds cumulative coin totals: each one reached earns an unlock point,
  // and each character or theme unlocked (past the first of each) spends one.
  public static int UnlockPoints
  {
    get
    {
      // With thresholds 100, 250 and 500 and 300 coins, earned is 2; one extra character unlocked
      // leaves 1 point.
      int earned = 0;
      foreach (DataTypes.Unlock unlock in Data.Unlock)
      {
        if (unlock.required <= CoinsCollected)
          ++earned;
      }

      int spent = 0;
      // Starting at 1 skips the first character and theme, which are always unlocked and cost
      // nothing.
      for (int i = 1; i < Data.Characters.Length; ++i)
      {
        if (CheckCharacterUnlocked(Data.Characters[i]))
          ++spent;
      }
      for (int i = 1; i < Data.Themes.Length; ++i)
      {
        if (CheckThemeUnlocked(Data.Themes[i]))
          ++spent;
      }

      // Clamped so the result is never negative.
      return Mathf.Max(0, earned - spent);
    }
  }

  public static int NextUnlockAmount
  {
    get
    {
      // Returns the first threshold in array order that is above the coins; once all are reached
      // it returns the last one.
      foreach (DataTypes.Unlock unlock in Data.Unlock)
      {
        if (unlock.required > CoinsCollected)
          return unlock.required;
      }
      return Data.Unlock[Data.Unlock.Length - 1].required;
    }
  }

  public static int PreviousUnlockAmount
  {
    get
    {
      // Keeps the last threshold in array order below the next one, or 0. With thresholds 100, 250
      // and 500 and 300 coins, next is 500 and previous is 250.
      int previous = 0;
      foreach (DataTypes.Unlock unlock in Data.Unlock)
      {
        if (unlock.required < NextUnlockAmount)
          previous = unlock.required;
      }
      return previous;
    }
  }

  public static bool CheckCharacterUnlocked(DCharacter character)
  {
    // The first character counts as unlocked with no pref at all.
    return character == Data.Characters[0] || GetPrefs<bool>("unlocked_character_" + character.id, false);
  }

  public static void SetCharacterUnlocked(DCharacter character)
  {
    // Writes only while the character is locked and a point is left. No counter changes, because
    // UnlockPoints recounts unlocked items to find the points spent.
    if (!CheckCharacterUnlocked(character) && UnlockPoints > 0)
      SetPrefs<bool>("unlocked_character_" + character.id, true);
  }

  public static bool CheckThemeUnlocked(DTheme theme)
  {
    return theme == Data.Themes[0] || GetPrefs<bool>("unlocked_theme_" + theme.id, false);
  }

  public static void SetThemeUnlocked(DTheme theme)
  {
    if (!CheckThemeUnlocked(theme) && UnlockPoints > 0)
      SetPrefs<bool>("unlocked_theme_" + theme.id, true);
  }

  #endregion

  #region Daily And Global

  public static int DailyChallengeSeed { get { return CALVAVEXAdServer.DailyChallengeSeed; } }
  public static int DailyEndlessSeed { get { return CALVAVEXAdServer.DailyEndlessSeed; } }
  public static float DailyTimeRemaining { get { return CALVAVEXAdServer.SecondsUntilNextDay; } }

  public static long GlobalDeaths { get { return CALVAVEXAdServer.GetTrackerTotal("TotalDeaths"); } }
  public static long GlobalBounces { get { return CALVAVEXAdServer.GetTrackerTotal("TotalBounces"); } }
  public static long GlobalDistance { get { return CALVAVEXAdServer.GetTrackerTotal("TotalDistance"); } }
  public static long GlobalPickups { get { return CALVAVEXAdServer.GetTrackerTotal("TotalPickups"); } }

  #endregion
}
