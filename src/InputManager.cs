using UnityEngine;

/// <summary>
/// Wraps cInput. It sets the default bindings when no saved flag exists and toggles pause with
/// Escape or the controller's EscapeC. A 0.5 s debounce stops one press from both pausing and
/// unpausing.
/// </summary>
public class InputManager : MonoBehaviour {
    
    /// <summary>
    /// The instance of the class
    /// </summary>
    private static InputManager instance;
    [SerializeField]
    private bool isPressed = false;

    private string player1Input;
    private string player2Input;

    /// <summary>
    /// While true, Escape cannot pause the game.
    /// </summary>
    public bool blockWhenKilled = false;

    /// <summary>
    /// Length of the debounce window in seconds. It is restored to 0.5 each time the window
    /// expires.
    /// </summary>
    private float toggleBackTimer = 0.5f;


    // Public Static Methods
    /// <summary>
    /// Accessor for the private member instance
    /// </summary>
    public static InputManager Instance
    {
        get
        {
            return instance;
        }
    }


    // Use this for initialization
    /// <summary>
    /// Sets the reference of this script to be its own and initializes cInput
    /// </summary>
    void Awake()
    {
        // Assign this instance to the public method
        instance = this;

        // cInput must be initialised here in Awake, before Start calls ForbidKey and SetKey.
        cInput.Init();
    }

    // Use this for initialization
    void Start()
    {
        // Forbidding Key bindings on escape and the function keys
        cInput.ForbidKey(KeyCode.Escape);
        // Forbidden keys cannot be chosen by the player when rebinding.
        cInput.ForbidKey(KeyCode.F1);
        cInput.ForbidKey(KeyCode.F2);
        cInput.ForbidKey(KeyCode.F3);
        cInput.ForbidKey(KeyCode.F4);
        cInput.ForbidKey(KeyCode.F5);
        cInput.ForbidKey(KeyCode.F6);
        cInput.ForbidKey(KeyCode.F7);
        cInput.ForbidKey(KeyCode.F8);
        cInput.ForbidKey(KeyCode.F9);
        cInput.ForbidKey(KeyCode.F11);
        cInput.ForbidKey(KeyCode.F12);
        cInput.ForbidKey(KeyCode.F13);
        cInput.ForbidKey(KeyCode.F14);
        cInput.ForbidKey(KeyCode.F15);

        // Forbidding the num lock button
        cInput.ForbidKey(KeyCode.Numlock);

        // Duplicates are required: Enter uses Return in both slots, and ShootC and EnterC share
        // Joystick1Button2.
        cInput.allowDuplicates = true;

        // Sets isPressed to false explixit
        isPressed = false;

        // If the PlayerPref doesnt not contain a key called PlayerKeyBind
        if (!PlayerPrefs.HasKey("PlayerKeyBind"))
        {
            // Call a method that sets up the default key and axis bindings
            SetUpKeysAndAxis();
        }
    }

    /// <summary>
    /// Called once every cycle and checks if keys are pressed
    /// </summary>
    void Update()
    {
        // The && operators bind tighter than ||, so the keyboard and controller presses each carry
        // the same three guards.
        if ((cInput.GetKeyDown("Escape") && !isPressed && !MainManagerScript.Instance.isGamePaused && !blockWhenKilled ||
            cInput.GetKeyDown("EscapeC") && !isPressed && !MainManagerScript.Instance.isGamePaused && !blockWhenKilled))
        {
            // Set before the early return below, so a press that is refused between levels still
            // starts the debounce.
            isPressed = true;

            // In order to prevent input when between levels
            if (MainManagerScript.Instance.isGamePaused ||
                Application.loadedLevelName == "Start" ||
                Application.loadedLevelName == "ScoreEnd" ||
                Application.loadedLevelName == "Upgrade" ||
                NavigationManagerScript.Instance.MyCurrentView == currentView.LoadigView)
            {
                return;
            }

            // Calls a method PauseGame on the MainManagerScript
            MainManagerScript.Instance.PauseGame();
        }

        // Requiring !isPressed means the press that just paused cannot unpause the game until 0.5
        // s have passed.
        if (MainManagerScript.Instance.isGamePaused && !isPressed)
        {

            // Unpausing by key works only in these two scenes and only from the pause view.
            if (Application.loadedLevelName == "Level1Dag" || Application.loadedLevelName == "Level2Natt")
            {
                // While the game is paused in a level view
                if (NavigationManagerScript.Instance.MyCurrentView == currentView.PauseView)
                {
                    if((cInput.GetKeyDown("Escape") && !isPressed || cInput.GetKeyDown("EscapeC") && !isPressed))
                    {
                        // Starts the debounce again, so mashing the key cannot re-pause within the
                        // window.
                        isPressed = true;
                        // Call a method from the MainManagerScript in order to unPause the application
                        MainManagerScript.Instance.UnPauseGame();
                    }
                }
            }
        }

        if (isPressed)
        {
            toggleBackTimer -= Time.deltaTime;

            if (toggleBackTimer <= 0)
            {
                isPressed = false;
                // Any overshoot past zero is discarded. Every press gets a full 0.5 s window.
                toggleBackTimer = 0.5f;
            }
        }

    }

    private void CheckControllers()
    {
        string[] controllers = Input.GetJoystickNames();

        for (int i = 0; i < controllers.Length; i++)
        {         
            Debug.Log(controllers[i]);
        }
    }


    /// <summary>
    /// Changes the controler bindings to PS or Xbox should be attached to the toggle buttom in the Option Controlls view
    /// </summary>
    /// <param name="controller"></param>
    public void ChangeController(string controller)
    {
    }

    /// <summary>
    /// Restet all controller and keyboard keys to default
    /// So a may be confused player can go back to default
    /// </summary>
    public void ResetToDefault()
    {
        // Restore key bindings to default
        ResetKeys();

        // Deletes the PlayerPref "PlayerKeyBind"
        PlayerResetedControlls();
    }



    /// <summary>
    /// This function sets up default when starting up without a save file.
    /// It adds key and joystick commands to the other keys available from the different assigned controller pads.
    /// Here are some of the Joystick commands if you would like to add more.
    /// 
    ///  Joystick1Button0 - Triangel
    ///  Joystick1Button1 - Circle
    ///  Joystick1Button2 - Cross
    ///  Joystick1Button3 - Square
    ///  Joystick1Button4 - Left Analog
    ///  Joystick1Button5 - Right Analog
    ///  Joystick1Button6 - Start
    ///  Joystick1Button7 - Select
    ///  Joystick1Button8 
    ///  Joystick1Button9 
    ///  Joystick1Button12 - On Xbox360 controller this is the middle button
    ///  Joy1 Axis 10 - Left Trigger
    ///  Joy1 Axis 11 - Right Trigger
    ///  Joy1 Axis 1 - LeftAnalog Left-Right instance Joy1 Axis 1-
    ///  Joy1 Axis 1 - LeftAnalog Up-Down Joy1 Axis 2-
    ///          
    /// </summary>
    private void SetUpKeysAndAxis()
    {
        // Creates Keys on the Keyboard with two settings, the main key and the alternative key
        cInput.SetKey("Forward", "W", "UpArrow");
        cInput.SetKey("Back", "S", "DownArrow");
        cInput.SetKey("Left", "A", "LeftArrow");
        cInput.SetKey("Right", "D", "RightArrow");
        cInput.SetKey("Shoot", "Mouse0", "AltGr");
        cInput.SetKey("Bomb", "Mouse1", "Space");
        cInput.SetKey("Escape", "Escape");        
        cInput.SetKey("Enter", "Return", "Return");

        // Set "Horizontal" and "Vertical" Axis from Keyboard
        cInput.SetAxis("Horizontal", "Left", "Right", 3f, 2.4f, 0.001f);
        // Each axis is built from the key entries set above, so these SetKey calls must come
        // first. Back is the negative direction and Forward the positive one.
        cInput.SetAxis("Vertical", "Back", "Forward", 3f, 2.4f, 0.001f);

        // Set keys with unique keybindings on different controller pads
        cInput.SetKey("ForwardC", "Joy1 Axis 2-");
        cInput.SetKey("BackC", "Joy1 Axis 2+");
        cInput.SetKey("LeftC", "Joy1 Axis 1-");
        cInput.SetKey("RightC", "Joy1 Axis 1+");
        // Shoot and Enter share button 2 on the controller. This relies on allowDuplicates.
        cInput.SetKey("ShootC", "Joystick1Button2");
        cInput.SetKey("BombC", "Joystick1Button1");
        cInput.SetKey("EscapeC", "Joystick1Button7");
        cInput.SetKey("EnterC", "Joystick1Button2");

        // Unique added
        cInput.SetKey("LeftTriggerC", "Joy1 Axis 9+");
        cInput.SetKey("RightTriggerC", "Joy1 Axis 10+");
        cInput.SetKey("DpadLeft", "Joy1 Axis 6-");
        cInput.SetKey("DpadRight", "Joy1 Axis 6+");
        cInput.SetKey("DpadForward", "Joy1 Axis 7+");
        cInput.SetKey("DpadBack", "Joy1 Axis 7-");

        // Sets the Horizontal and Vertical axis on the Joystick
        cInput.SetAxis("HorizontalC", "LeftC", "RightC", 3f, 3f, 0.001f);
        // The controller axes pass 3 as the second tuning value, where the keyboard axes pass 2.4.
        cInput.SetAxis("VerticalC", "BackC", "ForwardC", 3f, 3f, 0.001f);

    }


    /// <summary>
    /// Resets the keybindings with the same function as SetUpKeysAndAxis, with the only difference that there are no explixit axis setttings here
    /// </summary>
    public void ResetKeys()
    {
        // Just to display what keys the player can use to move the ship
        cInput.ChangeKey("Forward", "W", "UpArrow");
        // ChangeKey rebinds the existing entries. The axes still refer to these entry names, so
        // they are not redefined, but the bindings must be kept in step with SetUpKeysAndAxis.
        cInput.ChangeKey("Back", "S", "DownArrow");
        cInput.ChangeKey("Left", "A", "LeftArrow");
        cInput.ChangeKey("Right", "D", "RightArrow");

        // Just to display what keys the player can use to shoot and bomb
        cInput.ChangeKey("Shoot", "Mouse0", "AltGr");
        cInput.ChangeKey("Bomb", "Mouse1", "Space");

        // Just to display what keys the player can use to pause and restart game
        cInput.ChangeKey("Escape", "Escape");
        cInput.ChangeKey("Enter", "Return", "Return");


        // To display what keys the player can use on the Xbox  360 controller 
        cInput.ChangeKey("ForwardC", "Joy1 Axis 2-");
        cInput.ChangeKey("BackC", "Joy1 Axis 2+");
        cInput.ChangeKey("LeftC", "Joy1 Axis 1-");
        cInput.ChangeKey("RightC", "Joy1 Axis 1+");
        cInput.ChangeKey("ShootC", "Joystick1Button2");
        cInput.ChangeKey("BombC", "Joystick1Button1");
        cInput.ChangeKey("EscapeC", "Joystick1Button7");
        cInput.ChangeKey("EnterC", "Joystick1Button2");

        // Unique added
        cInput.ChangeKey("LeftTriggerC", "Joy1 Axis 9+");
        cInput.ChangeKey("RightTriggerC", "Joy1 Axis 10+");
        cInput.ChangeKey("DpadLeft", "Joy1 Axis 6-");
        cInput.ChangeKey("DpadRight", "Joy1 Axis 6+");
        cInput.ChangeKey("DpadForward", "Joy1 Axis 7+");
        cInput.ChangeKey("DpadBack", "Joy1 Axis 7-");
    }

    /// <summary>
    /// Start checks only that the key exists, so any stored value skips the default setup.
    /// </summary>
    public void SavePlayerSettings()
    {
        // Set PlayerKeyBind to 1 representing that the player have made a save file
        PlayerPrefs.SetInt("PlayerKeyBind", 1);

        // Save the PlayerPref
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Called from ResetToDefault
    /// </summary>
    private void PlayerResetedControlls()
    {
        // Deletes PlayerPref deleting any toggled player settings
        PlayerPrefs.DeleteKey("PlayerKeyBind");

        // Save the PlayerPref
        PlayerPrefs.Save();

        // Requires NavigationControlView.Instance to be set when a reset is made. With the flag
        // deleted, the next Start applies the defaults again.
        NavigationControlView.Instance.UpdateSpritesOnceFromManager();

    }

}
