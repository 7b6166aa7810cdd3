using UnityEngine;

// Owner: level end issue. The upgrade screen.
public static partial class ManagerPrefab
{
    static ScreenClassScript Upgrade(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<UpgradeScreenScript>(holder, "UpgradeScreen", AnimateScreenSide.Right);
    }
}
