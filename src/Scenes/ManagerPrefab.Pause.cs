/*
 * Builds the pause screen, which slides in from the top, with five buttons in one column. The
 * three parallel arrays share one index per button, so names, texts and click methods must stay in
 * the same order. Labels get fixed English text, and the blink is uneven: 0.4 lit, 0.2 unlit.
 */
using UnityEngine;

// The pause screen.
public static partial class ManagerPrefab
{
    static ScreenClassScript Pause(GameObject holder, NavigationManagerScript nav)
    {
        PauseScreenScript pause = Screen<PauseScreenScript>(holder, "PauseScreen", AnimateScreenSide.Top);
        GameObject view = pause.myView.gameObject;
        string[] names = { "Continue", "Controls", "Settings", "ExitToMenu", "Quit" };
        string[] texts = { "CONTINUE", "CONTROLS", "SETTINGS", "EXIT TO MENU", "QUIT GAME" };
        string[] methods = { "ContinueButtonPressed", "ControlsButtonPressed", "SettingsButtonPressed",
            "ExitToMenuButtonPressed", "ExitApplicationButtonPressed" };
        UIButton[] buttons = new UIButton[names.Length];
        UILabel[] labels = new UILabel[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // y = 120 - 60i gives 120, 60, 0, -60 and -120, centring the column on 0.
            buttons[i] = Build.Button(view, "Pause" + names[i] + "Button", pause, methods[i], 0f, 120f - i * 60f);
            labels[i] = Build.Label(buttons[i].gameObject, "Pause" + names[i] + "Label", texts[i]);
        }
        Build.Set(pause, "myButtons", buttons);
        Build.Set(pause, "myButtonLabels", labels);
        Build.Set(pause, "selector", Build.Sprite(view, "PauseSelector", "selector").transform);
        Build.Set(pause, "timeLit", 0.4f);
        Build.Set(pause, "timeUnlit", 0.2f);
        return pause;
    }
}
