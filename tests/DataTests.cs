/*
 * Checks in-process game data: collected coins turn into unlock points that unlocks spend and
 * prefs keep, curve sheet data decodes and writes back unchanged under a decimal-comma culture,
 * and clearing daily pickups removes every stored slot.
 */
using System.Globalization;
using Xunit;

public class DataTests
{
    [Fact]
    public void CoinsEarnUnlockPointsAndEachUnlockSpendsOne()
    {
        string path = Prefs.Fresh();
        Assert.Equal(0, GameSettings.UnlockPoints);
        Assert.Equal(3, GameSettings.NextUnlockAmount);
        Assert.True(GameSettings.CheckCharacterUnlocked(Data.Characters[0]));
        Assert.True(GameSettings.CheckThemeUnlocked(Data.Themes[0]));

        GameSettings.CoinsCollected = 12; // thresholds 3, 6 and 12 reached
        Assert.Equal(3, GameSettings.UnlockPoints);
        Assert.Equal(12, GameSettings.PreviousUnlockAmount);
        Assert.Equal(21, GameSettings.NextUnlockAmount);

        GameSettings.SetCharacterUnlocked(Data.Characters[1]);
        // Unlocking the same character again spends nothing, so three points less two unlocks
        // leave the one asserted below.
        GameSettings.SetCharacterUnlocked(Data.Characters[1]);
        GameSettings.SetThemeUnlocked(Data.Themes[2]);
        Assert.Equal(1, GameSettings.UnlockPoints);
        // The character takes the last point, and the theme finds none and stays locked, as the
        // reload shows.
        GameSettings.SetCharacterUnlocked(Data.Characters[2]);
        GameSettings.SetThemeUnlocked(Data.Themes[1]);

        // Reloading from the saved path shows the spends and unlocks persisted.
        Prefs.Reload(path);
        Assert.Equal(0, GameSettings.UnlockPoints);
        Assert.True(GameSettings.CheckCharacterUnlocked(Data.Characters[2]));
        Assert.True(GameSettings.CheckThemeUnlocked(Data.Themes[2]));
        Assert.False(GameSettings.CheckThemeUnlocked(Data.Themes[1]));
        // Reaching the next threshold of 21 yields one new point.
        GameSettings.CoinsCollected = 21;
        Assert.Equal(1, GameSettings.UnlockPoints);
    }

    [Fact]
    public void CurvesDecodeFromSheetData()
    {
        // Between keys the decoded tangents shape it: 0.125 * 2.387419 + 0.5.
        Assert.Equal(0.7984f, Data.Curves.PulsingButton.GetCurve("Scale").Evaluate(0.5f), 3);

        // The same on a device whose numbers take a decimal comma, and written back as read.
        string data = Data.Curves.PulsingButton.data;
        // The current culture is restored in finally, even when an assertion throws, so later
        // tests parse numbers as before.
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var curve = new DataTypes.Curves("PulsingButton", new[] { "Scale" }, 0.75f, 1, 0f, data);
            Assert.Equal(0.7984f, curve.GetCurve("Scale").Evaluate(0.5f), 3);
            Assert.Equal(data, curve.data);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void ClearingPickupsDeletesEveryStoredSlot()
    {
        Prefs.Fresh();
        ScoreManager.LoadDailyPickups();
        ScoreManager.PickupCollected(3, 1); // stored in slot 3, slot 0 empty
        // Clearing must reach slots past the empty one, or the reload would bring slot 3 back.
        ScoreManager.ClearDailyPickups();
        ScoreManager.LoadDailyPickups();
        Assert.Empty(ScoreManager.GetCurrentPickupPoints());
    }
}
