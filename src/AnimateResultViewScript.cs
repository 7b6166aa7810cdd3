/*
 * Slides the result panel in from off-screen to its origin over two seconds, then counts a label
 * up from zero to the player's current currency. StartAnimatingInScreen arms the slide. Update
 * moves the panel each frame and, once the lerp fraction reaches 1, hands off to the counting
 * coroutine. Callers reach the component through the static instance set in Awake.
 */
using UnityEngine;
using System.Collections;

public class AnimateResultViewScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to awaken is the one reached.
    /// </summary>
    public static AnimateResultViewScript instance;

    float animationElapsedTime;
    float animationDuration = 2f;

    float passedTimeAnimatingScore;
    float timeToAnimateScore = 3f;

    int endScoreAnimation;

    public UILabel resultScoreLabel;

    bool isAnimatingResultScreen;
    Vector3 animationStartPos;
    Vector3 animationEndPos;

    public Transform bottomRightAnchor;

    void Awake()
    {
        instance = this;
    }

    public void StartAnimatingInScreen()
    {
        AnimateResultScreen();
    }

    void AnimateResultScreen()
    {
        // The start x is twice the anchor's local x, so an anchor at 640 starts the panel at 1280,
        // past that edge. y and z are forced to 0.
        animationStartPos = new Vector3(bottomRightAnchor.localPosition.x * 2, 0f, 0f);
        transform.localPosition = animationStartPos;
        animationEndPos = Vector3.zero;
        animationElapsedTime = 0f;
        // Cleared so no old score shows while the panel slides.
        resultScoreLabel.text = string.Empty;
        isAnimatingResultScreen = true;
    }

    void AnimateNumbersInResultView()
    {
        passedTimeAnimatingScore = 0;
        // Replaces the field's initial 3 seconds, so the count-up lasts about one second.
        timeToAnimateScore = 1f;
        // The currency is read once here, so later changes to it don't alter this run.
        endScoreAnimation = ScoreManagerScript.Instance.Currency;
        StartCoroutine(AnimateResultNumbers());
    }

    IEnumerator AnimateResultNumbers()
    {
        while (passedTimeAnimatingScore < timeToAnimateScore)
        {
            // Inside the loop the fraction stays below 1. For example, 0.5 s into a 1 s run toward
            // 200 shows 100.
            float fraction = passedTimeAnimatingScore / timeToAnimateScore;
            resultScoreLabel.text = Mathf.RoundToInt (endScoreAnimation * fraction).ToString();
            // A wait spans at least 0.02 s, often more than one frame, so its whole length counts.
            float waitStart = Time.time;
            yield return new WaitForSeconds (0.02f);
            passedTimeAnimatingScore += Time.time - waitStart;
        }
        // This guarantees the exact total appears, since the last value shown inside the loop is
        // below it.
        resultScoreLabel.text = endScoreAnimation.ToString();
    }

    void DoneAnimatingResultScreen()
    {
        Debug.Log("1");
        AnimateNumbersInResultView();
    }

    void Update()
    {
        if(isAnimatingResultScreen)
        {
            // Time is added after this check, so the first frame uses 0 and the panel sits exactly
            // at the start.
            float lerpValue = animationElapsedTime/animationDuration;
            transform.localPosition = new Vector3(Mathf.Lerp(animationStartPos.x, animationEndPos.x, lerpValue), 0f, 0f);

            // With a 2 s duration this fires on the first frame whose accumulated time is at least
            // 2 s. Lerp clamps, so the panel lands exactly at the end. The flag is cleared before
            // the count-up starts so it starts only once.
            if(lerpValue >= 1f)
            {
                isAnimatingResultScreen = false;
                DoneAnimatingResultScreen();
            }
            animationElapsedTime += Time.deltaTime;
        }
    }
}
