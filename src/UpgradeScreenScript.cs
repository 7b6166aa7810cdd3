/*
 * Runs the between-level upgrade screen. Once the screen has animated in, it adds the last level's
 * earnings, bonuses and interest into cashToSpend. The player can then buy machine-gun and bomb
 * levels from that cash, and on leaving the remainder is written back to
 * ScoreManagerScript.Currency. Keyboard or controller navigation moves a focus index over the main
 * buttons (0–3) and the quit-popup buttons (4 NO, 5 YES). The focused item blinks, and hover
 * states reported by the UI are read back each frame so mouse and stick stay in step.
 */
using UnityEngine;

public class UpgradeScreenScript : ScreenClassScript 
{
	private static UpgradeScreenScript instance;

	[SerializeField]
	private UILabel levelCompletedHeaderLabel, machinegunLevelLabel, bombLevelLabel,
	gameScoreLabel, costPrimaryLabel, costBombLabel, scoreFromGameLabel, completionBonusLabel, targetPracticeLabel,
	personalHighScoreLabel, currentHealthLabel, interestScoreLabel;
	// the current scorevalue from the game itself (practice mode or game)
	private int totalScore, scoreFromGame, currentScore, completionBonus, targetPracticeScore, upgradeCost, interestScore;

	[SerializeField]
	private UIButton[] myButtons;
	private UIButton activeButton;
	/// <summary>
	/// inputChanged latches after a move and clears only when every axis is back inside ±0.02, so
	/// one stick deflection moves the focus once.
	/// </summary>
	private bool toggleInput, inputChanged;
	/// <summary>
	/// Focus index: 0–3 address myButtons, while 4 and 5 are the popup NO and YES buttons.
	/// </summary>
	private int indexCounter;

	/// <summary>
	/// The selector is placed beside the first button only in DoneAnimatingIn; later focus changes
	/// are shown by blinking, not by moving it.
	/// </summary>
	[SerializeField]
	private Transform selector;
	/// <summary>
	/// Price of the next level of each weapon, looked up in LevelManagerScript from the current
	/// level.
	/// </summary>
	private int costOfUpgradePrimary, costOfUpgradeBomb;

	[SerializeField]
	private UILabel gunLabel,
					bombLabel,
					completionBonusTextLabel,
					targetPracticeBonusLabel,
					personalHighscoreLabel,
					currentHealthTextLabel,
					interestLabel,
					levelScoreHeader,
					upgradeShipHeader,
					backLabel,
					nextLevelLabel,
					exitReallyLabel,
					exitLabel;


	[SerializeField]
	private GameObject popUpWindow;
	private bool isPopUpActive;

	[SerializeField]
	private UILabel popupNOLabel, popupYESLable;
	[SerializeField]
	private UIButton popupNOButton, popupYESButton;

	[SerializeField]
	private UISprite playNextBorder;
	private float passedSwitchTime, switchBorderDuration = 0.4f;
	private bool isBorderPink;
	[SerializeField]
	private UILabel gun, bomb, playNext;
	[SerializeField]
	private Color activeColor, inActiveColor, activeHighscoreColor, inActiveHighScoreColor;
	/// <summary>
	/// Spendable money: the level total after interest, lowered by each purchase and written to
	/// Currency in NexLevelButtonTapped.
	/// </summary>
	private int cashToSpend;
	/// <summary>
	/// Labels blinked for focus indices 0–2, matched by index to myButtons.
	/// </summary>
	[SerializeField]
	private UILabel[] myButtonLabels;
	[SerializeField]
	private UISprite exitButtonSprite;
	[SerializeField]
	private UILabel plusPrimary;
	[SerializeField]
	private UILabel plusBomb;
	/// <summary>
	/// Blink half-period: isLit flips each time passedLitTime reaches timeLit.
	/// </summary>
	[SerializeField]
	private float timeLit, timeUnlit;
	private float passedLitTime;
	private bool isLit;

	// check toggling the items in the list
	private float toggleBackInputLockTimer = 0.2f;

	public static UpgradeScreenScript Instance 
	{
		get 
		{
			return instance;
		}
	}
	
	/// <summary>
	/// SetupEconomics must run before UpdateLabels, because the labels show the cashToSpend and
	/// prices it computes. Focus then starts on button 0, and the selector is placed 20 units left
	/// of and 6 below that button.
	/// </summary>
	public override void DoneAnimatingIn ()
	{
        SetupEconomics ();
		UpdateLabels ();
		indexCounter = 0;

		// set the selector position to the first index of level done
		activeButton = myButtons[indexCounter];
		selector.localPosition = new Vector3(activeButton.transform.localPosition.x - 20f, activeButton.transform.localPosition.y - 6f,0);


		InputManager.Instance.blockWhenKilled = false;
		NavigationManagerScript.Instance.ScreenIn ();
		NavigationManagerScript.Instance.HidePauseDimsprite ();       
	}
	
    /// <summary>
    /// Reads all ScoreManagerScript values before calling ResetLevelVariables; moving that call
    /// earlier would leave the totals below reading reset values.
    /// </summary>
    private void SetupEconomics ()
    {
		int completedLevel = MainManagerScript.Instance.CurrentLevel -1;
		string headerText = LocalizationManager.Instance.upgrades.levelCompleted.GetPhrase();
		// Only the first '%' in the localized phrase is replaced, with CurrentLevel minus one; a
		// phrase without '%' is shown unchanged. The loop breaks right after the edit, so the
		// changed string length does not matter.
		for (int i = 0; i < headerText.Length; i++) 
		{
			if (headerText[i] == '%')
			{
				headerText = headerText.Remove(i, 1);
				headerText = headerText.Insert(i, completedLevel.ToString());
				break;
			}
		}
        levelCompletedHeaderLabel.text = headerText;

        // set the cost of upgrade - primary weapon
        costOfUpgradePrimary = LevelManagerScript.Instance.upgradeCostPrimary[Mathf.CeilToInt(LevelManagerScript.Instance.playerMachinegunLevel - 1)];
        // A level of n reads cost index n-1; for example, machine-gun level 3 reads
        // upgradeCostPrimary[2]. Purchases stop once a level exceeds 9, so a level of 10 reads
        // index 9.
        costPrimaryLabel.text = "($ " + costOfUpgradePrimary.ToString() + ")";

        // set the cost of upgrade - bomb weapon
        costOfUpgradeBomb = LevelManagerScript.Instance.upgradeCostBomb[Mathf.CeilToInt(LevelManagerScript.Instance.playerBombLevel -1)];
        costBombLabel.text = "($ " + costOfUpgradeBomb.ToString() + ")";

        // reset all the economic variables
        scoreFromGame = 0;
        completionBonus = 0;
        currentScore = 0;
        upgradeCost = 0;
        interestScore = 0;
        targetPracticeScore = 0;

        // set the score from last game
        scoreFromGame = ScoreManagerScript.Instance.Currency;
		scoreFromGameLabel.text = "$ " + scoreFromGame;

        // calculate the completion bonus
		float killRatio = 0f;
		// The division is skipped when nothing was killed, so a level with zero kills gets a ratio
		// of 0 without dividing.
		if (ScoreManagerScript.Instance.currentenemiesKilled != 0)
		{
			killRatio = ((float)ScoreManagerScript.Instance.currentenemiesKilled / ScoreManagerScript.Instance.enemiesSpawned);
		}
		else 
		{
			killRatio = 0;
		}

        // Lerp clamps the ratio into 0–1. For example, 15 kills of 20 spawned gives 0.75, and more
        // kills than spawns still counts as 1.
        float completionPercentage = Mathf.Lerp (0f, 1f, killRatio);

		// check if player cleared a level with 100%
		if (completionPercentage > 0.99f)
		{
			// The threshold is above 0.99 rather than exactly 1, so 199 of 200 kills (0.995) also
			// counts as a clean sheet.
			SteamManager.Instance.CleanSheet ++;
			SteamManager.Instance.SetCleanSheetStats ();
		}
		// The bonus table is indexed by CurrentLevel minus two, so level 5 reads index 3. From
		// level 21 on, index 19 is reused. An entry of 1000 at 0.75 completion rounds to 750.
		if (MainManagerScript.Instance.CurrentLevel < 21)
		{
        	completionBonus = Mathf.RoundToInt (LevelManagerScript.Instance.completionBonus [MainManagerScript.Instance.CurrentLevel - 2] * completionPercentage);
		}
		else 
		{
			completionBonus = Mathf.RoundToInt (LevelManagerScript.Instance.completionBonus [19] * completionPercentage);
		}
        completionBonusLabel.text = "$ " + completionBonus;

        // check the target practice score
		targetPracticeScore = ScoreManagerScript.Instance.TargetPractice;
		targetPracticeLabel.text = "$ " + targetPracticeScore;

        // set the health status
        currentHealthLabel.text = MainManagerScript.Instance.PlayerHealth.ToString() + "%";

        // figure out the total score grade
        currentScore = scoreFromGame + completionBonus + targetPracticeScore;
        
		// Interest is applied to the whole total and rounded: 2000 with an Interest of 0.1 gives
		// 2000 + 200 = 2200.
		interestScore = currentScore + Mathf.RoundToInt(currentScore * ScoreManagerScript.Instance.Interest);

        // reset variables from the score manager
        ScoreManagerScript.Instance.ResetLevelVariables();

		cashToSpend = interestScore;        

		// The total must be strictly greater, so merely equalling the stored highscore shows the
		// old value.
		if (cashToSpend > SteamLeaderboard.Instance.Highscore)
		{
			personalHighScoreLabel.text = "NEW HIGHSCORE";
			personalHighScoreLabel.color = activeHighscoreColor;
		}
		else
		{
			personalHighScoreLabel.text = SteamLeaderboard.Instance.Highscore.ToString();
			personalHighScoreLabel.color = inActiveHighScoreColor;
		}
    }

    /// <summary>
    /// Called after a purchase has raised a level, so the shown price moves to the next array
    /// entry. It also rechecks the highscore text against the reduced cash, but leaves the label
    /// colour as SetupEconomics set it.
    /// </summary>
    private void UpgradeCurrentScore()
    {
        // set the COST OF UPGRADE AGAIN
        costOfUpgradePrimary = LevelManagerScript.Instance.upgradeCostPrimary[Mathf.CeilToInt(LevelManagerScript.Instance.playerMachinegunLevel - 1)];
        costPrimaryLabel.text = "($ " + costOfUpgradePrimary.ToString() + ")";

        // set the cost of upgrade again
        costOfUpgradeBomb = LevelManagerScript.Instance.upgradeCostBomb[Mathf.CeilToInt(LevelManagerScript.Instance.playerBombLevel - 1)];
        costBombLabel.text = "($ " + costOfUpgradeBomb.ToString() + ")";

		if (cashToSpend > SteamLeaderboard.Instance.Highscore)
		{
			personalHighScoreLabel.text = "NEW HIGHSCORE";
		}
		else
		{
			personalHighScoreLabel.text = SteamLeaderboard.Instance.Highscore.ToString();
		}

    }

    /// <summary>
    /// Opens the quit popup with focus on NO (index 4), so an immediate confirm press picks NO.
    /// </summary>
    public void QuitButtonPressed()
    {
        if (currentState != animateState.Active)
        {
            return;
        }

        popUpWindow.SetActive(true);
        isPopUpActive = true;
		indexCounter = 4;
		activeButton = popupNOButton;
		// The exit button leaves its blink with the focus, lit.
		exitButtonSprite.alpha = 1;
		SetSelectorPosition();
    }

    /// <summary>
    /// Returns focus to button 0; SetSelectorPosition then lets any button the UI reports as
    /// hovered take the focus instead.
    /// </summary>
    public void QuitCanceled()
    {
        isPopUpActive = false;
        popUpWindow.SetActive(false);
		indexCounter = 0;
		activeButton = myButtons[indexCounter];
		if (activeButton.state == UIButtonColor.State.Hover)
		{
			activeButton = myButtons[indexCounter];
			indexCounter = indexCounter;
		}
		// let the script know which button we are on

		SetSelectorPosition();
    }

    /// <summary>
    /// Marks the game over, sends Steam stats, resets MainManagerScript state and switches to the
    /// loading view, in that order.
    /// </summary>
    public void QuitComitted()
    {
        MainManagerScript.Instance.currentGameState = gameState.GameOver;
        popUpWindow.SetActive(false);
        //Steam for usage
        SteamManager.Instance.UpdateAllSteamStats();
        MainManagerScript.Instance.ResetAllVariables();
        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.LoadigView);
    }


    /// <summary>
    /// Buys one level only while the screen is Active, the level is 9 or less, and cashToSpend is
    /// strictly above the price. For example, 300 cash buys a 250 upgrade and leaves 50, but 250
    /// cash does not.
    /// </summary>
    public void PlusMachinegun()
    {
        if (currentState != animateState.Active 
			|| LevelManagerScript.Instance.playerMachinegunLevel > 9f)
        {
            return;
        }

        if (cashToSpend > costOfUpgradePrimary)
        {
            cashToSpend -= costOfUpgradePrimary;
            upgradeCost += costOfUpgradePrimary;
            // increase the level of the machinegun
            LevelManagerScript.Instance.playerMachinegunLevel += 1;
			AudioManagerScript.Instance.PlayBuyUpgradeSound();
            // This must come after the level increase so the next price is looked up for the new
            // level.
            UpgradeCurrentScore();
            UpdateLabels();
        }

    }

    /// <summary>
    /// Same rules as PlusMachinegun, applied to the bomb level and costOfUpgradeBomb.
    /// </summary>
    public void PlusBomb()
    {
        if (currentState != animateState.Active
			|| LevelManagerScript.Instance.playerBombLevel > 9f)
        {
            return;
        }

        if (cashToSpend > costOfUpgradeBomb)
        {
            cashToSpend -= costOfUpgradeBomb;
            upgradeCost += costOfUpgradeBomb;
            // increase the level of the bomb
            LevelManagerScript.Instance.playerBombLevel += 1;
            UpgradeCurrentScore();
			AudioManagerScript.Instance.PlayBuyUpgradeSound();
            UpdateLabels();
            
        }
    }




    /// <summary>
    /// Starts the next level and carries the unspent cash into Currency, which SetupEconomics reads
    /// as scoreFromGame on the next visit.
    /// </summary>
    public void NexLevelButtonTapped()
    {
        if (currentState != animateState.Active)
        {
            return;
        }

        NavigationManagerScript.Instance.StartButtonTapped();

        ScoreManagerScript.Instance.Currency = cashToSpend;

        // update all stats for steam server sharing
        SteamManager.Instance.UpdateAllSteamStats();
    }

    /// <summary>
    /// Levels above 9 show Max and hide the plus marker; otherwise the numeric level is shown. The
    /// cash line shows cashToSpend after any purchases.
    /// </summary>
    public void UpdateLabels()
    {
		if (LevelManagerScript.Instance.playerMachinegunLevel > 9f)
		{
			machinegunLevelLabel.text = "Max";
			plusPrimary.alpha = 0;
		}
		else
		{
        	machinegunLevelLabel.text = LevelManagerScript.Instance.playerMachinegunLevel.ToString();
			plusPrimary.alpha = 1;
		}

		if (LevelManagerScript.Instance.playerBombLevel > 9f)
		{
			bombLevelLabel.text = "Max";
			plusBomb.alpha = 0;
		}
		else 
		{
        	
			bombLevelLabel.text = LevelManagerScript.Instance.playerBombLevel.ToString();
			plusBomb.alpha = 1;
		}

		interestScoreLabel.text = "$ " + cashToSpend.ToString();
    }

	/// <summary>
	/// Syncs focus with UI hover state: any button reported as Hover becomes activeButton and sets
	/// indexCounter, so the mouse can override stick navigation. Unfocused labels are forced to
	/// full alpha, so a label caught dark mid-blink does not stay hidden once focus leaves it. The
	/// selector transform is not moved here.
	/// </summary>
	private void SetSelectorPosition()
	{
		// check if popup is inactive, then only allow actions
		if (!isPopUpActive)
		{
			for (int i = 0; i < myButtons.Length; i++) 
			{
				UIButton button = myButtons[i];
	            // watch for the joystick position and let us know where we are
				if (button.state == UIButtonColor.State.Hover)
				{
					activeButton = myButtons[i];
					indexCounter = (i);
				}

				// The last button has no label here, because index 3 blinks through exitButtonSprite.
				if (i < myButtons.Length-1)
				{
					if (myButtons[i] != activeButton)
					{
						myButtonLabels[i].alpha = 1;
					}
				}
				else if (myButtons[i] != activeButton)
				{
					exitButtonSprite.alpha = 1;
				}
			}
		}
		
		if (isPopUpActive)
		{
			// The popup buttons map to indices 4 (NO) and 5 (YES).
			for (int i = 0; i < 2; i++) 
			{
				UIButton button;
				if (i == 0)
				{
					button = popupNOButton;
				}
				else 
				{
					button = popupYESButton;
				}
			
				if (button.state == UIButtonColor.State.Hover)
				{
					activeButton = button;
					indexCounter = (i + 4);
				}
				
			}
		}
	}


	/// <summary>
	/// Vertical moves jump between the row holding buttons 0 and 1 and the row holding 2 and 3:
	/// from 0 or 1 to 2, and from 2 or 3 to 0. Each branch resets all buttons to Normal and hovers
	/// the new one, so SetSelectorPosition later in the same Update keeps this choice.
	/// </summary>
	private void MoveUp()
	{
		ToggleTimer();
		if (!isPopUpActive)
		{
			if (indexCounter == 0 || indexCounter == 1)
			{
				indexCounter = 2;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 2 || indexCounter == 3)
			{
				indexCounter = 0;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else
			{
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
		}
		
		
		// In the popup any vertical step toggles the focus: 4 becomes 5 and 5 becomes 4.
		if (isPopUpActive)
		{	
			indexCounter -= 1;
			if (indexCounter < 4)
			{
				indexCounter = 5;
				activeButton = popupYESButton;
			}
			else
			{
				indexCounter = 4;
				
				activeButton = popupNOButton;
				
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Down also goes from 0 or 1 to 2 and from 2 to 0. Index 3 reaches the last branch: when it is
	/// the last entry of myButtons it wraps to 0, otherwise it steps to the next entry.
	/// </summary>
	private void MoveDown()
	{
		ToggleTimer();
		if (!isPopUpActive)
		{
			if (indexCounter == 0 || indexCounter == 1)
			{
				indexCounter = 2;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 2)
			{
				indexCounter = 0;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else
			{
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
		}
		
		
		else
		{
			// Toggles between NO (4) and YES (5) and restores the label losing focus to full
			// alpha.
			indexCounter += 1;
			if (indexCounter > 5)
			{
				indexCounter = 4;
				activeButton = popupNOButton;
				popupYESLable.alpha = 1f;
			}
			else
			{
				indexCounter = 5;
				
				activeButton = popupYESButton;
				popupNOLabel.alpha = 1f;
			}
		}
	}
	
	
	
	
	
	/// <summary>
	/// Horizontal moves swap within a row, 0 with 1 and 2 with 3. In the popup they toggle NO and
	/// YES the same way vertical moves do.
	/// </summary>
	private void MoveLeft()
	{
		ToggleTimer();

		if (!isPopUpActive)
		{
			if (indexCounter == 0)
			{
				indexCounter = 1;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 1)
			{
				indexCounter = 0;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 2)
			{
				indexCounter = 3;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 3)
			{
				indexCounter = 2;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
		}
		
		
		
		
		
		
		if (isPopUpActive)
		{
			indexCounter += 1;
			if (indexCounter > 5)
			{
				indexCounter = 4;
				activeButton = popupNOButton;
				popupYESLable.alpha = 1f;
			}
			else
			{
				indexCounter = 5;
				
				activeButton = popupYESButton;
				popupNOLabel.alpha = 1f;
			}
		}
	}
	
	
	
	
	
	/// <summary>
	/// Identical to MoveLeft: each row has two buttons, so either direction reaches the other one.
	/// </summary>
	private void MoveRight()
	{
		ToggleTimer();
		if (!isPopUpActive)
		{
			if (indexCounter == 0)
			{
				indexCounter = 1;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 1)
			{
				indexCounter = 0;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 2)
			{
				indexCounter = 3;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
			else if (indexCounter == 3)
			{
				indexCounter= 2;
				activeButton = myButtons[indexCounter];
				
				for (int i = 0; i < myButtons.Length; i++) 
				{
					myButtons[i].SetState(UIButtonColor.State.Normal, true);
				}
				activeButton.SetState(UIButtonColor.State.Hover, true);
			}
		}
		
		
		
		
		
		
		if (isPopUpActive)
		{
			indexCounter += 1;
			if (indexCounter > 5)
			{
				indexCounter = 4;
				activeButton = popupNOButton;
				popupYESLable.alpha = 1f;
			}
			else
			{
				indexCounter = 5;
				
				activeButton = popupYESButton;
				popupNOLabel.alpha = 1f;
			}
		}
	}

	/// <summary>
	/// Each move or confirm restarts a 0.2 second lock; until it drops to zero, Update ignores axis
	/// input and the ShootC confirm.
	/// </summary>
	private void ToggleTimer()
	{
		toggleBackInputLockTimer = 0.2f;
	}

	
	/// <summary>
	/// SendMessage runs the focused button's OnClick handlers as if it had been clicked.
	/// </summary>
	private void PressedEnter()
	{
		if (currentState != animateState.Active)
		{
			return;
		}

			activeButton.SendMessage("OnClick");
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// base.Update runs every frame, even before the screen is Active.
		base.Update ();

		// BULLETPROOFER - IF animation is not done, just quit here
		if (currentState != animateState.Active)
		{
			return;
		}

		if (toggleBackInputLockTimer <= 0)
		{
				
				// A new move is accepted only after the keys and stick have returned into the
				// ±0.02 dead zone and the lock timer has expired.
				if (inputChanged)
				{
					// check keyboard and controller
					
					if ((cInput.GetAxis("Vertical") < 0.02f && cInput.GetAxis("VerticalC") < 0.02f) &&
					    (cInput.GetAxis("Vertical") > -0.02f && cInput.GetAxis("VerticalC") > -0.02f) &&
					    (cInput.GetAxis("Horizontal") < 0.02f && cInput.GetAxis("HorizontalC") < 0.02f) &&
					    (cInput.GetAxis("Horizontal") > -0.02f && cInput.GetAxis("HorizontalC") > -0.02f))
					{
						inputChanged = false;
					}
					
				}
				
				else
				{
					// These checks are independent, so a diagonal deflection calls both a vertical
					// and a horizontal move in one frame.
					if ((cInput.GetAxis("Vertical") > 0.02f || cInput.GetAxis("VerticalC") > 0.02f))
					{
						inputChanged = true;
						
						MoveUp();			
						
					}
					
					if (cInput.GetAxis("Vertical") < -0.02f || cInput.GetAxis("VerticalC") < -0.02f)
					{
						inputChanged = true;
						
						MoveDown();			
						
					}
					
					
					if (cInput.GetAxis("Horizontal") > 0.02f || cInput.GetAxis("HorizontalC") > 0.02f)
					{
						inputChanged = true;
						
						MoveRight();
					}
					
					
					if (cInput.GetAxis("Horizontal") < -0.02f || cInput.GetAxis("HorizontalC") < -0.02f)
					{
						inputChanged = true;
						
						MoveLeft();
					}
					
				}
		}

		// Enter and EnterC confirm regardless of the lock, ShootC only after it expires. Returning
		// here skips the blink and timer update for this frame.
		if ( cInput.GetKeyDown("Enter") || cInput.GetKeyDown ("EnterC") 
		    || (cInput.GetKeyDown("ShootC") && toggleBackInputLockTimer <= 0))
		{
			PressedEnter();
			ToggleTimer();
			return;
		}

		passedLitTime += Time.deltaTime;

		
		// With timeLit of 0.5, the focused item is lit for 0.5 seconds and dark for 0.5 seconds.
		if (passedLitTime >= timeLit)
		{
			passedLitTime = 0f;
			isLit = !isLit;
		}

		if (!isPopUpActive)
		{
			// Indices 0–2 blink their label, and 3 blinks the exit sprite.
			switch (indexCounter)
			{
				case 0: myButtonLabels[0].alpha = (isLit == true ? 1f : 0f); break;
				case 1: myButtonLabels[1].alpha = (isLit == true ? 1f : 0f); break;
				case 2: myButtonLabels[2].alpha = (isLit == true ? 1f : 0f); break;
				case 3: exitButtonSprite.alpha = (isLit == true ? 1f : 0f); break;
			}
		}

		else
		{
			switch (indexCounter)
			{
				// The popup label without focus is held at full alpha while the other blinks.
				case 4: popupNOLabel.alpha = (isLit == true ? 1f : 0f); popupYESLable.alpha = 1f; break;
				case 5: popupYESLable.alpha = (isLit == true ? 1f : 0f); popupNOLabel.alpha = 1f; break;
			}
		}
		// update timer
		toggleBackInputLockTimer -= Time.deltaTime;
		// Clamped at -1 so the timer does not keep falling while no input arrives.
		toggleBackInputLockTimer = Mathf.Clamp(toggleBackInputLockTimer, -1f,1f);
		// Runs after the keyboard moves, so a button hovered by the mouse takes the focus for this
		// frame.
		SetSelectorPosition();
	}

    /// <summary>
    /// Fills every static caption from LocalizationManager. It returns with a warning if the
    /// manager is missing or gunLabel is unassigned; gunLabel is the only serialized label checked.
    /// </summary>
    protected override void OnChangeLanguage()
    {
        if (LocalizationManager.Instance == null || gunLabel == null)
        {
            Debug.LogWarning("Check your implementation of OnChangeLanguage in " + this.name);
            return;
        }
		
		gunLabel.text = LocalizationManager.Instance.upgrades.gun.GetPhrase();
		bombLabel.text = LocalizationManager.Instance.upgrades.bomb.GetPhrase();
		completionBonusTextLabel.text = LocalizationManager.Instance.upgrades.completionBonus.GetPhrase();
		targetPracticeBonusLabel.text = LocalizationManager.Instance.upgrades.targetPracticeBonus.GetPhrase();
		personalHighscoreLabel.text = LocalizationManager.Instance.upgrades.personalHigh.GetPhrase();
		currentHealthTextLabel.text = LocalizationManager.Instance.upgrades.currentHealth.GetPhrase();
		interestLabel.text = LocalizationManager.Instance.upgrades.interestRate.GetPhrase();
		levelScoreHeader.text = LocalizationManager.Instance.upgrades.levelScore.GetPhrase();
		upgradeShipHeader.text = LocalizationManager.Instance.upgrades.upgradeShip.GetPhrase();
		backLabel.text = LocalizationManager.Instance.upgrades.back.GetPhrase();
		nextLevelLabel.text = LocalizationManager.Instance.upgrades.playNext.GetPhrase();
		exitReallyLabel.text = LocalizationManager.Instance.upgrades.exitReally.GetPhrase();
		exitLabel.text = LocalizationManager.Instance.misc.exit.GetPhrase(); 
    }
}
