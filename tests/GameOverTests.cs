/*
 * Drives a game over through MainManagerScript.SetGameOver, once from a real level start and once
 * after levels completed in place. It then checks the ScoreEnd scene and what the managers keep or
 * reset. Each test starts from a fresh run made by the Game harness, so no earlier high score or
 * level count carries over.
 */
using UnityEngine;
using Xunit;

/// <summary>Game over: the ScoreEnd scene's score screen and back to the main menu, and what the
/// game over keeps and resets.</summary>
public class GameOverTests
{
    [Fact]
    public void DeathShowsTheScoreScreenAndContinueLeadsToAFreshRun()
    {
        Game.Menu();
        Game.Press("Return");
        Game.Wait(4.2f);
        // Setting the money to 40 before the game over makes the score, the personal high and the
        // rank read 40, 40 and 1 on a fresh run with no earlier scores.
        ScoreManagerScript.Instance.Currency = 40;
        MainManagerScript.Instance.PlayerHealth = 0;
        MainManagerScript.Instance.SetGameOver();
        Game.Wait(4.6f);

        GameOverPhrases phrases = LocalizationManager.Instance.gameOver;
        Assert.Equal("ScoreEnd", Application.loadedLevelName);
        Assert.True(Game.Shows("label ScoreLevel: " + phrases.crashedOnLevel.GetPhrase() + "1"));
        Assert.True(Game.Shows("label ScoreScore: Score. $ 40"));
        Assert.True(Game.Shows("label ScoreHigh: " + phrases.personalHigh.GetPhrase() + ". $ 40"));
        Assert.True(Game.Shows("label ScoreRank: " + phrases.scoreboardRank.GetPhrase() + ". 1"));
        Assert.True(Game.Shows(": CrashMenuMusic"));

        Game.Press("Return");
        Game.Wait(2.2f);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Equal(currentView.MainView, NavigationManagerScript.Instance.MyCurrentView);
        // The second Return, on the main menu, starts a new game; health back at 100 and the score
        // at 0 show the last run's values were reset.
        Game.Press("Return");
        Game.Wait(1.2f);
        Assert.Equal("Level1Dag", Application.loadedLevelName);
        Assert.Equal(100, MainManagerScript.Instance.PlayerHealth);
        Assert.True(Game.Shows("label ScoreLabel: $ . 0"));
    }

    [Fact]
    public void GameOverKeepsTheLevelReachedResetsTheWeaponsAndMovesTheLevelCounts()
    {
        Game.Start();
        Game.Wait(0.1f);
        MainManagerScript main = MainManagerScript.Instance;
        // Two completions from level 1 take maxLevel to 3; the game over keeps this while
        // CurrentLevel falls back to 1.
        main.LevelCompleted();
        main.LevelCompleted();
        LevelManagerScript.Instance.playerMachinegunLevel = 4;
        LevelManagerScript.Instance.playerBombLevel = 3;
        ScoreManagerScript score = ScoreManagerScript.Instance;
        score.currentenemiesKilled = 5;
        score.enemiesKilledTotal = 9;
        score.currentDropsCollected = 2;
        score.dropsCollectedTotal = 3;

        main.SetGameOver();
        Assert.Equal(3, main.maxLevel);
        Assert.Equal(1, main.CurrentLevel);
        Assert.Equal(1f, LevelManagerScript.Instance.playerMachinegunLevel);
        Assert.Equal(1f, LevelManagerScript.Instance.playerBombLevel);
        Assert.True(InputManager.Instance.blockWhenKilled);
        // The totals take in the current counts: 9 + 5 = 14 kills and 3 + 2 = 5 drops.
        Assert.Equal(14, score.enemiesKilledTotal);
        Assert.Equal(5, score.dropsCollectedTotal);
    }
}
