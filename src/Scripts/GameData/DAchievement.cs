/// <summary>
/// Keeps one achievement's progress in prefs under "achievement_" plus its id; the achievement
/// counts as unlocked once progress reaches valueToUnlock. SetAchievementValue raises progress only
/// upward unless forced, and reports the unlock only when it crosses the threshold while connected.
/// IncrementAchievement adds steps and, when connected, forwards both the increment and any unlock.
/// </summary>
public class DAchievement
{
    public string id;
    public string idGooglePlay;
    public string idApple;
    public int valueToUnlock;

    // Progress is kept on the device; the play services only hear of it while connected.
    int Progress
    {
        get { return GameSettings.GetPrefs<int>("achievement_" + id, 0); }
        set { GameSettings.SetPrefs<int>("achievement_" + id, value); }
    }

    bool IsUnlocked { get { return Progress >= valueToUnlock; } }

    static bool IsConnected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

    public void SetAchievementValue(int value, bool force)
    {
        // Without force, a lower or equal value is ignored; for example, with progress at 5, a
        // value of 3 changes nothing.
        if (!force && value <= Progress)
            return;

        bool wasUnlocked = IsUnlocked;
        Progress = value;

        if (!wasUnlocked && IsUnlocked && IsConnected)
            GooglePlayManager.Instance.UnlockAchievementById(idGooglePlay);
    }

    public void UnlockAchievement()
    {
        SetAchievementValue(valueToUnlock, false);
    }

    public void IncrementAchievement(int steps)
    {
        // Once unlocked, increments stop, so stored progress stays at the value that crossed the
        // threshold.
        if (IsUnlocked)
            return;

        Progress += steps;

        if (!IsConnected)
            return;

        GooglePlayManager.Instance.IncrementAchievementById(idGooglePlay, steps);
        if (IsUnlocked)
            GooglePlayManager.Instance.UnlockAchievementById(idGooglePlay);
    }
}
