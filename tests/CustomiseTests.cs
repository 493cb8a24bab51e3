using Xunit;

public class CustomiseTests
{
    [Fact]
    public void AVideosCoinsGiveUnlockPointsThatUnlockTheChosenCharacterAndTheme()
    {
        // Kept outside the first game so the second can open the same prefs file, as the same
        // device would.
        string prefs;
        using (var game = new Game())
        {
            prefs = game.PrefsPath;
            State s = new State(game.Do("tap HomeScreen.OnClickCustomise", "wait 1.2", "show"));
            Assert.Equal("20", s["coinsAmount"]);   // a video offered for 20 coins
            Assert.Equal("0/3", s["nextUnlockCounter"]);
            Assert.Null(s["unlockPointsCount"]);

            // Buttons: the characters (Smiley, Ball, ...), then the themes.
            game.Do("tap CustomiseButton.OnClick 1", "wait 1");
            Assert.Null(Player.Pref(game, "character"));   // locked, and no point to unlock it

            s = new State(game.Do("tap CustomiseScreen.OnClickEarnCoins", "wait 1", "show"));
            // Twenty coins pass the thresholds 3, 6 and 12, so three points are earned and the
            // next point comes at 21.
            Assert.Equal("20/21", s["nextUnlockCounter"]);
            Assert.Equal("3", s["unlockPointsCount"]);

            // Button 1 unlocks the character and button 14 a theme, one point each: 3 - 2 = 1.
            s = new State(game.Do("tap CustomiseButton.OnClick 1", "wait 1", "tap CustomiseButton.OnClick 14", "wait 1", "show"));
            Assert.Equal(("1", "1"), (Player.Pref(game, "character"), Player.Pref(game, "theme")));
            Assert.Equal("1", s["unlockPointsCount"]);

            // Going back to the first and again to the unlocked one spends nothing.
            s = new State(game.Do("tap CustomiseButton.OnClick 0", "wait 1", "tap CustomiseButton.OnClick 1", "wait 1", "show"));
            Assert.Equal("1", Player.Pref(game, "character"));
            Assert.Equal("1", s["unlockPointsCount"]);
        }

        // On the same device, the coins, unlocks and choices stand, and no video is offered again so soon.
        using (var game = new Game(prefs))
        {
            State s = new State(game.Do("tap HomeScreen.OnClickCustomise", "wait 1.2", "show"));
            // Null means the label is absent, so no coin video is offered.
            Assert.Null(s["coinsAmount"]);
            Assert.Equal("20/21", s["nextUnlockCounter"]);
            Assert.Equal("1", s["unlockPointsCount"]);
            Assert.Equal(("1", "1"), (Player.Pref(game, "character"), Player.Pref(game, "theme")));
        }
    }
}
