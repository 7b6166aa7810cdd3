/*
 * Shows the credits screen, fills its title labels from the localization manager, and leaves the
 * screen on a back press or key. Update runs the base screen logic every frame. Only while the
 * screen is Active does it advance a delay timer and a blink timer; the blink switches the back
 * label between fully shown and hidden. Keyboard or controller keys call BackButtonPressed once
 * the delay has passed, and that method resets the delay so the next visit counts from zero again.
 */
using UnityEngine;

/// <summary>
/// Class for the credit screen
/// </summary>

public class CreditScreenScript : ScreenClassScript
{

    /// <summary>
    /// Seconds spent Active since the last back press; compared with delayTime before any key may
    /// trigger back.
    /// </summary>
    private float passedDelayTime;
    /// <summary>
    /// The back keys are mostly read with GetKey (held state), so this 0.5 s wait stops a key still
    /// held from the previous screen from closing the credits at once.
    /// </summary>
    private float delayTime = 0.5f;

    #region ContinueButton variables
    [SerializeField]
    private float timeLit;
    [SerializeField]
    private float timeUnlit;
    private float passedLitTime;
    private bool isLit;
    #endregion

    public void BackButtonPressed()
    {
        // Activate back button
        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }
        // Reset here so the 0.5 s delay applies again the next time this screen becomes Active.
        passedDelayTime = 0;

        // In the scene named "Start" back leads to the main view; in any other scene it leads to
        // the pause view.
        if (Application.loadedLevelName == "Start")
        {
            NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.MainView);
        }
        else
        {
            NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.PauseView);
        }
    }

    private void Update()
    {
        // Runs before the Active check, so the base class keeps updating while this screen is not
        // Active.
        base.Update();
        
        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }
        passedDelayTime += Time.deltaTime;

        passedLitTime += Time.deltaTime;
        // The period is set only by timeLit. For example, timeLit 0.5 shows the label for 0.5 s,
        // hides it for 0.5 s, and repeats.
        if (passedLitTime >= timeLit)
        {
            passedLitTime = 0;
            isLit = !isLit;   
        }
        backLabel.alpha = isLit ? 1 : 0;

        // Each of the four key groups works only after the delay. ShootC is read as a fresh press,
        // while the other keys count while held, so holding Enter or Escape fires as soon as 0.5 s
        // has passed.
        if (
            (cInput.GetKey("Enter") && passedDelayTime >= delayTime)
            ||
            ((cInput.GetKey("EnterC") || cInput.GetKeyDown("ShootC")) && passedDelayTime >= delayTime)
            ||
            (cInput.GetKey("Escape") && passedDelayTime >= delayTime)
            ||
            (cInput.GetKey("EscapeC") && passedDelayTime >= delayTime)
            )
        {
            BackButtonPressed();
        }


    }

    protected override void OnChangeLanguage()
    {
        // Only the manager and the first title label are checked; every other label must be
        // assigned in the Inspector, or setting its text throws.
        if (LocalizationManager.Instance == null || andersHTitle == null)
        {
            Debug.LogWarning("Check your implementation of OnChangeLanguage in " + this.name);
            return;
        }
        backLabel.text = LocalizationManager.Instance.settings.back.GetPhrase();
        andersHTitle.text = LocalizationManager.Instance.credits.jalrivoModel.GetPhrase();
        hakanTitle.text = LocalizationManager.Instance.credits.dradalin.GetPhrase();
        bastianTitle.text = LocalizationManager.Instance.credits.pelsalix.GetPhrase();
        peterTitle.text = LocalizationManager.Instance.credits.melsatix.GetPhrase();
        joelTitle.text = LocalizationManager.Instance.credits.producer.GetPhrase();
        josefTitle.text = LocalizationManager.Instance.credits.seltaza.GetPhrase();
        retroTitle1.text = LocalizationManager.Instance.credits.retroFamily1.GetPhrase();
        retroTitle2.text = LocalizationManager.Instance.credits.retroFamily2.GetPhrase();
        retroTitle3.text = LocalizationManager.Instance.credits.retroFamily3.GetPhrase();
        jakobTitle.text = LocalizationManager.Instance.credits.pelvalor.GetPhrase();

        andersWTitle.text = LocalizationManager.Instance.credits.jalrivo.GetPhrase();
        joakimTitle.text = LocalizationManager.Instance.credits.additionalArt.GetPhrase();
        fridaTitle.text = LocalizationManager.Instance.credits.assModBuilder.GetPhrase();
        gergelyTitle.text = LocalizationManager.Instance.credits.addDOP.GetPhrase();
        jensTitle.text = LocalizationManager.Instance.credits.addProgrammer.GetPhrase();
    }

    #region HardCoded Labels

    [SerializeField]
    private UILabel backLabel;

    [SerializeField]
    private UILabel andersHTitle;
    [SerializeField]
    private UILabel hakanTitle;
    [SerializeField]
    private UILabel bastianTitle;
    [SerializeField]
    private UILabel peterTitle;
    [SerializeField]
    private UILabel joelTitle;
    [SerializeField]
    private UILabel josefTitle;

    [SerializeField]
    private UILabel retroTitle1;
    [SerializeField]
    private UILabel retroTitle2;
    [SerializeField]
    private UILabel retroTitle3;

    [SerializeField]
    private UILabel andersWTitle;
    [SerializeField]
    private UILabel jakobTitle;
    [SerializeField]
    private UILabel joakimTitle;
    [SerializeField]
    private UILabel fridaTitle;
    [SerializeField]
    private UILabel gergelyTitle;
    [SerializeField]
    private UILabel jensTitle;
    
    #endregion
}
