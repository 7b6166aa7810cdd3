using UnityEngine;

// Owner: start issue. The managers, the navigation wiring, the intro, main menu and loading screens.
public static partial class ManagerPrefab
{
    static void Managers(GameObject root)
    {
        Build.Add<MainManagerScript>(Build.Go("MainManager", root));
        Build.Add<ScoreManagerScript>(Build.Go("ScoreManager", root));
        Levels(Build.Add<LevelManagerScript>(Build.Go("LevelManager", root)));
        Build.Add<InputManager>(Build.Go("InputManager", root));
        Phrases(Build.Add<LocalizationManager>(Build.Go("LocalizationManager", root)));
        Audio(root);
        GameObject steam = Build.Go("SteamManager", root);
        Build.Add<SteamManager>(steam);
        Build.Add<SteamStatsAndAchievements>(steam);
        Build.Add<SteamLeaderboard>(Build.Go("SteamLeaderboard", root));
    }

    static void Navigation(GameObject root, GameObject holder, NavigationManagerScript nav)
    {
    }

    static ScreenClassScript Intro(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<IntroScreenScript>(holder, "IntroScreen", AnimateScreenSide.Right);
    }

    static ScreenClassScript MainMenu(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<MainMenuScreenScript>(holder, "MainMenuScreen", AnimateScreenSide.Right);
    }

    static ScreenClassScript Loading(GameObject holder, NavigationManagerScript nav)
    {
        return Screen<LoadingScreenScript>(holder, "LoadingScreen", AnimateScreenSide.Right);
    }
}
