/*
 * Holds the game-wide state of a Unity game as a singleton: current scene, level, game state,
 * player health, cursor and pause, and the per-level drop budget. Other scripts reach it through
 * Instance and call StartGame, LevelCompleted, SetGameOver and the pause methods, which update
 * that state and raise static events that listeners subscribe to. Game over and level completion
 * do not switch scenes at once: they set a flag, and Update counts four seconds before loading
 * ScoreEnd or Upgrade. ChangeScene loads a Unity scene by the Scene value's name, and StartGame
 * picks the level scene from the parity of the level number.
 */
using System;
using UnityEngine;

/// <summary>
/// ChangeScene passes member names to Application.LoadLevel as scene names, so each member must
/// match a scene in the build.
/// </summary>
public enum Scene
{
    Start,
    Level1Dag,
    Level2Natt,
    Upgrade,
    ScoreEnd
}

public enum gameState
{
    Intro,
    StartGame,
    GameTime,
    LevelCompleted,
    ChangeLevel,
    Slutspel,
    GameOver
}

public class MainManagerScript : MonoBehaviour
{
	//Static var
	private static MainManagerScript instance;
	
	public gameState currentGameState;
	private Scene currentScene;
	private TimeOfDay currentTime = TimeOfDay.Day;
	
	private int currentLevel;
	public int maxLevel;

	private int cashDropFactor;
	
	private int possibleDrops;
	private int spawnedDrops;

	public delegate void ChangeGameOverDelegate(bool isGameOver);
	/// <summary>
	/// Raised with true by SetGameOver; a static event keeps its subscribers until they remove
	/// themselves.
	/// </summary>
	public static event ChangeGameOverDelegate ChangeGameOverState;
	
	public delegate void ChangeLevelCompleteDelegate(bool levelCompleted);
	public static event ChangeLevelCompleteDelegate ChangelevelCompleteState;

	public delegate void ChangePauseStateDelegate(bool isPaused);
	public static event ChangePauseStateDelegate ChangePauseState;
	
	public delegate void ChangeStartSlutspel();
	public static event ChangeStartSlutspel StartSlutspelEvent;
	public static event ChangeStartSlutspel EndSlutspelEvent;

	public delegate void ShakeCameraDelegate(float amount);
	public static event ShakeCameraDelegate ShakeCameraEvent;
	
	/// <summary>
	/// Seconds between SetGameOver and the switch to ScoreEnd; changeLevelTimer is the same delay
	/// between LevelCompleted and Upgrade.
	/// </summary>
	private float gameOverTimer = 4f;

	private float changeLevelTimer = 4f; 
	
	public bool seenIntro = false;
	public bool isGamePaused = false;

	public bool usingDebugText;
	
	void Awake()
	{
		instance = this;
		currentTime = TimeOfDay.Day;
		lutCounter = 0;
		currentLevel = 1;
		PlayerHealth = 100;
	
		cashDropFactor = 30;

		// Drop budget for the level: level 1 gives 10 + 1*2 = 12 drops, and LevelCompleted
		// recomputes it for the new level.
		possibleDrops = 10 + (CurrentLevel * 2);
		spawnedDrops = 0;

		Application.targetFrameRate = 100;
	}
	
	void Start()
	{
		myStyle.normal.textColor = Color.red;
	}


	#region Getters & Setters
	
	public static MainManagerScript Instance
	{
		get{ return instance; }
	}
	
	public Scene CurrentScene
	{
		get{ return currentScene;}
	}
	
	public int CurrentLevel
	{
		get{ return currentLevel;}
	}
	
	public int CashDropFactor
	{
		get{ return cashDropFactor;}
	}
	
	public int PossibleDrops
	{
		get { return possibleDrops; }
	}
	
	/// <summary>
	/// Static backing field, so the value belongs to the type rather than to one manager; Awake
	/// still sets it to 100 whenever a manager wakes.
	/// </summary>
	private static int playerHealth;
	[HideInInspector]
	public int PlayerHealth
	{
		get{ return playerHealth;}
		set{ playerHealth = value;}
	}

	public bool IsNextLevel
	{
		get { return isNextLevel; }
	}
	#endregion

	void OnApplicationFocus(bool focus) 
	{
		// Regaining focus resumes a paused level scene and losing focus pauses a running one;
		// Start, Upgrade and ScoreEnd are left alone.
		if(focus == true && isGamePaused == true)
		{
			if(currentScene == Scene.Level1Dag || currentScene == Scene.Level2Natt)
			{
				UnPauseGame();
			}
		}
		
		if(focus == false && isGamePaused == false)
		{
			if(currentScene == Scene.Level1Dag || currentScene == Scene.Level2Natt)
			{
				PauseGame();
			}
		}
	}
	
	/// <summary>
	/// Length in seconds of each FPS sampling window that Update averages over.
	/// </summary>
	private float updateInterval = 0.5F;
	private float lowestFPS = 1000;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private float fps;
	
	void Update()
	{
		// Cursor visibility and lock are reapplied every frame from isShowingCursor, so other code
		// changes the cursor by setting that flag rather than Screen directly.
		Screen.showCursor = isShowingCursor;
		Screen.lockCursor = !isShowingCursor;

		//GAME OVERRRRR-----------
		if(isGameOverDelay)
		{
			// Counts up after SetGameOver; after four seconds the movie stops and ScoreEnd loads,
			// and the early return skips the FPS sample for that frame.
			gameOverPassedTime += Time.deltaTime;
			
			if(gameOverPassedTime >= gameOverTimer)
			{
				gameOverPassedTime = 0f;
				isGameOverDelay = false;
				isShowingCursor = true;
				
				GameScript.Instance.StopMovieChangeScene();
				ChangeScene(Scene.ScoreEnd);
				return;
			}
		}
		
    	// Same delay pattern after LevelCompleted, ending in the Upgrade scene.
    	if(isChangeLevelDelay)
    	{
			changeLevelPassedTime += Time.deltaTime;
    		
			if(changeLevelPassedTime >= changeLevelTimer)
			{
				changeLevelPassedTime = 0f;
				isChangeLevelDelay = false;
				isShowingCursor = true;

				ChangeScene(Scene.Upgrade);
				return;
			}
    	}

		//GUI fps
		timeleft -= Time.deltaTime;
		// Adds this frame's rate scaled by timeScale; for example, deltaTime 0.02 at timeScale 1
		// adds 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
			
		// Interval ended - compute fps and start new interval
		if( timeleft <= 0.0 )
		{
			// Mean of the per-frame rates in the window: 25 frames that each add 50 give 1250 / 25
			// = 50.
			fps = (accum/frames);
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}//update !!
	
	//SET / SHOW / CHNAGE 
	public void SetResolution(int widthIN, int heightIN, bool fullScreenIN)
	{
		Screen.SetResolution(widthIN, heightIN, fullScreenIN);
	}
	
	public void ShowCursor()
	{
		isShowingCursor = true;
	}
	
	public void HideCursor()
	{
		isShowingCursor = false;
	}
	

	private bool isShowingCursor = true;
	/// <summary>
	/// Clears score counters and weapon levels for a new run; health -1 makes the next StartGame
	/// take its fresh-game branch.
	/// </summary>
	public void ResetAllVariables()
	{
		ScoreManagerScript . Instance . currentDropsCollected	     = 0;
		ScoreManagerScript . Instance . dropsCollectedTotal          = 0;
		ScoreManagerScript . Instance . currentenemiesKilled 		 = 0;
		ScoreManagerScript . Instance . enemiesKilledTotal 	         = 0;

		LevelManagerScript . Instance . playerMachinegunLevel	     = 1;
		LevelManagerScript . Instance . playerBombLevel 	         = 1;

		PlayerHealth = -1; 
		currentLevel = 1;

	}
	
	public void StartGame()
	{
		// Health at or below zero marks a fresh run, set by ResetAllVariables or a lost game, so
		// health, currency, level and maxLevel are reset; otherwise play continues at the current
		// level.
		if(PlayerHealth <= 0)
		{
			PlayerHealth = 100;
			ScoreManagerScript . Instance . Currency = 0;
			currentLevel = 1; 
			maxLevel = 1; 
		}
		
		isShowingCursor = false;
		currentGameState = gameState.StartGame;
		
		// Odd levels load Level1Dag and even ones Level2Natt: level 3 gives Level1Dag, and level 4
		// gives Level2Natt and increments lutCounter.
		bool isEven = CurrentLevel % 2 == 0;
		Scene sceneIN;
		if(isEven == true)
		{
			sceneIN = Scene.Level2Natt;
			lutCounter++;
		}
		else
		{
		    sceneIN = Scene.Level1Dag;	
		}

		ChangeScene(sceneIN);
	}
	
	public void ChangeScene(Scene sceneIN)
	{
		lowestFPS = 1000;
		// The scene is recorded before loading because NavigationManagerScript.ScreenIn reads
		// CurrentScene.
		currentScene = sceneIN;
		Application.LoadLevel(sceneIN.ToString());
	}
	
	/// <summary>
	/// Ends a run: notifies listeners, keeps the reached level in maxLevel, resets the level and
	/// weapon levels, starts the four-second delay that Update reads, and pushes score and stats to
	/// Steam.
	/// </summary>
	public void SetGameOver()
	{
		isNextLevel = false;
		InputManager.Instance . blockWhenKilled = true;
		currentGameState = gameState.GameOver;
		
		
		if(ChangeGameOverState != null)
			ChangeGameOverState(true);
		
		//set timer values
		gameOverPassedTime = 0f;
		maxLevel = currentLevel;
		currentLevel = 1;
		isGameOverDelay = true;

		LevelManagerScript . Instance.playerMachinegunLevel = 1f;
		LevelManagerScript . Instance.playerBombLevel = 1f;

		SteamLeaderboard.Instance.UploadScore();
		SteamManager.Instance.UpdateAllSteamStats();

	}
	
	
	public void ShakeCameras(float amount)
	{
		if(ShakeCameraEvent != null)
			ShakeCameraEvent(amount);
	}
	
	private bool isNextLevel;
	private bool isGameOverDelay;
	private bool isChangeLevelDelay;
	
	private float gameOverPassedTime;
	private float changeLevelPassedTime; 
	
	/// <summary>
	/// Moves to the next level: level 2 gets 10 + 2*2 = 14 possible drops, spawned drops restart at
	/// 0, and Update switches to Upgrade after the delay.
	/// </summary>
	public void LevelCompleted()
	{
		if(ChangelevelCompleteState != null)
			ChangelevelCompleteState(true);
				
		currentLevel++;
		possibleDrops = 10 + (CurrentLevel * 2);
		spawnedDrops = 0;
		
		isNextLevel = true;
		currentGameState = gameState.ChangeLevel;
		
		changeLevelPassedTime = 0f;
		isChangeLevelDelay = true;
		
	}
	
	/// <summary>
	/// Enters the Slutspel state and notifies listeners; EndSlutspel moves the state to
	/// LevelCompleted and raises its own event.
	/// </summary>
	public void StartSlutspel()
	{
		currentGameState = gameState.Slutspel;
		if(StartSlutspelEvent != null)
			StartSlutspelEvent();	
			
	}
	
	
	public void EndSlutspel()
	{
		currentGameState = gameState.LevelCompleted;
		if(EndSlutspelEvent != null)
			EndSlutspelEvent();		
	}
	
	public int costOfUpgrade;
	public float rampUpPercentageUpgrade;
	public float enemyRampUpHealthFactor;
	public float buoyStartSpeed;
	public float buoySpeedRampUpFactor;

	public int lutCounter = 0;

	public bool missingCodec;
	
	private GUIStyle myStyle = new GUIStyle();
	private bool isShowingDebugText;


    /// <summary>
    /// Forces a garbage collection on the fixed steps that run during every 30th rendered frame.
    /// </summary>
    private void FixedUpdate()
    {
        if (Time.frameCount % 30 == 0)
        {
            System.GC.Collect();
        }

    }

    /// <summary>
    /// Pauses through ChangePause, opens the pause view (which also shows the dim sprite) and frees
    /// the cursor.
    /// </summary>
    public void PauseGame()
    {
        ChangePause(true);
		NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.PauseView);
        isShowingCursor = true;
    }

    /// <summary>
    /// Closes the open view only when one is shown, then hides the cursor again.
    /// </summary>
    public void UnPauseGame()
    {
        ChangePause(false);
		if(NavigationManagerScript.Instance.MyCurrentView != currentView.None)
        	NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.None);
        isShowingCursor = false;
    }

    public void ChangePause(bool isPausedIN)
    {
        if(ChangePauseState != null)
        {
            isGamePaused = isPausedIN;
            ChangePauseState(isGamePaused);
        }
    }
	
    public void ExitGameScene()
    {
        return;
    }

    
    public void ExitApplication()
    {
        return;       
    }

	enum TimeOfDay
	{
		Day,
		Night,
	}
}
