/*
 * Drives the controls screen for keyboard, controller and mouse: it moves a highlighted button
 * through myButtons from cInput axes, clicks it after a confirm press, passes back presses to
 * ControlScreenScript, and rebinds keys through cInput. Update does this each frame only while the
 * screen's state is Active, in a fixed order: finish a pending rebind, navigate, confirm, back,
 * blink the selected label, then read NGUI hover states back. The Move methods and mouse hover
 * share indexCounter and activeButton, so whichever last set a button to Hover decides the
 * selection. A Change method disables one row's collider and starts a scan; Update notices its
 * end, re-enables the collider and saves.
 */
using UnityEngine;

public class NavigationControlView : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and exposed through Instance; the most recently awakened component replaces it,
    /// and it is null before any Awake has run.
    /// </summary>
    private static NavigationControlView instance;

    /// <summary>
    /// Receives BackButtonPressed when Escape or EscapeC is pressed outside a key scan.
    /// </summary>
    [SerializeField]
    private ControlScreenScript controlScreen;

    /// <summary>
    /// Update and PressedEnter do nothing unless this screen's currentState is Active, so the
    /// timers and the blinking also pause while it is in any other state.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private ScreenClassScript screen;

    //Keyboard + Mouse
    [SerializeField]
    [HideInInspector]
    private UILabel labelForward;

    /// <summary>
    /// Each keyboard label shows the current binding text of one action; UpdateSpriteNames rewrites
    /// them from cInput.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private UILabel labelBack;

    [HideInInspector]
    [SerializeField]
    private UILabel labelLeft;

    [HideInInspector]
    [SerializeField]
    private UILabel labelRight;

    [SerializeField]
    [HideInInspector]
    private UILabel labelShoot;

    [HideInInspector]
    [SerializeField]
    private UILabel labelBomb;

    //Controller
    [SerializeField]
    [HideInInspector]
    private UILabel controllerForward;

    /// <summary>
    /// Controller labels show the actions whose names end in C, such as BackC.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private UILabel controllerBack;

    [HideInInspector]
    [SerializeField]
    private UILabel controllerLeft;

    [SerializeField]
    [HideInInspector]
    private UILabel controllerRight;

    [HideInInspector]
    [SerializeField]
    private UILabel controllerShoot;

    [HideInInspector]
    [SerializeField]
    private UILabel controllerBomb;

    [SerializeField]
    [HideInInspector]
    private UILabel controllerEscape;

    [HideInInspector]
    [SerializeField]
    private UILabel controllerEnter;

    //Colliders
    [SerializeField]
    [HideInInspector]
    private BoxCollider collControllerForward;

    /// <summary>
    /// Each collider belongs to one rebind row; its Change method disables it while cInput scans,
    /// and ToggleBackCollider re-enables the one named by currentCollider.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private BoxCollider collControllerBack;

    [HideInInspector]
    [SerializeField]
    private BoxCollider collControllerLeft;

    [SerializeField]
    [HideInInspector]
    private BoxCollider collControllerRight;

    [HideInInspector]
    [SerializeField]
    private BoxCollider collControllerShoot;

    [SerializeField]
    [HideInInspector]
    private BoxCollider collControllerBomb;

    [HideInInspector]
    [SerializeField]
    private BoxCollider collControllerEscape;

    [SerializeField]
    [HideInInspector]
    private BoxCollider collControllerEnter;

    //Keyboard + Mouse
    [SerializeField]
    [HideInInspector]
    private BoxCollider collForward;

    [HideInInspector]
    [SerializeField]
    private BoxCollider collBack;

    [HideInInspector]
    [SerializeField]
    private BoxCollider collLeft;

    [SerializeField]
    [HideInInspector]
    private BoxCollider collRight;

    [HideInInspector]
    [SerializeField]
    private BoxCollider collShoot;

    [HideInInspector]
    [SerializeField]
    private BoxCollider collBomb;

    //Variables
    private enum coll
    {
        /// <summary>
        /// No rebind is pending; ToggleBackCollider re-enables nothing for this value.
        /// </summary>
        None,
        Forward,
        Back,
        Left,
        Right,
        Shoot,
        Bomb,
        /// <summary>
        /// Controller rows follow the six keyboard rows.
        /// </summary>
        ForwardC,
        BackC,
        LeftC,
        RightC,
        ShootC,
        BombC,
        EscapeC,
        /// <summary>
        /// EnterC has the value 14 and is also cast to int and used as a button index in the Move
        /// methods.
        /// </summary>
        EnterC
    }

    /// <summary>
    /// Which row's collider is disabled during the current scan; set back to None once the scan
    /// ends.
    /// </summary>
    private coll currentCollider;

    /// <summary>
    /// True from a Change call until Update sees cInput.scanning turn false.
    /// </summary>
    private bool isChanging;

    [SerializeField]
    private Color activeColor;

    [SerializeField]
    private Color inActiveColor;

    [SerializeField]
    private UILabel[] labelsCategory;

    [SerializeField]
    private UILabel[] labelsNames;

    /// <summary>
    /// myButtons and myButtonLabels are matched by index. Navigation reaches index 15, so both need
    /// at least 16 entries.
    /// </summary>
    [SerializeField]
    private UIButton[] myButtons;

    [SerializeField]
    private UILabel[] myButtonLabels;

    /// <summary>
    /// The button that PressedEnter clicks; set by SetUpNavigation, the Move methods and mouse
    /// hover read back in SetSelectorPosition.
    /// </summary>
    private UIButton activeButton;

    /// <summary>
    /// Seconds left before axis navigation is accepted again. ToggleTimer sets it to 0.2; Update
    /// counts it down and clamps it to [-1, 1].
    /// </summary>
    private float toggleBackInputLockTimer = 0.2f;
    private bool toggleInput;
    /// <summary>
    /// Latch set by a move and cleared only when every navigation axis of both devices is back
    /// inside ±0.02, so a held stick moves the selection once.
    /// </summary>
    private bool inputChanged;

    /// <summary>
    /// Seconds between a confirm press and the click it causes.
    /// </summary>
    private float changeControllerDelay = 0.3f;

    /// <summary>
    /// Index of the selected button in myButtons and myButtonLabels.
    /// </summary>
    private int indexCounter;
    /// <summary>
    /// indexCounter at the start of SetSelectorPosition, compared afterwards to decide whether to
    /// play the hover sound.
    /// </summary>
    private int previousIndex;

    /// <summary>
    /// Placed on button 0 by SetUpNavigation, with z forced to 0.
    /// </summary>
    [SerializeField]
    private Transform selector;
    
    /// <summary>
    /// Time accumulated since a confirm press while isChangingKeyWithController is set.
    /// </summary>
    private float controllerPassedTime;
    private bool isChangingKeyWithController;

    /// <summary>
    /// Seconds between flips of isLit, so the selected label is shown for timeLit and hidden for
    /// timeLit; e.g. 0.5 gives a one-second blink cycle.
    /// </summary>
    [SerializeField]
    private float timeLit;

    [SerializeField]
    private float timeUnlit;

    /// <summary>
    /// Time since the last isLit flip.
    /// </summary>
    private float passedLitTime;

    private bool isLit;

    public static NavigationControlView Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Puts the selection on button 0, moves the selector there and restarts the 0.2-second lock,
    /// so axis navigation waits at least that long. Needs a non-empty myButtons.
    /// </summary>
    public void SetUpNavigation()
    {
        ToggleTimer();

        indexCounter = 0;
        activeButton = myButtons[0];
        selector.position = new Vector3(activeButton.transform.position.x, activeButton.transform.position.y, 0);
    }

    /// <summary>
    /// Reads the selection back from NGUI: any button in Hover state, whether set by a Move method
    /// or by the mouse, becomes activeButton, and if several hover the last one in the array wins.
    /// Labels neither hovered nor active get alpha 1, which restores a label left hidden by the
    /// blink once the selection moves away. The hover sound plays only when the index changed
    /// during this call.
    /// </summary>
    private void SetSelectorPosition()
    {
        previousIndex = indexCounter;

        for (int i = 0; i < myButtons.Length; i++)
        {
            UIButton current = myButtons[i];
            if(current.state == UIButtonColor.State.Hover)
            {
                activeButton = myButtons[i];
                indexCounter = i;
            } 
            
            if(current.state != UIButtonColor.State.Hover && myButtons[i] != activeButton)
            {
                myButtonLabels[i].alpha = 1f;
            }
        }

        if (previousIndex != indexCounter)
        {
            AudioManagerScript.Instance.PlayOnMouseOver();
        }
    }

    /// <summary>
    /// Each Move method restarts the lock timer, picks the new index, sets every button to Normal
    /// and then the new one to Hover. Moving up cycles two loops: 0 → 14 → 5 → 4 … → 1 → 0 and 6 →
    /// 15 → 13 → 12 … → 7 → 6.
    /// </summary>
    private void MoveUp()
    {
        ToggleTimer();

        if(indexCounter == (int)coll.EnterC)
        {
            indexCounter = 5;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if(indexCounter == 15)
        {
            indexCounter = 13;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if(indexCounter == 0)
        {
            indexCounter = (int) coll.EnterC;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if (indexCounter == 6)
        {
            indexCounter = 15;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        // An index below 1 that none of the cases above took wraps to the last button.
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
            // Any other index steps back by one, e.g. 9 → 8.
            indexCounter--;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
        }
    }

    /// <summary>
    /// Runs the same two loops the other way: 0 → 1 … → 5 → 14 → 0 and 6 → 7 … → 13 → 15 → 6.
    /// </summary>
    private void MoveDown()
    {
        ToggleTimer();

        if(indexCounter == 5)
        {
            indexCounter = (int) coll.EnterC;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if(indexCounter == (int)coll.EnterC)
        {
            indexCounter = 0;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if(indexCounter == 13)
        {
            indexCounter = 15;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if (indexCounter == 15)
        {
            indexCounter = 6;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        //Wird zurückgesetzt
        if (indexCounter > myButtons.Length - 2)
        {
            // An index above Length - 2 that none of the cases above took wraps to button 0.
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

    /// <summary>
    /// Horizontal moves jump between the two loops by ±6: 0–5 go to 6–11, 6–13 go to 0–7 (e.g. 12 →
    /// 6), and 14 and 15 swap. Any other index leaves the selection unchanged, though the lock
    /// timer is still restarted.
    /// </summary>
    private void MoveLeft()
    {
        ToggleTimer();

        if(indexCounter < 6)
        {
            indexCounter += 6;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if(indexCounter > 5 && indexCounter < 14)
        {
            indexCounter -= 6;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if(indexCounter == (int)coll.EnterC)
        {
            indexCounter = 15;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if(indexCounter == 15)
        {
            indexCounter = 14;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }
    }

    /// <summary>
    /// Uses the same mapping as MoveLeft, so left and right toggle the same pairs.
    /// </summary>
    private void MoveRight()
    {
        ToggleTimer();

        if (indexCounter < 6)
        {
            indexCounter += 6;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if (indexCounter > 5 && indexCounter < 14)
        {
            indexCounter -= 6;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if (indexCounter == (int)coll.EnterC)
        {
            indexCounter = 15;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }

        if (indexCounter == 15)
        {
            indexCounter = 14;
            activeButton = myButtons[indexCounter];

            for (int i = 0; i < myButtons.Length; i++)
            {
                myButtons[i].SetState(UIButtonColor.State.Normal, true);
            }
            activeButton.SetState(UIButtonColor.State.Hover, true);
            return;
        }
    }

    /// <summary>
    /// Navigation, confirm, back and the end of a scan all restart the 0.2-second lock on axis
    /// navigation.
    /// </summary>
    private void ToggleTimer()
    {
        toggleBackInputLockTimer = 0.2f;
    }

    /// <summary>
    /// Runs after the confirm delay, so the screen is checked for Active again before the selected
    /// button gets OnClick through SendMessage.
    /// </summary>
    private void PressedEnter()
    {
        ToggleTimer();

        if (screen.currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }
        //Invoke "OnClick" methode on button
        activeButton.SendMessage("OnClick");
    }

    /// <summary>
    /// The lock countdown and the hover read-back come last, so a move made this frame is picked up
    /// by SetSelectorPosition in the same frame.
    /// </summary>
    void Update()
    {
        if (screen.currentState != ScreenClassScript.animateState.Active)
        {
            return;
        }

        if (isChanging)
        {
            // Labels are refreshed every frame while scanning, so the row shows cInput's current
            // text.
            UpdateSpriteNames();

            //Check if new input was assigned
            if (!cInput.scanning)
            {
                isChanging = false;
                ToggleTimer();
                // Restores the row's collider and saves the new bindings.
                ToggleBackCollider();
                // The key that ended the scan is the new binding, not a confirm of this frame.
                return;
            }
        }

        // Navigation needs both the lock timer to have run out and the latch to be clear. While
        // latched, only the return of all axes to neutral is checked, so nothing moves that frame.
        if(toggleBackInputLockTimer <= 0)
        {
            //Reset
            if(inputChanged)
            {
                if (!cInput.scanning && 
                    cInput.GetAxis("Vertical") < 0.02f && cInput.GetAxis("VerticalC") < 0.02f &&
                    cInput.GetAxis("Vertical") > -0.02f && cInput.GetAxis("VerticalC") > -0.02f &&
                    cInput.GetAxis("Horizontal") < 0.02f && cInput.GetAxis("HorizontalC") < 0.02f &&
                    cInput.GetAxis("Horizontal") > -0.02f && cInput.GetAxis("HorizontalC") > -0.02f)
                {
                    inputChanged = false;
                }
            }
            else
            {
                //Move UP, only with positive vertical value
                if ((cInput.GetAxis("Vertical") > 0.02f || cInput.GetAxis("VerticalC") > 0.02f))
                {
                    // Each direction is tested on its own, so a diagonal stick can move the
                    // selection both up and right in one frame.
                    if(!cInput.scanning)
                    { 
                        inputChanged = true;
                        MoveUp();
                    }
                }

                //Move Down, only with negative vertical value
                if (cInput.GetAxis("Vertical") < -0.02f || cInput.GetAxis("VerticalC") < -0.02f)
                {
                    if(!cInput.scanning)
                    { 
                        inputChanged = true;
                        MoveDown();
                    }
                }

                //Move Left, only with negative horizontal value
                if (cInput.GetAxis("Horizontal") < -0.02f || cInput.GetAxis("HorizontalC") < -0.02f)
                {
                    if(!cInput.scanning)
                    { 
                        inputChanged = true;
                        MoveLeft();
                    }
                }

                //Move Right, only with positive horizontal value
                if ((cInput.GetAxis("Horizontal") > 0.02f || cInput.GetAxis("HorizontalC") > 0.02f))
                {
                    if(!cInput.scanning)
                    {
                        inputChanged = true;
                        MoveRight();
                    }
                }
            }
        }

        #region Pressed enter
        // Enter and EnterC start a confirm even during a scan, while ShootC starts one only
        // outside a scan. A press while a confirm is pending keeps it pending without restarting
        // its time.
        if (cInput.GetKeyDown("EnterC") || cInput.GetKeyDown("Enter") || (cInput.GetKeyDown("ShootC") && !cInput.scanning))
        {
            isChangingKeyWithController = true;
        }

        if(isChangingKeyWithController)
        {
            controllerPassedTime += Time.deltaTime;

            // Example: at 60 fps the click fires about 18 frames after the press, once 18 × 1/60 s
            // reaches 0.3 s.
            if(controllerPassedTime >= changeControllerDelay)
            {
                controllerPassedTime = 0;
                isChangingKeyWithController = false;
                this.PressedEnter();
            }
        }
        #endregion

        #region Pressed back

        if((cInput.GetKeyDown("Escape") && !cInput.scanning) || (cInput.GetKeyDown("EscapeC") && !cInput.scanning))
        {
            // Restarts the navigation lock before handing the back press to the control screen.
            ToggleTimer();

            //Tell control screen we want to go back
            controlScreen.BackButtonPressed();
        }
        #endregion


        // isLit flips every timeLit seconds; the switch below applies it only to the label at
        // indexCounter, and only for indices 0 to 15.
        passedLitTime += Time.deltaTime;
        if (passedLitTime >= timeLit)
        {
            passedLitTime = 0;
            isLit = !isLit;
        }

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
                myButtonLabels[4].alpha = isLit ? 1f : 0f;
                break;
            case 5:
                myButtonLabels[5].alpha = isLit ? 1f : 0f;
                break;
            case 6:
                myButtonLabels[6].alpha = isLit ? 1f : 0f;
                break;
            case 7:
                myButtonLabels[7].alpha = isLit ? 1f : 0f;
                break;
            case 8:
                myButtonLabels[8].alpha = isLit ? 1f : 0f;
                break;
            case 9:
                myButtonLabels[9].alpha = isLit ? 1f : 0f;
                break;
            case 10:
                myButtonLabels[10].alpha = isLit ? 1f : 0f;
                break;
            case 11:
                myButtonLabels[11].alpha = isLit ? 1f : 0f;
                break;
            case 12:
                myButtonLabels[12].alpha = isLit ? 1f : 0f;
                break;
            case 13:
                myButtonLabels[13].alpha = isLit ? 1f : 0f;
                break;
            case 14:
                myButtonLabels[14].alpha = isLit ? 1f : 0f;
                break;
            case 15:
                myButtonLabels[15].alpha = isLit ? 1f : 0f;
                break;
        }

        // Counted down after navigation; the clamp keeps it between -1 and 1, so after a long idle
        // it sits at -1 and a ToggleTimer call still sets it straight to 0.2.
        toggleBackInputLockTimer -= Time.deltaTime;

        toggleBackInputLockTimer = Mathf.Clamp(toggleBackInputLockTimer, -1f, 1f);
        SetSelectorPosition();
    }

    /// <summary>
    /// Refreshes the binding labels each time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        UpdateSpriteNames();
    }

    /// <summary>
    /// Starts a rebind of the keyboard Forward action: disables this row's collider so NGUI clicks
    /// cannot reach it during the scan, records it in currentCollider and asks cInput to scan.
    /// Update picks up the result when cInput.scanning turns false. The other Change methods differ
    /// only in action name, collider and enum value.
    /// </summary>
    public void ChangeForwardKey()
    {
        collForward.enabled = false;
        currentCollider = coll.Forward;
        isChanging = true;
        cInput.ChangeKey("Forward", 1);
    }

    public void ChangeBackwardKey()
    {
        collBack.enabled = false;
        currentCollider = coll.Back;
        isChanging = true;
        cInput.ChangeKey("Back", 1);
    }

    public void ChangeLeftKey()
    {
        collLeft.enabled = false;
        currentCollider = coll.Left;
        isChanging = true;
        cInput.ChangeKey("Left", 1);
    }

    public void ChangeRightKey()
    {
        collRight.enabled = false;
        currentCollider = coll.Right;
        isChanging = true;
        cInput.ChangeKey("Right", 1);
    }

    public void ChangeShootKey()
    {
        collShoot.enabled = false;
        currentCollider = coll.Shoot;
        isChanging = true;
        cInput.ChangeKey("Shoot", 1);
    }

    public void ChangeBombKey()
    {
        collBomb.enabled = false;
        currentCollider = coll.Bomb;
        isChanging = true;
        cInput.ChangeKey("Bomb", 1);
    }

    /// <summary>
    /// Controller rows use the C-suffixed action names and the collController fields.
    /// </summary>
    public void ChangeForwardKeyController()
    {
        collControllerForward.enabled = false;
        currentCollider = coll.ForwardC;
        isChanging = true;
        cInput.ChangeKey("ForwardC", 1);
    }

    public void ChangeBackwardKeyController()
    {
        collControllerBack.enabled = false;
        currentCollider = coll.BackC;
        isChanging = true;
        cInput.ChangeKey("BackC", 1);
    }

    public void ChangeLeftKeyController()
    {
        collControllerLeft.enabled = false;
        currentCollider = coll.LeftC;
        isChanging = true;
        cInput.ChangeKey("LeftC", 1);
    }

    public void ChangeRightKeyController()
    {
        collControllerRight.enabled = false;
        currentCollider = coll.RightC;
        isChanging = true;
        cInput.ChangeKey("RightC", 1);
    }

    public void ChangeShootKeyController()
    {
        collControllerShoot.enabled = false;
        currentCollider = coll.ShootC;
        isChanging = true;
        cInput.ChangeKey("ShootC", 1);
    }

    public void ChangeBombKeyController()
    {
        collControllerBomb.enabled = false;
        currentCollider = coll.BombC;
        isChanging = true;
        cInput.ChangeKey("BombC", 1);
    }

    public void ChangeEscapeKeyController()
    {
        collControllerEscape.enabled = false;
        currentCollider = coll.EscapeC;
        isChanging = true;
        cInput.ChangeKey("EscapeC", 1);
    }

    public void ChangeEnterKeyController()
    {
        collControllerEnter.enabled = false;
        currentCollider = coll.EnterC;
        isChanging = true;
        cInput.ChangeKey("EnterC", 1);
    }

    /// <summary>
    /// Resets the bindings through InputManager, then refreshes the labels to match.
    /// </summary>
    public void ResetToDefault()
    {
        InputManager.Instance.ResetToDefault();
        UpdateSpriteNames();
    }

    public void UpdateSpritesOnceFromManager()
    {
        UpdateSpriteNames();
    }

    /// <summary>
    /// Writes the text cInput reports for each action into its label; controller actions use the C
    /// suffix.
    /// </summary>
    private void UpdateSpriteNames()
    {
        //Mouse + Keyboard
        labelForward.text = cInput.GetText("Forward", 1);
        labelBack.text = cInput.GetText("Back", 1);
        labelLeft.text = cInput.GetText("Left", 1);
        labelRight.text = cInput.GetText("Right", 1);
        labelShoot.text = cInput.GetText("Shoot", 1);
        labelBomb.text = cInput.GetText("Bomb", 1);

        //Controller
        controllerForward.text = cInput.GetText("ForwardC", 1);
        controllerBack.text = cInput.GetText("BackC", 1);
        controllerLeft.text = cInput.GetText("LeftC", 1);
        controllerRight.text = cInput.GetText("RightC", 1);
        controllerShoot.text = cInput.GetText("ShootC", 1);
        controllerBomb.text = cInput.GetText("BombC", 1);
        controllerEscape.text = cInput.GetText("EscapeC", 1);
        controllerEnter.text = cInput.GetText("EnterC", 1);
    }

    /// <summary>
    /// Re-enables the collider recorded by a Change call, sets currentCollider back to None and
    /// saves player settings; the save runs even when nothing was pending.
    /// </summary>
    private void ToggleBackCollider()
    {
        if(currentCollider != coll.None)
        {
            switch(currentCollider)
            {
                case coll.Forward:
                    collForward.enabled = true;
                    break;
                case coll.Back:
                    collBack.enabled = true;
                    break;
                case coll.Left:
                    collLeft.enabled = true;
                    break;
                case coll.Right:
                    collRight.enabled = true;
                    break;
                case coll.Shoot:
                    collShoot.enabled = true;
                    break;
                case coll.Bomb:
                    collBomb.enabled = true;
                    break;
                case coll.ForwardC:
                    collControllerForward.enabled = true;
                    break;
                case coll.BackC:
                    collControllerBack.enabled = true;
                    break;
                case coll.LeftC:
                    collControllerLeft.enabled = true;
                    break;
                case coll.RightC:
                    collControllerRight.enabled = true;
                    break;
                case coll.ShootC:
                    collControllerShoot.enabled = true;
                    break;
                case coll.BombC:
                    collControllerBomb.enabled = true;
                    break;
                case coll.EscapeC:
                    collControllerEscape.enabled = true;
                    break;
                case coll.EnterC:
                    collControllerEnter.enabled = true;
                    break;
            }
        }

        currentCollider = coll.None;
        InputManager.Instance.SavePlayerSettings();
    }

}
