/*
 * Runs the pause menu with the same navigation scheme as the main menu. Axis input moves a Hover
 * highlight through myButtons with wrap-around, mouse hover is read back into indexCounter, and
 * the selected label blinks. Here the selector transform follows the selected button every frame,
 * and Enter and Escape are read only after the input lock has run out. The blink uses separate lit
 * and unlit durations. Continue, controls and settings do nothing while missingCodec is set, but
 * both exit actions ignore that flag.
 */
using UnityEngine;

/// <summary>
/// Script for managing the pause screen
/// </summary>

public class PauseScreenScript : ScreenClassScript
{
    #region ContinueButton variables
    [SerializeField]
    private float timeLit;
    [SerializeField]
    private float timeUnlit;
    private float passedLitTime;
    private bool isLit;
    #endregion

    #region Screen Control

    [SerializeField]
    private UIButton[] myButtons;
    [SerializeField]
    private UILabel[] myButtonLabels;

    private UIButton activeButton;
    /// <summary>
    /// Starts at 0.3 so input is ignored just after the screen appears; ToggleTimer later sets it
    /// to 0.33.
    /// </summary>
    [SerializeField]
    private float toggleBackInputLockTimer = 0.3f;
    private bool toggleInput;
    private bool inputChanged;

    private int indexCounter = 0;
    private int previousIndex;

    [SerializeField]
    private Transform selector;

    #endregion

    public override void DoneAnimatingIn()
    {
        indexCounter = 0;
        activeButton = myButtons[0];
        selector.localPosition = new Vector3(-160, activeButton.transform.localPosition.y - 6, 0);
        NavigationManagerScript.Instance.ScreenIn();
        ToggleTimer();
    }



    private void SetSelectorPosition()
    {
        previousIndex = indexCounter;

        // The last hovered button wins; a mouse hover and the Hover state set by MoveUp or
        // MoveDown feed the same index.
        for (int i = 0; i < myButtons.Length; i++)
        {
            UIButton button = myButtons[i];

            if (button.state == UIButtonColor.State.Hover)
            {
                indexCounter = i;
                activeButton = myButtons[i];
            }
        }

        // Needs myButtonLabels to be at least as long as myButtons; every label except the
        // selected one goes back to full alpha.
        for (int i = 0; i < myButtons.Length; i++)
        {
            if (i != indexCounter)
            {
                myButtonLabels[i].alpha = 1f;
            }
        }

        if (previousIndex != indexCounter)
        {
            AudioManagerScript.Instance.PlayOnMouseOver();
        }
        // Moves the selector every frame to 160 units left of the selected button and 6 units
        // below it.
        selector.localPosition = new Vector3(-160, activeButton.transform.localPosition.y - 6, 0);
    }

    
    /// <summary>
    /// Returns early unless the screen is Active and the intro screen did not flag a missing codec;
    /// otherwise it unpauses through MainManagerScript.
    /// </summary>
    public void ContinueButtonPressed()
    {
        // Activate continue button

        if (currentState != ScreenClassScript.animateState.Active || MainManagerScript.Instance.missingCodec)
        {
            return;
        }
        MainManagerScript.Instance.UnPauseGame();

    }

    public void ControlsButtonPressed()
    {
        // Activate controls button
        if (currentState != ScreenClassScript.animateState.Active || MainManagerScript.Instance.missingCodec)
        {
            return;
        }
        NavigationManagerScript.Instance.ControlsButtonPressed();
    }

    public void SettingsButtonPressed()
    {
        // Activate settings button
        if (currentState != ScreenClassScript.animateState.Active || MainManagerScript.Instance.missingCodec)
        {
            return;
        }
        NavigationManagerScript.Instance.SettingsButtonPressed();
    }

    /// <summary>
    /// Checks only the Active state, so leaving to the menu still works when missingCodec is set.
    /// </summary>
    public void ExitToMenuButtonPressed()
    {
        // Activate exit button
        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }
        NavigationManagerScript.Instance.QuitToMainMenuButtonTapped();
    }

    /// <summary>
    /// Like the exit-to-menu action, this ignores missingCodec.
    /// </summary>
    public void ExitApplicationButtonPressed()
    {
        // Activate exit application button
        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }
        NavigationManagerScript.Instance.QuitApplicationButtonTapped();
    }

    private void MoveUp()
    {
        ToggleTimer();

        // Wraps from the top: with four buttons, index 0 becomes 3. Every button is set to Normal
        // before the new one gets Hover.
        if (indexCounter < 1)
        {
            activeButton = myButtons[myButtons.Length - 1];
            indexCounter = myButtons.Length - 1;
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

        // With four buttons, index 3 is greater than 2 and wraps to 0.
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
        // Sets the gap between accepted moves or presses to 0.33 s.
        toggleBackInputLockTimer = 0.33f;
    }

    private void PressedEnter()
    {
        // Activate button
        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }
        // Fires the selected button's OnClick handlers through a Unity message.
        activeButton.SendMessage("OnClick");
        
    }
    private void Update()
    {
        base.Update();

        if (currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }

        // Everything inside this block, including Enter and Escape, waits for the lock to run out.
        if (toggleBackInputLockTimer <= 0)
        {
            if (toggleBackInputLockTimer <= 0)
            {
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

            // Enter and EnterC are read while held, so holding one repeats the selected action
            // every 0.33 s, because ToggleTimer restarts the lock each time; ShootC needs a fresh
            // press.
            if (cInput.GetKey("Enter") || cInput.GetKey("EnterC") || cInput.GetKeyDown("ShootC"))
            {
                ToggleTimer();
                PressedEnter();
            }
            // Escape resumes the game like the continue button and passes through the same Active
            // and missingCodec checks.
            if (cInput.GetKey("Escape") || cInput.GetKey("EscapeC"))
            {
                ToggleTimer();
                ContinueButtonPressed();
            }

        }

        passedLitTime += Time.deltaTime;
        // The lit phase lasts timeLit and the dark phase timeUnlit. For example, 0.6 and 0.2 give
        // 0.6 s shown and 0.2 s hidden.
        if (passedLitTime >= (isLit ? timeLit : timeUnlit))
        {
            passedLitTime = 0;
            isLit = !isLit;
        }

        //MenuButtonLabels
        switch (indexCounter)
        {
            // Only indices 0 to 3 blink; any later button keeps its label alpha.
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

        }




        toggleBackInputLockTimer -= Time.deltaTime;
        toggleBackInputLockTimer = Mathf.Clamp(toggleBackInputLockTimer, -1f, 1f);
        // Runs after the countdown, so hover changes are picked up and the selector moves within
        // the same frame.
        SetSelectorPosition();
    }

}
