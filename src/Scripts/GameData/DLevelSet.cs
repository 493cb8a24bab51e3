/// <summary>
/// Level set record with type, unlock rule and cost, plus per-channel follow unlock flags; each of
/// the Twitter, Facebook and Youtube prefs holds at most one set id, so only one set can be
/// unlocked per channel.
/// </summary>
public class DLevelSet
{
    public enum eSetType
    {
        Normal,
        Hard,
        Community,
    }

    public enum eUnlockType
    {
        LevelsComplete,
        Crowns,
        Community,
    }

    public string id;
    public eSetType setType;
    public eUnlockType unlockType;
    public long unlockCost;

    /// <summary>
    /// True when any set holds the Twitter unlock, not necessarily this one.
    /// </summary>
    public bool IsAnyUnlockedViaTwitter { get { return GameSettings.GetPrefs<string>("Follow_UnlockedTwitter", string.Empty) != string.Empty; } }

    public bool WasUnlockedViaTwitter
    {
        get
        {
            return GameSettings.GetPrefs<string>("Follow_UnlockedTwitter", string.Empty) == id;
        }

        set
        {
            // Setting true stores this id, replacing any other holder; setting false clears the
            // pref only when this set is the holder. Example: if set A holds it, B = false does
            // nothing, while A = false clears it.
            if (value || WasUnlockedViaTwitter)
                GameSettings.SetPrefs("Follow_UnlockedTwitter", value ? id : string.Empty);
        }
    }

    public bool IsAnyUnlockedViaFacebook { get { return GameSettings.GetPrefs<string>("Follow_UnlockedFacebook", string.Empty) != string.Empty; } }

    public bool WasUnlockedViaFacebook
    {
        get
        {
            return GameSettings.GetPrefs<string>("Follow_UnlockedFacebook", string.Empty) == id;
        }

        set
        {
            if (value || WasUnlockedViaFacebook)
                GameSettings.SetPrefs("Follow_UnlockedFacebook", value ? id : string.Empty);
        }
    }

    public bool IsAnyUnlockedViaYoutube { get { return GameSettings.GetPrefs<string>("Follow_UnlockedYoutube", string.Empty) != string.Empty; } }

    public bool WasUnlockedViaYoutube
    {
        get
        {
            return GameSettings.GetPrefs<string>("Follow_UnlockedYoutube", string.Empty) == id;
        }

        set
        {
            if (value || WasUnlockedViaYoutube)
                GameSettings.SetPrefs("Follow_UnlockedYoutube", value ? id : string.Empty);
        }
    }
}
