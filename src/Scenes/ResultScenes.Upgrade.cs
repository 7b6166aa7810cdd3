using UnityEngine;

/// <summary>The Upgrade scene: UpgradeScene (it opens the manager's upgrade screen) and its movie.</summary>
public static partial class ResultScenes
{
    public static void CreateUpgrade()
    {
        UpgradeScene scene = Build.Add<UpgradeScene>(Build.Go("UpgradeScene"));
        Build.Set(scene, "UpgradeSceneVideo", Build.Movie(scene.gameObject, "UpgradeSceneVideo"));
    }
}
