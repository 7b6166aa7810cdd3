/*
 * Builds the upgrade screen in three groups: the finished level's figures on the left, the weapon
 * upgrades and navigation buttons on the right, and an exit confirmation popup that starts hidden.
 * Each text label and value label pair is wired to screen fields by name through parallel arrays.
 * The four navigation buttons go into myButtons, while the popup's NO and YES buttons get only
 * their own fields.
 */
using UnityEngine;

// The upgrade screen.
public static partial class ManagerPrefab
{
    static ScreenClassScript Upgrade(GameObject holder, NavigationManagerScript nav)
    {
        UpgradeScreenScript upgrade = Screen<UpgradeScreenScript>(holder, "UpgradeScreen", AnimateScreenSide.Right);
        GameObject view = upgrade.myView.gameObject;

        // The level's figures: a text label (phrase, set by OnChangeLanguage) beside a value label.
        Build.Set(upgrade, "levelCompletedHeaderLabel", Build.Label(view, "UpgradeLevelCompleted", "", 0f, 420f));
        Build.Set(upgrade, "levelScoreHeader", Build.Label(view, "UpgradeLevelScoreHeader", "", -400f, 340f));
        string[] texts = { "targetPracticeBonusLabel", "completionBonusTextLabel", "currentHealthTextLabel",
            "interestLabel", "personalHighscoreLabel" };
        string[] values = { "targetPracticeLabel", "completionBonusLabel", "currentHealthLabel",
            "interestScoreLabel", "personalHighScoreLabel" };
        string[] names = { "UpgradeTargetPractice", "UpgradeCompletionBonus", "UpgradeHealth",
            "UpgradeInterest", "UpgradePersonalHigh" };
        // The game score value sits at x -200 like the values below, one step of 60 above the
        // first row.
        Build.Set(upgrade, "scoreFromGameLabel", Build.Label(view, "UpgradeScoreFromGameValue", "", -200f, 280f));
        // Each row puts its text at x -600 and its value at x -200 on y = 220 - 60i: 220, 160,
        // 100, 40 and -20. The three arrays must keep the same order.
        for (int i = 0; i < names.Length; i++)
        {
            Build.Set(upgrade, texts[i], Build.Label(view, names[i] + "Text", "", -600f, 220f - i * 60f));
            Build.Set(upgrade, values[i], Build.Label(view, names[i] + "Value", "", -200f, 220f - i * 60f));
        }

        // The weapons: level, cost and the buttons 0 (gun +), 1 (bomb +), 2 (play next), 3 (exit).
        Build.Set(upgrade, "upgradeShipHeader", Build.Label(view, "UpgradeShipHeader", "", 400f, 340f));
        UIButton gun = Build.Button(view, "UpgradeGunButton", upgrade, "PlusMachinegun", 300f, 200f);
        UIButton bomb = Build.Button(view, "UpgradeBombButton", upgrade, "PlusBomb", 600f, 200f);
        UIButton next = Build.Button(view, "UpgradePlayNextButton", upgrade, "NexLevelButtonTapped", 300f, -300f);
        UIButton exit = Build.Button(view, "UpgradeExitButton", upgrade, "QuitButtonPressed", 600f, -300f);
        UILabel gunLabel = Build.Label(gun.gameObject, "UpgradeGunLabel");
        UILabel bombLabel = Build.Label(bomb.gameObject, "UpgradeBombLabel");
        UILabel nextLabel = Build.Label(next.gameObject, "UpgradePlayNextLabel");
        Build.Set(upgrade, "gunLabel", gunLabel);
        Build.Set(upgrade, "bombLabel", bombLabel);
        Build.Set(upgrade, "nextLevelLabel", nextLabel);
        // The plus labels sit 100 to the right on their buttons.
        Build.Set(upgrade, "plusPrimary", Build.Label(gun.gameObject, "UpgradeGunPlus", "+", 100f));
        Build.Set(upgrade, "plusBomb", Build.Label(bomb.gameObject, "UpgradeBombPlus", "+", 100f));
        // Level at y 140 and cost at y 80, each under its button's column: x 300 for the gun, 600
        // for the bomb.
        Build.Set(upgrade, "machinegunLevelLabel", Build.Label(view, "UpgradeGunLevel", "", 300f, 140f));
        Build.Set(upgrade, "bombLevelLabel", Build.Label(view, "UpgradeBombLevel", "", 600f, 140f));
        Build.Set(upgrade, "costPrimaryLabel", Build.Label(view, "UpgradeGunCost", "", 300f, 80f));
        Build.Set(upgrade, "costBombLabel", Build.Label(view, "UpgradeBombCost", "", 600f, 80f));
        Build.Set(upgrade, "exitButtonSprite", Build.Sprite(exit.gameObject, "UpgradeExitSprite", "exitButton"));
        Build.Set(upgrade, "exitLabel", Build.Label(exit.gameObject, "UpgradeExitLabel"));
        // Back is only a label placed on the view, left of the bottom row, with no button of its
        // own.
        Build.Set(upgrade, "backLabel", Build.Label(view, "UpgradeBackLabel", "", -600f, -300f));
        Build.Set(upgrade, "myButtons", new UIButton[] { gun, bomb, next, exit });
        // Only three labels: the exit button's label goes to exitLabel instead, so indexes 0 to 2
        // line up with myButtons.
        Build.Set(upgrade, "myButtonLabels", new UILabel[] { gunLabel, bombLabel, nextLabel });
        Build.Set(upgrade, "selector", Build.Sprite(view, "UpgradeSelector", "selector").transform);
        Build.Set(upgrade, "timeLit", 0.4f);
        Build.Set(upgrade, "activeHighscoreColor", new Color(1f, 0.2f, 0.6f, 1f));
        Build.Set(upgrade, "inActiveHighScoreColor", Color.white);

        // The exit confirmation: buttons 4 (NO) and 5 (YES).
        GameObject popup = Build.Go("UpgradePopup", view);
        Build.Sprite(popup, "UpgradePopupBackground", "popupBox");
        Build.Set(upgrade, "exitReallyLabel", Build.Label(popup, "UpgradeExitReally", "", 0f, 60f));
        UIButton no = Build.Button(popup, "UpgradePopupNo", upgrade, "QuitCanceled", -150f, -60f);
        UIButton yes = Build.Button(popup, "UpgradePopupYes", upgrade, "QuitComitted", 150f, -60f);
        Build.Set(upgrade, "popupNOButton", no);
        Build.Set(upgrade, "popupYESButton", yes);
        Build.Set(upgrade, "popupNOLabel", Build.Label(no.gameObject, "UpgradePopupNoLabel", "NO"));
        Build.Set(upgrade, "popupYESLable", Build.Label(yes.gameObject, "UpgradePopupYesLabel", "YES"));
        Build.Set(upgrade, "popUpWindow", popup);
        // Turned off after it is filled, so the popup starts hidden while its fields already point
        // at its widgets.
        popup.SetActive(false);
        return upgrade;
    }
}
