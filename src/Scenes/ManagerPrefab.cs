using UnityEngine;

/// <summary>
/// The manager prefab: every manager and every menu screen under mainHolderViews. Components
/// come into the scene in creation order, which stands for the Script Execution Order settings:
/// SteamManager wakes before SteamLeaderboard, InputManager updates before the pause screen.
/// </summary>
public static partial class ManagerPrefab
{
    public static GameObject Create()
    {
        GameObject root = Build.Prefab("ManagerPrefab");
        Build.Add<DontDestroyOnLoadScript>(root);
        Managers(root);
        NavigationManagerScript nav = Build.Add<NavigationManagerScript>(Build.Go("NavigationManager", root));
        GameObject holder = Build.Go("mainHolderViews", root);
        Build.Set(nav, "mainHolderViews", holder);
        Build.Set(nav, "introScreen", Intro(holder, nav));
        Build.Set(nav, "mainMenuScreen", MainMenu(holder, nav));
        Build.Set(nav, "loadingScreen", Loading(holder, nav));
        Build.Set(nav, "settingScreen", Settings(holder, nav));
        Build.Set(nav, "controlsScreen", Controls(holder, nav));
        Build.Set(nav, "creditsScreen", Credits(holder, nav));
        Build.Set(nav, "highScoreScreen", HighScore(holder, nav));
        Build.Set(nav, "pauseScreen", Pause(holder, nav));
        Build.Set(nav, "upgradeScreen", Upgrade(holder, nav));
        Build.Set(nav, "scoreScreen", Score(holder, nav));
        Navigation(root, holder, nav);
        return root;
    }

    /// <summary>A screen object (active, so its Awake runs) with its inactive myView child
    /// and its dim sprite.</summary>
    public static T Screen<T>(GameObject holder, string name, AnimateScreenSide side) where T : ScreenClassScript, new()
    {
        GameObject go = Build.Go(name, holder);
        GameObject view = Build.Go("myView", go);
        view.SetActive(false);
        T screen = Build.Add<T>(go);
        screen.myView = view.transform;
        screen.dimsprite = Build.Sprite(view, "dimSprite", "dim");
        screen.dimsprite.alpha = 0f;
        screen.duration = 0.5f;
        screen.animateInFromSide = side;
        return screen;
    }
}
