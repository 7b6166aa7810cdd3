/*
 * Enters level 1 from the main menu through Level, which presses Return on START and waits the
 * given seconds. Each test then presses Escape and reads MainManagerScript.isGamePaused and the
 * navigation view. MovedWithD holds D for 0.3 s and returns how far the plane moved, which shows
 * whether the plane still takes input. Escape is checked inside and outside a level, right after a
 * pause and after a game over.
 */
using UnityEngine;
using Xunit;

/// <summary>The pause menu in a level: pause and resume, its choices, and when Escape pauses.</summary>
public class PauseTests
{
    /// <summary>A new game from the main menu, waited into level 1 for the given seconds.</summary>
    static void Level(float seconds)
    {
        Game.Menu();
        Game.Press("Return");
        Game.Wait(seconds);
    }

    static bool Paused { get { return MainManagerScript.Instance.isGamePaused; } }

    static currentView View { get { return NavigationManagerScript.Instance.MyCurrentView; } }

    static float MovedWithD()
    {
        float x = PlayerScript.Instance.transform.localPosition.x;
        Game.Do("down D");
        Game.Wait(0.3f);
        Game.Do("up D");
        // Positive when the plane moved right, 0 when the input was ignored.
        return PlayerScript.Instance.transform.localPosition.x - x;
    }

    [Fact]
    public void EscapePausesThePlaneAndEscapeAgainResumes()
    {
        // By 6.5 s the plane can be steered, so MovedWithD moves it once the game resumes.
        Level(6.5f);
        Game.Press("Escape");
        Game.Wait(0.6f);
        Assert.True(Paused);
        Assert.True(Game.Shows("label PauseQuitLabel: QUIT GAME"));
        Assert.True(Game.Shows(": PauseMenuMusic"));
        Assert.Equal(0f, MovedWithD());

        Game.Press("Escape");
        Assert.False(Paused);
        Assert.True(Game.Shows(": DayLevelMusic"));
        Assert.True(MovedWithD() > 0f);
    }

    [Fact]
    public void SettingsOpenFromThePauseMenuAndBackReturnsToIt()
    {
        Level(1.6f);
        Game.Press("Escape");
        Game.Wait(0.9f);
        Game.Press("DownArrow");
        Game.Wait(0.35f);
        Game.Press("DownArrow");
        Game.Wait(0.35f);
        // The selector follows the choice to SETTINGS.
        Assert.Equal(GameObject.Find("PauseSettingsButton").transform.localPosition.y - 6, GameObject.Find("PauseSelector").transform.localPosition.y);
        // Return on SETTINGS opens the settings view; an Escape there keeps the game paused.
        Game.Press("Return");
        Game.Wait(1.1f);
        Assert.Equal(currentView.SettingView, View);
        Game.Press("Escape");
        Assert.True(Paused);

        Game.Click("SettingsBackButton");
        Game.Wait(1.1f);
        Assert.Equal(currentView.PauseView, View);
        Assert.True(Game.Shows("label PauseQuitLabel: QUIT GAME"));
    }

    [Fact]
    public void ExitToMenuLeavesTheLevelAndANewGameStartsAtLevelOne()
    {
        Level(1.6f);
        // Money set to 50 here; the new game's label at 0 shows it was not kept.
        ScoreManagerScript.Instance.Currency = 50;
        Game.Press("Escape");
        Game.Wait(0.9f);
        Game.Click("PauseExitToMenuButton");
        Game.Wait(1.2f);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Equal(currentView.MainView, View);
        Assert.False(Paused);

        Game.Press("Return");
        Game.Wait(1.2f);
        Assert.Equal("Level1Dag", Application.loadedLevelName);
        Assert.Equal(1, MainManagerScript.Instance.CurrentLevel);
        Assert.True(Game.Shows("label ScoreLabel: $ . 0"));
    }

    [Fact]
    public void EscapeWithinHalfASecondOfPausingDoesNotResume()
    {
        Level(1.6f);
        Game.Press("Escape");
        Game.Wait(0.3f);
        // This Escape comes 0.3 s after pausing, under half a second, so the game stays paused.
        Game.Press("Escape");
        Assert.True(Paused);
    }

    [Fact]
    public void EscapeOnTheMainMenuDoesNotPause()
    {
        Game.Menu();
        Game.Press("Escape");
        Game.Wait(0.6f);
        Assert.False(Paused);
        Assert.Equal(currentView.MainView, View);
    }

    [Fact]
    public void EscapeAfterThePlaneIsShotDownDoesNotPause()
    {
        Level(1.6f);
        // After SetGameOver, Escape neither pauses nor opens a view: the current view is None.
        MainManagerScript.Instance.SetGameOver();
        Game.Press("Escape");
        Assert.False(Paused);
        Assert.Equal(currentView.None, View);
    }
}
