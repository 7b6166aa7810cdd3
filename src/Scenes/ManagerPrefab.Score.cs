using UnityEngine;

// Owner: game over issue. The score screen.
public static partial class ManagerPrefab
{
    static ScreenClassScript Score(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<ScoreScreenScipt>(holder, "ScoreScreen", AnimateScreenSide.Right);
    }
}
