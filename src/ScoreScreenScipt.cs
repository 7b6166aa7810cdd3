/*
 * Shows the game-over results after a crash and waits for a confirm press to start a new run. When
 * the screen finishes animating in, it fills the level, score, personal best and rank labels. It
 * also unblocks input, swaps the game music for crash-menu music and hides the pause dim sprite.
 * While the screen is Active, Update checks for a confirm press and switches the border sprite
 * every 0.4 s. Continuing requests the loading view and resets the main manager's variables.
 */
using UnityEngine;

// Class for the completed level screen
public class ScoreScreenScipt : ScreenClassScript
{
    #region Singelton
    private static ScoreScreenScipt instance;
    public static ScoreScreenScipt Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
    }
    #endregion

    [SerializeField]
    private UILabel levelLabel;
    [SerializeField]
    private UILabel scoreLabel;
    [SerializeField]
    private UILabel highScoreLabel;
    [SerializeField]
    private UILabel rankLabel;

    [SerializeField]
    private UILabel continueLabel;

    [SerializeField]
    private UIButton continueButton;

    [SerializeField]
    private UISprite borderSprite;

    /// <summary>
    /// Current border sprite choice, flipped by SwitchBorder.
    /// </summary>
    private bool isBorderBlack;
    private float borderTime = 0.4f;
    private float passedBorderTime = 0;

    private float timerUntillShowButtons = 3f;
    private bool isButtonTimerActive;

    public override void animateIN()
    {
        base.animateIN();
    }

    public override void DoneAnimatingIn()
    {
        base.DoneAnimatingIn();
        // Labels are filled after the base class finishes, so they reflect the values current at
        // the moment the screen becomes visible.
        SetScoreScreen();

        InputManager.Instance.blockWhenKilled = false;
        AudioManagerScript.Instance.StopGameMusic();
        AudioManagerScript.Instance.PlayCrashMenuMusic();
        NavigationManagerScript.Instance.HidePauseDimsprite();
    }

    public void SetScoreScreen()
    {
        // Without a localization manager the labels get fixed English text, and continueLabel
        // keeps whatever text it already had.
        if (LocalizationManager.Instance == null)
        {
            Debug.LogWarning("Check your implementation of OnChangeLanguage in " + this.name);
            levelLabel.text = "CRASHED ON LEVEL " + MainManagerScript.Instance.maxLevel.ToString();
            scoreLabel.text = "Score. $ " + ScoreManagerScript.Instance.Currency.ToString();
            highScoreLabel.text = "Personal highscore. $ " + SteamLeaderboard.Instance.Highscore.ToString();
            rankLabel.text = "Scoreboard rank. " + SteamLeaderboard.Instance.CurrentGlobalRank.ToString();
            return;
        }

        levelLabel.text = LocalizationManager.Instance.gameOver.crashedOnLevel.GetPhrase() + MainManagerScript.Instance.maxLevel.ToString();
        // The score line uses the same fixed text in both branches.
        scoreLabel.text = "Score. $ " + ScoreManagerScript.Instance.Currency.ToString();
        highScoreLabel.text = LocalizationManager.Instance.gameOver.personalHigh.GetPhrase() + ". $ " + SteamLeaderboard.Instance.Highscore.ToString();
        rankLabel.text = LocalizationManager.Instance.gameOver.scoreboardRank.GetPhrase() + ". " + SteamLeaderboard.Instance.CurrentGlobalRank.ToString();
        continueLabel.text = LocalizationManager.Instance.gameOver.continueConfirm.GetPhrase();
    }

    public void ContinueButtonTapped()
    {
        // Requests the loading view first, then resets the main manager's variables for the next
        // run.
        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.LoadigView);
        //when pressing continue, reset all variables
        MainManagerScript.Instance.ResetAllVariables();
    }

    private void SwitchBorder()
    {
        isBorderBlack = !isBorderBlack;

        // Alternates between two sprite names on each call, so one full cycle takes 0.8 s.
        borderSprite.spriteName = isBorderBlack ? "Crash_box" : "Crash_box2";
    }

    private void Update()
    {
        base.Update();

        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }

        // GetKeyDown fires once per press, and no delay applies, so a press on the first Active
        // frame continues at once.
        if ((cInput.GetKeyDown("Enter")) || (cInput.GetKeyDown("EnterC")) || (cInput.GetKeyDown("ShootC")))
        {
            ContinueButtonTapped();
        }

        passedBorderTime += Time.deltaTime;
        if (passedBorderTime >= borderTime)
        {
            passedBorderTime = 0;        
            SwitchBorder();
        }

    }
}
