/*
 * Slides the result view in from an offset of twice the bottom-right anchor's x, then counts the
 * score label up from zero to the player's currency. StartAnimatingInScreen places the view and
 * raises a flag. While the screen is Active, Update moves the x position over two seconds and,
 * when done, starts a coroutine that raises the shown number over about one second.
 * DoneAnimatingOut loads the "Start" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class for the completed level screen
/// </summary>
public class ResultScreenScript : ScreenClassScript
{
    #region Singelton
    private static ResultScreenScript instance;
    public static ResultScreenScript Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
    }
    #endregion

    #region Variables

    private float animationElapsedTime = 0f;
    private float animationDuration = 2f;
    #endregion

    private float timeToAnimateScore = 3f;

    private float passedTimeAnimatingScore = 0;
    private int endScoreAnimation;

    public UILabel resultScoreLabel;

    private bool isAnimatingResultScreen;
    private Vector3 animationStartPos;
    private Vector3 animationEndPos;

    public Transform bottomRightAnchor; 

    public void StartAnimatingInScreen()
    {
        // elapsedTime belongs to the base class and is reset along with this script's own slide
        // timer.
        elapsedTime = 0f;
        animationElapsedTime = 0f;
        AnimateResultScreen();
    }

    private void AnimateResultScreen()
    {
        // For example, an anchor at x 480 puts the view at x 960, which slides to 0 over 2 s.
        animationStartPos = new Vector3(bottomRightAnchor.localPosition.x * 2f, 0, 0);
        transform.localPosition = animationStartPos;
        animationEndPos = Vector3.zero;
        animationElapsedTime = 0;

        resultScoreLabel.text = string.Empty;

        isAnimatingResultScreen = true;
    }

    private void AnimateNumbersInResultView()
    {
        passedTimeAnimatingScore = 0;
        // Overrides the 3 s field default, so the count-up lasts about one second.
        timeToAnimateScore = 1.0f;
        endScoreAnimation = ScoreManagerScript.Instance.Currency;

        StartCoroutine(AnimateResultNumbers());
    }

    private IEnumerator AnimateResultNumbers()
    {
        while (passedTimeAnimatingScore < timeToAnimateScore)
        {
            float fraction = passedTimeAnimatingScore / timeToAnimateScore;

            // For example, currency 500 at 0.5 s of 1 s shows 250.
            resultScoreLabel.text = Mathf.RoundToInt(endScoreAnimation * fraction).ToString();
            // A wait spans at least 0.02 s, often more than one frame, so its whole length counts.
            float waitStart = Time.time;
            yield return new WaitForSeconds(0.02f);
            passedTimeAnimatingScore += Time.time - waitStart;
        }

        // Writes the exact total, because the loop stops before fraction reaches 1.
        resultScoreLabel.text = endScoreAnimation.ToString();
    }

    private void ShowMainScreen()
    {
        animateOUT(AnimateScreenSide.Bottom);
    }

    public override void DoneAnimatingOut()
    {
        //Load first level
        Application.LoadLevel("Start");
    }

    private void DoneAnimatingResultScreen()
    {
        AnimateNumbersInResultView();
    }

    private void ImOut()
    {
        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.ScoreView);
    }

    private void Update()
    {
        base.Update();

        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }

        if (isAnimatingResultScreen)
        {
            // Time is added after this check, so the first frame draws progress 0. Mathf.Lerp
            // clamps any progress above 1 to the end position.
            float progress = ((animationElapsedTime / animationDuration));

            transform.localPosition = new Vector3(Mathf.Lerp(animationStartPos.x, animationEndPos.x, progress), 0, 0);

            if (progress >= 1)
            {
                isAnimatingResultScreen = false;
                DoneAnimatingResultScreen();
            }
            animationElapsedTime += Time.deltaTime;
        }
    }
}
