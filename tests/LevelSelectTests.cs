using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Locked parts of the level-select screen, opened through the example host.</summary>
public class LevelSelectTests
{
    [Fact]
    public void CommunityLevelsOpenWhenTheGlobalTotalsReachTheirCosts()
    {
        using (var game = CommunityLevels(shortBy: 1))
        {
            State s = game.Show();
            // While locked, each community level shows one progress text.
            Assert.Equal(Data.CommunityLevels.Length, Regex.Matches(s.Text, "unlockProgressText: ").Count);
            // A cost of 10,000 short by 1 reads 9,999/10,000.
            Assert.Contains("unlockProgressText: 9,999/10,000", s.Text);
            game.Do("tap CommunityLevelButton.OnClick", "wait 1.5");
            // A tap on a locked community level stays on the level select.
            Assert.Equal("LevelSelect", game.Show().Menu);
        }

        using (var game = CommunityLevels(shortBy: 0))
        {
            // With every total at its cost, no progress text is left.
            Assert.DoesNotContain("unlockProgressText", game.Show().Text);
            game.Do("tap CommunityLevelButton.OnClick", "wait 1.5");
            Assert.StartsWith("CommunitySetLevel ", game.Show().Level);
        }
    }

    [Fact]
    public void CrownLockedSetOpensWithEnoughCrownsOrByFollowing()
    {
        // Set 7 (levels 73 to 84) is the first that crowns unlock.
        DLevelSet set = Data.LevelSets[6];
        // 12 levels per set, so set index 6 starts at level 72 (0-based), shown as level 73.
        int cost = (int)set.unlockCost, firstLevel = 6 * 12;
        Assert.Equal(DLevelSet.eUnlockType.Crowns, set.unlockType);

        using (var game = SetLevels(crowns: cost - 1))
        {
            // One crown short of the cost.
            Assert.Equal((cost - 1) + "/" + cost, game.Show()["requiredLabel"]);
            Assert.Equal("LevelSelect", new State(game.Do("tap LevelSelectScreen.OnClickPlayLevel " + firstLevel, "wait 1.5", "show")).Menu);

            // The follow button unlocks the set without the crowns.
            State followed = new State(game.Do("tap LevelSetLockedPanel.OnPressedFollowTwitter", "wait 4.5", "show"));
            Assert.Null(followed["requiredLabel"]);
            // The level name ends with the 1-based number.
            Assert.EndsWith(" " + (firstLevel + 1), new State(game.Do("tap LevelSelectScreen.OnClickPlayLevel " + firstLevel, "wait 1.5", "show")).Level);
        }

        using (var game = SetLevels(crowns: cost))
        {
            Assert.Null(game.Show()["requiredLabel"]);
            Assert.EndsWith(" " + (firstLevel + 1), new State(game.Do("tap LevelSelectScreen.OnClickPlayLevel " + firstLevel, "wait 1.5", "show")).Level);
        }
    }

    /// <summary>The level-select screen with crowns (all three pickups) on the first levels, scrolled to set 6 as
    /// after playing its first level, so that set 7 beside it is in view.</summary>
    static Game SetLevels(int crowns)
    {
        // Each of the first crowns levels gets all three of its pickup keys set to 1.
        var pickups = Data.SetLevels.ToArray().Take(crowns).SelectMany(l => Enumerable.Range(0, 3).Select(i => ("set_pickup_" + i + "_" + l.id, "int", "1")));
        // last_played 60 is the first level of set index 5, which scrolls that set into view.
        var game = new Game(ModeSelectTests.PrefsFile(pickups, ("last_played", "int", (5 * 12).ToString())));
        game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickSetLevels", "wait 1.2");
        return game;
    }

    /// <summary>The level-select screen from a save with no community level played, dragged sideways to the community
    /// levels, with the server's global totals short of each community level's cost by the given amount.</summary>
    static Game CommunityLevels(long shortBy)
    {
        // A unique file, so tests do not share their totals.
        string totals = Path.Combine(Path.GetTempPath(), "omb-totals-" + Path.GetRandomFileName() + ".json");
        File.WriteAllText(totals, JsonSerializer.Serialize(new
        {
            TotalPickups = Data.CommunityLevels.Valley.unlockCost - shortBy,
            TotalDeaths = Data.CommunityLevels.CitySkyline.unlockCost - shortBy,
            TotalBounces = Data.CommunityLevels.DeepBlueSea.unlockCost - shortBy,
        }));
        var game = new Game(null, totals);
        game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickSetLevels", "wait 1.2");
        // Before the drags, no community level button is active.
        Assert.Equal("no active CommunityLevelButton", game.Do("tap CommunityLevelButton.OnClick"));
        // Seven drags from x 1100 to 100, each moving the view sideways.
        for (int drag = 0; drag < 7; drag++) game.Do("touch 1100 360", "move 100 360", "release");
        return game;
    }
}
