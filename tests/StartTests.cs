/*
 * Starts runs through the Game harness, either fresh or with keepFiles so that PlayerPrefs and the
 * Steam store file carry over, then reads the screen and the managers. The tests cover the intro's
 * timed logos and texts, the main menu's keyboard choice and screen change, and the language
 * choice. They also cover the Steam leaderboard tabs and the stats the menu shows. Leaderboard
 * rows and stats are set up before a kept-files restart, by writing the store file or calling
 * SteamUserStats, so the menu reads them as it starts.
 */
using System.Collections.Generic;
using System.IO;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>The start (intro, main menu), the main menu's choices and language, and its Steam panel.</summary>
public class StartTests
{
    static UILabel Label(string name) { return GameObject.Find(name).GetComponent<UILabel>(); }

    static UIButtonColor.State State(string button) { return GameObject.Find(button).GetComponent<UIButton>().state; }

    [Fact]
    public void IntroShowsLogosThenTextsAndEscapeSkipsToTheMainMenuWithItsMusic()
    {
        // Game.Log gathers the Debug lines printed during the boot and the first second.
        List<string> log = Game.Log(() => { Game.Start(); Game.Wait(1f); });
        // No listener of the volume events is there yet when the audio manager starts.
        Assert.DoesNotContain(log, l => l.StartsWith("Error"));
        // At 1 s the first logo shows; at 3 s the second has replaced it, and at 6 s the first
        // intro text shows in upper case.
        Assert.True(Game.Shows("sprite PrinoRenLogo"));
        Game.Wait(2f);
        Assert.True(Game.Shows("sprite MelviViaLogo"));
        Assert.False(Game.Shows("PrinoRenLogo"));
        Game.Wait(3f);
        Assert.True(Game.Shows("label IntroText1: " + LocalizationManager.Instance.intro.text1.GetPhrase().ToUpper()));
        // Escape skips the rest of the intro; on a fresh run the menu labels match the English
        // phrases.
        Game.Press("Escape");
        Game.Wait(1.2f);
        Assert.False(Game.Shows("IntroText"));
        Assert.True(Game.Shows("label SettingsLabel: " + LocalizationManager.Instance.mainMenu.settings.GetPhrase(Language.English)));
        Assert.True(Game.Shows("label ExitLabel: " + LocalizationManager.Instance.misc.exit.GetPhrase(Language.English)));
        Assert.Contains(Game.Screen(), l => l.StartsWith("audio "));
    }

    [Fact]
    public void ReturnToStartMakesNoSecondManagerPrefabAndOpensTheMenu()
    {
        Game.Menu();
        // Loading Start again while the managers already exist must leave just one of each.
        Application.LoadLevel("Start");
        Game.Wait(0.8f);
        Assert.Single(Object.FindObjectsOfType<MainManagerScript>());
        Assert.Single(Object.FindObjectsOfType<NavigationManagerScript>());
        Assert.Equal(currentView.MainView, NavigationManagerScript.Instance.MyCurrentView);
    }

    [Fact]
    public void ChoiceWrapsAndReturnAnimatesTheMenuOutBeforeTheChosenScreenIn()
    {
        Game.Menu();
        // From START, UpArrow wraps to EXIT; two DownArrows, each after a 0.3 s wait, then move
        // through START to SETTINGS.
        Game.Press("UpArrow");
        Assert.Equal(UIButtonColor.State.Hover, State("ExitButton"));
        Game.Wait(0.3f);
        Game.Press("DownArrow");
        Assert.Equal(UIButtonColor.State.Hover, State("StartButton"));
        Game.Wait(0.3f);
        Game.Press("DownArrow");
        Assert.Equal(UIButtonColor.State.Hover, State("SettingsButton"));
        Game.Wait(0.3f);

        Game.Press("Return");
        // Just after Return the view is still MainView while the menu animates out, with the
        // settings view hidden; 0.6 s later settings is current and the menu's view is off.
        ScreenClassScript settings = Object.FindObjectOfType<SettingsScreenScript>();
        Assert.Equal(currentView.MainView, NavigationManagerScript.Instance.MyCurrentView);
        Assert.Equal(ScreenClassScript.animateState.AnimatingOUT, MainMenuScreenScript.Instance.currentState);
        Assert.False(settings.myView.gameObject.activeSelf);
        Game.Wait(0.6f);
        Assert.Equal(currentView.SettingView, NavigationManagerScript.Instance.MyCurrentView);
        Assert.True(settings.myView.gameObject.activeSelf);
        Assert.False(MainMenuScreenScript.Instance.myView.gameObject.activeSelf);
    }

    [Fact]
    public void FrenchRelabelsTheMenuAndIsKeptForANewRun()
    {
        Game.Menu();
        // The click relabels at once; Menu(true) restarts on the saved prefs, and both the
        // language and the label stay French.
        Game.Click("FrenchLabel");
        string french = LocalizationManager.Instance.mainMenu.start.GetPhrase(Language.French);
        Assert.Equal(french, Label("StartLabel").text);
        Game.Menu(true);
        Assert.Equal(Language.French, LocalizationManager.Instance.ChosenLanguage);
        Assert.Equal(french, Label("StartLabel").text);
    }

    [Fact]
    public void TabsShowTheirRowsWithThePlayersRowColouredAndTheLastTabIsKept()
    {
        Game.Start();
        string rows = "";
        string[] names = { "Ace", "Baron", "Claire", "Doris" };
        for (int i = 0; i < names.Length; i++)
            rows += "row\tGlobalLeaderboard\t" + (1000 + i) + "\t" + (9000 - i * 2000) + "\t" + names[i] + "\n";
        File.WriteAllText(SteamStore.FileName, rows);
        Game.Menu(true);
        Assert.Equal("Ace", Label("LeaderboardName1").text);

        // The player's score (a game over's upload) ranks 4th of 5: around the player are ranks 2 to 5.
        ScoreManagerScript.Instance.Currency = 4000;
        SteamLeaderboard.Instance.UploadScore();
        Game.Wait(0.05f);
        Game.Click("LocalLeaderboard");
        Assert.Equal("2", Label("LeaderboardRank1").text);
        Assert.Equal("4", Label("LeaderboardRank3").text);
        Assert.Equal(2, SteamLeaderboard.Instance.playerActiveRowInLeaderboard);
        Assert.NotEqual(Label("LeaderboardName1").color, Label("LeaderboardName3").color);

        Game.Click("FriendsLeaderboard");
        // The friends tab puts the player on row 0 with an empty second row; Menu(true) then shows
        // Friends was stored as the active tab.
        Assert.Equal(0, SteamLeaderboard.Instance.playerActiveRowInLeaderboard);
        Assert.Equal("", Label("LeaderboardName2").text);
        Game.Menu(true);
        Assert.Equal(SteamLeaderboard.showLeaderboard.Friends, SteamLeaderboard.Instance.activeLeaderboard);
    }

    [Theory]
    [InlineData(0, SteamLeaderboard.showLeaderboard.Local)]
    [InlineData(1, SteamLeaderboard.showLeaderboard.Global)]
    [InlineData(2, SteamLeaderboard.showLeaderboard.Friends)]
    public void StoredTabNumberMapsToItsBoard(int stored, SteamLeaderboard.showLeaderboard board)
    {
        Game.Start();
        // Start() first clears the files, then the stored number is saved and read back by a
        // kept-files restart: 0 maps to Local, 1 to Global, 2 to Friends.
        PlayerPrefs.SetInt("activeLeaderboard", stored);
        PlayerPrefs.Save();
        Game.Start(true);
        Assert.Equal(board, SteamLeaderboard.Instance.activeLeaderboard);
    }

    [Fact]
    public void StatsLabelShowsTheSixStoredStats()
    {
        Game.Start();
        SteamUserStats.SetStat("TakeOffs", 3);
        SteamUserStats.SetStat("CoinsCollected", 42);
        Game.Menu(true);
        // The label joins six stats with newlines, TakeOffs first and CoinsCollected last; the
        // four not set read 0.
        Assert.Equal("3\n0\n0\n0\n0\n42", Label("StatsValueLabel").text);
    }
}
