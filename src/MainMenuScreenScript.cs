/*
 * Drives the main menu: a vertical list of buttons navigated by keyboard, controller axes or mouse
 * hover, with a blinking highlight on the selected entry, three leaderboard tabs and two language
 * buttons. One index, indexCounter, is shared by keyboard and mouse. MoveUp and MoveDown put a
 * button into the Hover state, and SetSelectorPosition reads Hover states back into the index
 * every frame. Axis input is rate-limited by a short lock timer that every move and Enter press
 * restarts. Awake publishes this object as the static Instance.
 */
using UnityEngine;

/// <summary>
/// Script for main menu screen
/// </summary>
public class MainMenuScreenScript : ScreenClassScript
{
    #region Instance

    /// <summary>
    /// Holds the last instance to run Awake; a second menu object would replace it.
    /// </summary>
    private static MainMenuScreenScript instance;

    public static MainMenuScreenScript Instance
    {
        get {
            return instance;
        }
    }
    private void Awake()
    {
        instance = this;
    }
    #endregion Instance

    #region Screen Control

    /// <summary>
    /// Array order defines indexCounter. Labels 0 to 3 belong to buttons 0 to 3, and index 4 is
    /// drawn by exitButton instead of a label.
    /// </summary>
    [SerializeField]
    private UIButton[] myButtons;
    [SerializeField]
    private UILabel[] myButtonLabels;
    [SerializeField]
    private Color activeButtonColor;
    [SerializeField]
    private Color inActiveButtonColor;

    [SerializeField]
    private Color inActiveLeaderboardColor;
    [SerializeField]
    private Color activeLeaderboardColor;

    private UIButton activeButton;
    /// <summary>
    /// Seconds until axis input is read again; ToggleTimer sets it to 0.2 and Update counts it
    /// down.
    /// </summary>
    private float toggleBackInputLockTimer = 0.2f;
    private bool toggleInput;
    /// <summary>
    /// Set by a move and cleared only when every axis returns inside ±0.02, so a held stick moves
    /// one step rather than one step per lock period.
    /// </summary>
    private bool inputChanged;    

    private int indexCounter = 0;
    private int previousIndex;

    [SerializeField]
    private Transform selector;

    private float switchBorderTimer = 0.5f;
    private float passedSwitchBorderTime;
    private bool borderPink;

    [SerializeField]
    private UISprite borderSprite;

    [SerializeField]
    private UISprite exitButton;

    [SerializeField]
    private UILabel localLeaderboard;
    [SerializeField]
    private UILabel globalLeaderboard;
    [SerializeField]
    private UILabel friendsLeaderboard;

    #endregion

    /// <summary>
    /// Resets the selection to the first button and places the selector 160 units to the left of it
    /// and 6 units below. It then requests stats and the active leaderboard; ToggleTimer holds off
    /// axis input for the next 0.2 s.
    /// </summary>
    public override void DoneAnimatingIn()
    {
        indexCounter = 0;
        activeButton = myButtons[0];
        selector.localPosition = new Vector3(-160, activeButton.transform.localPosition.y - 6, 0);

        NavigationManagerScript.Instance.ScreenIn();

        //shows new level and scores
        SteamManager.Instance.GetStats();

        SteamLeaderboard.Instance.GetActiveLeaderboard();

        ToggleTimer();
    }

    /// <summary>
    /// Index 0 marks local, 1 global and 2 friends. All three are reset first, so any other value
    /// leaves every tab in the inactive color.
    /// </summary>
    public void SetActiveLeaderboard(int i)
    {
        localLeaderboard.color = inActiveLeaderboardColor;
        globalLeaderboard.color = inActiveLeaderboardColor;
        friendsLeaderboard.color = inActiveLeaderboardColor;

        switch (i)
        {
            case 0:
                localLeaderboard.color = activeLeaderboardColor;
                break;
            case 1:
                globalLeaderboard.color = activeLeaderboardColor;
                break;
            case 2:
                friendsLeaderboard.color = activeLeaderboardColor;
                break;
        }
    }


    private void SetSelectorPosition()
    {
        // Keeps the index from before the hover scan so a change can be detected below.
        previousIndex = indexCounter;

        for (int i = 0; i < myButtons.Length; i++)
        {
            UIButton button = myButtons[i];

            // If several buttons report Hover, the last one in the array wins. A Hover set by
            // MoveUp or MoveDown is read back the same way as a mouse hover.
            if (button.state == UIButtonColor.State.Hover)
            {
                activeButton = myButtons[i];
                indexCounter = i;
            }
        }
        
        // Restores full alpha on every label except the selected one, undoing a blink left off
        // when the selection moved; the loop needs at least four labels.
        for (int i = 0; i < 4; i++)
        {
            if (i != indexCounter)
            {
                myButtonLabels[i].alpha = 1f;
            }
        }

        // Index 4 is the exit sprite, so its blink is cleared the same way whenever it is not
        // selected.
        if (indexCounter != 4)
        {
            exitButton.alpha = 1f;
        }

        // Plays the hover sound only when the Hover scan in this call changed the index.
        if (previousIndex != indexCounter)
        {
            AudioManagerScript.Instance.PlayOnMouseOver();
        }

    }

    private void MoveUp()
    {
        ToggleTimer();

        // Wraps from the top: with five buttons, index 0 becomes 4. All buttons go to Normal
        // first, so only the new one is left in Hover.
        if (indexCounter < 1)
        {
            indexCounter = myButtons.Length - 1;
            activeButton = myButtons[indexCounter];
            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
        }
        else
        {
            indexCounter--;
            activeButton = myButtons[indexCounter];
            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
        }
    }

    private void MoveDown()
    {
        ToggleTimer();

        // The last index is Length − 1. With five buttons, index 4 is greater than 3 and wraps to
        // 0.
        if (indexCounter > myButtons.Length - 2)
        {
            activeButton = myButtons[0];
            indexCounter = 0;
            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
        }
        else
        {
            indexCounter++;
            activeButton = myButtons[indexCounter];
            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
        }
    }

    private void ToggleTimer()
    {
        toggleBackInputLockTimer = 0.2f;
    }

    private void PressedEnter()
    {
        // Activate back button
        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }
        // Triggers the selected button's OnClick handlers through a Unity message, so keyboard and
        // controller confirm act like a click.
        activeButton.SendMessage("OnClick");
    }

    private void SwitchBorderColor()
    {
    }

    /// <summary>
    /// Each Show method asks SteamLeaderboard for one board and colors its own tab active and the
    /// other two inactive.
    /// </summary>
    public void ShowGlobalLeaderboard()
    {
        SteamLeaderboard.Instance.ShowLeaderboardGlobal();
        localLeaderboard.color = inActiveLeaderboardColor;
        globalLeaderboard.color = activeLeaderboardColor;
        friendsLeaderboard.color = inActiveLeaderboardColor;
    }

    public void ShowLocalLeaderboard()
    {
        SteamLeaderboard.Instance.ShowLeaderboardStatsAroundPlayer();
        localLeaderboard.color = activeLeaderboardColor;
        globalLeaderboard.color = inActiveLeaderboardColor;
        friendsLeaderboard.color = inActiveLeaderboardColor;
    }

    public void ShowFriendlsLeaderboard()
    {
        SteamLeaderboard.Instance.ShowFriendsLeaderboardStats();
        localLeaderboard.color = inActiveLeaderboardColor;
        globalLeaderboard.color = inActiveLeaderboardColor;
        friendsLeaderboard.color = activeLeaderboardColor;
    }

    private void Update()
    {
        // Runs before the Active check, so base screen logic continues while this menu is not
        // Active.
        base.Update();

        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }

        //MAINMENU
        if (toggleBackInputLockTimer <= 0)
        {
            // Two phases. While inputChanged is false, any axis past 0.02 triggers one move and
            // sets the flag. While it is true, nothing moves until all eight readings are back
            // inside the ±0.02 dead zone.
            if (inputChanged)
            {
                if (cInput.GetAxis("Vertical") < 0.02f && cInput.GetAxis("VerticalC") < 0.02f
                    && cInput.GetAxis("Horizontal") > -0.02f && cInput.GetAxis("HorizontalC") > -0.02f
                    && cInput.GetAxis("Vertical") > -0.02f && cInput.GetAxis("VerticalC") > -0.02f
                    && cInput.GetAxis("Horizontal") < 0.02f && cInput.GetAxis("HorizontalC") < 0.02f)
                {
                    inputChanged = false;
                }
            }
            else
            {
                // Up or left moves up, and down or right moves down. If both hold in one frame,
                // MoveUp then MoveDown run, and the index ends where it started (for example 0 → 4
                // → 0).
                if (cInput.GetAxis("Vertical") > 0.02f || cInput.GetAxis("VerticalC") > 0.02f || cInput.GetAxis("Horizontal") < -0.02f || cInput.GetAxis("HorizontalC") < -0.02f)
                {
                    inputChanged = true;
                    MoveUp();
                }
                if (cInput.GetAxis("Vertical") < -0.02f || cInput.GetAxis("VerticalC") < -0.02f || cInput.GetAxis("Horizontal") > 0.02f || cInput.GetAxis("HorizontalC") > 0.02f)
                {
                    inputChanged = true;
                    MoveDown();
                }
            }
        }

        // Enter is not gated by the lock timer. GetKeyDown fires once per press, and ToggleTimer
        // also holds off axis moves for 0.2 s.
        if (cInput.GetKeyDown("Enter") || cInput.GetKeyDown("EnterC") || cInput.GetKeyDown("ShootC"))
        {

            ToggleTimer();
            PressedEnter();
        }

        // Both the lit and the dark phase last timeLit. For example, timeLit 0.4 gives 0.4 s
        // visible and 0.4 s hidden.
        passedLitTime += Time.deltaTime;
        if (passedLitTime >= timeLit)
        {
            passedLitTime = 0;
            isLit = !isLit;
        }

        // Only the selected entry blinks; an index outside 0 to 4 leaves every alpha as it is.
        switch (indexCounter)
        {
            case 0:
                myButtonLabels[0].alpha = isLit ? 1f : 0f;
                break;
            case 1:
                myButtonLabels[1].alpha = isLit ? 1f : 0f;
                break;
            case 2:
                myButtonLabels[2].alpha = isLit ? 1f : 0f;
                break;

            case 3:
                myButtonLabels[3].alpha = isLit ? 1f : 0f;
                break;

            case 4:
                exitButton.alpha = isLit ? 1f : 0f;
                break;

        }

        toggleBackInputLockTimer -= Time.deltaTime;
        // Clamping keeps the countdown from drifting far below zero while idle; a move or press
        // sets it back to 0.2.
        toggleBackInputLockTimer = Mathf.Clamp(toggleBackInputLockTimer, -1f, 1f);
        // Runs after the blink, so if hover changes the selection this frame, the old entry's
        // alpha is restored at once.
        SetSelectorPosition();

        passedSwitchBorderTime += Time.deltaTime;
        // Every 0.5 s of Active time, SwitchBorderColor is called and the count restarts.
        if (passedSwitchBorderTime >= switchBorderTimer)
        {
            passedSwitchBorderTime = 0;
            SwitchBorderColor();
        }

    }

    #region Localization

    public void EnglishButtonTapped()
    {
        // Setting the language and then calling OnChangeLanguage refreshes every label and the
        // language button colors at once.
        LocalizationManager.Instance.ChosenLanguage = Language.English;
        OnChangeLanguage();
    }
    
    public void FrenchButtonTapped()
    {
        LocalizationManager.Instance.ChosenLanguage = Language.French;
        OnChangeLanguage();
    }

    private void SetLanguageButtons()
    {
        // The language buttons reuse the leaderboard active and inactive colors; any language
        // other than English or French leaves both colors unchanged.
        switch (LocalizationManager.Instance.ChosenLanguage)
        {
            case Language.English:
                englishLabel.color = activeLeaderboardColor;
                frenchLabel.color = inActiveLeaderboardColor;
                break;
            case Language.French:
                englishLabel.color = inActiveLeaderboardColor;
                frenchLabel.color = activeLeaderboardColor;
                break;
        }
    }

    protected override void OnChangeLanguage()
    {
        // Only the manager and startLabel are checked before all the other labels are written.
        if (LocalizationManager.Instance == null || startLabel == null)
        {
            Debug.LogWarning("Check your implementation of OnChangeLanguage in " + this.name);
            return;
        }
        SetLanguageButtons();
        startLabel.text = LocalizationManager.Instance.mainMenu.start.GetPhrase();
        settingsLabel.text = LocalizationManager.Instance.mainMenu.settings.GetPhrase();
        controlsLabel.text = LocalizationManager.Instance.mainMenu.control.GetPhrase();
        creditsLabel.text = LocalizationManager.Instance.mainMenu.credits.GetPhrase();
        localLeaderboard.text = LocalizationManager.Instance.mainMenu.you.GetPhrase();
        globalLeaderboard.text = LocalizationManager.Instance.mainMenu.global.GetPhrase();
        friendsLeaderboard.text = LocalizationManager.Instance.mainMenu.friends.GetPhrase();
        scoreBoardLabel.text = LocalizationManager.Instance.mainMenu.scoreboard.GetPhrase();
        statsLabel.text = LocalizationManager.Instance.mainMenu.stats.GetPhrase();
        // Six stat names, one per line in this fixed order, share a single label.
        statNamesLabel.text =
            LocalizationManager.Instance.mainMenu.takeoffs.GetPhrase() + "\n" +
            LocalizationManager.Instance.mainMenu.enemiesKilled.GetPhrase() + "\n" +
            LocalizationManager.Instance.mainMenu.targetPractice.GetPhrase() + "\n" +
            LocalizationManager.Instance.mainMenu.bombsUsed.GetPhrase() + "\n" +
            LocalizationManager.Instance.mainMenu.cleanSheets.GetPhrase() + "\n" +
            LocalizationManager.Instance.mainMenu.coinsCollected.GetPhrase();
        exitLabel.text = LocalizationManager.Instance.misc.exit.GetPhrase();
    }

    #endregion

    #region HardCoded Labels

    [SerializeField]
    private UILabel startLabel;
    [SerializeField]
    private UILabel settingsLabel;
    [SerializeField]
    private UILabel controlsLabel;
    [SerializeField]
    private UILabel creditsLabel;
    [SerializeField]
    private UILabel scoreBoardLabel;
    [SerializeField]
    private UILabel statsLabel;
    [SerializeField]
    private UILabel statNamesLabel;
    [SerializeField]
    private UILabel exitLabel;
    [SerializeField]
    private UILabel englishLabel;
    [SerializeField]
    private UILabel frenchLabel;
    #endregion

    #region ContinueButton variables

    [SerializeField]
    private float timeLit;
    [SerializeField]
    private float timeUnlit;
    private float passedLitTime;
    private bool isLit;

    #endregion
}
