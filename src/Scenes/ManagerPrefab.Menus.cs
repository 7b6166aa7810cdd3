/*
 * Builds the settings, controls, credits and high score screens, each through Screen<T> so it
 * slides in from the right and keeps its widgets under the inactive myView child. Every button is
 * created with a target component and the name of the method a click calls. Each builder then
 * hands its buttons, labels, selector and blink times to the screen's fields, named by string, so
 * renaming a field on a screen class means renaming it here too. The Controls screen splits the
 * work: its rows and Reset all call methods on a NavigationControlView, while Back calls the
 * screen itself.
 */
using UnityEngine;

// The settings, controls, credits and high score screens.
public static partial class ManagerPrefab
{
    /// <summary>Six rows (Music, Sound, Resolution, Full screen, then Apply and Back side by side,
    /// the pair that left and right swap), each with its blinking label; four value labels.</summary>
    static ScreenClassScript Settings(GameObject holder, NavigationManagerScript nav)
    {
        SettingsScreenScript screen = Screen<SettingsScreenScript>(holder, "SettingsScreen", AnimateScreenSide.Right);
        GameObject view = screen.myView.gameObject;
        string[] names = { "Music", "Sound", "Resolution", "Fullscreen", "Apply", "Back" };
        string[] methods = { "MusicVolumeChange", "SoundVolumeChanged", "ResolutionGoForward", "ToggleFullscreen", "Apply", "BackButtonPressed" };
        UIButton[] buttons = new UIButton[6];
        UILabel[] labels = new UILabel[6];
        UILabel[] values = new UILabel[4];
        for (int i = 0; i < 6; i++)
        {
            // Only Back (5) sits at x 150; Apply (4) shares x -150 with the four rows above it, so
            // the last pair stands side by side.
            float x = i == 5 ? 150f : -150f;
            // Rows 0 to 3 step down by 80 from 150, giving y 150, 70, -10 and -90; Apply and Back
            // both sit at -200.
            float y = i < 4 ? 150f - 80f * i : -200f;
            buttons[i] = Build.Button(view, "Settings" + names[i] + "Button", screen, methods[i], x, y);
            labels[i] = Build.Label(buttons[i].gameObject, "Settings" + names[i] + "Label");
            // Apply and Back carry no value label, so values holds four entries whose index
            // matches button indexes 0 to 3.
            if (i < 4) values[i] = Build.Label(buttons[i].gameObject, "Settings" + names[i] + "Value", "", 350f);
        }
        Build.Set(screen, "myButtons", buttons);
        Build.Set(screen, "myButtonLabels", labels);
        Build.Set(screen, "valueLabels", values);
        // The same label objects go both into myButtonLabels and into a named field each, so both
        // paths reach one label.
        Build.Set(screen, "musicLabel", labels[0]);
        Build.Set(screen, "soundLabel", labels[1]);
        Build.Set(screen, "resolutionLabel", labels[2]);
        Build.Set(screen, "fullscreenLabel", labels[3]);
        Build.Set(screen, "applyLabel", labels[4]);
        Build.Set(screen, "backLabel", labels[5]);
        Build.Set(screen, "titleLabel", Build.Label(view, "SettingsTitle", "", 0f, 300f));
        // The selector starts at y 150, the height of the first row, and at x -400, left of the
        // rows.
        Build.Set(screen, "selector", Build.Sprite(view, "SettingsSelector", "selector", -400f, 150f).transform);
        // Four sizes, smallest first, each as width by height.
        Build.Set(screen, "resolutions", new[] { new Vector2(1280, 720), new Vector2(1366, 768), new Vector2(1600, 900), new Vector2(1920, 1080) });
        Build.Set(screen, "timeLit", 0.4f);
        Build.Set(screen, "timeUnlit", 0.4f);
        return screen;
    }

    /// <summary>Keyboard rows 0-5 and pad rows 6-13 (each a button whose name label blinks and
    /// whose key label NavigationControlView fills), then Reset all (14) and Back (15).</summary>
    static ScreenClassScript Controls(GameObject holder, NavigationManagerScript nav)
    {
        ControlScreenScript screen = Screen<ControlScreenScript>(holder, "ControlsScreen", AnimateScreenSide.Right);
        GameObject view = screen.myView.gameObject;
        NavigationControlView control = Build.Add<NavigationControlView>(Build.Go("ControlView", view));
        // Five parallel arrays in which one index names the same row in each. A new row needs an
        // entry in all five and larger buttons and labels arrays, and that would move Reset all
        // and Back off slots 14 and 15.
        string[] rows = { "Forward", "Back", "Left", "Right", "Shoot", "Bomb", "ForwardC", "BackC", "LeftC", "RightC", "ShootC", "BombC", "EscapeC", "EnterC" };
        string[] methods = { "ChangeForwardKey", "ChangeBackwardKey", "ChangeLeftKey", "ChangeRightKey", "ChangeShootKey", "ChangeBombKey",
            "ChangeForwardKeyController", "ChangeBackwardKeyController", "ChangeLeftKeyController", "ChangeRightKeyController",
            "ChangeShootKeyController", "ChangeBombKeyController", "ChangeEscapeKeyController", "ChangeEnterKeyController" };
        string[] keyFields = { "labelForward", "labelBack", "labelLeft", "labelRight", "labelShoot", "labelBomb",
            "controllerForward", "controllerBack", "controllerLeft", "controllerRight", "controllerShoot", "controllerBomb", "controllerEscape", "controllerEnter" };
        string[] colliderFields = { "collForward", "collBack", "collLeft", "collRight", "collShoot", "collBomb",
            "collControllerForward", "collControllerBack", "collControllerLeft", "collControllerRight", "collControllerShoot", "collControllerBomb", "collControllerEscape", "collControllerEnter" };
        string[] nameFields = { "forwardLabel", "backLabel", "leftLabel", "rightLabel", "shootLabel", "bombLabel",
            "forwardLabelC", "backLabelC", "leftLabelC", "rightLabelC", "shootLabelC", "bombLabelC", "startPauseLabel", "enterLabel" };
        UIButton[] buttons = new UIButton[16];
        UILabel[] labels = new UILabel[16];
        // The loop fills only slots 0 to 13; Reset all and Back take 14 and 15 after it.
        for (int i = 0; i < 14; i++)
        {
            bool pad = i >= 6;
            // Keyboard rows sit at x -300 and pad rows at x 300, each column restarting at y 200
            // and stepping down 60. Row 5 lands at -100, and row 13, index 7 in its column, at 200
            // - 420 = -220.
            buttons[i] = Build.Button(control.gameObject, "ControlsRow" + rows[i] + "Button", control, methods[i], pad ? 300f : -300f, 200f - 60f * (pad ? i - 6 : i));
            // The name label sits at x -80 and the key label at x 100 on the same button, so the
            // two read as one line.
            labels[i] = Build.Label(buttons[i].gameObject, "ControlsRow" + rows[i] + "Label", "", -80f);
            // The name label is the screen's field, while the key label and the collider belong to
            // the control view, so each row writes to both components.
            Build.Set(screen, nameFields[i], labels[i]);
            Build.Set(control, keyFields[i], Build.Label(buttons[i].gameObject, "ControlsRow" + rows[i] + "Key", "", 100f));
            Build.Set(control, colliderFields[i], buttons[i].GetComponent<BoxCollider>());
        }
        // Reset all targets the control view and Back the screen; both sit at y -320, below the
        // lowest pad row at -220.
        buttons[14] = Build.Button(control.gameObject, "ControlsResetAllButton", control, "ResetToDefault", -150f, -320f);
        buttons[15] = Build.Button(control.gameObject, "ControlsBackButton", screen, "BackButtonPressed", 150f, -320f);
        labels[14] = Build.Label(buttons[14].gameObject, "ControlsResetAllLabel");
        labels[15] = Build.Label(buttons[15].gameObject, "ControlsBackLabel");
        Build.Set(screen, "resetAllLabel", labels[14]);
        Build.Set(screen, "backButtonLabel", labels[15]);
        Build.Set(screen, "titleLabel", Build.Label(view, "ControlsTitle", "", 0f, 340f));
        Build.Set(screen, "keyboardLabel", Build.Label(view, "ControlsKeyboardTitle", "", -300f, 260f));
        Build.Set(screen, "controllerLabel", Build.Label(view, "ControlsControllerTitle", "", 300f, 260f));
        // Screen and control view get references to each other, and the control view receives the
        // screen under two field names.
        Build.Set(screen, "controlView", control);
        Build.Set(control, "controlScreen", screen);
        Build.Set(control, "screen", screen);
        Build.Set(control, "myButtons", buttons);
        Build.Set(control, "myButtonLabels", labels);
        // Unlike the Settings selector, this one is given no starting position.
        Build.Set(control, "selector", Build.Sprite(view, "ControlsSelector", "selector").transform);
        Build.Set(control, "timeLit", 0.5f);
        Build.Set(control, "timeUnlit", 0.5f);
        return screen;
    }

    /// <summary>The title labels in a column and the blinking Back button.</summary>
    static ScreenClassScript Credits(GameObject holder, NavigationManagerScript nav)
    {
        CreditScreenScript screen = Screen<CreditScreenScript>(holder, "CreditsScreen", AnimateScreenSide.Right);
        GameObject view = screen.myView.gameObject;
        string[] titles = { "andersHTitle", "hakanTitle", "bastianTitle", "peterTitle", "joelTitle", "josefTitle", "retroTitle1", "retroTitle2",
            "retroTitle3", "jakobTitle", "andersWTitle", "joakimTitle", "fridaTitle", "gergelyTitle", "jensTitle" };
        // Fifteen labels at y = 300 - 40i, from 300 down to -260 for the last. The object name
        // capitalizes the field's first letter, so retroTitle1 becomes CreditsRetroTitle1.
        for (int i = 0; i < titles.Length; i++)
            Build.Set(screen, titles[i], Build.Label(view, "Credits" + char.ToUpper(titles[i][0]) + titles[i].Substring(1), "", 0f, 300f - 40f * i));
        // Back sits at -340, below the last title at -260.
        UIButton back = Build.Button(view, "CreditsBackButton", screen, "BackButtonPressed", 0f, -340f);
        Build.Set(screen, "backLabel", Build.Label(back.gameObject, "CreditsBackLabel"));
        Build.Set(screen, "timeLit", 0.4f);
        Build.Set(screen, "timeUnlit", 0.4f);
        return screen;
    }

    /// <summary>The high score screen's Back button.</summary>
    static ScreenClassScript HighScore(GameObject holder, NavigationManagerScript nav)
    {
        HighScoreScreenScript screen = Screen<HighScoreScreenScript>(holder, "HighScoreScreen", AnimateScreenSide.Right);
        // This Back button gets no label, selector or blink times, unlike the other screens here.
        Build.Button(screen.myView.gameObject, "HighScoreBackButton", screen, "BackButtonPressed", 0f, -340f);
        return screen;
    }
}
