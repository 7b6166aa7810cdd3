using UnityEngine;

// Owner: menus issue. The settings, controls and credits screens.
public static partial class ManagerPrefab
{
    static ScreenClassScript Settings(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<SettingsScreenScript>(holder, "SettingsScreen", AnimateScreenSide.Right);
    }

    static ScreenClassScript Controls(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<ControlScreenScript>(holder, "ControlsScreen", AnimateScreenSide.Right);
    }

    static ScreenClassScript Credits(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<CreditScreenScript>(holder, "CreditsScreen", AnimateScreenSide.Right);
    }
}
