/*
 * Drives the menu screens as a singleton: one view is current at a time, and a switch animates the
 * old screen out before the new one animates in. ChangeCurrentViewState stores the target in
 * nextView and calls AnimateOutFirst. ScreenOut, relayed from a screen once it has animated out,
 * clears the current view and calls ChangeCurrentViewState again, so the target comes in through
 * CheckCurrentViewState and the Set methods. ScreenIn, relayed once a screen has animated in,
 * starts the game after the loading view or returns to Start after a game over. Button handlers
 * map menu presses to views or to MainManagerScript.
 */
using UnityEngine;

/// <summary>
/// States of the view switcher; None means no menu is shown and the holder object is hidden.
/// </summary>
public enum currentView
{
    None,
    MainView,
    LoadigView,
    ControlsView,
    SettingView,
    UpgradeView,
    IntroView,
    ScoreView,
    PauseView,
    CreditsView,
    HighScoreView,
    ResultView
}

public class NavigationManagerScript : MonoBehaviour
{
	//SINGLETON INSTANCE
	private static NavigationManagerScript instance;
	
	[SerializeField]
	private ScreenClassScript loadingScreen;
	[SerializeField]
	private ScreenClassScript mainMenuScreen;
	[SerializeField]
	private ScreenClassScript pauseScreen;
	[SerializeField]
	private ScreenClassScript upgradeScreen;
	[SerializeField]
	private ScreenClassScript controlsScreen;
	[SerializeField]
	private ScreenClassScript settingScreen;
	[SerializeField]
	private ScreenClassScript creditsScreen;
	[SerializeField]
	private ScreenClassScript introScreen;
	[SerializeField]
	private ScreenClassScript scoreScreen;
	[SerializeField]
	private ScreenClassScript highScoreScreen;
	
	//Animationclip
	private GameObject menuToAnimateIN;
	private GameObject menuToAnimateOUT;
	
	//Start new game
	private bool startNewGame = false;
	
	//Current screen
	[SerializeField]
	private currentView myCurrentView = currentView.None;
	
	//NextView
	private currentView nextView = currentView.None;

	//Fullscreen anchors
	public Transform topLeftAnchor;
	public Transform bottomRightAnchor;
	
	//Slutspel
	[SerializeField]
	private GameObject slutspelsBonus;
	
	//steam info
	[SerializeField]
	private GameObject steamInfo;
	
	/// <summary>
	/// Side chosen by AnimateOutFirst for the outgoing screen.
	/// </summary>
	private AnimateScreenSide animateOutSide;

	[SerializeField]
	private GameObject mainHolderViews;

	[SerializeField]
	private GameObject pauseDimSprite;

	void Awake()
	{
		instance = this;
	}
	#region Getters & Setters
	
	public static NavigationManagerScript Instance
	{
		get { return instance;}	
	}
	
	public currentView MyCurrentView
	{
		get { return myCurrentView;}
		set { myCurrentView = value;}
	}
	#endregion

   #region BUTTON Functions

	/// <summary>
	/// Shows the loading view first; the game itself starts in ScreenIn once that view has animated
	/// in.
	/// </summary>
	public void StartButtonTapped()
	{
		startNewGame = true;
		ChangeCurrentViewState(currentView.LoadigView);
	}
	
	private void StartGameScene()
	{	
		// The flag is cleared after StartGame so later ScreenIn calls do not start the game again.
		MainManagerScript.Instance.StartGame();
		startNewGame = false;
	}
	
	public void ShowResultScreen()
	{			
		// ResultView has no case in CheckCurrentViewState, so ResultScreenScript animates the
		// result screen in here.
		ChangeCurrentViewState(currentView.ResultView);
		
		ResultScreenScript.Instance.StartAnimatingInScreen();
	}

	public void ShowPauseDimsprite(){
		pauseDimSprite.SetActive(true);
	}
	public void HidePauseDimsprite()
	{
		// Keeps the dim sprite up while MainManagerScript reports a pause.
		if(MainManagerScript.Instance.isGamePaused == true) return;
		pauseDimSprite.SetActive(false);
	}

	public void HighScoreButtonPressed()
	{
		ChangeCurrentViewState(currentView.HighScoreView);
	}
	
	public void SettingsButtonPressed()
	{
		ChangeCurrentViewState(currentView.SettingView);
	}
	
	public void ControlsButtonPressed()
	{
		ChangeCurrentViewState(currentView.ControlsView);
	}
	
	public void CreditsButtonPressed()
	{
		ChangeCurrentViewState(currentView.CreditsView);
	}

	public void BackToMainMenu()
	{
		ChangeCurrentViewState(currentView.MainView);
	}
	
	public void QuitToMainMenuButtonTapped()
	{
		SteamManager.Instance.UpdateAllSteamStats();
		//IF on upgrade player has not seen gameover screen, upload score from here	
		if(Application.loadedLevelName == "Upgrade")
			SteamLeaderboard.Instance.UploadScore();
		
		// ResetAllVariables sets health to -1 so the next StartGame begins a fresh run; the pause
		// flag is cleared directly before Start loads.
		MainManagerScript.Instance.ResetAllVariables();
		MainManagerScript.Instance.isGamePaused = false;
		Application.LoadLevel("Start");
	}
	
	public void QuitApplicationButtonTapped()
	{
		Application.Quit();
	}
#endregion	

    //ChangeCurrentViewState	
    public void ChangeCurrentViewState(currentView currentViewIN)
    {
		// Asking for the current view again does nothing, except that asking for None again hides
		// the holder; this is also how a switch to None finishes after ScreenOut.
		if(MyCurrentView == currentViewIN)
		{
			if(MyCurrentView == currentView.None)
				SetNoView();
			return;
		}
		
		//Show it all cuz show / hiding IT LAGGGGS
		EnableAllViews();
		
		//FIRST, Check if there are any menus open
		if(MyCurrentView != currentView.None)
		{
			// A menu is open, so the target is stored and the current screen animates out;
			// ScreenOut later finishes the switch.
			nextView = currentViewIN;

			//Then animate the UI out
			AnimateOutFirst();
			return;
		}

		//Else this is the first menu we see then animate IN right away :)
		MyCurrentView = currentViewIN;
		nextView = currentView.None;
		CheckCurrentViewState();
    }
	
	public void CheckCurrentViewState ()
	{
		// Calls the Set method for the current view; PauseView also shows the dim sprite, and
		// ResultView falls to default and does nothing.
		switch(MyCurrentView)
		{
		case currentView.None:
			SetNoView();
			break;
		case currentView.MainView:
			SetMainView();
			break;
		case currentView.LoadigView:
			SetLoadingView();
			break;
		case currentView.ControlsView:
			SetControlsView();
			break;
		case currentView.SettingView:
			SetSettingView();
			break;
		case currentView.UpgradeView:
			SetUpgradeView();
			break;
		case currentView.IntroView:
			SetIntroView();
			break;
		case currentView.ScoreView:
			SetScoreView();
			break;
		case currentView.PauseView:
			SetPauseView();
			ShowPauseDimsprite();
			break;
		case currentView.CreditsView:
			SetCreditsView();
			break;
		case currentView.HighScoreView:
			SetHighScoreView();
			break;
		
		default:
			break;
		}	
	}
	
	
	//Animate the menuscreens out
	private void AnimateOutFirst()
	{		
		// The outgoing screen leaves toward the side the next screen enters from, and going to
		// None uses Top; for example, a switch from MainView to SettingView moves the main menu
		// out on settingScreen's entry side.
		switch(nextView)
		{
			case currentView.MainView :
				animateOutSide = mainMenuScreen.animateInFromSide; 
				break;
			case currentView.ControlsView : 
				animateOutSide = controlsScreen.animateInFromSide; 
				break;
			case currentView.SettingView : 
				animateOutSide = settingScreen.animateInFromSide; 
				break;
			case currentView.UpgradeView : 
				animateOutSide = upgradeScreen.animateInFromSide; 
				break;
			case currentView.IntroView : 
				animateOutSide = introScreen.animateInFromSide; 
				break;
			case currentView.ScoreView : 
				animateOutSide = scoreScreen.animateInFromSide; 
				break;
			case currentView.LoadigView : 
				animateOutSide = loadingScreen.animateInFromSide; 
				break;
			case currentView.PauseView : 
				animateOutSide = pauseScreen.animateInFromSide; 
				break;
			case currentView.None : 
						animateOutSide = AnimateScreenSide.Top;
						break;
			case currentView.CreditsView : 
				animateOutSide = creditsScreen.animateInFromSide; 
				break;
			case currentView.HighScoreView : 
				animateOutSide = highScoreScreen.animateInFromSide; 
				break;
		}
		
		// Only the screen now shown animates out; a current view of None never reaches this
		// method.
		switch(MyCurrentView)
		{
			case currentView.MainView : 
					mainMenuScreen.animateOUT(animateOutSide); 
					break;
			case currentView.ControlsView : 
					controlsScreen.animateOUT(animateOutSide); 
					break;
			case currentView.SettingView : 
					settingScreen.animateOUT(animateOutSide); 
					break;
			case currentView.UpgradeView : 
					upgradeScreen.animateOUT(animateOutSide); 
					break;
			case currentView.IntroView : 
					introScreen.animateOUT(animateOutSide); 
					break;
			case currentView.ScoreView : 
					scoreScreen.animateOUT(animateOutSide); 
					break;
			case currentView.LoadigView : 
					loadingScreen.animateOUT(animateOutSide); 
					break;
			case currentView.PauseView : 
					pauseScreen.animateOUT (animateOutSide); 
					break;
			case currentView.CreditsView : 
					creditsScreen.animateOUT(animateOutSide); 
					break;
			case currentView.HighScoreView : 
					highScoreScreen.animateOUT(animateOutSide); 
					break;
		}
			
	}
	
	//RelayFunction from screen void screenIN ()
	public void ScreenIn()
	{
		// After a game over, when the scene is ScoreEnd or Upgrade and the loading view has just
		// come in, the Start scene loads instead of a new game starting.
		if(MainManagerScript.Instance.currentGameState == gameState.GameOver)
		{
			if(MainManagerScript.Instance.CurrentScene == Scene.ScoreEnd || 
				MainManagerScript.Instance.CurrentScene == Scene.Upgrade)
			{
				if(myCurrentView == currentView.LoadigView)
				{
					MainManagerScript.Instance.ChangeScene(Scene.Start);
					return;
				}
			}
		}
		
		if(startNewGame == true)
		{
			StartGameScene();
		}
	}

	//RelayFunction from screen Void screenOut
	public void ScreenOut()
	{
		//TO USE CHANGECURRENTVEIWSTATE recersive the CurrentView is set to NONE first so the aniamteOUT can even happen.
		MyCurrentView = currentView.None;
		// With the current view now None, this call takes the animate-in path for nextView, or
		// hides the holder when nextView is None.
		ChangeCurrentViewState(nextView);		
	}

	#region SETTERS
	/// <summary>
	/// Each Set method marks its view as current and plays that screen's animateIN.
	/// </summary>
	private void SetScoreView()
	{
		MyCurrentView = currentView.ScoreView;
		scoreScreen.animateIN(); 
	}

	private void SetIntroView()
	{
		MyCurrentView = currentView.IntroView;
		introScreen.animateIN(); 
	}
	
	private void SetPauseView()
	{
		MyCurrentView = currentView.PauseView;
		pauseScreen.animateIN();
	}
	
	/// <summary>
	/// Hides all menu screens by disabling their shared parent.
	/// </summary>
	private void SetNoView()
	{
		mainHolderViews.SetActive(false);
	}

	private void EnableAllViews()
	{
		mainHolderViews.SetActive(true);
	}

	private void SetMainView()
	{
		MyCurrentView = currentView.MainView;
		mainMenuScreen.animateIN();
	}
	
	private void SetLoadingView()
	{
        MyCurrentView = currentView.LoadigView;
        loadingScreen.animateIN();
	}

	private void SetControlsView()
	{
		MyCurrentView = currentView.ControlsView;
		controlsScreen.animateIN();
	}
	
	private void SetSettingView()
	{
		MyCurrentView = currentView.SettingView;
		settingScreen.animateIN();
	}
	
	private void SetCreditsView()
	{
		MyCurrentView = currentView.CreditsView;
		creditsScreen.animateIN();
	}

	private void SetHighScoreView()
	{
		MyCurrentView = currentView.HighScoreView;
		highScoreScreen.animateIN();
	}
	
	private void SetUpgradeView()
	{
		MyCurrentView = currentView.UpgradeView;
		upgradeScreen.animateIN();
	}
	#endregion
   
}
