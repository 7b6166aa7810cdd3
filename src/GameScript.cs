/*
 * Runs one play session. It picks a look-up texture and atlas materials for the current scene,
 * chains setup across managers, then times the intro, the main round and the Slutspel bonus round
 * from Update. Setup proceeds as a chain: Start calls SetupLevel, and the public hooks
 * DoneCreatingEnemies, DonePoolingBulletsAndMissles and DoneSettingUpPlayerData continue it until
 * StartLevel runs. elapsedTime serves as the clock for each phase and is reset to 0 at each
 * transition. Update also slides the HUD and bonus panels, and pauses the game when a movie player
 * reports no loaded movie.
 */
using UnityEngine;

public class GameScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and exposed read-only through Instance.
    /// </summary>
    static GameScript instance;

    bool isGamePaused;
    bool isPlayerAlive;
    bool isVideoStarted;
    bool isGameTime;
    bool isReadyToStartLevel;
    bool isReadyForSlutspel;
    bool isInSlutspel;
    bool isReadyToReleaseEnemies;

    /// <summary>
    /// Reset to 0 at level start, when the player drops and when the Slutspel starts, so it
    /// measures time within the current phase.
    /// </summary>
    [SerializeField]
    public float elapsedTime;

    [SerializeField]
    UILabel scoreLabel;

    [SerializeField]
    UISprite healthFill;

    [SerializeField]
    Transform fillPointer;

    float startAngle;
    /// <summary>
    /// As health is lost, the pointer turns from startAngle, which defaults to 0, toward -359
    /// degrees.
    /// </summary>
    float endAngle = -359;

    [SerializeField]
    GameObject slutspel;

    float passedTimeAnimatingScore;
    int startScoreAnimation;
    int endScoreAnimation;

    [SerializeField]
    float gameTime;

    /// <summary>
    /// Counts down in Update. After the first spawn it is set to 5, so any later arming waits 5 s
    /// rather than the inspector value.
    /// </summary>
    [SerializeField]
    float delayFirstEnemy;

    [SerializeField]
    float slutspelTime;

    public float introTime;

    bool isDelayingThruster;
    [SerializeField]
    float delayTimerThruster;
    float passedDelayTime;

    [SerializeField]
    UIAtlas atlasMisc01;
    [SerializeField]
    UIAtlas atlasMisc02;

    [SerializeField]
    Material dayMaterial01;
    [SerializeField]
    Material dayMaterial02;

    [SerializeField]
    Material nightMaterial01;
    [SerializeField]
    Material nightMaterial02;

    GUIStyle myStyle = new GUIStyle();

    bool isShowingTargetPractice;
    bool isReadySteadyGo;

    public Transform topLeftAnchor;
    public Transform bottomRightAnchor;

    [SerializeField]
    GameObject healthBarObject;
    [SerializeField]
    GameObject scoreObject;
    [SerializeField]
    GameObject bonusObject;

    [SerializeField]
    Vector2 outPosHealthBarObject;
    [SerializeField]
    Vector2 outPosScoreObject;

    [SerializeField]
    Vector2 inPosHealthBarObject;
    [SerializeField]
    Vector2 inPosScoreObject;

    [SerializeField]
    Vector2 outPosBonusObject;
    [SerializeField]
    Vector2 inPosBonusObject;

    bool isAnimatingInHUD;
    bool isAnimatingOutHUD;
    bool isAnimatingInBonus;
    bool isAnimatingOutBonus;
    float passedAnimationTimeHUD;
    /// <summary>
    /// The HUD slides in or out over 0.4 s.
    /// </summary>
    float animationTimeHUD = 0.4f;
    float animationBonusHUDPassedTime;
    float animationTimeBonusHUD = .4f;

    [SerializeField]
    UILabel bonusScoreLabel;

    [SerializeField]
    Texture2D day1LUT;
    [SerializeField]
    Texture2D day2LUT;
    [SerializeField]
    Texture2D day3LUT;

    [SerializeField]
    AmplifyColorEffect amplifyColorScript;

    void Awake()
    {
        instance = this;
    }

    public static GameScript Instance { get { return instance; } }

    void Start()
    {        
        if (MainManagerScript.Instance.CurrentScene == Scene.Level1Dag)
        {
            // lutCounter modulo 3 cycles through three day looks; a counter of 4 gives case 1 and
            // day2LUT. Only the Level1Dag scene gets a texture here.
            switch (MainManagerScript.Instance.lutCounter % 3)
            {
                case 0:
                    this.amplifyColorScript.LutTexture = this.day1LUT;
                    break;
                case 1:
                    this.amplifyColorScript.LutTexture = this.day2LUT;
                    break;
                case 2:
                    this.amplifyColorScript.LutTexture = this.day3LUT;
                    break;
            }
        }

        // Asks Unity to cap rendering at 100 frames per second.
        Application.targetFrameRate = 100;
        AudioManagerScript.Instance.ResetSpeakers();           
        slutspel.SetActive(false);
        // Only HandleChangePauseState clears this local flag, so the phase timers in Update stay
        // idle until a pause-state change arrives.
        isGamePaused = true;
        scoreLabel.text = "$ . " + ScoreManagerScript.Instance.Currency;
        SetupLevel();

        myStyle.normal.textColor = Color.red;

        if (MainManagerScript.Instance.CurrentScene == Scene.Level1Dag)
        {
            atlasMisc01.spriteMaterial = dayMaterial01;
            atlasMisc02.spriteMaterial = dayMaterial02;
        }

        if (MainManagerScript.Instance.CurrentScene == Scene.Level2Natt)
        {
            atlasMisc01.spriteMaterial = nightMaterial01;
            atlasMisc02.spriteMaterial = nightMaterial02;
        }

        // The bonus label shows the localized target-practice phrase until ShowBonusRoundScore
        // replaces it.
        bonusScoreLabel.text = LocalizationManager.Instance.misc.targetPractice.GetPhrase();

        // Places the HUD pieces at their out positions so ShowGameHUD can slide them in.
        SetupHUD();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled object stops receiving pause changes
        // from the static event.
        MainManagerScript.ChangePauseState += HandleChangePauseState;
    }

	void OnDisable()
	{
        MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}

    /// <summary>
    /// Mirrors the global pause into isGamePaused and pauses or resumes whichever movie player
    /// exists; either or both may be absent. Resuming also hides the pause dim sprite.
    /// </summary>
    void HandleChangePauseState(bool isPaused)
    {
        isGamePaused = isPaused;

        if(isPaused)
        {
            if(AVProWindowsMediaMovie.Instance != null)
                AVProWindowsMediaMovie.Instance.Pause();

            if(AVProQuickTimeMovie.Instance != null)
                AVProQuickTimeMovie.Instance.PauseMovie();
        }
        else
        {
            if(AVProWindowsMediaMovie.Instance != null)
                AVProWindowsMediaMovie.Instance.Play();

            if(AVProQuickTimeMovie.Instance != null)
				AVProQuickTimeMovie.Instance.PlayMovie();

            NavigationManagerScript.Instance.HidePauseDimsprite();
        }
    }

    /// <summary>
    /// Pauses whichever movie player exists without touching isGamePaused or the dim sprite.
    /// </summary>
    public void StopMovieChangeScene()
    {
        if(AVProWindowsMediaMovie.Instance != null)
            AVProWindowsMediaMovie.Instance.Pause();

        if(AVProQuickTimeMovie.Instance != null)
			AVProQuickTimeMovie.Instance.PauseMovie();
    }


    void SetupHUD()
    {
        // Only one axis of each out position is used: x for the health bar, y for the score and
        // bonus panels.
        healthBarObject.transform.localPosition = new Vector3(outPosHealthBarObject.x, 0f, 0f);
        scoreObject.transform.localPosition = new Vector3(0f, outPosScoreObject.y, 0f);
        bonusObject.transform.localPosition = new Vector3(0f, outPosBonusObject.y, 0f);
    }

    /// <summary>
    /// passedAnimationTimeHUD is shared with HideGameHUD, and each start resets it to zero.
    /// </summary>
    public void ShowGameHUD()
    {
        passedAnimationTimeHUD = 0f;
        isAnimatingInHUD = true;
    }

    void HideGameHUD()
    {
        passedAnimationTimeHUD = 0f;
        isAnimatingOutHUD = true;
    }

    public void ShowBonusGameHUD()
    {
        animationBonusHUDPassedTime = 0f;
        isAnimatingInBonus = true;
    }

    public void HideBonusGameHUD()
    {
        animationBonusHUDPassedTime = 0f;
        isAnimatingOutBonus = true;
    }

    void SetupLevel()
    {
        EnemyHandlerScript.instance.GetLevelData();
    }

    public void DoneCreatingEnemies()
    {
        // Starts both pools. DonePoolingBulletsAndMissles continues the chain from there.
        AmmunitionManager.Instance.PoolBulletsAndMissles();
        ParticleManager.Instance.PoolParticles();
    }

    public void DonePoolingBulletsAndMissles()
    {
        SetupPlayerData();
    }

    void SetupPlayerData()
    {
        PrimaryWeaponScript.instance.SetupPrimaryWeapon();
        PlayerScript.Instance.SetUpPlayerVariables();
    }

    /// <summary>
    /// Adds to the shared currency and refreshes the label; negative input lowers the total.
    /// </summary>
    public void AddScore(int scoreIN)
    {
        ScoreManagerScript.Instance.Currency += scoreIN;
        scoreLabel.text = "$ . " + ScoreManagerScript.Instance.Currency;
    }

    public void DoneSettingUpPlayerData()
    {
        StartLevel();
    }

    void StartLevel()
    {
        // The state becomes Intro and no navigation view is shown while the intro runs.
        MainManagerScript.Instance.currentGameState = gameState.Intro;
        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.None);

        // Currency carries over only when moving on to the next level; otherwise it restarts at 0.
        if(!MainManagerScript.Instance.IsNextLevel)
            ScoreManagerScript.Instance.Currency = 0;
        scoreLabel.text = "$ . " + ScoreManagerScript.Instance.Currency;

        ScoreManagerScript.Instance.currentenemiesKilled = 0;
        ScoreManagerScript.Instance.currentDropsCollected = 0;

        // Arms the intro-to-play transition that Update checks.
        isReadyToStartLevel = true;        
        elapsedTime = 0f;

        ChangeHealthOnDisplay();

        MainManagerScript.Instance.UnPauseGame();
        // Starts the music delay, so game music begins delayTimerThruster seconds later.
        isDelayingThruster = true;
    }

    public void ChangeHealthOnDisplay()
    {
        // Health is read on a 0 to 100 scale. With 75 health, healthAmount is 0.75 and healthLost
        // 0.25, giving a fill of 0.25 and an angle of about -89.75 when startAngle is 0. Lerp
        // clamps, so values outside 0 to 100 pin the display.
        float healthAmount = MainManagerScript.Instance.PlayerHealth / 100f;

        float healthLost = Mathf.Lerp(1f, 0f, healthAmount);
        healthFill.fillAmount = healthLost;

        float angle = Mathf.Lerp(startAngle, endAngle, healthLost);

        fillPointer.rotation = Quaternion.Euler(0f, 0f, angle);
    }

    void ShowTargetPractice()
    {
    }

    void StartSlutspel()
    {
        MainManagerScript.Instance.StartSlutspel();
        slutspel.SetActive(true);

        animationBonusHUDPassedTime = 0f;
        ShowBonusGameHUD();
    }

    public void ShowBonusRoundScore(int score)
    {
        bonusScoreLabel.text = "$ . " + score;
    }

    void Update()
    {
        if(isAnimatingInHUD)
        {
            passedAnimationTimeHUD += Time.deltaTime;
            // Lerp clamps the fraction at 1, so overshoot on the last frame still lands on 0.
            healthBarObject.transform.localPosition = new Vector3 (Mathf.Lerp(outPosHealthBarObject.x, 0f, passedAnimationTimeHUD / animationTimeHUD), 0f, 0f);
            scoreObject.transform.localPosition = new Vector3 (0f , Mathf.Lerp(outPosScoreObject.y, 0f, passedAnimationTimeHUD / animationTimeHUD), 0f);

            if(passedAnimationTimeHUD >= animationTimeHUD)
            {
                isAnimatingInHUD = false;
                passedAnimationTimeHUD = 0f;
                // Snaps both objects to exact zero once the slide ends, which also clears any y or
                // z offset.
                healthBarObject.transform.localPosition = Vector3.zero;
                scoreObject.transform.localPosition = Vector3.zero;
            }
        }

        if(isAnimatingOutHUD)
        {
            passedAnimationTimeHUD += Time.deltaTime;
            // The slide out mirrors the slide in. The clamped Lerp leaves the pieces exactly at
            // their out positions on the final frame.
            healthBarObject.transform.localPosition = new Vector3 (Mathf.Lerp(0f, outPosHealthBarObject.x, passedAnimationTimeHUD / animationTimeHUD), 0f, 0f);
            scoreObject.transform.localPosition = new Vector3 (0f , Mathf.Lerp(0f, outPosScoreObject.y, passedAnimationTimeHUD / animationTimeHUD), 0f);

            if(passedAnimationTimeHUD >= animationTimeHUD)
            {
                isAnimatingOutHUD = false;
                passedAnimationTimeHUD = 0f;
            }
        }

        if(isAnimatingInBonus)
        {
            animationBonusHUDPassedTime += Time.deltaTime;
            // The bonus panel slides toward inPosBonusObject rather than toward zero.
            bonusObject.transform.localPosition = new Vector3 (0f , Mathf.Lerp(outPosBonusObject.y, inPosBonusObject.y, animationBonusHUDPassedTime / animationTimeBonusHUD), 0f);

            if(animationBonusHUDPassedTime >= animationTimeBonusHUD)
            {
                isAnimatingInBonus = false;
                animationBonusHUDPassedTime = 0f;
            }
        }

        if(isAnimatingOutBonus)
        {
            animationBonusHUDPassedTime += Time.deltaTime;
            bonusObject.transform.localPosition = new Vector3 (0f , Mathf.Lerp(inPosBonusObject.y, outPosBonusObject.y, animationBonusHUDPassedTime / animationTimeBonusHUD), 0f);

            if(animationBonusHUDPassedTime >= animationTimeBonusHUD)
            {
                isAnimatingOutBonus = false;
                animationBonusHUDPassedTime = 0f;
            }
        }

        if(isDelayingThruster)
        {
            passedDelayTime += Time.deltaTime;

            // If delayTimerThruster is 2, menu music stops and game music starts about 2 s after
            // StartLevel. This timer runs whether or not the game is paused.
            if(passedDelayTime >= delayTimerThruster)
            {
                AudioManagerScript.Instance.StopMainMenuMusic();
                AudioManagerScript.Instance.StopUpgradeMenuMusic();
                AudioManagerScript.Instance.PlayGameMusic();
                isDelayingThruster = false;
                passedDelayTime = 0f;
            }
        }

        // A Windows Media player whose movie hasn't loaded sets missingCodec and pauses the game.
        // The isGamePaused check stops PauseGame from being called every frame.
        if(AVProWindowsMediaMovie.Instance != null)
        {
            if(!AVProWindowsMediaMovie.Instance.MovieHasLoaded && !MainManagerScript.Instance.isGamePaused)
            {
                MainManagerScript.Instance.missingCodec = true;
                MainManagerScript.Instance.PauseGame();
            }
        }

        // The same check runs for the QuickTime player, where a null movie instance counts as not
        // loaded.
        if(AVProQuickTimeMovie.Instance != null)
        {
            if(AVProQuickTimeMovie.Instance.MovieInstance == null && !MainManagerScript.Instance.isGamePaused)
            {
                MainManagerScript.Instance.missingCodec = true;
                MainManagerScript.Instance.PauseGame();
            }
        }

        // All phase timing below advances only while this script's pause flag is clear.
        if(!isGamePaused)
        {
            elapsedTime += Time.deltaTime;

            // The cue plays 3 s before the intro ends, so an introTime of 5 plays it at 2 s.
            // isReadySteadyGo keeps it to one play, since nothing here resets it.
            if(!isReadySteadyGo && elapsedTime + 3f >= introTime)
            {
                isReadySteadyGo = true;
                AudioManagerScript.Instance.PlayReadeSteadyGo();
            }

            // When the intro ends, the player is dropped, the clock restarts at 0 for the main
            // round and enemy release is armed.
            if(elapsedTime >= introTime && isReadyToStartLevel)
            {
                isReadyToStartLevel = false;
                MainManagerScript.Instance.currentGameState = gameState.GameTime;

                PlayerScript.Instance.DropThePlayer();
                elapsedTime = 0f;
                isReadyToReleaseEnemies = true;

                SteamManager.Instance.AddTakeOff();                
            }

            if(isReadyToReleaseEnemies)
            {
                // Counts down from its current value, and enemies start spawning once it reaches
                // 0.
                delayFirstEnemy -= Time.deltaTime;

                if(delayFirstEnemy <= 0)
                {
                    isReadyToReleaseEnemies = false;
                    delayFirstEnemy = 5f;
                    isReadyForSlutspel = true;
                    EnemyHandlerScript.instance.StartSpawningEnemies();                    
                    isReadyForSlutspel = true;
                }
            }

            // Three seconds before gameTime runs out, the HUD slides out once;
            // isShowingTargetPractice blocks repeats. A GameOver state prevents it.
            if(elapsedTime + 3f >= gameTime && isReadyForSlutspel && MainManagerScript.Instance.currentGameState != gameState.GameOver && !isShowingTargetPractice)
            {
                HideGameHUD();
                isShowingTargetPractice = true;
            }

            // Once gameTime is reached, the bonus round starts and the clock restarts at 0. From
            // then on the clock is compared against slutspelTime.
            if(elapsedTime >= gameTime && isReadyForSlutspel && MainManagerScript.Instance.currentGameState != gameState.GameOver)
            {
                isReadyForSlutspel = false;
                elapsedTime = 0f;
                StartSlutspel();
                isInSlutspel = true;
            }
            if(isInSlutspel)
            {
                // A slutspelTime of 20 ends the bonus round 20 s after it began, through
                // MainManagerScript.EndSlutspel.
                if(elapsedTime >= slutspelTime)
                {
                    isInSlutspel = false;
                    MainManagerScript.Instance.EndSlutspel();
                }
            }
        }
    }
}
