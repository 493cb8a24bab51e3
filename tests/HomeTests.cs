using Xunit;

public class HomeTests
{
    [Fact]
    public void TheLoaderSceneLoadsTheRunSceneAndOpensHome()
    {
        using var game = new Game();
        State home = new State(game.Booted);
        Assert.Equal("Home", home.Menu);
        Assert.Equal("none", home.Level);
        Assert.Equal("HOW TO PLAY", home["home_howToPlay"]);

        // A tap the host can't carry out is answered, and the host runs on.
        Assert.Equal("bad command: tap HomeScreen", game.Do("tap HomeScreen"));
        Assert.Equal("no active HomeScreen", game.Do("tap HomeScreen.OnClickPlay -1"));
        Assert.Equal("bad command: tap HomeScreen.OnClickPlay 99999999999", game.Do("tap HomeScreen.OnClickPlay 99999999999"));
        Assert.Equal("no method HomeScreen.SetScreenDirection", game.Do("tap HomeScreen.SetScreenDirection 1"));
        Assert.Equal("Home", game.Show().Menu);
    }

    [Fact]
    public void HomeOpensEachMenuAndTheBackKeyReturns()
    {
        using var game = new Game();
        foreach (var (button, menu, label) in new[] { ("OnClickPlay", "ModeSelect", "levelsCompleteText"), ("OnClickCustomise", "Customise", "coinsAmount"),
                                                      ("OnClickStats", "Stats", "globalDeaths"), ("OnClickSettings", "Settings", "settings_language") })
        {
            State s = new State(game.Do("tap HomeScreen." + button, "wait 1.2", "show"));
            Assert.Equal(menu, s.Menu);
            Assert.NotNull(s[label]);
            Assert.Equal("Home", new State(game.Do("key escape", "wait 1.2", "show")).Menu);
        }

        // A level deeper, the back key walks back one screen at a time.
        game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickSetLevels", "wait 1.2");
        Assert.Equal("LevelSelect", game.Show().Menu);
        Assert.Equal("ModeSelect", new State(game.Do("key escape", "wait 1.2", "show")).Menu);
        Assert.Equal("Home", new State(game.Do("key escape", "wait 1.2", "show")).Menu);
    }
}
