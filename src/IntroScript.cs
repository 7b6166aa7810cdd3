/*
 * Plays a timed intro as a state machine that Update advances through the Happening states, one
 * frame at a time. A single passedTime timer drives it and is reset at every transition. Two logos
 * appear in turn, then two text elements, each with a fade-in, a hold and a fade-out. When the
 * second logo finishes, the start screen's movie and sound begin and skipping becomes possible.
 * Both normal completion and skipping end in IntroCompleted, which restores the cursor and tells
 * StartScreenScript the intro was seen. If MainManagerScript reports a missing codec, the intro
 * never starts and Escape quits the application.
 */
using UnityEngine;


public class IntroScript : MonoBehaviour {

    /// <summary>
    /// States are visited in declaration order; only the switch in Update moves from one to the
    /// next.
    /// </summary>
    private enum Happening
    {
        StartIntro,
        AnimateInFirstElement,
        ShowFirstElement,
        AnimateOutFirstElement,
        AnimateInSecondElement,
        ShowSecondElement,
        AnimateOutSecoundElement,

        AnimateInThirdElement,
        ShowThirdElement,
        AnimateOutThirdElement,
        AnimateInFourthElement,
        ShowFourthElement,
        AnimateOutFourthElement,

        StopIntro,     
    }

    private Happening currentHappening;

    [SerializeField]
    private float fadeInTime, fadeOutTime;
    [SerializeField]
    private float elementOneTime, elementTwoTime, elementThreerTime, elementFourTime;
    [SerializeField]
    private float startDelay;
    /// <summary>
    /// Zeroed at every transition, so each state measures time from its own start.
    /// </summary>
    private float passedTime;

    [SerializeField]
    private GameObject elementOne, elementTwo, elementThree, elementFour;
    [SerializeField]
    private UISprite prinoRenLogo, melviViaLogo;
    [SerializeField]
    private UILabel introText1, introText2;

    /// <summary>
    /// Stays false when the codec is missing, because Awake returns before setting it, so the state
    /// machine never runs.
    /// </summary>
    private bool introActive;
    /// <summary>
    /// Becomes true only once the second logo has faded out.
    /// </summary>
    private bool okToSkip;

    private void Awake()
    {
        if (MainManagerScript.Instance.missingCodec)
        {
            return;
        }

        currentHappening = Happening.StartIntro;
        introActive = true;
        // elementOne is activated here and again when StartIntro ends.
        elementOne.SetActive(true);
        passedTime = 0;

        // Stays hidden until IntroCompleted shows it again.
        MainManagerScript.Instance.HideCursor();
    }

    // Update is called once per frame
    void Update()
    {
        if (introActive)
        {
            passedTime += Time.deltaTime;

            switch (currentHappening)
            {
                case Happening.StartIntro:
                    

                    // Holds on StartIntro for startDelay seconds before the first logo appears.
                    if (passedTime >= startDelay)
                    {
                        passedTime = 0.0f;
                        // With fadeInTime at zero, the next state finishes on its first frame.
                        // Float division by zero gives infinity or NaN rather than throwing, and
                        // alpha is then forced to 1. The logo therefore appears at once.
                        fadeInTime = 0;
                        elementOne.SetActive(true);
                        prinoRenLogo.alpha = 1.0f;
                        currentHappening = Happening.AnimateInFirstElement;
                    }
                    break;

                case Happening.AnimateInFirstElement:
                    // The fade-in ratio: with fadeInTime 2 and passedTime 0.5, alpha is 0.25.
                    // Frames overshoot the end, so alpha is set to exactly 1 when the state ends.
                    prinoRenLogo.alpha = passedTime / fadeInTime;
                    if (passedTime >= fadeInTime)
                    {
                        prinoRenLogo.alpha = 1.0f;
                        passedTime = 0.0f;
                        currentHappening = Happening.ShowFirstElement;
                    }
                    break;

                case Happening.ShowFirstElement:
                    if (passedTime >= elementOneTime)
                    {
                        passedTime = 0.0f;
                        // Zeroed so the first logo vanishes on the next frame instead of fading.
                        fadeOutTime = 0.0f;
                        currentHappening = Happening.AnimateOutFirstElement;
                    }
                    break;

                case Happening.AnimateOutFirstElement:

                    prinoRenLogo.alpha = 1.0f - (passedTime / fadeOutTime);
                    if (passedTime >= fadeOutTime)
                    {
                        prinoRenLogo.alpha = 0.0f;
                        passedTime = 0.0f;
                        elementOne.SetActive(false);
                        elementTwo.SetActive(true);
                        currentHappening = Happening.AnimateInSecondElement;
                    }
                    break;

                case Happening.AnimateInSecondElement:
                    // fadeInTime is still zero from StartIntro, so the second logo also appears at
                    // once.
                    melviViaLogo.alpha = passedTime / fadeInTime;
                    if (passedTime >= fadeInTime)
                    {
                        melviViaLogo.alpha = 1.0f;
                        passedTime = 0.0f;
                        // From here on, fades in take 2 seconds and fades out take 1 second.
                        fadeInTime = 2.0f;
                        fadeOutTime = 1.0f;
                        currentHappening = Happening.ShowSecondElement;
                    }
                    break;

                case Happening.ShowSecondElement:
                    if (passedTime >= elementTwoTime)
                    {
                        passedTime = 0;
                        currentHappening = Happening.AnimateOutSecoundElement;
                    }
                    break;

                case Happening.AnimateOutSecoundElement:
                    // Fades over 1 second: at passedTime 0.25, alpha is 0.75.
                    melviViaLogo.alpha = 1.0f - passedTime / fadeOutTime;
                    if (passedTime >= fadeOutTime)
                    {
                        melviViaLogo.alpha = 0.0f;
                        elementTwo.SetActive(false);
                        // The text starts invisible, so activating elementThree shows nothing
                        // until the next state fades it in.
                        introText1.alpha = 0;
                        elementThree.SetActive(true);
                        passedTime = 0.0f;
                        fadeInTime = 2.0f;
                        fadeOutTime = 1.0f;
                        currentHappening = Happening.AnimateInThirdElement;

                        // The movie starts under the remaining text, and skipping is enabled at
                        // the same moment.
                        StartScreenScript.Instance.StartMovieAndSound();
                        okToSkip = true;
                    }
                    break;

                case Happening.AnimateInThirdElement:
                    // Fades in over 2 seconds: at passedTime 1, alpha is 0.5.
                    introText1.alpha = passedTime / fadeInTime;
                    if (passedTime >= fadeInTime)
                    {
                        introText1.alpha = 1.0f;
                        passedTime = 0.0f;
                        currentHappening = Happening.ShowThirdElement;
                    }
                    break;

                case Happening.ShowThirdElement:
                    if (passedTime >= elementThreerTime)
                    {
                        passedTime = 0;
                        currentHappening = Happening.AnimateOutThirdElement;
                    }
                    break;

                case Happening.AnimateOutThirdElement:
                    introText1.alpha = 1.0f - passedTime / fadeOutTime;
                    if (passedTime >= fadeOutTime)
                    {
                        introText1.alpha = 0;
                        passedTime = 0.0f;

                        // Zeroed before elementFour is activated, for the same reason as
                        // introText1.
                        introText2.alpha = 0;
                        elementFour.SetActive(true);
                        elementThree.SetActive(false);
                       
                        currentHappening = Happening.AnimateInFourthElement;
                    }
                    break;

                case Happening.AnimateInFourthElement:
                    introText2.alpha = passedTime / fadeInTime;
                    if (passedTime >= fadeInTime)
                    {
                        introText2.alpha = 1.0f;
                        passedTime = 0.0f;
                        currentHappening = Happening.ShowFourthElement;
                    }
                    break;

                case Happening.ShowFourthElement:
                    if (passedTime >= elementFourTime)
                    {
                        passedTime = 0;
                        // Zeroed so the last text disappears on the next frame rather than over 1
                        // second.
                        fadeOutTime = 0;
                        currentHappening = Happening.AnimateOutFourthElement;
                    }
                    break;
                case Happening.AnimateOutFourthElement:
                     introText2.alpha = 1.0f - passedTime / fadeOutTime;
                    if (passedTime >= fadeOutTime)
                    {
                        introText2.alpha = 0;
                        passedTime = 0.0f;
                        elementFour.SetActive(false);
                        // StopIntro is handled on the following frame.
                        currentHappening = Happening.StopIntro;
                    }
                    break;

                // Runs once, because clearing introActive stops the switch from being reached
                // again.
                case Happening.StopIntro:
                    IntroCompleted();
                    introActive = false;
                    break;
            }


        }

        // Escape needs only okToSkip. EscapeC also requires the codec to be present, although
        // SkipIntro returns early without it anyway.
        if ((cInput.GetKeyDown("Escape") && okToSkip) ||
            ((cInput.GetKeyDown("EscapeC") && okToSkip) && !MainManagerScript.Instance.missingCodec))
        {
            okToSkip = false;
            SkipIntro();
        }
        // Checked every frame, whether or not the intro is active. With the codec missing, either
        // key closes the application.
        if (cInput.GetKeyDown("Escape") || cInput.GetKeyDown("EscapeC"))
        {
            if (MainManagerScript.Instance.missingCodec)
            {
                Application.Quit();                
            }

        }

    }

    /// <summary>
    /// Deactivates all four elements and zeroes both text alphas, then takes the same completion
    /// path as a finished intro.
    /// </summary>
    private void SkipIntro()
    {
        if (MainManagerScript.Instance.missingCodec)
        {
            return;
        }

        introActive = false;
        elementOne.SetActive(false);
        elementTwo.SetActive(false);
        introText1.alpha = 0;
        introText2.alpha = 0;
        elementThree.SetActive(false);
        elementFour.SetActive(false);

        IntroCompleted();
    }

    /// <summary>
    /// Reached from the StopIntro state or from SkipIntro. It does nothing when the codec is
    /// missing.
    /// </summary>
    private void IntroCompleted()
    {
        if (MainManagerScript.Instance.missingCodec)
        {
            return;
        }

        MainManagerScript.Instance.ShowCursor();

        StartScreenScript.Instance.HaveSeenIntro();
    }
}
