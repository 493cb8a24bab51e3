/*
 * Checks ScoreManager's saved progress by calling it directly, with no game host. Each test first
 * points PlayerPrefs at a new temp file through Prefs.Fresh. Tests that check what was saved then
 * call Prefs.Reload with the same path before reading values back.
 */
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SetLevelsUnlockByCompletedNeighboursAndBySetCrowns()
    {
        // On an empty prefs file, level 0 of set 0 is open and level 1 is not.
        Prefs.Fresh();
        Assert.True(ScoreManager.IsLevelUnlocked(0, 0));
        Assert.False(ScoreManager.IsLevelUnlocked(1, 0));

        // One completion reaches only one level ahead here: level 1 opens, and level 2 stays shut.
        ScoreManager.SetLevelCompleted(Data.SetLevels[0].id);
        Assert.True(ScoreManager.IsLevelUnlocked(1, 0));
        Assert.False(ScoreManager.IsLevelUnlocked(2, 0));

        // Past the first few, a level opens when either of the two before it is done.
        ScoreManager.SetLevelCompleted(Data.SetLevels[3].id);
        // Level 4 was never completed, so level 5 opens through level 3, two before it. Level 6 is
        // three past level 3, so it stays shut.
        Assert.True(ScoreManager.IsLevelUnlocked(5, 0));
        Assert.False(ScoreManager.IsLevelUnlocked(6, 0));
    }

    [Fact]
    public void BestTimeKeepsTheFastestAndBestDistanceTheFurthest()
    {
        string path = Prefs.Fresh();
        string level = Data.SetLevels[0].id;

        // The setter returns true only when the value is stored. For time, 30 is stored, slower 40
        // is refused, and 20 beats 30. For distance the larger value wins: 5 is kept and 3 is
        // refused.
        Assert.True(ScoreManager.SetTimeForSetLevel(level, 30f));
        Assert.False(ScoreManager.SetTimeForSetLevel(level, 40f));
        Assert.True(ScoreManager.SetTimeForSetLevel(level, 20f));
        Assert.True(ScoreManager.SetDistanceForSetLevel(level, 5f));
        Assert.False(ScoreManager.SetDistanceForSetLevel(level, 3f));

        Prefs.Reload(path);
        Assert.Equal(20f, ScoreManager.GetTimeForSetLevel(level));
        Assert.Equal(5f, ScoreManager.GetDistanceForSetLevel(level));
    }

    [Fact]
    public void MarathonPickupsSurviveAReloadUntilCleared()
    {
        string path = Prefs.Fresh();
        ScoreManager.LoadMarathonPickups();
        // Both collections at index 0 add up to 5 after the reload, so repeats on one index are
        // summed, not replaced. The two indices give Count 2.
        ScoreManager.PickupCollected(0, 1);
        ScoreManager.PickupCollected(0, 4);
        ScoreManager.PickupCollected(1, 2);

        Prefs.Reload(path);
        ScoreManager.LoadMarathonPickups();
        var pickups = ScoreManager.GetCurrentPickupPoints();
        Assert.Equal(2, pickups.Count);
        Assert.Equal(5, pickups[0]);
        Assert.Equal(2, pickups[1]);

        // Clearing reaches the file, so a later load finds no pickups.
        ScoreManager.ClearMarathonPickups();
        Prefs.Reload(path);
        ScoreManager.LoadMarathonPickups();
        Assert.Empty(ScoreManager.GetCurrentPickupPoints());
    }
}
