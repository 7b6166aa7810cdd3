/*
 * Drives the player aircraft as a singleton. It taxis in along waypoints, then plays a drop
 * animation that hands over control, then moves, shoots and bombs from input until the level ends
 * or health reaches zero. Update runs independent flag-driven phases each frame, and each phase
 * clears its own flag when its timer finishes. Health lives in MainManagerScript; trigger hits and
 * the public laser methods lower it, and zero starts the killed fly-out and calls SetGameOver.
 * Steering begins only after DropThePlayer and the last drop stage. The end event leads through a
 * half-second pause into a fly-out that calls LevelCompleted.
 */
using UnityEngine;
using System;



public class PlayerScript : MonoBehaviour {
  /// <summary>
  /// Assigned in Awake with no check for an existing one. Instance is null before any Awake runs
  /// and refers to the most recently awakened player afterwards.
  /// </summary>
  private static PlayerScript instance;
  public static PlayerScript Instance {
    get {
      return instance;
    }
  }
  private int spriteCounter;
  private int horizontalSprite;
  /// <summary>
  /// Movement units per 1/60 second at full axis; Update multiplies by 60 and Time.deltaTime.
  /// SlowDownInLaser drops it to 8, and SpeedUp always restores 22 whatever the inspector value
  /// was.
  /// </summary>
  [SerializeField]
  private float speed = 22f;
  [HideInInspector]
  [SerializeField]
  private UISprite airplaneSprite;
  /// <summary>
  /// fireInterval counts down each steering frame, and a shot is allowed once it is zero or below.
  /// fireIntervalOriginal is the reload value that SetUpPlayerVariables computes.
  /// </summary>
  private float speedOrginal, fireIntervalOriginal, fireInterval = 0.2f;
  [SerializeField]
  private float fireIntervalOriginalStartValue = 0.2f;
  [SerializeField]
  private float UpgradePercentagePrimary = 5f;
  [SerializeField]
  private float bombCooldownOriginalStartValue = 40f;
  [SerializeField]
  private float UpgradePercentageBombCooldown = 5f;
  /// <summary>
  /// bombTimerOrginal is the cooldown in seconds and bombPassedTime the time since the last bomb;
  /// the bomb becomes ready once the second reaches the first.
  /// </summary>
  private float bombTimer = 40f, bombTimerOrginal = 40f, bombPassedTime = 40f;
  private float horizontalMovement, verticalMovement, laserDamagePassedTime;
  private bool isAlive = true, isGamePaused, isBombReadyToFire;
  [SerializeField]
  private float laserDamageCoolDown = 1f;
  [HideInInspector]
  public bool isPlayerAbleToSteer, isPauseBeforeFlyOut;
  private float pauseTimeBeforeFlyOut = 0.5f;
  [HideInInspector]
  [SerializeField]
  private ThrusterScript thruster;
  /// <summary>
  /// isUsingKeyboard picks which axis pair drives movement, and it flips to whichever device last
  /// gave nonzero input.
  /// </summary>
  private bool isUsingKeyboard = true, isFlyingOut; 
  private Vector3 flyOutStartPos, flyOutEndPos;
  private float flyoutDuration = 2f, flyoutLerp, flyoutPassedTime;
  private bool isFlyingOutKilled;
  private Vector3 startFlyOutKilledPos, endFlyOutKilledPos;
  private float startFlyoutKilledRot, endFlyoutKilledRot;
  private Vector3 flyOutKilledStartPos, flyOutKilledEndPos;
  private float flyoutKilledDuration = 3f, flyoutKilledLerp, flyoutKilledPassedTime, rotationKilled;
  [SerializeField]
  private GameObject killedParticles, damagedParticleLeft, damagedParticleRight;
  private bool isTaxingIn;
  /// <summary>
  /// Taxi-in waypoints in local space; Level1Dag uses the first array and other scenes the night
  /// array. SetupTaxIn needs at least two points.
  /// </summary>
  [SerializeField]
  private Vector3[] taxInPositions, taxInPositionNight;
  /// <summary>
  /// Entry i is the duration in seconds of the leg that ends at waypoint i. Entry 0 is never read,
  /// and the array needs as many entries as the waypoint array in use.
  /// </summary>
  [SerializeField]
  private float[] taxInTimes;
  private Vector3 taxStartPosition, taxEndPosition;
  private int taxIndex;
  private float taxLerpValue, taxingInTotalTime = 9.7f, taxinPartTime, taxinPassedTime;
  private float alphaValueShadow;
  [SerializeField]
  private Renderer shadowRenderer;
  [SerializeField]
  private Color shadowStartColor, shadowEndColor, shadowBlendColor;
  private float passedShadowTime;
  [SerializeField]
  private float shadowLerpTime;
  private bool isShadowLerping;
  /// <summary>
  /// 240 is the size during taxi-in, and 155 is both the size after the drop and the start of the
  /// killed shrink.
  /// </summary>
  private int spriteSizeStart = 240, spriteSizeEnd = 155;
  private bool isAnimatingDrop;
  private float passedDropTime, dropTime = 0.3f, dropLerp;
  private int currentDropIndex;
  private float lightPassedTime, lightTime = 0.1f;
  private bool isLit;
  [HideInInspector]
  [SerializeField]
  private float flickerTimeThruster;
  [SerializeField]
  private AudioSource playerEngine;
  [SerializeField]
  private ParticleSystem shellEmitterLeft, shellEmitterRight;
  /// <summary>
  /// shellTimeActive is how long emission stays on after the last Start call; the target times are
  /// Time.time deadlines checked in Update.
  /// </summary>
  private float currentShellTimeLeft, currentShellTimeRight, shellTimeActive = 0.3f, targetShellTimeLeft, targetShellTimeRight;
  private bool isShellLeftActive, isShellRightActive;
  [SerializeField]
  private Color shellColorDay,shellColorNight,currentShellColor;

  private void Awake() {
    instance = this;
	}
	private void Start () {
    thruster.SetStartThruster();
    SetupTaxIn();
    // Starting the elapsed time at the full cooldown makes the bomb gauge start full.
    bombPassedTime = bombTimerOrginal;
    StopLeftShell();
    StopRightShell();
    // Shell particle colour follows the same split as the taxi path: Level1Dag is day and every
    // other scene is night.
    currentShellColor=MainManagerScript.Instance.CurrentScene==Scene.Level1Dag? shellColorDay : shellColorNight;
    shellEmitterLeft.startColor=currentShellColor;
    shellEmitterRight.startColor=currentShellColor;
	}
  /// <summary>
  /// Maps upgrade levels to weapon timings. Level 1 gives t = 0 and 0.15 s between shots, level 6
  /// gives t = 0.5 and 0.095 s, and level 11 and above reach 0.04 s. The bomb cooldown uses the
  /// same scale from 40 s down to 10 s, for example 25 s at level 6. Mathf.Lerp clamps t, and Clamp
  /// keeps the result in range for any level. fireInterval is reset as well, so the next shot waits
  /// one full new interval.
  /// </summary>
  public void SetUpPlayerVariables() {
    float t = (LevelManagerScript.Instance.playerMachinegunLevel - 1) / 10f;
    fireIntervalOriginal = Mathf.Lerp(0.15f, 0.04f, t);
    fireIntervalOriginal = Mathf.Clamp(fireIntervalOriginal, 0.04f, 0.15f);
    fireInterval = fireIntervalOriginal;
    PrimaryWeaponScript.instance.SetUpMissleValues();
    float t2 = (LevelManagerScript.Instance.playerBombLevel - 1) / 10f;
    bombTimerOrginal = Mathf.Lerp(40f, 10f, t2);
    bombTimerOrginal = Mathf.Clamp(bombTimerOrginal, 10f, 40f);
  }
  /// <summary>
  /// Subscribing here and unsubscribing in OnDisable stops the static events from calling into a
  /// disabled or destroyed player and avoids duplicate handlers on re-enable. Every enable also
  /// marks the bomb ready.
  /// </summary>
  private void OnEnable() {
    MainManagerScript.ChangePauseState += HandleChangePauseState;
    MainManagerScript.ChangeGameOverState += HandleChangeGameOverState;
    MainManagerScript.EndSlutspelEvent += HandleEndSlutspelEvent;
    isBombReadyToFire = true;
    if (MainManagerScript.Instance.PlayerHealth != 0) { 
    }
  }

  /// <summary>
  /// Only stops steering. The other phases keep running, so a killed fly-out that has already
  /// started still finishes.
  /// </summary>
  void HandleChangeGameOverState (bool isGameOver)
  {
    isPlayerAbleToSteer = false;
  }
  private void OnDisable() {
    MainManagerScript.ChangePauseState -= HandleChangePauseState;
    MainManagerScript.ChangeGameOverState -= HandleChangeGameOverState;
    MainManagerScript.EndSlutspelEvent -= HandleEndSlutspelEvent;
  }
  /// <summary>
  /// Blocks input and steering and records a fly-out to y 1250 at a random x within 200 of the
  /// current x, with the level sprite. Update waits pauseTimeBeforeFlyOut before moving.
  /// </summary>
  void HandleEndSlutspelEvent ()
  {
    InputManager.Instance.blockWhenKilled = true;
    isPlayerAbleToSteer = false;
    flyOutStartPos = transform.localPosition;
    flyOutEndPos = new Vector3(transform.localPosition.x + UnityEngine.Random.Range(-200, 200f), 1250f, 0f);
    airplaneSprite.spriteName = "PlayerTexM";
    isPauseBeforeFlyOut = true;
  }
  /// <summary>
  /// isGamePaused gates taxi, shadow, drop and steering, while the fly-outs, shell deadlines and
  /// light timer keep running. On resume the engine volume is reread from AudioManagerScript before
  /// playing.
  /// </summary>
  void HandleChangePauseState(bool isPaused) {
    isGamePaused = isPaused;
    if(isPaused) {
      playerEngine.Pause();
    } 
    if(!isPaused) {
      playerEngine.volume = AudioManagerScript.Instance.soundsVolume;
      playerEngine.Play();
    }
  }
  /// <summary>
  /// The index is the rounded horizontal axis times 5. Zero shows the level sprite, negative values
  /// bank left and positive values bank right, and ±4 and ±5 share the last sprite. Example: axis
  /// 0.62 gives 3.1, which rounds to 3 and shows PlayerTexR3. Values outside -5..5 leave the sprite
  /// unchanged.
  /// </summary>
  private void SetMySprite(int spriteIndex) {
    if(spriteIndex > -1 && spriteIndex < 1) {
      airplaneSprite.spriteName = "PlayerTexM";
    }
    switch (spriteIndex) {
      case -1:
      airplaneSprite.spriteName = "PlayerTexL1";
      break;
      case -2:
      airplaneSprite.spriteName = "PlayerTexL2";
      break;
      case -3:
      airplaneSprite.spriteName = "PlayerTexL3";
      break;
      case -4:
      airplaneSprite.spriteName = "PlayerTexL4";
      break;
      case -5:
      airplaneSprite.spriteName = "PlayerTexL4";
      break;
      case 1:
      airplaneSprite.spriteName = "PlayerTexR1";
      break;
      case 2:
      airplaneSprite.spriteName = "PlayerTexR2";
      break;
      case 3:
      airplaneSprite.spriteName = "PlayerTexR3";
      break;
      case 4:
      airplaneSprite.spriteName = "PlayerTexR4";
      break;
      case 5:
      airplaneSprite.spriteName = "PlayerTexR4";
      break;

    }
  }
  /// <summary>
  /// Specific prefixes are tested before the generic "Enemy" prefix, and each branch returns.
  /// Without that order a bullet, missile, mine or ball, whose names also start with "Enemy", would
  /// count as a 10-point body hit. Sounds and shake play even when the damage method returns early
  /// because the player is dead or not in GameTime.
  /// </summary>
  private void OnTriggerEnter(Collider coll) {
    if(coll.gameObject.name.StartsWith("EnemyBullet")) {
      TakeDamage();
      PlayDamageSoundBullet();
      MainManagerScript.Instance.ShakeCameras(1f);
      return;
    }
    if (coll.gameObject.name.StartsWith("EnemyMissle")) {
      TakeDamage();
      PlayDamageSoundMissle();
      MainManagerScript.Instance.ShakeCameras(1f);
      return;
    }
    if (coll.gameObject.name.StartsWith("EnemyMine"))
    {
      TakeDamage();
      PlayDamageSoundMine();
      MainManagerScript.Instance.ShakeCameras(1f);
      return;
    }
    if (coll.gameObject.name.StartsWith("EnemyBall")) {
      TakeDamage();
      PlayDamageSoundMissle();
      MainManagerScript.Instance.ShakeCameras(1f);
      return;
    }
    if (coll.gameObject.name.StartsWith("Enemy"))
    {
      TakeKamikazeDamage();
      PlayDamageSoundMine();
      PlayDamageSoundBullet();
      MainManagerScript.Instance.ShakeCameras(1f);

      return;
    }
  }
  /// <summary>
  /// Body collision costs 10 points, and health is clamped to 0..500 before display. Below 16, if
  /// neither smoke emitter is on, one is picked: Random.Range(0, 2) on ints returns 0 or 1, so each
  /// side is chosen half the time. At health 8 a hit gives -2, clamped to 0. That starts the death
  /// steps: sound, isAlive false (which blocks later damage), killed fly-out and game over.
  /// </summary>
  private void TakeKamikazeDamage()
  {
    if (!isAlive || MainManagerScript.Instance.currentGameState!=gameState.GameTime) {
      return;
    }
    MainManagerScript.Instance.PlayerHealth -= 10;
    MainManagerScript.Instance.PlayerHealth = Mathf.Clamp(MainManagerScript.Instance.PlayerHealth, 0, 500);
    GameScript.Instance.ChangeHealthOnDisplay();
    if(MainManagerScript.Instance.PlayerHealth < 16 && 
       !damagedParticleLeft.activeSelf && 
       !damagedParticleRight.activeSelf) {
      if(UnityEngine.Random.Range(0, 2) < 1) {
        damagedParticleLeft.SetActive(true);
      } else {
        damagedParticleRight.SetActive(true);
      }
    }
    if(MainManagerScript.Instance.PlayerHealth < 1) {
      MainManagerScript.Instance.PlayerHealth = 0;
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DeathRattle,true);
      isAlive = false;
      SetUpKilledFlyOut();      
      MainManagerScript.Instance.SetGameOver();
    }
  }
  /// <summary>
  /// Same steps as TakeKamikazeDamage with 3 points per projectile hit; from 17, one hit leaves 14
  /// and turns on a smoke emitter.
  /// </summary>
  private void TakeDamage() {
    if (!isAlive || MainManagerScript.Instance.currentGameState!=gameState.GameTime) {
      return;
    }
    MainManagerScript.Instance.PlayerHealth -= 3;
    MainManagerScript.Instance.PlayerHealth = Mathf.Clamp(MainManagerScript.Instance.PlayerHealth, 0, 500);
    GameScript.Instance.ChangeHealthOnDisplay();
    if(MainManagerScript.Instance.PlayerHealth < 16 && 
       !damagedParticleLeft.activeSelf && 
       !damagedParticleRight.activeSelf) {
      if(UnityEngine.Random.Range(0, 2) < 1) {
        damagedParticleLeft.SetActive(true);
      } else {
        damagedParticleRight.SetActive(true);
      }
    }
    if(MainManagerScript.Instance.PlayerHealth < 1) {
      MainManagerScript.Instance.PlayerHealth = 0;
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DeathRattle,true);
      isAlive = false;
      SetUpKilledFlyOut();      
      MainManagerScript.Instance.SetGameOver();
    }
  }
  /// <summary>
  /// Checks only isAlive and not the game state, so laser hits count outside GameTime. Costs 5
  /// points, a short slowdown and a lighter shake.
  /// </summary>
  public void TakeLaserDamage() {
    if (!isAlive) {
      return;
    }
    SlowDownInLaser();
    PlayDamageSoundMine();
    MainManagerScript.Instance.PlayerHealth -= 5;
    MainManagerScript.Instance.PlayerHealth = Mathf.Clamp(MainManagerScript.Instance.PlayerHealth, 0, 500);
    GameScript.Instance.ChangeHealthOnDisplay();
    MainManagerScript.Instance.ShakeCameras(0.5f);    
    if(MainManagerScript.Instance.PlayerHealth < 16 && 
       !damagedParticleLeft.activeSelf && 
       !damagedParticleRight.activeSelf) {
      if(UnityEngine.Random.Range(0, 2) < 1) {
        damagedParticleLeft.SetActive(true);
      } else {
        damagedParticleRight.SetActive(true);
      }
    }
    if(MainManagerScript.Instance.PlayerHealth < 1) {
      MainManagerScript.Instance.PlayerHealth = 0;
      isAlive = false;
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DeathRattleLaser,true);
      SetUpKilledFlyOut();      
      MainManagerScript.Instance.SetGameOver();
    }
  }
  /// <summary>
  /// Costs 1 point per call and spawns a spark at a random point just above the plane, so the
  /// damage rate depends on how often the caller invokes it.
  /// </summary>
  public void TakeLaserDrainDamage() {
    if (!isAlive) {
      return;
    }
    Vector3 start = new Vector3(transform.position.x + UnityEngine.Random.Range(-0.02f, 0.02f), transform.position.y + UnityEngine.Random.Range(0.08f, 0.15f), transform.position.z);
    ParticleManager.Instance.GetExplosionParticle(ParticleType.Spark, start, false);
    MainManagerScript.Instance.PlayerHealth -= 1;
    MainManagerScript.Instance.PlayerHealth = Mathf.Clamp(MainManagerScript.Instance.PlayerHealth, 0, 500);
        GameScript.Instance.ChangeHealthOnDisplay();
    MainManagerScript.Instance.ShakeCameras(0.5f);    
    AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageLaserSpark,true);
    if(MainManagerScript.Instance.PlayerHealth < 16 && 
       !damagedParticleLeft.activeSelf && 
       !damagedParticleRight.activeSelf) {
      if(UnityEngine.Random.Range(0, 2) < 1) {
        damagedParticleLeft.SetActive(true);
      } else {
        damagedParticleRight.SetActive(true);
      }
    }
    if(MainManagerScript.Instance.PlayerHealth < 1) {
      MainManagerScript.Instance.PlayerHealth = 0;
      isAlive = false;
      SetUpKilledFlyOut();      
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DeathRattleLaser,true);
      MainManagerScript.Instance.SetGameOver();
    }
  }
  /// <summary>
  /// CancelInvoke before Invoke restarts the 0.3 s timer, so repeated hits keep the plane slowed
  /// until 0.3 s after the last one.
  /// </summary>
  void SlowDownInLaser() {
    speed = 8f;
    CancelInvoke("SpeedUp");
    Invoke("SpeedUp", 0.3f);    
  }
  void SpeedUp() {
    speed = 22f;
  }
  /// <summary>
  /// Below 6 health the warning variant plays instead of the normal hit sound.
  /// </summary>
  void PlayDamageSoundBullet() {
    if(MainManagerScript.Instance.PlayerHealth < 6) {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageBulletWarning);
    } else {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageBullet);
    }
  }
  void PlayDamageSoundMissle() {
    if(MainManagerScript.Instance.PlayerHealth < 6) {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageMissleWarning);
    } else {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageMissle);
    }
  }
  void PlayDamageSoundLaser() {
    if(MainManagerScript.Instance.PlayerHealth < 6) {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageLaserWarning);
    } else {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageLaser);
    }
  }
   void PlayDamageSoundMine() {
    if(MainManagerScript.Instance.PlayerHealth < 6) {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageMine);
    } else {
      AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DamageMine);
    }
  }
  void PlayDeathSound() {
    AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.DeathRattle,true);
  }
  /// <summary>
  /// Needs two waypoints and a taxInTimes entry 1. Sets the sprite to full taxi size and starts the
  /// first leg from point 0 to 1, with the shadow fade starting at the same time.
  /// </summary>
  void SetupTaxIn() {
    airplaneSprite.width = spriteSizeStart;
    airplaneSprite.height = spriteSizeStart;
    taxIndex = 0;
    // Level1Dag takes the day points, and every other scene the night points, on every leg.
    taxStartPosition = MainManagerScript.Instance.CurrentScene == Scene.Level1Dag ? taxInPositions[taxIndex] : taxInPositionNight[taxIndex];
    taxEndPosition = MainManagerScript.Instance.CurrentScene == Scene.Level1Dag ? taxInPositions[taxIndex + 1] : taxInPositionNight[taxIndex + 1];
    taxinPartTime = taxInTimes[1];
    taxinPassedTime = 0f;
    AudioManagerScript.Instance.StopMenuMusic();
    playerEngine.Play();
    airplaneSprite.spriteName="PlayerTexM";
    isTaxingIn = true;
    isShadowLerping = true;
  }
  /// <summary>
  /// Stops once no point follows the next one. With four points the legs run 0→1, 1→2 and 2→3;
  /// after the third leg taxIndex + 1 is 3, which is &gt;= 3, so taxiing ends with the plane on the
  /// last point.
  /// </summary>
  void NextTaxInPosition() {
    Vector3[] points = MainManagerScript.Instance.CurrentScene == Scene.Level1Dag ? taxInPositions : taxInPositionNight;
    if(taxIndex + 1 >= points.Length-1) {
      isTaxingIn = false;
      return;
    }
    taxIndex++;
    taxStartPosition = points[taxIndex];
    taxEndPosition = points[taxIndex + 1];
    taxinPartTime = taxInTimes[taxIndex + 1];
    taxinPassedTime = 0f;
    taxLerpValue = 0f;
    isTaxingIn = true;
  }
  /// <summary>
  /// Ends the taxi even in mid-leg and starts drop stage 0 with 0.4 s timing, after putting the
  /// thruster back to its base scale and position.
  /// </summary>
  public void DropThePlayer() {
    thruster.transform.localScale = Vector3.one;
    thruster.transform.localPosition = new Vector3(3f, -109f, 0f);
    isTaxingIn = false;
    dropTime = 0.4f;
    passedDropTime = 0f;
    isAnimatingDrop = true;
  }
  /// <summary>
  /// The particle swap is guarded by killedParticles.activeSelf, so a second call does not redo it.
  /// A plane on the right half (x &gt; 0) heads 500 past the right edge while tilting to -60°;
  /// otherwise it heads 500 past the left edge while tilting to +60°, at a random height between
  /// the current y and the top anchor.
  /// </summary>
  void SetUpKilledFlyOut() {
    if(!killedParticles.activeSelf) {
      killedParticles.SetActive(true);
      if(damagedParticleLeft.activeSelf) {
        damagedParticleLeft.SetActive(false);
      }
      if(damagedParticleRight.activeSelf) {
        damagedParticleRight.SetActive(false);
      }
    }
    if(transform.localPosition.x > 0f) {
      flyOutKilledStartPos = transform.localPosition;
      flyOutKilledEndPos = new Vector3(GameScript.Instance.bottomRightAnchor.localPosition.x + 500, UnityEngine.Random.Range(transform.localPosition.y, GameScript.Instance.topLeftAnchor.localPosition.y), 0f);
      startFlyoutKilledRot = 0f;
      endFlyoutKilledRot = -60f;
    } else {
      flyOutKilledStartPos = transform.localPosition;
      flyOutKilledEndPos = new Vector3(GameScript.Instance.topLeftAnchor.localPosition.x - 500, UnityEngine.Random.Range(transform.localPosition.y, GameScript.Instance.topLeftAnchor.localPosition.y), 0f);
      startFlyoutKilledRot = 0f;
      endFlyoutKilledRot = 60f;
    }
    thruster.gameObject.SetActive(false);
    ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, false);
    isFlyingOutKilled = true;
  }
  /// <summary>
  /// The deadline is myTime plus 0.3 s, compared with Time.time in Update, so myTime is read as a
  /// Time.time value. Each call pushes the deadline later.
  /// </summary>
  public void StartLeftShell(float myTime) {
    targetShellTimeLeft = myTime + shellTimeActive;
    shellEmitterLeft.enableEmission = true;
    isShellLeftActive = true;
  }
  public void StartRightShell(float myTime) {
    targetShellTimeRight = myTime + shellTimeActive;
    shellEmitterRight.enableEmission = true;
    isShellRightActive = true;
  }
  void StopLeftShell() {
    shellEmitterLeft.enableEmission = false;
  }
  void StopRightShell() {
    shellEmitterRight.enableEmission = false;
  }
  private void Update () {
    if (isTaxingIn && !isGamePaused) {
      taxinPassedTime += Time.deltaTime;
      // taxLerpValue can pass 1 on the last frame; Mathf.Lerp clamps it, so the plane lands
      // exactly on the endpoint.
      taxLerpValue = taxinPassedTime / taxinPartTime;

      transform.localPosition = new Vector3(Mathf.Lerp(taxStartPosition.x, taxEndPosition.x, taxLerpValue),
                                            Mathf.Lerp(taxStartPosition.y, taxEndPosition.y, taxLerpValue), 0f);
      if (taxLerpValue >= 1f) {
        // Clearing the flag here and letting NextTaxInPosition set it again means taxiing stops
        // only when no leg remains.
        isTaxingIn = false;
        NextTaxInPosition();
      }
    }
    if(isShadowLerping && !isGamePaused) {
       passedShadowTime += Time.deltaTime;
      // t can exceed 1 on the final frame; Color.Lerp clamps it, so the fade ends exactly on
      // shadowEndColor.
      float t = passedShadowTime / shadowLerpTime;
       if(t >= 1f) {
         isShadowLerping = false;
       }
       shadowBlendColor = Color.Lerp(shadowStartColor, shadowEndColor, t);
       shadowRenderer.material.SetColor("_TintColor", shadowBlendColor);
    }
    if(isAnimatingDrop && !isGamePaused) {
      switch(currentDropIndex) {
        case 0:
          passedDropTime += Time.deltaTime;
          // With dropTime 0.4 the sprite is D1 between 0.04 and 0.16 s and shrinks from 240 toward
          // 145 between 0.16 and 0.4 s. It then holds until lerp 1.6 (0.64 s) before stage 1. The
          // int casts truncate sizes.
          dropLerp = passedDropTime / dropTime;
          if(dropLerp > 0.1f && dropLerp < 0.4f) {
            airplaneSprite.spriteName = "PlayerTexD1";
          }
          if(dropLerp > 0.4f && dropLerp < 1f) {
            airplaneSprite.width = (int)Mathf.Lerp(spriteSizeStart, 145f, dropLerp);
            airplaneSprite.height = (int)Mathf.Lerp(spriteSizeStart, 145f, dropLerp);
          }
          if(dropLerp >= 1.6f) {
            dropTime = 0.6f;
            airplaneSprite.spriteName = "PlayerTexM";
            currentDropIndex = 1;
            passedDropTime = 0f;
            thruster.SetGameThruster();
          }
        break;
        case 1:
          // Stage 1 grows the sprite from 145 to 170 over 0.6 s with the thruster stretched six
          // times taller, then restores the thruster at the end.
          passedDropTime += Time.deltaTime;
          dropLerp = passedDropTime / dropTime;
          airplaneSprite.width = (int)Mathf.Lerp(145f, 170f, dropLerp);
          airplaneSprite.height = (int)Mathf.Lerp(145f, 170f, dropLerp);
          thruster.transform.localScale = new Vector3(1f, 6f, 1f);
          thruster.transform.localPosition = new Vector3(0f, -340f, 0f);
          if(dropLerp >= 1f) {
            airplaneSprite.spriteName = "PlayerTexM";
            dropTime = 1.1f;
            currentDropIndex = 2;
            passedDropTime = 0f;
            thruster.transform.localScale = new Vector3(1f, 1f, 1f);
            thruster.transform.localPosition = new Vector3(0f, -120f, 0f);
          }
        break;
        case 2:
          passedDropTime += Time.deltaTime;
          // Stage 2 settles the sprite from 170 to 155 over 1.1 s, then resets the stage index for
          // a later drop and hands over steering and the HUD.
          dropLerp = passedDropTime / dropTime;
          airplaneSprite.width = (int)Mathf.Lerp(170f, spriteSizeEnd, dropLerp);
          airplaneSprite.height = (int)Mathf.Lerp(170f, spriteSizeEnd, dropLerp);
          thruster.UpdateThruster(0.5f);
          if(dropLerp >= 1f) {
            currentDropIndex = 0;
            passedDropTime = 0f;
            isAnimatingDrop = false;
            isPlayerAbleToSteer = true;
            thruster.UpdateThruster(0.5f);
            GameScript.Instance.ShowGameHUD();       
          }
        break;
      }
    }
    // Emission stops at the first frame at or past the deadline.
    if(isShellLeftActive && Time.time>=targetShellTimeLeft) {
      isShellLeftActive=false;
      StopLeftShell();
    }
    if(isShellRightActive && Time.time>=targetShellTimeRight) {
      isShellRightActive=false;
      StopRightShell();
    }
    if (!isGamePaused && isPlayerAbleToSteer) {
      if( cInput.GetAxis("Horizontal") != 0 || cInput.GetAxis("Vertical") != 0) {
        isUsingKeyboard = true;
      }
      // The controller is checked second, so when both devices give input the controller wins; the
      // choice holds until the other device moves.
      if (cInput.GetAxis("HorizontalC") != 0 || cInput.GetAxis("VerticalC") != 0) {
        isUsingKeyboard = false;
      }
      horizontalMovement = isUsingKeyboard ? cInput.GetAxis("Horizontal") : cInput.GetAxis("HorizontalC");
      verticalMovement = isUsingKeyboard ? cInput.GetAxis("Vertical") : cInput.GetAxis("VerticalC");
      // At full axis and speed 22 this moves 22 × 60 = 1320 units per second.
      transform.localPosition += Vector3.up * (verticalMovement * speed) * 60f * Time.deltaTime;
      thruster.UpdateThruster(verticalMovement);
      // Pitch is 1 + 0.1|h| + 0.1v clamped to 0.9..1.2: full right and up gives 1.2, and straight
      // down gives 0.9.
      playerEngine.pitch = Mathf.Clamp(1f + ((Mathf.Abs(horizontalMovement) * 0.1f) + verticalMovement * 0.1f), 0.9f, 1.2f);
      // The sprite uses the raw axis, before it is multiplied by speed below.
      horizontalSprite = Mathf.RoundToInt(horizontalMovement * 5f);
      SetMySprite(horizontalSprite);
      horizontalMovement *= speed;
      transform.localPosition += Vector3.right * (horizontalMovement * 60f * Time.deltaTime);
      laserDamagePassedTime += Time.deltaTime;
      // Either shoot key fires. The reload restarts and the light timer begins.
      if ((cInput.GetKey("Shoot") && fireInterval <= 0f) || (cInput.GetKey("ShootC") && fireInterval <= 0f)) {
        PrimaryWeaponScript.instance.Shoot();
        AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.FireBullet);
        isLit = true;
        lightPassedTime = 0f;
        fireInterval = fireIntervalOriginal;
      }
      bombPassedTime += Time.deltaTime;
      // The GUI receives the elapsed fraction of the cooldown, clamped to 0..1.
      GUIBombScript.Instance.UpdateGUI(Mathf.Clamp(bombPassedTime / bombTimerOrginal, 0f, 1f), isBombReadyToFire);
      // The !isBombReadyToFire check makes the ready sound play once per cooldown.
      if(bombPassedTime >= bombTimerOrginal && !isBombReadyToFire) {
        isBombReadyToFire = true;
        AudioManagerScript.Instance.PlayBombReadySound();
      }
      if((cInput.GetKey("Bomb") && isBombReadyToFire) || (cInput.GetKey("BombC") && isBombReadyToFire)) {
        bombPassedTime = 0f;
        isBombReadyToFire = false;
        SecondaryWeaponScript.instance.FireBomb();
        AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.FireBomb);
        AudioManagerScript.Instance.PlayBombEvent();
        SteamManager.Instance.BombsUsed++;
      }
      // The countdown advances only while steering is allowed, so pauses and fly-outs freeze the
      // reload.
      fireInterval -= Time.deltaTime;
      // Clamping after both moves keeps the plane inside the anchors, with margins of 30 at the
      // sides, 80 at the bottom and 70 at the top.
      transform.localPosition = new Vector3 
      (
       Mathf.Clamp(transform.localPosition.x, 
                   GameScript.Instance.topLeftAnchor.localPosition.x + 30f, 
                   GameScript.Instance.bottomRightAnchor.localPosition.x - 30f), 
       Mathf.Clamp(transform.localPosition.y, 
                   GameScript.Instance.bottomRightAnchor.localPosition.y + 80f, 
                   GameScript.Instance.topLeftAnchor.localPosition.y - 70f), 0f);
      
    }
    // Runs whatever the pause flag says. The timer is set back to 0.5 so a later end event waits
    // again.
    if(isPauseBeforeFlyOut) {
      pauseTimeBeforeFlyOut -= Time.deltaTime;
      if(pauseTimeBeforeFlyOut <= 0f) {
        pauseTimeBeforeFlyOut = 0.5f;
        isPauseBeforeFlyOut = false;
        isFlyingOut = true;
        AudioManagerScript.Instance.PlayThrusterLevelCompleted();
      }
    }
    if(isFlyingOut) {
      flyoutPassedTime += Time.deltaTime;
      // Runs over 2 s. LevelCompleted is called once, when the lerp reaches 1, and the elapsed
      // time is reset.
      flyoutLerp = flyoutPassedTime / flyoutDuration;
      transform.localPosition = 
        new Vector3(Mathf.Lerp(flyOutStartPos.x, flyOutEndPos.x, flyoutLerp), 
                    Mathf.Lerp(flyOutStartPos.y, flyOutEndPos.y, flyoutLerp), 0f);
      thruster.transform.localScale = new Vector3(0.8f, 3f, 1f);
      thruster.transform.localPosition = new Vector3(0f, -211f, 0f);
      if(flyoutLerp >= 1f) {
        flyoutPassedTime = 0f;
        isFlyingOut = false;
        MainManagerScript.Instance.LevelCompleted();
      }
    }
    if(isFlyingOutKilled) {
      flyoutKilledPassedTime += Time.deltaTime;
      // Position, roll and size (155 down to 80) change together over 3 s, and the plane stays at
      // the off-screen endpoint afterwards.
      flyoutKilledLerp = flyoutKilledPassedTime / flyoutKilledDuration;
      transform.localPosition = 
        new Vector3(Mathf.Lerp(flyOutKilledStartPos.x, flyOutKilledEndPos.x, flyoutKilledLerp), 
                    Mathf.Lerp(flyOutKilledStartPos.y, flyOutKilledEndPos.y, flyoutKilledLerp), 0f);
      float killedRot = Mathf.Lerp(startFlyoutKilledRot, endFlyoutKilledRot, flyoutKilledLerp);
      transform.rotation = Quaternion.Euler(0f, 0f, killedRot);
      airplaneSprite.width = (int)Mathf.Lerp(spriteSizeEnd, 80f, flyoutKilledLerp);
      airplaneSprite.height = (int)Mathf.Lerp(spriteSizeEnd, 80f, flyoutKilledLerp);
      if(flyoutKilledLerp >= 1f) {
        flyoutKilledPassedTime = 0f;
        isFlyingOutKilled = false;
      }
    }
    if(isLit) {
      // The check comes before the increment, so isLit stays set through the first frame whose
      // count passes 0.1 s.
      if(lightPassedTime >= lightTime) {
        isLit = false;
        lightPassedTime = 0f;
      }
      lightPassedTime += Time.deltaTime;
    }
  }
}
