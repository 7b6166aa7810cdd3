/*
 * Reaches the Upgrade scene either by playing out a level's bonus round or through the Upgrade
 * helper, which calls LevelCompleted straight from the main menu. The tests then press keys and
 * read the screen's labels. The money in UpgradeInterestValue is the level's sum plus 20%
 * interest, and each purchase takes its cost out of that figure. The helper's arguments go into
 * the score and level managers before LevelCompleted. So they feed the completion bonus, the
 * target-practice line and the gun level the screen starts on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's end: the bonus round, the Upgrade scene and its screen (buying, play next, exit).</summary>
public class LevelEndTests
{
    /// <summary>The Upgrade screen as it comes in after level 1, reached from the main menu through
    /// LevelCompleted (what the plane's fly-out calls), with what the level left in the managers.</summary>
    static void Upgrade(int currency, int killed = 0, int spawned = 0, int targetPractice = 0, int gunLevel = 1)
    {
        Game.Menu();
        MainManagerScript.Instance.PlayerHealth = 100;
        LevelManagerScript.Instance.playerMachinegunLevel = gunLevel;
        ScoreManagerScript.Instance.Currency = currency;
        ScoreManagerScript.Instance.currentenemiesKilled = killed;
        ScoreManagerScript.Instance.enemiesSpawned = spawned;
        ScoreManagerScript.Instance.TargetPractice = targetPractice;
        MainManagerScript.Instance.LevelCompleted();
        // The wait lets the screen come in before any test reads its labels.
        Game.Wait(5.5f);
    }

    [Fact]
    public void BonusRoundSendsBuoysThenThePlaneFliesOutToTheUpgradeScreenWithTheLevelsFigures()
    {
        Game.Menu();
        Game.Press("Return");
        Game.Wait(7f);
        // The game time runs out: the bonus HUD slides in, buoys come, the splash shows the round's score.
        GameScript.Instance.elapsedTime = 1000f;
        Game.Wait(1f);
        Assert.Equal(380f, GameObject.Find("BonusHUD").transform.localPosition.y);
        Assert.True(Game.Shows("label SlutspelsBonus: 0"));
        Assert.NotEmpty(Object.FindObjectsOfType<BojScript>());

        // The round lasts slutspelTime (15 s) of game time.
        Game.Wait(13.5f);
        Assert.Equal(gameState.Slutspel, MainManagerScript.Instance.currentGameState);
        Game.Wait(1f);
        Assert.Equal(gameState.LevelCompleted, MainManagerScript.Instance.currentGameState);
        // The round's score is read back from the manager, and both the splash and the Upgrade
        // screen must show that same value.
        int score = ScoreManagerScript.Instance.TargetPractice;
        Assert.True(Game.Shows("label BonusScoreLabel: $ . " + score));
        Game.Wait(7.5f);
        Assert.Equal("Upgrade", Application.loadedLevelName);
        Assert.Equal("LEVEL 1 COMPLETED", Game.Text("UpgradeLevelCompleted"));
        Assert.Equal("$ " + score, Game.Text("UpgradeTargetPracticeValue"));
        Assert.Equal(MainManagerScript.Instance.PlayerHealth + "%", Game.Text("UpgradeHealthValue"));
    }

    [Fact]
    public void ReturnOnAPlusBuysTheUpgradeWithTheMoney()
    {
        Upgrade(1000);
        // Worked: with no kills, spawns or target practice the sum is 1000, and 20% interest makes
        // 1200.
        Assert.Equal("$ 1200", Game.Text("UpgradeInterestValue"));
        Game.Press("Return");
        // Return buys on the gun's plus: level 1 becomes 2 and 150 leaves the money (1200 to
        // 1050), while the next gun level's cost now reads 300.
        Assert.Equal(2f, LevelManagerScript.Instance.playerMachinegunLevel);
        Assert.Equal("2", Game.Text("UpgradeGunLevel"));
        Assert.Equal("($ 300)", Game.Text("UpgradeGunCost"));
        Assert.Equal("$ 1050", Game.Text("UpgradeInterestValue"));

        Game.Wait(0.3f);
        // RightArrow moves to the bomb's plus; buying its level 2 takes 200 more (1050 to 850).
        Game.Press("RightArrow");
        Game.Wait(0.3f);
        Game.Press("Return");
        Assert.Equal("2", Game.Text("UpgradeBombLevel"));
        Assert.Equal("$ 850", Game.Text("UpgradeInterestValue"));
    }

    [Fact]
    public void PlayNextLoadsLevelTwoAtNightWithItsTableAndTheMoney()
    {
        Upgrade(1000);
        // DownArrow from the gun plus moves to PLAY NEXT, the same path the exit test takes.
        Game.Press("DownArrow");
        Game.Wait(0.3f);
        Game.Press("Return");
        Game.Wait(2f);
        Assert.Equal("Level2Natt", Application.loadedLevelName);
        Assert.Equal(2, MainManagerScript.Instance.CurrentLevel);
        // Level 2 plays table index 1, and the enemy handler's estimated time is the sum of that
        // table's spawn intervals.
        Assert.Equal(LevelManagerScript.Instance.myLevels[1].timeToNextSpawn.Sum(), EnemyHandlerScript.instance.estimatedLevelTime);
        // The 1200 after interest carries into level 2's score label.
        Assert.True(Game.Shows("label ScoreLabel: $ . 1200"));
    }

    [Fact]
    public void ExitAsksFirstNoKeepsTheScreenYesReturnsToTheMainMenu()
    {
        Upgrade(0);
        // Down to PLAY NEXT, right to EXIT, and Return while its blink is off: the popup opens on
        // NO, so the next Return closes it, and EXIT shows lit.
        Game.Press("DownArrow");
        Game.Wait(0.3f);
        Game.Press("RightArrow");
        // Waits in steps of 0.01 s, at most 100 of them, while the exit sprite is shown, so the
        // Return below lands while its blink is off.
        for (int i = 0; i < 100 && Game.Shows("sprite UpgradeExitSprite"); i++) Game.Wait(0.01f);
        Game.Press("Return");
        Assert.True(Game.Shows("label UpgradeExitReally: " + LocalizationManager.Instance.upgrades.exitReally.GetPhrase()));
        Assert.True(Game.Shows("sprite UpgradeExitSprite"));
        Game.Wait(0.3f);
        Game.Press("Return");
        Game.Wait(1f);
        Assert.False(Game.Shows("UpgradeExitReally"));
        Assert.True(Game.Shows("sprite UpgradeExitSprite"));
        Assert.Equal("Upgrade", Application.loadedLevelName);
        Assert.Equal(currentView.UpgradeView, NavigationManagerScript.Instance.MyCurrentView);

        // Clicking EXIT, then DownArrow and Return, leads back to the Start scene's main menu.
        Game.Click("UpgradeExitButton");
        Game.Press("DownArrow");
        Game.Press("Return");
        Game.Wait(3f);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Equal(currentView.MainView, NavigationManagerScript.Instance.MyCurrentView);
    }

    [Theory]
    [InlineData(0, 0, 0, 0)]
    [InlineData(45, 50, 90, 0)]
    [InlineData(50, 50, 100, 1)]
    public void CompletionBonusIsTheKillShareOfTheLevelsEntryAndInterestIsAddedToTheSum(int killed, int spawned, int bonus, int cleanSheets)
    {
        Upgrade(1000, killed, spawned, 200);
        // Worked: 45 killed of 50 spawned gives a bonus of 90, so the sum is 1000 + 90 + 200 =
        // 1290 and the money reads 1290 + 258 = 1548; 0 of 0 gives 0, and only the full 50 of 50
        // case counts a clean sheet.
        int sum = 1000 + bonus + 200;
        Assert.Equal("$ " + bonus, Game.Text("UpgradeCompletionBonusValue"));
        Assert.Equal("$ " + (sum + Mathf.RoundToInt(sum * 0.2f)), Game.Text("UpgradeInterestValue"));
        int sheets;
        Steamworks.SteamUserStats.GetStat("CleanSheets", out sheets);
        Assert.Equal(cleanSheets, sheets);
    }

    [Theory]
    [InlineData(1, 125, "1")]
    [InlineData(10, 5000, "Max")]
    public void PurchaseIsRefusedUnlessTheMoneyExceedsTheCostAndBelowLevelTen(int level, int currency, string shown)
    {
        // Worked: at gun level 1 with 125 money the screen shows 125 + 25 = 150, no more than the
        // 150 the level costs, so Return buys nothing; at level 10 the level reads Max and the
        // plus label is gone.
        Upgrade(currency, gunLevel: level);
        string money = Game.Text("UpgradeInterestValue");
        Game.Press("Return");
        Assert.Equal(level, LevelManagerScript.Instance.playerMachinegunLevel);
        Assert.Equal(shown, Game.Text("UpgradeGunLevel"));
        Assert.Equal(money, Game.Text("UpgradeInterestValue"));
        Assert.Equal(shown != "Max", Game.Shows("label UpgradeGunPlus: +"));
    }
}
