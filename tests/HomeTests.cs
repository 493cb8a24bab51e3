/*
 * Tests the home screen: booting into Home with its labels, the host's replies to taps it cannot
 * carry out, and opening each menu and returning with the back key. The last test checks UITweener
 * flip behaviour by setting private fields through reflection and stepping frames by hand.
 */
using System.Reflection;
using UnityEngine;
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
        // Here the named method exists, but with this argument the reply says no active
        // HomeScreen.
        Assert.Equal("no active HomeScreen", game.Do("tap HomeScreen.OnClickPlay -1"));
        // An argument this large gets the same bad-command reply as a tap with no method.
        Assert.Equal("bad command: tap HomeScreen.OnClickPlay 99999999999", game.Do("tap HomeScreen.OnClickPlay 99999999999"));
        Assert.Equal("no method HomeScreen.SetScreenDirection", game.Do("tap HomeScreen.SetScreenDirection 1"));
        // None of the failed taps moved the game off Home.
        Assert.Equal("Home", game.Show().Menu);
    }

    [Fact]
    public void HomeOpensEachMenuAndTheBackKeyReturns()
    {
        using var game = new Game();
        // Each entry holds a home button, the menu it should open and a label that must appear
        // there.
        foreach (var (button, menu, label) in new[] { ("OnClickPlay", "ModeSelect", "levelsCompleteText"), ("OnClickCustomise", "Customise", "coinsAmount"),
                                                      ("OnClickStats", "Stats", "globalDeaths"), ("OnClickSettings", "Settings", "settings_language") })
        {
            State s = new State(game.Do("tap HomeScreen." + button, "wait 1.2", "show"));
            Assert.Equal(menu, s.Menu);
            Assert.NotNull(s[label]);
            // Going back to Home every time means each button is tapped from the same starting
            // screen.
            Assert.Equal("Home", new State(game.Do("key escape", "wait 1.2", "show")).Menu);
        }

        // A level deeper, the back key walks back one screen at a time.
        game.Do("tap HomeScreen.OnClickPlay", "wait 1.2", "tap ModeSelectScreen.OnClickSetLevels", "wait 1.2");
        Assert.Equal("LevelSelect", game.Show().Menu);
        Assert.Equal("ModeSelect", new State(game.Do("key escape", "wait 1.2", "show")).Menu);
        Assert.Equal("Home", new State(game.Do("key escape", "wait 1.2", "show")).Menu);
    }

    [Fact]
    public void ATweenSetToFlipPlaysItsOtherWayFromItsStart()
    {
        // Reset gives the tween test a scene free of objects from earlier tests.
        UnityHost.Reset();
        var target = (RectTransform)new GameObject("Panel", typeof(RectTransform), typeof(CanvasGroup)).transform;
        var fade = new UITweener_CanvasGroup();
        var slide = new UITweener_Position();
        var grow = new UITweener_Scale(); // from 2 to 1
        const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
        // With flipReverse set, a forward Begin plays the tween the other way.
        foreach (UITweener tween in new UITweener[] { fade, slide, grow }) typeof(UITweener).GetField("flipReverse", field).SetValue(tween, true);
        // Screen transition is turned off for the slide and the scale, and the slide is given a
        // 100-unit sideways offset.
        typeof(UITweener_Position).GetField("isScreenTransition", field).SetValue(slide, false);
        typeof(UITweener_Scale).GetField("isScreenTransition", field).SetValue(grow, false);
        typeof(UITweener_Position).GetField("offset", field).SetValue(slide, new Vector2(100, 0));
        // Each tween is given the target before Begin.
        fade.Init(target);
        slide.Init(target);
        grow.Init(target);

        // Begun forward, all play backward: the fade from full, the slide back to where the panel stands, the scale to 2.
        fade.Begin();
        slide.Begin();
        grow.Begin();
        // Right after Begin the flipped fade stands at full alpha, its reverse starting point.
        Assert.Equal(1f, target.GetComponent<CanvasGroup>().alpha);
        // The loop advances the host one frame and then calls each tween's Update itself, since
        // the tweens were made with new rather than added to an object.
        for (int i = 0; i < 60; i++) { UnityHost.Step(); fade.Update(); slide.Update(); grow.Update(); }
        Assert.Equal((0f, Vector2.zero, 2f), (target.GetComponent<CanvasGroup>().alpha, target.anchoredPosition, target.localScale.x));
    }
}
