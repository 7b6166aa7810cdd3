using UnityEngine;

/// <summary>The Start scene: StartScreenScript with the manager prefab, and the background movie.</summary>
public static class StartScene
{
    public static void Create()
    {
        GameObject start = Build.Go("StartScreen");
        StartScreenScript script = Build.Add<StartScreenScript>(start);
        Build.Set(script, "managerPrefab", ManagerPrefab.Create());
        Build.Set(script, "StartSceneVideo", Build.Movie(start, "StartSceneVideo"));
        // Started with the menu music, after the logos (StartScreenScript.StartMovieAndSound).
        AVProWindowsMediaMovie movie = Build.Add<AVProWindowsMediaMovie>(Build.Go("BackgroundMovie"));
        movie._filename = "StartBackground.wmv";
        movie._loop = true;
        movie._playOnStart = false;
    }
}
