/*
 * Settings screen built on the sliding screen base. It cycles music and sound volume in 0.1 steps
 * and pushes them to `AudioManagerScript` straight away. Resolution and fullscreen choices are
 * only staged until `Apply`. Each time the screen finishes entering, it snapshots the current
 * audio volumes and screen size. Once the screen is `Active`, `Update` moves the selection through
 * `myButtons` using keyboard or controller axes with a short input lock. It also lets mouse hover
 * override the selection, blinks the selected button's label and localizes the static labels.
 */
using UnityEngine;

public class SettingsScreenScript : ScreenClassScript
{
	/// <summary>
	/// Seconds during which axis navigation is ignored. `ToggleTimer` sets it, and `Update` counts
	/// it down and clamps it to [-1, 1].
	/// </summary>
	private float toggleBackInputLockTimer = 0.3f;

	[SerializeField]
	private UIButton[] myButtons;
	private UIButton activeButton;

	private bool toggleInput;
	/// <summary>
	/// Set when an axis leaves the ±0.02 dead zone and cleared only once every axis is back inside
	/// it, so holding a stick moves just one step.
	/// </summary>
	private bool inputChanged;
	/// <summary>
	/// Index of the selected entry, shared by `myButtons` and `myButtonLabels`.
	/// </summary>
	private int indexCounter = 0;
	private int previousIndex = 0;
	[SerializeField]
	private Transform selector;

	//static values for resolution and fullscreen
	[SerializeField]
	private Vector2[] resolutions;
	private int resolutionIndex = 0;

	[SerializeField]
	private float[] cameraPosition;

	[SerializeField]
	private UILabel[] valueLabels;

	private bool useFullScreen = true;
	/// <summary>
	/// True once resolution or fullscreen changed since the screen came in. It decides whether
	/// `Apply` does anything and whether the label shows the staged resolution or
	/// `currentResolution`.
	/// </summary>
	private bool hasChangedResolution = false;

	private float musicVolume;
	private float soundVolume;

	[SerializeField]
	private UILabel backLabel;
	[SerializeField]
	private UILabel titleLabel;
	[SerializeField]
	private UILabel musicLabel;
	[SerializeField]
	private UILabel soundLabel;
	[SerializeField]
	private UILabel resolutionLabel;
	[SerializeField]
	private UILabel fullscreenLabel;
	[SerializeField]
	private UILabel applyLabel;

	[SerializeField]
	private float timeLit;
	[SerializeField]
	private float timeUnlit;
	/// <summary>
	/// Time spent in the current blink phase of the selected label.
	/// </summary>
	private float passedLitTime;
	private bool isLit;

	[SerializeField]
	private UILabel[] myButtonLabels;

	private string currentResolution;

	/// <summary>
	/// Steps by 0.1 and wraps to 0. The 1.05 bound lets ten float additions, which land slightly
	/// above 1.0, still show as 100% before the next press returns to 0%.
	/// </summary>
	public void MusicVolumeChange()
	{
		if(this.currentState != animateState.Active)
		   return;
		this.musicVolume += .1f;
		
		if(musicVolume > 1.05f)
		{
			musicVolume = 0f;
		}

		// The audio manager is updated immediately, unlike resolution, which waits for `Apply`.
		AudioManagerScript.Instance.musicVolume = this.musicVolume;
		AudioManagerScript.Instance.ChangeMusicVolume();
		UpdateTexts();
	}

	public void SoundVolumeChanged()
	{
		if(this.currentState != animateState.Active)
			return;

		this.soundVolume += .1f;
		
		if(this.soundVolume > 1.05f)
		{
			this.soundVolume = 0f;
		}

		AudioManagerScript.Instance.soundsVolume = this.soundVolume;
		AudioManagerScript.Instance.ChangeSoundsVolume();
		UpdateTexts();
	}

	/// <summary>
	/// Cycles the staged resolution; with three entries, index 2 becomes 0.
	/// </summary>
	public void ResolutionGoForward()
	{
		this.resolutionIndex++;

		this.hasChangedResolution = true;

		if(this.resolutionIndex >= resolutions.Length)
		{
			this.resolutionIndex = 0;
		}

		UpdateTexts();
	}

	public void ToggleFullscreen()
	{
		this.useFullScreen = !this.useFullScreen;

		this.hasChangedResolution = true;

		UpdateTexts();
	}

	/// <summary>
	/// Only calls `SetResolution` when something was staged. The flag is not cleared here and stays
	/// true until the next `DoneAnimatingIn`.
	/// </summary>
	public void Apply()
	{
		if(this.hasChangedResolution)
		{
			ChangeResolution();
		}
	}

	public void BackButtonPressed()
	{
		if(this.currentState != animateState.Active)
		{
			return;
		}

		// The scene name decides where Back leads: the main view from the Start scene, otherwise
		// the pause view.
		if(Application.loadedLevelName == "Start")
		{
			NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.MainView);
		}
		else
		{
			NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.PauseView);

			ToggleTimer();
		}
	}

	private void ChangeResolution()
	{

		MainManagerScript.Instance.SetResolution((int)resolutions[resolutionIndex].x, 
		                                         (int)resolutions[resolutionIndex].y, 
		                                         this.useFullScreen);
	}

	/// <summary>
	/// The casts truncate, so 0.3 becomes "30%". Slots 0–3 are music, sound, resolution and
	/// fullscreen.
	/// </summary>
	private void UpdateTexts()
	{
		this.valueLabels[0].text = ((int)(this.musicVolume * 100)).ToString() + "%";
		this.valueLabels[1].text = ((int)(this.soundVolume * 100)).ToString() + "%";
		this.valueLabels[2].text = hasChangedResolution ? resolutions[resolutionIndex].x + " x " + resolutions[resolutionIndex].y : currentResolution;
		this.valueLabels[3].text = useFullScreen ? "On" : "Off";
	}

	/// <summary>
	/// Runs after the slide-in. It resets selection to the first button, snapshots volumes and the
	/// live screen size, discards staged resolution changes and starts the input lock so the input
	/// that opened the screen does not move the selection.
	/// </summary>
	public override void DoneAnimatingIn()
	{
		indexCounter = 0;
		activeButton = myButtons[0];

		NavigationManagerScript.Instance.ScreenIn();

		this.musicVolume = AudioManagerScript.Instance.musicVolume;
		this.soundVolume = AudioManagerScript.Instance.soundsVolume;

		this.currentResolution = Screen.width.ToString() + " x " + Screen.height.ToString();
		this.hasChangedResolution = false;

		ToggleTimer();

		UpdateTexts();
	}

	/// <summary>
	/// The last button in Hover state wins, so pointer hover overrides keyboard selection. The
	/// sound plays only when this scan changed the index, because axis moves already set
	/// `indexCounter` and its Hover state before this runs.
	/// </summary>
	private void SetSelectorPosition()
	{
		this.previousIndex = this.indexCounter;

		for(int i = 0; i < myButtons.Length; i++)
		{
			UIButton myButton = myButtons[i];
			if (myButton.state == UIButtonColor.State.Hover)
			{
				activeButton = myButtons[i];
				indexCounter = i;
			}
		}

		for(int i = 0; i < myButtons.Length; i++)
		{
			if(i != indexCounter)
			{
				// Restores full alpha on every unselected label so only the selected one blinks.
				myButtonLabels[i].alpha = 1;
			}
		}

		if(this.previousIndex != this.indexCounter)
		{
			AudioManagerScript.Instance.PlayOnMouseOver();
		}
	}

	/// <summary>
	/// Wraps from the first button to the last. Every button is reset to Normal before the new one
	/// gets Hover, so the hover scan finds only it.
	/// </summary>
	private void MoveUp()
	{
		ToggleTimer();

		if (indexCounter < 1)
		{
			indexCounter = myButtons.Length -1;
			activeButton = myButtons[indexCounter];

			for (int i = 0; i < myButtons.Length; i++)
			{
				myButtons[i].SetState(UIButtonColor.State.Normal, true);
			}

			activeButton.SetState(UIButtonColor.State.Hover, true);
		}
		else
		{
			indexCounter -= 1;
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
		// True only at the last index; with 6 buttons, index 5 wraps to 0.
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
			indexCounter += 1;
			activeButton = myButtons[indexCounter];

			for (int i = 0; i < myButtons.Length; i++)
			{
				myButtons[i].SetState(UIButtonColor.State.Normal, true);
			}

			activeButton.SetState(UIButtonColor.State.Hover, true);
		}
	}

	/// <summary>
	/// Only indices 4 and 5 respond, swapping with each other; on other entries only the lock timer
	/// restarts.
	/// </summary>
	private void MoveLeft()
	{
		ToggleTimer();

		if(this.indexCounter != 4 && this.indexCounter != 5)
			return;

		if(this.indexCounter == 4)
		{
			activeButton = myButtons[5];
			indexCounter = 5;
			
			for (int i = 0; i < myButtons.Length; i++)
			{
				myButtons[i].SetState(UIButtonColor.State.Normal, true);
			}
			
			activeButton.SetState(UIButtonColor.State.Hover, true);
		}
		else
		{
			activeButton = myButtons[4];
			indexCounter = 4;

			for (int i = 0; i < myButtons.Length; i++)
			{
				myButtons[i].SetState(UIButtonColor.State.Normal, true);
			}
			
			activeButton.SetState(UIButtonColor.State.Hover, true);
		}
	}

	/// <summary>
	/// Same swap as `MoveLeft`, since 4 and 5 are the only horizontal pair.
	/// </summary>
	private void MoveRight()
	{
		ToggleTimer();

		if(this.indexCounter != 4 && this.indexCounter != 5)
			return;

		if(this.indexCounter == 4)
		{
			activeButton = myButtons[5];
			indexCounter = 5;
			
			for (int i = 0; i < myButtons.Length; i++)
			{
				myButtons[i].SetState(UIButtonColor.State.Normal, true);
			}
			
			activeButton.SetState(UIButtonColor.State.Hover, true);
		}
		else
		{
			activeButton = myButtons[4];
			indexCounter = 4;

			for (int i = 0; i < myButtons.Length; i++)
			{
				myButtons[i].SetState(UIButtonColor.State.Normal, true);
			}
			
			activeButton.SetState(UIButtonColor.State.Hover, true);
		}
	}

	private void ToggleTimer()
	{
		toggleBackInputLockTimer = 0.334f;
	}

	private void PressedEnter()
	{
		if(this.currentState != animateState.Active)
		   return;

		// Raises the same `OnClick` handler a pointer click would, on the selected button's
		// GameObject.
		activeButton.SendMessage("OnClick");
	}

	private void PressedEscape()
	{
		BackButtonPressed();
	}

	private void Update()
	{
		// Runs the slide animation first; everything below applies only while the screen is
		// `Active`.
		base.Update();

		if(currentState != animateState.Active)
		{
			return;
		}

		if (toggleBackInputLockTimer <= 0)
		{
			if(inputChanged == true)
			{
				if ( cInput.GetAxis( "Vertical") < 0.02 &&  
				    cInput.GetAxis( "VerticalC") < 0.02 &&
				    cInput.GetAxis( "Vertical") > -0.02 && 
				    cInput.GetAxis( "VerticalC") > -0.02 && 
				    cInput.GetAxis( "Horizontal") > -0.02 && 
				    cInput.GetAxis( "HorizontalC") > -0.02 && 
				    cInput.GetAxis( "Horizontal") < 0.02 &&
				    cInput.GetAxis( "HorizontalC") < 0.02)
				{
					inputChanged = false;
				}
			}
			else
			{
				// These checks are independent, so a diagonal can move the selection both
				// vertically and horizontally in one frame.
				if(cInput.GetAxis("Vertical") > 0.02 || cInput.GetAxis("VerticalC") > 0.02)
				{
					inputChanged = true;

					MoveUp();
				}
				if(cInput.GetAxis("Vertical") < -0.02 || cInput.GetAxis("VerticalC") < -0.02)
				{
					inputChanged = true;

					MoveDown();
				}
				if(cInput.GetAxis("Horizontal") < -0.02 || cInput.GetAxis("HorizontalC") < -0.02)
				{
					inputChanged = true;
					MoveLeft();
				}
				if(cInput.GetAxis("Horizontal") > 0.02 || cInput.GetAxis("HorizontalC") > 0.02)
				{
					inputChanged = true;

					MoveRight();
				}
			}
		}

		// Enter and Escape ignore the axis lock but restart it.
		if(cInput.GetKeyDown("Enter") || cInput.GetKeyDown("EnterC"))
		{
			ToggleTimer();

			PressedEnter();
		}

		if(cInput.GetKeyDown("Escape") || cInput.GetKeyDown("EscapeC"))
		{
			ToggleTimer();

			PressedEscape();
		}

		toggleBackInputLockTimer -= Time.deltaTime;
		toggleBackInputLockTimer = Mathf.Clamp(toggleBackInputLockTimer, -1, 1);

		SetSelectorPosition();

		passedLitTime += Time.deltaTime;
		// The lit phase lasts `timeLit` and the unlit phase `timeUnlit`.
		if(passedLitTime >= (isLit ? timeLit : timeUnlit))
		{
			passedLitTime = 0;
			this.isLit = !this.isLit;
		}

		// Shows or hides the selected label according to the blink phase; indices outside 0–5
		// leave labels untouched.
		switch (indexCounter)
		{
		case 0:
			this.myButtonLabels[0].alpha = isLit ? 1 : 0;
			break;
		case 1:
			this.myButtonLabels[1].alpha = isLit ? 1 : 0;
			break;
		case 2:
			this.myButtonLabels[2].alpha = isLit ? 1 : 0;
			break;
		case 3:
			this.myButtonLabels[3].alpha = isLit ? 1 : 0;
			break;
		case 4:
			this.myButtonLabels[4].alpha = isLit ? 1 : 0;
			break;
		case 5:
			this.myButtonLabels[5].alpha = isLit ? 1 : 0;
			break;
		}

	}

	protected override void OnChangeLanguage()
	{
		// This method is called by the base `Update` on the first slide-in frame; without a
		// localization manager or title label it warns and leaves the texts unchanged.
		if (LocalizationManager.Instance == null || titleLabel == null)
		{
			Debug.LogWarning("Check your implementation of OnChangeLanguage in " + name);
			return;
		}
		
		backLabel.text = LocalizationManager.Instance.settings.back.GetPhrase();
		titleLabel.text = LocalizationManager.Instance.settings.title.GetPhrase();
		musicLabel.text = LocalizationManager.Instance.settings.music.GetPhrase();
		soundLabel.text = LocalizationManager.Instance.settings.sound.GetPhrase();
		resolutionLabel.text = LocalizationManager.Instance.settings.resolution.GetPhrase();
		fullscreenLabel.text = LocalizationManager.Instance.settings.fullscreen.GetPhrase();
		applyLabel.text = LocalizationManager.Instance.settings.apply.GetPhrase();

	}
}
