using UnityEngine;

/// <summary>The Start scene: StartScreenScript with the manager prefab, and the background movie.</summary>
public static class StartScene
{
    public static void Create()
    {
        GameObject start = Build.Go("StartScreen");
        StartScreenScript script = Build.Add<StartScreenScript>(start);
        Build.Set(script, "managerPrefab", ManagerPrefab.Create());
    }
}
