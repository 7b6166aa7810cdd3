using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, in a fresh working folder, and drives it with the
/// host's own commands.</summary>
public static class Game
{
    static readonly string root = Path.Combine(Path.GetTempPath(), "game-tests");

    /// <summary>A new run with no saved prefs or Steam file (or, with keepFiles, the last run's).</summary>
    public static void Start(bool keepFiles = false)
    {
        Directory.CreateDirectory(root);
        Directory.SetCurrentDirectory(root);
        if (!keepFiles)
        {
            File.Delete(PlayerPrefs.FileName);
            File.Delete(Steamworks.SteamStore.FileName);
        }
        PlayerPrefs.Reload();
        Steamworks.SteamStore.Reload();
        Host.Boot();
    }

    /// <summary>A run of a player who has seen the intro: the main menu slides straight in.</summary>
    public static void Menu(bool keepFiles = false)
    {
        Start(keepFiles);
        MainManagerScript.Instance.seenIntro = true;
        Wait(0.8f);
    }

    /// <summary>The Debug lines that run prints.</summary>
    public static List<string> Log(System.Action run)
    {
        List<string> log = new List<string>();
        System.Action<string> output = Debug.Output;
        Debug.Output = log.Add;
        try { run(); }
        finally { Debug.Output = output; }
        return log;
    }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
    public static void Wait(float seconds) { Host.Wait(seconds); }
    public static void Press(string key) { Host.Execute("press " + key); }
    public static void Do(string command) { Host.Execute(command); }
    public static void Click(string name) { Host.Click(name); }
    public static List<string> Screen() { return Host.Screen(); }
    public static bool Shows(string text) { return Host.Screen().Exists(l => l.Contains(text)); }
}
