using UnityEngine;

// Owner: pause, level end and game over issues. The pause, upgrade and score screens.
public static partial class ManagerPrefab
{
    static ScreenClassScript Pause(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<PauseScreenScript>(holder, "PauseScreen", AnimateScreenSide.Top);
    }

    static ScreenClassScript Upgrade(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<UpgradeScreenScript>(holder, "UpgradeScreen", AnimateScreenSide.Right);
    }

    static ScreenClassScript Score(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<ScoreScreenScipt>(holder, "ScoreScreen", AnimateScreenSide.Right);
    }
}
