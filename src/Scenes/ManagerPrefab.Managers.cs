/*
 * Builds the managers under a root, then the intro, main menu and loading screens that the
 * navigation manager drives. Managers must run first: it stores the Steam manager and leaderboard
 * in static fields, and MainMenu later writes label fields into both. MainMenu also stores the
 * Steam panel in steamInfo, which Navigation passes to the navigation script as it stands. If
 * MainMenu has not run yet, Navigation passes null. Each screen helper creates its screen under
 * the shared holder, fills its view with labels, sprites and buttons, and returns it as a
 * ScreenClassScript.
 */
using UnityEngine;

// The managers, the navigation wiring, the intro, main menu and loading screens.
public static partial class ManagerPrefab
{
    // The Steam labels sit on the main menu, which is made after the managers: kept here until then.
    static SteamManager steamManager;
    static SteamLeaderboard steamLeaderboard;
    static GameObject steamInfo;

    static void Managers(GameObject root)
    {
        MainManagerScript main = Build.Add<MainManagerScript>(Build.Go("MainManager", root));
        main.enemyRampUpHealthFactor = 1.1f;
        main.buoyStartSpeed = 0.2f;
        main.buoySpeedRampUpFactor = 0.1f;
        Build.Add<ScoreManagerScript>(Build.Go("ScoreManager", root));
        // LevelManager is filled by Levels as soon as it is added, so its tables exist before any
        // later manager is created.
        Levels(Build.Add<LevelManagerScript>(Build.Go("LevelManager", root)));
        Build.Add<InputManager>(Build.Go("InputManager", root));
        Phrases(Build.Add<LocalizationManager>(Build.Go("LocalizationManager", root)));
        // The returned audio script is not kept here; Audio parents it under the same root.
        Audio(root);
        GameObject steam = Build.Go("SteamManager", root);
        // Stats and achievements share the SteamManager object. The leaderboard gets its own
        // object, linked back through the manager's leaderBoard field.
        steamManager = Build.Add<SteamManager>(steam);
        Build.Add<SteamStatsAndAchievements>(steam);
        steamLeaderboard = Build.Add<SteamLeaderboard>(Build.Go("SteamLeaderboard", root));
        // The leaderboard's player colour is the same pink as the main menu's
        // activeLeaderboardColor.
        Build.Set(steamLeaderboard, "playerColor", new Color(1f, 0.4f, 0.7f));
        Build.Set(steamLeaderboard, "normalColor", Color.white);
        Build.Set(steamManager, "leaderBoard", steamLeaderboard);
    }

    static void Navigation(GameObject root, GameObject holder, NavigationManagerScript nav)
    {
        // Anchors at ±960 and ±540 pixels mark the corners of a 1920 x 1080 screen, as in the
        // level scenes.
        nav.topLeftAnchor = Build.Go("TopLeftAnchor", root, -960f, 540f).transform;
        nav.bottomRightAnchor = Build.Go("BottomRightAnchor", root, 960f, -540f).transform;
        Build.Set(nav, "steamInfo", steamInfo);
        // The dim sprite is created inactive and handed to the navigation script as
        // pauseDimSprite.
        GameObject dim = Build.Sprite(holder, "PauseDimSprite", "dim").gameObject;
        dim.SetActive(false);
        Build.Set(nav, "pauseDimSprite", dim);
        Build.Set(nav, "myCurrentView", currentView.None);
    }

    static ScreenClassScript Intro(GameObject holder, NavigationManagerScript nav)
    {
        IntroScreenScript intro = Screen<IntroScreenScript>(holder, "IntroScreen", AnimateScreenSide.Right);
        GameObject view = intro.myView.gameObject;
        // Four intro elements, all inactive at first. IntroScript receives them in order, with the
        // two logos in the first two elements and the two texts in the last two.
        GameObject[] elements = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            elements[i] = Build.Go("IntroElement" + (i + 1), view);
            elements[i].SetActive(false);
        }
        // The same two labels are set on the intro screen (text1, text2) and on IntroScript
        // (introText1, introText2), so both scripts point at one label each.
        intro.text1 = Build.Label(elements[2], "IntroText1");
        intro.text2 = Build.Label(elements[3], "IntroText2");
        UILabel codec = Build.Label(view, "MissingCodecLabel");
        codec.gameObject.SetActive(false);
        Build.Set(intro, "missingCodecLabel", codec);

        IntroScript script = Build.Add<IntroScript>(Build.Go("Intro", view));
        // Times are in seconds: 1 s fades, 1.5 s for the first two elements, 2 s for the last two,
        // after a 0.5 s start delay.
        Build.Set(script, "fadeInTime", 1f);
        Build.Set(script, "fadeOutTime", 1f);
        Build.Set(script, "elementOneTime", 1.5f);
        Build.Set(script, "elementTwoTime", 1.5f);
        Build.Set(script, "elementThreerTime", 2f);
        Build.Set(script, "elementFourTime", 2f);
        Build.Set(script, "startDelay", 0.5f);
        Build.Set(script, "elementOne", elements[0]);
        Build.Set(script, "elementTwo", elements[1]);
        Build.Set(script, "elementThree", elements[2]);
        Build.Set(script, "elementFour", elements[3]);
        Build.Set(script, "prinoRenLogo", Build.Sprite(elements[0], "PrinoRenLogo", "prinoRenLogo"));
        Build.Set(script, "melviViaLogo", Build.Sprite(elements[1], "MelviViaLogo", "melviViaLogo"));
        Build.Set(script, "introText1", intro.text1);
        Build.Set(script, "introText2", intro.text2);
        return intro;
    }

    static ScreenClassScript MainMenu(GameObject holder, NavigationManagerScript nav)
    {
        MainMenuScreenScript menu = Screen<MainMenuScreenScript>(holder, "MainMenuScreen", AnimateScreenSide.Right);
        GameObject view = menu.myView.gameObject;
        // names and methods are parallel arrays: button i calls methods[i] on the navigation
        // script.
        string[] names = { "Start", "Settings", "Controls", "Credits", "Exit" };
        string[] methods = { "StartButtonTapped", "SettingsButtonPressed", "ControlsButtonPressed",
            "CreditsButtonPressed", "QuitApplicationButtonTapped" };
        UIButton[] buttons = new UIButton[names.Length];
        UILabel[] labels = new UILabel[4];
        for (int i = 0; i < names.Length; i++)
        {
            // Buttons stack downward from y 200 in 70 px steps (200, 130, 60, -10, -80), all at x
            // -600.
            buttons[i] = Build.Button(view, names[i] + "Button", nav, methods[i], -600f, 200f - i * 70f);
            // Only the first four buttons get a label in the loop. Exit, at index 4, gets a sprite
            // and its own ExitLabel below, so myButtonLabels holds four entries against five
            // buttons.
            if (i < 4) labels[i] = Build.Label(buttons[i].gameObject, names[i] + "Label");
        }
        Build.Set(menu, "myButtons", buttons);
        Build.Set(menu, "myButtonLabels", labels);
        Build.Set(menu, "startLabel", labels[0]);
        Build.Set(menu, "settingsLabel", labels[1]);
        Build.Set(menu, "controlsLabel", labels[2]);
        Build.Set(menu, "creditsLabel", labels[3]);
        Build.Set(menu, "exitButton", Build.Sprite(buttons[4].gameObject, "ExitSprite", "exitButton"));
        Build.Set(menu, "exitLabel", Build.Label(buttons[4].gameObject, "ExitLabel"));
        Build.Set(menu, "selector", Build.Sprite(view, "MainMenuSelector", "selector").transform);
        Build.Set(menu, "borderSprite", Build.Sprite(view, "MainMenuBorder", "border"));
        Build.Set(menu, "activeButtonColor", Color.white);
        Build.Set(menu, "inActiveButtonColor", new Color(0.6f, 0.6f, 0.6f));
        Build.Set(menu, "activeLeaderboardColor", new Color(1f, 0.4f, 0.7f));
        Build.Set(menu, "inActiveLeaderboardColor", new Color(0.6f, 0.6f, 0.6f));
        Build.Set(menu, "timeLit", 0.4f);
        Build.Set(menu, "timeUnlit", 0.2f);
        // Each language's own name, as the inspector would hold it (not a phrase: it never changes).
        UILabel english = LabelButton(view, "EnglishLabel", menu, "EnglishButtonTapped", 700f, 480f);
        english.text = "ENGLISH";
        UILabel french = LabelButton(view, "FrenchLabel", menu, "FrenchButtonTapped", 840f, 480f);
        french.text = "FRANÇAIS";
        Build.Set(menu, "englishLabel", english);
        Build.Set(menu, "frenchLabel", french);

        // The Steam panel: the board with its tabs and five rows, and the stats.
        steamInfo = Build.Go("SteamInfo", view, 400f, 0f);
        Build.Set(menu, "scoreBoardLabel", Build.Label(steamInfo, "ScoreBoardLabel", "", 0f, 300f));
        Build.Set(menu, "localLeaderboard", LabelButton(steamInfo, "LocalLeaderboard", menu, "ShowLocalLeaderboard", -150f, 240f));
        Build.Set(menu, "globalLeaderboard", LabelButton(steamInfo, "GlobalLeaderboard", menu, "ShowGlobalLeaderboard", 0f, 240f));
        Build.Set(menu, "friendsLeaderboard", LabelButton(steamInfo, "FriendsLeaderboard", menu, "ShowFriendlsLeaderboard", 150f, 240f));
        // Five rows, 40 px apart from y 180 down to y 20, with rank, name and score columns at x
        // -200, 0 and 200. The three arrays go to the leaderboard, not to the menu.
        UILabel[] ranks = new UILabel[5], rowNames = new UILabel[5], scores = new UILabel[5];
        for (int i = 0; i < 5; i++)
        {
            float y = 180f - i * 40f;
            ranks[i] = Build.Label(steamInfo, "LeaderboardRank" + (i + 1), "", -200f, y);
            rowNames[i] = Build.Label(steamInfo, "LeaderboardName" + (i + 1), "", 0f, y);
            scores[i] = Build.Label(steamInfo, "LeaderboardScore" + (i + 1), "", 200f, y);
        }
        Build.Set(steamLeaderboard, "leaderboardRankLabel", ranks);
        Build.Set(steamLeaderboard, "leaderboardNameLabel", rowNames);
        Build.Set(steamLeaderboard, "leaderboardScoreLabel", scores);
        Build.Set(menu, "statsLabel", Build.Label(steamInfo, "StatsLabel", "", 0f, -60f));
        // One stat-names label serves both the menu and the Steam manager.
        UILabel statNames = Build.Label(steamInfo, "StatNamesLabel", "", -100f, -200f);
        Build.Set(menu, "statNamesLabel", statNames);
        Build.Set(steamManager, "statsName", statNames);
        Build.Set(steamManager, "statsValue", Build.Label(steamInfo, "StatsValueLabel", "", 150f, -200f));
        return menu;
    }

    /// <summary>A label that is also a button (a tab or a language choice).</summary>
    static UILabel LabelButton(GameObject parent, string name, MonoBehaviour target, string method, float x, float y)
    {
        // The button is built first and the UILabel is then added to the same object, so the label
        // and the button share one GameObject.
        return Build.Add<UILabel>(Build.Button(parent, name, target, method, x, y).gameObject);
    }

    static ScreenClassScript Loading(GameObject holder, NavigationManagerScript nav)
    {
        LoadingScreenScript loading = Screen<LoadingScreenScript>(holder, "LoadingScreen", AnimateScreenSide.Right);
        // The loading screen's only content is this one sprite in its view.
        Build.Sprite(loading.myView.gameObject, "LoadingSprite", "loading");
        return loading;
    }
}
