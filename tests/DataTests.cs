using Xunit;

public class DataTests
{
    [Fact]
    public void CopyColumnsFollowTheSheetAndTheLanguageIsSaved()
    {
        string path = Prefs.Fresh();
        // In DTranslation.eLanguage order: en, es, zh_CN, ja, ko, fr, de, it, pt_PT, ru, zh_TW.
        string[] names = { "English", "Español", "简化字", "日本語", "한국어", "Français", "Deutsch", "Italiano", "Português", "Русский", "傳統" };
        for (int i = 0; i < names.Length; ++i)
            Assert.Equal(names[i], Data.Copy.languages_languageNames.GetCopy((DTranslation.eLanguage)i));

        DTranslation.SetLanguage(DTranslation.eLanguage.ko);
        Prefs.Reload(path);
        Assert.Equal(DTranslation.eLanguage.ko, DTranslation.Language);
        Assert.Equal("한국어", Data.Copy.languages_languageNames.copy);
    }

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
        GameSettings.SetCharacterUnlocked(Data.Characters[1]);
        GameSettings.SetThemeUnlocked(Data.Themes[2]);
        Assert.Equal(1, GameSettings.UnlockPoints);
        GameSettings.SetCharacterUnlocked(Data.Characters[2]);
        GameSettings.SetThemeUnlocked(Data.Themes[1]);

        Prefs.Reload(path);
        Assert.Equal(0, GameSettings.UnlockPoints);
        Assert.True(GameSettings.CheckCharacterUnlocked(Data.Characters[2]));
        Assert.True(GameSettings.CheckThemeUnlocked(Data.Themes[2]));
        Assert.False(GameSettings.CheckThemeUnlocked(Data.Themes[1]));
        GameSettings.CoinsCollected = 21;
        Assert.Equal(1, GameSettings.UnlockPoints);
    }

    [Fact]
    public void CurvesDecodeFromSheetData()
    {
        var spin = Data.Curves.CoinSpin.GetCurve("ScaleX");
        Assert.Equal(0.9917355f, spin.Evaluate(0.4962476f), 4);
        Assert.Equal(0.9917355f, spin.Evaluate(1.4962476f), 4); // loops after its end

        // Between keys the decoded tangents shape it: 0.125 * 2.387419 + 0.5.
        Assert.Equal(0.7984f, Data.Curves.PulsingButton.GetCurve("Scale").Evaluate(0.5f), 3);

        var drawLine = Data.Curves.Tutorial.GetCurve("DrawLine");
        Assert.Equal(0.46528f, drawLine.Evaluate(0.6412611f), 4);
        Assert.Equal(1.008265f, drawLine.Evaluate(5f), 4); // held at its last key
    }
}
