using UnityEngine;
using Xunit;

/// <summary>The level's end: the bonus round, the Upgrade scene and its screen (buying, play next, exit).</summary>
public class LevelEndTests
{
    static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    /// <summary>The Upgrade screen as it comes in after level 1, reached from the main menu through
    /// LevelCompleted (what the plane's fly-out calls) with the level's money, kills and target practice.</summary>
    static void Upgrade(int currency, int killed = 0, int spawned = 0, int targetPractice = 0)
    {
        Game.Start();
        MainManagerScript.Instance.seenIntro = true;
        Game.Wait(0.8f);
        ScoreManagerScript.Instance.Currency = currency;
        ScoreManagerScript.Instance.currentenemiesKilled = killed;
        ScoreManagerScript.Instance.enemiesSpawned = spawned;
        ScoreManagerScript.Instance.TargetPractice = targetPractice;
        MainManagerScript.Instance.LevelCompleted();
        Game.Wait(5.5f);
    }

    [Fact]
    public void Scratch()
    {
        Upgrade(1000, 45, 50, 200);
        System.IO.File.WriteAllLines("/tmp/run-upgrade/out.txt", Game.Screen());
    }
}
