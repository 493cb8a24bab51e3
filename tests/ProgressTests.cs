using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SetLevelsUnlockByCompletedNeighboursAndBySetCrowns()
    {
        Prefs.Fresh();
        Assert.True(ScoreManager.IsLevelUnlocked(0, 0));
        Assert.False(ScoreManager.IsLevelUnlocked(1, 0));

        ScoreManager.SetLevelCompleted(Data.SetLevels[0].id);
        Assert.True(ScoreManager.IsLevelUnlocked(1, 0));
        Assert.False(ScoreManager.IsLevelUnlocked(2, 0));

        // Past the first few, a level opens when either of the two before it is done.
        ScoreManager.SetLevelCompleted(Data.SetLevels[3].id);
        Assert.True(ScoreManager.IsLevelUnlocked(5, 0));
        Assert.False(ScoreManager.IsLevelUnlocked(6, 0));

        // Set 7 (levels 72..83) opens at 10 crowns whatever is completed, or by a follow.
        ScoreManager.SetLevelCompleted(Data.SetLevels[71].id);
        Assert.False(ScoreManager.IsLevelUnlocked(72, 9));
        Assert.True(ScoreManager.IsLevelUnlocked(72, 10));
        Data.LevelSets[6].WasUnlockedViaTwitter = true;
        Assert.True(ScoreManager.IsLevelUnlocked(72, 0));
        Assert.False(ScoreManager.IsLevelUnlocked(84, 24));
    }

    [Fact]
    public void BestTimeKeepsTheFastestAndBestDistanceTheFurthest()
    {
        string path = Prefs.Fresh();
        string level = Data.SetLevels[0].id;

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
    public void PickupsAndDeathPointsSurviveAReload()
    {
        string path = Prefs.Fresh();
        ScoreManager.LoadMarathonPickups();
        ScoreManager.PickupCollected(0, 1);
        ScoreManager.PickupCollected(0, 4);
        ScoreManager.PickupCollected(1, 2);
        DeathPointManager.LoadMarathonDeaths();
        DeathPointManager.PlayerDied(4, new Vector2(1.5f, -2f));
        DeathPointManager.PlayerDied(4, new Vector2(0.25f, 3f));

        Prefs.Reload(path);
        ScoreManager.LoadMarathonPickups();
        DeathPointManager.LoadMarathonDeaths();
        var pickups = ScoreManager.GetCurrentPickupPoints();
        Assert.Equal(2, pickups.Count);
        Assert.Equal(5, pickups[0]);
        Assert.Equal(2, pickups[1]);
        var deaths = DeathPointManager.GetCurrentDeathPoints();
        Assert.Equal(new[] { 4 }, deaths.Keys);
        Assert.Equal(new[] { 1.5f, -2f, 0.25f, 3f }, deaths[4].SelectMany(d => new[] { d.localPos.x, d.localPos.y }));

        ScoreManager.ClearMarathonPickups();
        DeathPointManager.ClearMarathonDeaths();
        Prefs.Reload(path);
        ScoreManager.LoadMarathonPickups();
        DeathPointManager.LoadMarathonDeaths();
        Assert.Empty(ScoreManager.GetCurrentPickupPoints());
        Assert.Empty(DeathPointManager.GetCurrentDeathPoints());
    }
}
