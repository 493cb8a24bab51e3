/*
 * Plays the settings screen through the game host. The first test uses two sessions on one prefs
 * file to check that sound, music and language choices and an unpaid remove-ads attempt carry
 * over. The second test resets the data and checks the counters on the mode-select and customise
 * screens.
 */
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SoundMusicAndLanguageAreKeptAndRemovingAdsStaysUnpaid()
    {
        string prefs;
        using (var game = new Game())
        {
            // The path is kept so that the second session reopens the same file.
            prefs = game.PrefsPath;
            State s = new State(game.Do("tap HomeScreen.OnClickSettings", "wait 1.2", "show"));
            Assert.Equal("LANGUAGE", s["settings_language"]);
            // Each toggle starts from on, so both are off when the session ends.
            game.Do("tap SoundMusicToggle.ToggleSound", "tap SoundMusicToggle.ToggleMusic 1");
            // Language index 6 switches the labels to German, and the language screen returns to
            // Settings.
            s = new State(game.Do("tap SettingsScreen.OnClickLanguages", "wait 1.2", "tap LanguageScreen.OnLanguageClick 6", "wait 1.2", "show"));
            Assert.Equal(("Settings", "SPRACHE"), (s.Menu, s["settings_language"]));

            // The store answers unpaid, so ads stay and the next tap asks the store again.
            game.Do("tap SettingsScreen.OnClickRemoveAds", "wait 0.1", "tap SettingsScreen.OnClickRemoveAds", "wait 0.1");
            // Each of the two taps opens its own purchase sheet, which shows that the first
            // refusal does not block a retry. Neither tap logs a success.
            string errors = Player.WaitFor(game, "Purchase failed", 2);
            Assert.Equal(2, Player.Count(errors, "[Billing] purchase sheet"));
            Assert.DoesNotContain("Purchase successful", errors);
        }

        using (var game = new Game(prefs))
        {
            State s = new State(game.Do("tap HomeScreen.OnClickSettings", "wait 1.2", "show"));
            // The German label carries over to the new session, and RemoveAds is stored as "0".
            Assert.Equal("WERBUNG AUSBLENDEN", s["settings_removeAds"]);
            Assert.Equal("0", Player.Pref(game, "RemoveAds"));

            // Sound and music were left off: each toggle now turns them on.
            game.Do("tap SoundMusicToggle.ToggleSound", "tap SoundMusicToggle.ToggleMusic 1");
            // Waiting for the music event also collects the SFX event logged before it, and both
            // report On.
            string errors = Player.WaitFor(game, "[Analytics] Music ");
            Assert.Contains("[Analytics] SFX value=0 category= action= label=On", errors);
            Assert.Contains("[Analytics] Music value=0 category= action= label=On", errors);
        }
    }

    [Fact]
    public void ResettingTheDataClearsProgressCoinsAndUnlocks()
    {
        // The prefs start with 5 completed levels, 12 coins, an unlocked character and a chosen
        // character.
        using var game = new Game(Player.Prefs(5, ("coins", 12), ("unlocked_character_Ball", 1), ("character", 1)));
        game.Do("tap HomeScreen.OnClickPlay", "wait 1.2");
        Assert.Equal("5/120", game.Show()["levelsCompleteText"]);

        // The escape after ResetGameData leaves settings, and escape takes the player back to the
        // home screen before Play is tapped.
        game.Do("key escape", "wait 1.2", "tap HomeScreen.OnClickSettings", "wait 1.2", "tap SettingsScreen.ResetGameData", "key escape", "wait 1.2");
        State s = new State(game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "show"));
        // After the reset, the level count, the marathon lock counter, the customise counter, the
        // unlock points and the character pref all read as empty or zero.
        Assert.Equal(("0/120", "0/5"), (s["levelsCompleteText"], s["marathonLockedText"]));
        s = new State(game.Do("key escape", "wait 1.2", "tap HomeScreen.OnClickCustomise", "wait 1.2", "show"));
        Assert.Equal("0/3", s["nextUnlockCounter"]);
        Assert.Null(s["unlockPointsCount"]);
        Assert.Null(Player.Pref(game, "character"));
    }
}
