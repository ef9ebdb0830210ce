/*
 * Drives the menu scenes: the main menu's buttons, the idle switches between MainMenu and Intro,
 * and the StoryLoading bar with its text and Space shortcut. It also checks the Escape key, which
 * loads the pause menu on top of Level1 and unloads it again. Host.Scenes reports the scenes
 * currently loaded, in order, and Game.Scene the active one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuButtonsOpenPanelsStartTheGameAndQuit()
    {
        Game.Start("MainMenu");
        LoadNextScene menu = Game.Find("Menu").GetComponent<LoadNextScene>();
        // The panel methods are called by their own names. Each pair is expected to open and then
        // close the Credits and About objects.
        menu.creditgoesto();
        menu.aboutpage();
        Assert.True(Game.Find("Credits").activeSelf && Game.Find("About").activeSelf);
        menu.back();
        menu.aboutpageclose();
        Assert.False(Game.Find("Credits").activeSelf || Game.Find("About").activeSelf);
        menu.StartGame();
        Host.Frame();
        Assert.Equal("StoryLoading", Game.Scene);
        menu.QuitGame();
        // QuitGame is observed through the host's quit flag.
        Assert.True(Host.quit);
    }

    [Theory]
    [InlineData("MainMenu", 40f, "Intro")]
    [InlineData("Intro", 5f, "MainMenu")]
    public void IdleMenuReturnsToIntroAndIntroLoadsBuildIndexOne(string scene, float delay, string next)
    {
        Game.Start(scene);
        // Running to 0.1 s before the delay and then 0.2 s more brackets the switch. For MainMenu
        // that means nothing by 39.9 s and Intro by 40.1 s.
        Host.Run(delay - 0.1f);
        Assert.Empty(Game.Loads);
        Host.Run(0.2f);
        Assert.Equal(next, Game.Scene);
    }

    [Fact]
    public void LoadingBarFillsTextChangesAfterFiveSecondsAndSpaceCompletesAtOnce()
    {
        Game.Start("StoryLoading");
        Slider bar = Game.Find("Slider").GetComponent<Slider>();
        Text text = Game.Find("Text").GetComponent<Text>();
        Host.Frame();
        while (text.text == "Collecting resources...")
        {
            Host.Frame();
        }
        // The text changes at the first frame the bar passes about 5 s of a 90 s fill. At that
        // point bar.value is about 5 / 90, or 0.056, hence the value times 90 lies between 4.99
        // and 5.03.
        Assert.InRange(bar.value * 90f, 4.99f, 5.03f);
        Input.Press("Space");
        Host.Frame();
        Assert.Equal(1f, bar.value);
        Assert.Equal("Resources collected!", text.text);
        // Once the bar is full the load waits 1 s: none by 0.96 s, Level1 by 1.0 s.
        Host.Run(0.96f);
        Assert.Empty(Game.Loads);
        Host.Run(0.04f);
        Assert.Equal("Level1", Game.Scene);
    }

    [Fact]
    public void LoadingLoadsLevel1ByItselfOnceTheBarIsFull()
    {
        Game.Start("StoryLoading");
        // The 400 s cap stops the loop if no load ever comes. The load must come after 91 s, just
        // past the 90 s fill.
        while (Game.Loads.Count == 0 && Time.time < 400f)
        {
            Host.Frame();
        }
        Assert.Equal("Level1", Game.Scene);
        Assert.True(Time.time > 91f);
    }

    [Fact]
    public void EscapeLoadsThePauseMenuAndEscapeAgainUnloadsIt()
    {
        Game.Start("Level1");
        Input.Press("Escape");
        Host.Frame();
        Assert.Equal(new[] { "Level1", "PauseMenu" }, Host.Scenes());
        Input.Press("Escape");
        Host.Frame();
        Assert.Equal(new[] { "Level1" }, Host.Scenes());
        Input.Press("Escape");
        Host.Frame();
        // A third Escape must add the pause menu again, so the toggle repeats and does not work
        // only once.
        Assert.Equal(new[] { "Level1", "PauseMenu" }, Host.Scenes());
    }
}
