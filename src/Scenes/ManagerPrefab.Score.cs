/*
 * Builds the score screen, sliding in from the right: a border sprite, four labels stacked at y
 * 150, 70, 10 and -50, and a continue button at -150 whose click calls ContinueButtonTapped. The
 * button and its label go to the screen's fields, with no selector or blink times.
 */
using UnityEngine;

// The score screen of the ScoreEnd scene.
public static partial class ManagerPrefab
{
    static ScreenClassScript Score(GameObject holder, NavigationManagerScript nav)
    {
        ScoreScreenScipt score = Screen<ScoreScreenScipt>(holder, "ScoreScreen", AnimateScreenSide.Right);
        GameObject view = score.myView.gameObject;
        Build.Set(score, "borderSprite", Build.Sprite(view, "ScoreBorder", "Crash_box2"));
        Build.Set(score, "levelLabel", Build.Label(view, "ScoreLevel", "", 0f, 150f));
        Build.Set(score, "scoreLabel", Build.Label(view, "ScoreScore", "", 0f, 70f));
        Build.Set(score, "highScoreLabel", Build.Label(view, "ScoreHigh", "", 0f, 10f));
        Build.Set(score, "rankLabel", Build.Label(view, "ScoreRank", "", 0f, -50f));
        UIButton button = Build.Button(view, "ScoreContinueButton", score, "ContinueButtonTapped", 0f, -150f);
        Build.Set(score, "continueButton", button);
        Build.Set(score, "continueLabel", Build.Label(button.gameObject, "ScoreContinueLabel"));
        return score;
    }
}
