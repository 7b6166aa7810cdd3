/*
 * Opens one main-menu screen through the Open helper, which starts a run via Game.Menu, steps
 * DownArrow that many times and presses Return: 1 for settings, 2 for controls, 3 for credits. A
 * second Open with keepFiles restarts on the same saved prefs, which is how the tests check that
 * volumes and key bindings are kept. Hovered reports which Controls button the keyboard selection
 * is on. Step waits 0.25 s after each key before the next one is pressed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The settings, controls and credits screens, reached from the main menu.</summary>
public class MenuTests
{
    /// <summary>A new run with the intro already seen (as after a game), then Return on the main
    /// menu's choice that many steps below START.</summary>
    static void Open(int downs, bool keepFiles = false)
    {
        Game.Menu(keepFiles);
        for (int i = 0; i < downs; i++) { Game.Press("DownArrow"); Game.Wait(0.3f); }
        Game.Press("Return");
        Game.Wait(1.5f);
    }

    static currentView View { get { return NavigationManagerScript.Instance.MyCurrentView; } }

    static string Hovered()
    {
        // Takes the first Controls-named button in the Hover state, or null when none is hovered,
        // as when the screen has just opened.
        UIButton b = Object.FindObjectsOfType<UIButton>().FirstOrDefault(x => x.name.StartsWith("Controls") && x.state == UIButtonColor.State.Hover);
        return b == null ? null : b.name;
    }

    static void Step(string key) { Game.Press(key); Game.Wait(0.25f); }

    [Fact]
    public void Settings_StepVolumesApplyAResolutionAndKeepTheVolumes()
    {
        Open(1);
        // Two Returns 0.4 s apart leave the music at 10%; one click on the sound button then reads
        // 0%.
        Game.Press("Return");
        Game.Wait(0.4f);
        Game.Press("Return");
        Assert.Equal("10%", Game.Text("SettingsMusicValue"));
        Game.Click("SettingsSoundButton");
        Game.Click("SettingsApplyButton");
        // The first Apply, before any resolution change, leaves the width at 1920; one step each
        // on resolution and fullscreen then applies 1366 x 768 windowed.
        Assert.Equal(1920, Screen.width);
        Game.Click("SettingsResolutionButton");
        Game.Click("SettingsFullscreenButton");
        Game.Click("SettingsApplyButton");
        Assert.Equal("0%", Game.Text("SettingsSoundValue"));
        Assert.Equal("1366 x 768 Off", Game.Text("SettingsResolutionValue") + " " + Game.Text("SettingsFullscreenValue"));
        Assert.Equal(new[] { 1366, 768 }, new[] { Screen.width, Screen.height });
        Assert.False(Screen.fullScreen);
        Game.Press("Escape");
        Game.Wait(1.2f);
        Assert.Equal(currentView.MainView, View);

        // Reopening with kept files shows the volumes were saved: music 10%, sound 0%.
        Open(1, true);
        Assert.Equal("10% 0%", Game.Text("SettingsMusicValue") + " " + Game.Text("SettingsSoundValue"));
    }

    [Fact]
    public void Controls_RebindForwardKeepItAndResetAll()
    {
        Open(2);
        Assert.Equal("W", Game.Text("ControlsRowForwardKey"));
        Game.Press("Return");
        Game.Wait(0.4f);
        // While the forward row waits for a key, Y becomes its binding.
        Game.Press("Y");
        Game.Wait(0.1f);
        Assert.Equal("Y", Game.Text("ControlsRowForwardKey"));

        Open(2, true);
        Assert.Equal("Y", Game.Text("ControlsRowForwardKey"));
        // With Y bound to forward, W no longer moves the selection. Y moves it from nothing
        // hovered to RESET ALL, as UpArrow does in the navigation test.
        Step("W");
        Assert.Null(Hovered());
        Step("Y");
        Assert.Equal("ControlsResetAllButton", Hovered());
        // Return on RESET ALL puts forward back to W.
        Game.Press("Return");
        Game.Wait(0.4f);
        Assert.Equal("W", Game.Text("ControlsRowForwardKey"));
        Game.Click("ControlsBackButton");
        Game.Wait(1.2f);
        Assert.Equal(currentView.MainView, View);

        // Return taken as the new key confirms nothing: the rebind does not start again.
        Open(2);
        Game.Press("Return");
        Game.Wait(0.4f);
        Game.Press("Return");
        Game.Wait(0.5f);
        Assert.Equal("Return", Game.Text("ControlsRowForwardKey"));
    }

    [Fact]
    public void Credits_ShowTheTitlesAndEscapeReturnsOnceTheDelayHasPassed()
    {
        Open(3);
        // Counts the credits labels whose line names a Title: 15 of them.
        Assert.Equal(15, Game.Screen().Count(l => l.StartsWith("label Credits") && l.Contains("Title")));
        // An Escape at once is ignored; after 0.4 s the next one returns to the main menu.
        Game.Press("Escape");
        Assert.Equal(currentView.CreditsView, View);
        Game.Wait(0.4f);
        Game.Press("Escape");
        Game.Wait(1.2f);
        Assert.Equal(currentView.MainView, View);
    }

    [Fact]
    public void HighScore_ItsScreenSlidesInAndBackReturnsToTheMainMenu()
    {
        Game.Menu();
        // The high score screen is opened by calling the navigation manager directly rather than
        // through a menu key.
        NavigationManagerScript.Instance.HighScoreButtonPressed();
        Game.Wait(1.2f);
        Assert.Equal(ScreenClassScript.animateState.Active, Object.FindObjectOfType<HighScoreScreenScript>().currentState);
        Game.Click("HighScoreBackButton");
        Game.Wait(1.2f);
        Assert.Equal(currentView.MainView, View);
    }

    [Fact]
    public void Volume_TenStepsFromZeroReachAHundredTheNextWrapsAndNoneCountWhileLeaving()
    {
        Open(1);
        // Eleven clicks from the fresh default end at 100%, and a twelfth wraps to 0%.
        for (int i = 0; i < 11; i++) Game.Click("SettingsMusicButton");
        Assert.Equal("100%", Game.Text("SettingsMusicValue"));
        Game.Click("SettingsMusicButton");
        Assert.Equal("0%", Game.Text("SettingsMusicValue"));
        // After Escape the screen is leaving, and a click then leaves the music at 0%.
        Game.Press("Escape");
        Game.Click("SettingsMusicButton");
        Assert.Equal("0%", Game.Text("SettingsMusicValue"));
    }

    [Fact]
    public void ControlView_MovesBetweenItsColumnsAndRows()
    {
        Open(2);
        // Each pair is a key and the button it must leave hovered, named "Controls" + suffix +
        // "Button". A C suffix is the button to the right in the same row, reached by RightArrow
        // from the row's first button.
        string[][] steps =
        {
            new[] { "UpArrow", "ResetAll" }, new[] { "UpArrow", "RowBomb" }, new[] { "DownArrow", "ResetAll" },
            new[] { "DownArrow", "RowForward" }, new[] { "DownArrow", "RowBack" }, new[] { "RightArrow", "RowBackC" },
            new[] { "LeftArrow", "RowBack" }, new[] { "UpArrow", "RowForward" }, new[] { "RightArrow", "RowForwardC" },
            new[] { "UpArrow", "Back" }, new[] { "LeftArrow", "ResetAll" }, new[] { "RightArrow", "Back" },
            new[] { "UpArrow", "RowEnterC" }, new[] { "DownArrow", "Back" }, new[] { "DownArrow", "RowForwardC" },
        };
        foreach (string[] s in steps)
        {
            Step(s[0]);
            Assert.Equal("Controls" + s[1] + "Button", Hovered());
        }
    }

    [Fact]
    public void Scanning_SkipsForbiddenKeysAndEscapeStaysOnTheScreen()
    {
        Open(2);
        Game.Press("Return");
        Game.Wait(0.4f);
        // Escape and F1 come while the forward row waits for a key: neither is taken, the row
        // still shows "..." and the view stays on controls, so the next Y binds.
        Game.Press("Escape");
        Game.Press("F1");
        Game.Wait(0.3f);
        Assert.Equal("...", Game.Text("ControlsRowForwardKey"));
        Assert.Equal(currentView.ControlsView, View);
        Game.Press("Y");
        Assert.Equal("Y", Game.Text("ControlsRowForwardKey"));
    }
}
