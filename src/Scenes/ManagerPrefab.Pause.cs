using UnityEngine;

// Owner: pause issue. The pause screen.
public static partial class ManagerPrefab
{
    static ScreenClassScript Pause(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<PauseScreenScript>(holder, "PauseScreen", AnimateScreenSide.Top);
    }
}
