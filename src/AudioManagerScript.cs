/*
 * Plays all of the game's audio from one scene object: menu and level music, interface clicks,
 * thruster cues, pooled one-shot sounds for the player, enemies and enemy lasers, and a timed
 * volume dip when a bomb goes off. Volumes live in soundsVolume and musicVolume. Awake loads them
 * from PlayerPrefs or seeds them there, and they reach other scripts through static volume events
 * raised by the Change methods and by the bomb fade. ResetSpeakers, run from Start, must fill the
 * free speaker lists before any pooled Play call, because those calls index into the lists without
 * checking. PlayBombEvent starts a three-stage sequence that Update advances on each unpaused
 * frame, and the MainManagerScript pause event pauses and resumes the speakers that are running.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chooses the clip in PlayPlayerSound: some values draw a random clip from a serialized array,
/// others use a single fixed clip.
/// </summary>
public enum PlayerSound
{
    FireBullet,
    FireMissle,
    FireBomb,
    DamageBullet,
    DamageBulletWarning,
    DamageMissle,
    DamageMissleWarning,
    DamageLaser,
    DamageLaserWarning,
    StartSound,
    DeathRattle,
    DeathRattleLaser,
    DamageLaserSpark,
    DamageMine,
}

/// <summary>
/// Chooses the clip in PlayEnemySound; PlayLaserSound reads only FireLaserWarmUp and FireLaser.
/// </summary>
public enum EnemySound
{
    FireBullet,
    FireMissle,
    FireLaserWarmUp,
    FireLaser,
    FireMine,
    MineExplode,
    DamageBullet,
    DamageMissle,
    BallPop,
    DamageBulletBlocker,
    DamageMissleBlocker,
    DeathRattle,
    Boj,
    BojFail,
    Ricochet,
    ExplosionDamage,
    Thruster,
    ZigZag,
    Type1Explosion,
    Type2Crash
}

/// <summary>
/// Each AudioSource field is its own speaker, assigned in the Inspector. The pooled methods share
/// speakers among many requests, while each named speaker serves one group of sounds, so a new
/// request on it cuts off the clip it was playing.
/// </summary>
public class AudioManagerScript : MonoBehaviour {

    /// <summary>
    /// Listeners receive a volume in the 0 to 1 range of the volume fields; during the bomb fade
    /// they also receive the lowered in-between values.
    /// </summary>
    public delegate void ChangeVolumeDelegate(float volume);

    /// <summary>
    /// The player and enemy events carry soundsVolume and the music event carries musicVolume,
    /// while ChangeVolumeAll is raised only by ChangeAllVolume. The events are static, so
    /// subscribers need no reference to the instance. Each raise checks for null because an event
    /// with no subscribers is null.
    /// </summary>
    public static event ChangeVolumeDelegate ChangeVolumePlayer;
    public static event ChangeVolumeDelegate ChangeVolumeEnemies;
    public static event ChangeVolumeDelegate ChangeVolumeAll;
    public static event ChangeVolumeDelegate ChangeVolumeMusic;

    /// <summary>
    /// Set in Awake, so it is null until then; a second manager waking later would overwrite it.
    /// </summary>
    static private AudioManagerScript instance;
    static public AudioManagerScript Instance { get { return instance; } }

    /// <summary>
    /// Lengths in seconds of the three bomb stages. They are compared against bombPassedTime, which
    /// restarts at zero for each stage.
    /// </summary>
    float bombFadeOutTime = 0.8f;
    float bombFadeInTime = 1f;
    float bombBeepingTime = 3f;

    #region Speakers and Clips
    ////////Speakers

    [SerializeField] private AudioSource menuMusicSpeaker;
    /// <summary>
    /// Second menu speaker: it carries the welding layer in the main menu and, on its own, the
    /// pause, upgrade and crash loops.
    /// </summary>
    [SerializeField] private AudioSource menuMusicSpeaker2;
    [SerializeField] private AudioSource gameMusicSpeaker;
    /// <summary>
    /// Shared by the click, hover and bomb-ready sounds, so each one cuts off the others.
    /// </summary>
    [SerializeField] private AudioSource buttonSoundSpeaker;
    /// <summary>
    /// Shared by the coin pickup and the upgrade purchase sounds.
    /// </summary>
    [SerializeField] private AudioSource bankSoundSpeaker;
    /// <summary>
    /// Shared by the thruster start, the ready-steady-go beep and the level-complete sound. It is
    /// the only non-pooled speaker the pause handler pauses and resumes.
    /// </summary>
    [SerializeField] private AudioSource thrusterSpeaker;

    //Volume
    [Range(0f, 1f)] public float soundsVolume;
    /// <summary>
    /// Both volumes range from 0 to 1. soundsVolume is applied whenever a speaker starts a clip,
    /// including the menu, pause and crash loops. musicVolume is used only for the game track and
    /// the music event. The bomb fade overwrites both fields while it runs, so sounds started
    /// mid-fade play at the lowered level.
    /// </summary>
    [Range(0f, 1f)] public float musicVolume;

    public bool soundOn;
    public bool musicOn;

    //Bomb event stuff
    bool isNeedingUpdate;
    /// <summary>
    /// The stages run in the declared order, driven by Update. isNeedingUpdate is true only while a
    /// stage runs: each stage's end clears it, and the method that starts the next stage sets it
    /// again.
    /// </summary>
    private enum BombState
    {
        FadeOutSpeakers,
        PlayBeep,
        FadeInSpeakers
    }
    /// <summary>
    /// bombPassedTime counts seconds of unpaused time within the current stage. bombLerpValue is
    /// that time divided by the stage length and reaches 1 at the stage's end.
    /// </summary>
    float bombPassedTime = 0f;
    float bombLerpValue = 0f;
    /// <summary>
    /// Volumes captured by PlayBombEvent. The fade aims at a fifth of these values, and
    /// BombEventDone restores them.
    /// </summary>
    float soundsVolumeOriginal;
    float musicVolumeOriginal;
    float tempVolumeBombFunction;
    [SerializeField] AudioSource bombBeepSpeaker;
    [SerializeField] AudioSource bombBlastSpeaker;
    /// <summary>
    /// PlayBombEvent picks one clip at random, so the array needs at least one entry.
    /// </summary>
    [SerializeField] AudioClip[] beepAfterBombSound;
    BombState stateOfBomb;


    [SerializeField] private AudioSource[] playerSpeakers;
    /// <summary>
    /// A speaker is handed out from the front of the free list and appended to the used list, so
    /// the front of the used list is the oldest speaker still in use.
    /// </summary>
    List<AudioSource> playerFreeSpeakerList = new List<AudioSource>();
    List<AudioSource> playerUsedSpeakerList = new List<AudioSource>();

    /// <summary>
    /// Arrays read through Random.Range need at least one clip each. Random.Range with int bounds
    /// never returns the upper bound, so the index stays inside the array.
    /// </summary>
    [SerializeField] private AudioClip[] playerFireBullet;
    [SerializeField] private AudioClip[] playerFireMissle;
    [SerializeField] private AudioClip[] playerFireBomb;
    [SerializeField] private AudioClip[] playerTakeBullet;
    [SerializeField] private AudioClip[] playerTakeMissle;
    [SerializeField] private AudioClip[] playerTakeLaser;
    [SerializeField] private AudioClip[] playerThruster;
    [SerializeField] private AudioClip death;
    [SerializeField] private AudioClip deathLaser;
    [SerializeField] private AudioClip[] laserSpark;
    [SerializeField] private AudioClip bulletWarning;
    [SerializeField] private AudioClip missleWarning;
    [SerializeField] private AudioClip laserWarning;
    [SerializeField] private AudioClip thrusterStart;

    /// <summary>
    /// The laser speakers form a pool of their own, so PlayEnemySound never takes one of them for
    /// an ordinary enemy sound.
    /// </summary>
    [SerializeField] private AudioSource[] enemySpeakers;
    [SerializeField] private AudioSource[] enemyLaserSpeakers;
    List<AudioSource> enemyFreeSpeakerList = new List<AudioSource>();
    List<AudioSource> enemyUsedSpeakerList = new List<AudioSource>();
    /// <summary>
    /// These lists are public. The pause handler pauses and resumes every speaker in the used list.
    /// </summary>
    public List<AudioSource> enemyFreeLaserSpeakerList = new List<AudioSource>();
    public List<AudioSource> enemyUsedLaserSpeakerList = new List<AudioSource>();
    /// <summary>
    /// Records which enemy last received each laser speaker, so handing that speaker to another
    /// enemy can clear the earlier enemy's reference.
    /// </summary>
    Dictionary<AudioSource, Type8EnemyScript> laserSpeakerOwners = new Dictionary<AudioSource, Type8EnemyScript>();

    [SerializeField] private AudioClip[] enemyFireBullet;
    [SerializeField] private AudioClip[] enemyFireMissle;
    [SerializeField] private AudioClip[] enemyFireMine;
    [SerializeField] private AudioClip[] enemyTakeBullet;
    [SerializeField] private AudioClip[] enemyTakeMissle;
    [SerializeField] private AudioClip enemyFireLaser;
    [SerializeField] private AudioClip enemyWarmUpLaser;
    [SerializeField] private AudioClip[] enemyTakeBulletBlocker;
    [SerializeField] private AudioClip[] enemyTakeMissleBlocker;
    [SerializeField] private AudioClip[] enemyKillSounds;
    [SerializeField] private AudioClip[] enemyRicochet;
    [SerializeField] private AudioClip[] enemyExplosionDamage;
    [SerializeField] private AudioClip[] enemyThruster;
    [SerializeField] private AudioClip[] zigZag;
    [SerializeField] private AudioClip[] type1Explosion;
    [SerializeField] private AudioClip type2Crash;
    [SerializeField] private AudioClip fireBall;
    [SerializeField] private AudioClip enemyBallKilled;
    [SerializeField] private AudioClip mineExplode;

    /// <summary>
    /// Scratch values for the Play methods. Each call clears them at its start, so they carry
    /// nothing from one call to the next.
    /// </summary>
    AudioSource tempPlayerSource;
    AudioSource tempEnemySource;
    AudioSource tempLaserSource;
    AudioClip tempPlayerClip;
    AudioClip tempEnemyClip;
    AudioClip tempLaserClip;

    [SerializeField] private AudioClip[] bojSound;
    [SerializeField] private AudioClip bojFailSound;
    [SerializeField] private AudioClip startBeep;
    [SerializeField] private AudioClip thrusterLevelCompleteSound;
    /// <summary>
    /// PlayGameMusic indexes this array by scene, at index 0 or 1.
    /// </summary>
    [SerializeField] private AudioClip[] gameTracks;

    [SerializeField] private AudioClip mainMenuAmbientLoop;
    [SerializeField] private AudioClip mainMenuWeldingLoop;
    [SerializeField] private AudioClip crashAmbientLoop;
    [SerializeField] private AudioClip pauseScreenAmbientLoop;
    [SerializeField] private AudioClip bombGUISoundReady;
    [SerializeField] private AudioClip[] buyUpgradeSound;
    [SerializeField] private AudioClip pickUpCoin;

    /// <summary>
    /// Set only when the pause handler pauses the thruster or the game music, so unpausing resumes
    /// just what pausing stopped.
    /// </summary>
    bool isThrusterSpeakerPaused;
    bool isGameMusicPaused;

    [SerializeField] private AudioClip buttonClickSound;
    [SerializeField] private AudioClip onMouseOverSound;

    #endregion

    GUIStyle myStyle = new GUIStyle();

    /// <summary>
    /// Registers the singleton in Awake, ahead of Start calls, so scripts starting in the same
    /// scene load can use Instance.
    /// </summary>
    void Awake()
    {
        instance = this;
      
        // Only the music key is checked. SavePlayerPrefs always writes both keys together, so in
        // this code they exist together or not at all. On the first run both volumes are seeded at
        // full and saved.
        if (PlayerPrefs.HasKey("musicVolume"))
        {
            LoadPlayerPrefs();
        }
        else
        {
            musicVolume = 1;
            soundsVolume = 1;
            SavePlayerPrefs();
        }
    }

    /// <summary>
    /// Fills the speaker pools first, then raises both volume events so subscribers already
    /// registered receive the loaded volumes. The two calls also save the preferences again.
    /// </summary>
    void Start()
    {
        myStyle.normal.textColor = Color.red;
        ResetSpeakers();
        ChangeMusicVolume();
        ChangeSoundsVolume();
    }

    /// <summary>
    /// PlayerPrefs.GetFloat returns 0 for a key that does not exist.
    /// </summary>
    void LoadPlayerPrefs()
    {
        musicVolume = PlayerPrefs.GetFloat("musicVolume");
        soundsVolume = PlayerPrefs.GetFloat("soundsVolume");
    }

    /// <summary>
    /// PlayerPrefs.Save writes to disk right away instead of waiting until the application quits.
    /// </summary>
    void SavePlayerPrefs()
    {
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.SetFloat("soundsVolume", soundsVolume);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Subscribes here and unsubscribes in OnDisable, so a disabled or destroyed manager gets no
    /// pause changes.
    /// </summary>
    void OnEnable()
    {
        MainManagerScript.ChangePauseState += HandleChangePauseState;
    }

    //MainManagerScript Handlers
    void HandleChangePauseState(bool isPaused)
    {
        // On pause, the thruster and the game music are paused only if they are playing, and a
        // flag records each one so that resuming restores just those.
        if(isPaused)
        {
            if (thrusterSpeaker.isPlaying) { thrusterSpeaker.Pause(); isThrusterSpeakerPaused = true; }

            // Every used laser speaker is paused whether or not it is still sounding; the resume
            // branch tells them apart by their playback time.
            if(enemyUsedLaserSpeakerList.Count>0)
            {
                for (int i = 0; i < enemyUsedLaserSpeakerList.Count; i++)
                {
                    enemyUsedLaserSpeakerList[i].Pause();
                }
            }
            // The pause ambience replaces the game music only when a track was playing. With no
            // track running, pausing starts no ambience.
            if(gameMusicSpeaker.isPlaying)
            {
                gameMusicSpeaker.Pause();

                // menuMusicSpeaker2 is started with whatever clip it last held. PlayPauseMenuMusic
                // then swaps in the pause loop and starts it again, so the pause loop is what
                // plays.
                menuMusicSpeaker2.volume = soundsVolume;
                menuMusicSpeaker2.Play();

                isGameMusicPaused = true;

                PlayPauseMenuMusic();
            }
        }

        // Resuming reads the current volume fields, so a change made while paused takes effect
        // when play continues.
        if(!isPaused)
        {
            if (isThrusterSpeakerPaused) {
                thrusterSpeaker.volume = soundsVolume;
                thrusterSpeaker.Play();
                isThrusterSpeakerPaused = false;
            }

            if (enemyUsedLaserSpeakerList.Count > 0) {
                for (int i = 0; i < enemyUsedLaserSpeakerList.Count; i++)
                {
                    // A finished speaker is back at time 0; only a paused one resumes.
                    if (enemyUsedLaserSpeakerList[i].time > 0f)
                        enemyUsedLaserSpeakerList[i].Play();
                }
            }
            // The game track resumes at musicVolume, and the pause loop on menuMusicSpeaker2 is
            // stopped.
            if(isGameMusicPaused)
            {
                gameMusicSpeaker.volume = musicVolume;
                gameMusicSpeaker.Play();

                StopPauseMenuMusic();

                isGameMusicPaused = false;
            }
        }
    }

    void OnDisable()
    {
        MainManagerScript.ChangePauseState -= HandleChangePauseState;
    }

    /// <summary>
    /// Broadcasts and persists musicVolume. Call it after changing the field so that both the
    /// listeners and PlayerPrefs get the new value.
    /// </summary>
    public void ChangeMusicVolume()
    {
        if (ChangeVolumeMusic != null)
            ChangeVolumeMusic(musicVolume);
        SavePlayerPrefs();
    }

    /// <summary>
    /// The player and enemy listeners both receive soundsVolume; ChangeVolumeAll is not raised
    /// here.
    /// </summary>
    public void ChangeSoundsVolume()
    {
        if (ChangeVolumePlayer != null)
            ChangeVolumePlayer(soundsVolume);
        if (ChangeVolumeEnemies != null)
            ChangeVolumeEnemies(soundsVolume);
        SavePlayerPrefs();
    }

    /// <summary>
    /// Runs the bomb timeline. The isGamePaused check freezes the timer during a pause, so the
    /// stages continue where they left off. Only one stage is handled per frame: the end of a stage
    /// sets up the next one, which starts counting on the following frame.
    /// </summary>
    void Update()
    {
        if(isNeedingUpdate && !MainManagerScript.Instance.isGamePaused)
        {
            bombPassedTime += Time.deltaTime;

            switch (stateOfBomb)
            {
                case BombState.FadeOutSpeakers:

                    // For example, 0.4 s into this stage gives t = 0.4 / 0.8 = 0.5.
                    bombLerpValue = bombPassedTime / bombFadeOutTime;

                    // Lerp starts each frame from the current, already lowered volume rather than
                    // the snapshot, so the drop is steepest at first. It lands exactly on the
                    // target once t reaches 1, because Mathf.Lerp clamps t. Example with an
                    // original of 1.0: the target is 0.2, and a frame at 0.4 s with the volume at
                    // 0.8 gives 0.8 + (0.2 − 0.8) × 0.5 = 0.5.
                    tempVolumeBombFunction = Mathf.Lerp(soundsVolume, soundsVolumeOriginal * 0.2f, bombLerpValue);

                    soundsVolume = tempVolumeBombFunction;

                    // Both sound events get the same value. Music follows below, using its own
                    // snapshot.
                    if (ChangeVolumeEnemies != null)
                        ChangeVolumeEnemies(tempVolumeBombFunction);
                    if (ChangeVolumePlayer != null)
                        ChangeVolumePlayer(tempVolumeBombFunction);

                    // With a music snapshot of 0.8, the target is 0.8 × 0.2 = 0.16.
                    tempVolumeBombFunction = Mathf.Lerp(musicVolume, musicVolumeOriginal * 0.2f, bombLerpValue);

                    musicVolume = tempVolumeBombFunction;

                    if (ChangeVolumeMusic != null)
                        ChangeVolumeMusic(tempVolumeBombFunction);

                    // BombFadeOutDone resets the timer and sets the flag back to true, so clearing
                    // it here lasts only within this frame. Any time past 0.8 s in this frame is
                    // dropped when the timer resets.
                    if (bombLerpValue >= 1)
                    {
                        isNeedingUpdate = false;
                        BombFadeOutDone();
                    }

                    break;

                case BombState.PlayBeep:

                    // This stage changes no volumes. It waits 3 s at the lowered level while the
                    // beep started in PlayBombEvent keeps playing. Counting the fade, the beep is
                    // cut after about 0.8 + 3 = 3.8 s of unpaused time.
                    bombLerpValue = bombPassedTime / bombBeepingTime;

                    if(bombLerpValue >= 1)
                    {
                        isNeedingUpdate = false;
                        BombBeepDone();
                    }

                    break;

                case BombState.FadeInSpeakers:

                    bombLerpValue = bombPassedTime / bombFadeInTime;

                    // Unlike the fade out, this runs between fixed ends, so the rise is linear.
                    // With an original of 1.0, at 0.5 s t is 0.5 and the volume is 0.2 + 0.8 × 0.5
                    // = 0.6.
                    tempVolumeBombFunction = Mathf.Lerp(0.2f*soundsVolumeOriginal, soundsVolumeOriginal, bombLerpValue);

                    soundsVolume = tempVolumeBombFunction;

                    if (ChangeVolumeEnemies != null)
                        ChangeVolumeEnemies(tempVolumeBombFunction);
                    if (ChangeVolumePlayer != null)
                        ChangeVolumePlayer(tempVolumeBombFunction);

                    tempVolumeBombFunction = Mathf.Lerp(0.2f*musicVolumeOriginal, musicVolumeOriginal, bombLerpValue);

                    musicVolume = tempVolumeBombFunction;

                    if (ChangeVolumeMusic != null)
                        ChangeVolumeMusic(tempVolumeBombFunction);

                    // Because t is clamped at 1, the last frame has already broadcast the snapshot
                    // values. BombEventDone writes them back into the fields, and the flag stays
                    // false until the next PlayBombEvent.
                    if (bombLerpValue >= 1)
                    {
                        isNeedingUpdate = false;
                        BombEventDone();
                    }

                    break;
            }
           
        }
    }

    /// <summary>
    /// Snapshots the volumes the fade will lower and later restore. A second call while a sequence
    /// is running snapshots the already lowered values instead. The blast and the beep start at the
    /// pre-fade volume, and this class never lowers those two speakers during the stages.
    /// </summary>
    public void PlayBombEvent()
    {
        soundsVolumeOriginal = soundsVolume;
        musicVolumeOriginal = musicVolume;

        bombBeepSpeaker.volume = soundsVolume;
        bombBlastSpeaker.volume = soundsVolume;

        bombPassedTime = 0f;
        stateOfBomb = BombState.FadeOutSpeakers;
        isNeedingUpdate = true;

        bombBlastSpeaker.Play();

        // Random.Range with int bounds excludes the upper bound, so any index it returns lies
        // inside the array.
        bombBeepSpeaker.clip = beepAfterBombSound[Random.Range(0, beepAfterBombSound.Length)];

        bombBeepSpeaker.Play();
    }

    /// <summary>
    /// Moves to the hold stage with a fresh timer; the lowered volumes stay as the fade left them.
    /// </summary>
    void BombFadeOutDone()
    {
        bombPassedTime = 0f;
        stateOfBomb = BombState.PlayBeep;
        isNeedingUpdate = true;
    }

    /// <summary>
    /// Stops the beep whatever its clip length, so the beep lasts at most the fade time plus the
    /// hold time.
    /// </summary>
    void BombBeepDone()
    {
        bombBeepSpeaker.Stop();

        bombPassedTime = 0f;
        stateOfBomb = BombState.FadeInSpeakers;
        isNeedingUpdate = true;
    }

    /// <summary>
    /// Restores the snapshot values. Nothing in the sequence calls SavePlayerPrefs, so the stored
    /// volumes keep their pre-bomb values throughout.
    /// </summary>
    void BombEventDone()
    {
        soundsVolume = soundsVolumeOriginal;
        musicVolume = musicVolumeOriginal;
    }

    /// <summary>
    /// Rebuilds the pools from the Inspector arrays: every speaker becomes free again in array
    /// order, and the used lists are emptied. It does not stop speakers that are still sounding.
    /// </summary>
    public void ResetSpeakers()
    {
        playerFreeSpeakerList.Clear();
        playerUsedSpeakerList.Clear();
        enemyUsedSpeakerList.Clear();
        enemyFreeSpeakerList.Clear();

        enemyFreeLaserSpeakerList.Clear();
        enemyUsedLaserSpeakerList.Clear();

        for (int i = 0; i < playerSpeakers.Length; i++)
        {
            playerFreeSpeakerList.Add(playerSpeakers[i]);
        }

        for (int i = 0; i < enemySpeakers.Length; i++)
        {
            enemyFreeSpeakerList.Add(enemySpeakers[i]);
        }

        for (int i = 0; i < enemyLaserSpeakers.Length; i++)
        {
            enemyFreeLaserSpeakerList.Add(enemyLaserSpeakers[i]);
        }
    }

    #region Music Methods

    /// <summary>
    /// Both menu speakers loop at soundsVolume: the ambient bed on the first speaker and the
    /// welding layer on the second.
    /// </summary>
    public void PlayMainMenuMusic()
    {
        menuMusicSpeaker.volume = soundsVolume;
        menuMusicSpeaker.clip = mainMenuAmbientLoop;
        menuMusicSpeaker.loop = true;
        menuMusicSpeaker.Play();

        menuMusicSpeaker2.volume = soundsVolume;
        menuMusicSpeaker2.loop = true;
        menuMusicSpeaker2.clip = mainMenuWeldingLoop;
        menuMusicSpeaker2.Play();
    }

    /// <summary>
    /// Stops both menu speakers, including a pause, upgrade or crash loop on the second one.
    /// </summary>
    public void StopMainMenuMusic()
    {
        menuMusicSpeaker.Stop();
        menuMusicSpeaker2.Stop();
    }

    /// <summary>
    /// The pause, upgrade and crash loops all share menuMusicSpeaker2. Starting one replaces
    /// whichever was playing there, and any of the three Stop methods silences whatever is on that
    /// speaker.
    /// </summary>
    public void PlayPauseMenuMusic()
    {
        menuMusicSpeaker2.volume = soundsVolume;
        menuMusicSpeaker2.loop = true;
        menuMusicSpeaker2.clip = pauseScreenAmbientLoop;
        menuMusicSpeaker2.Play();
    }

    public void StopPauseMenuMusic()
    {
        menuMusicSpeaker2.Stop();
    }

    /// <summary>
    /// Reuses the main menu ambient loop, this time on the second speaker alone.
    /// </summary>
    public void PlayUpgradeMenuMusic()
    {
        menuMusicSpeaker2.volume = soundsVolume;
        menuMusicSpeaker2.loop = true;
        menuMusicSpeaker2.clip = mainMenuAmbientLoop;
        menuMusicSpeaker2.Play();
    }

    public void StopUpgradeMenuMusic()
    {
        menuMusicSpeaker2.Stop();
    }

    public void PlayCrashMenuMusic()
    {
        menuMusicSpeaker2.volume = soundsVolume;
        menuMusicSpeaker2.loop = true;
        menuMusicSpeaker2.clip = crashAmbientLoop;
        menuMusicSpeaker2.Play();
    }

    public void StopCrashMenuMusic()
    {
        menuMusicSpeaker2.Stop();
    }

    /// <summary>
    /// Checks each menu speaker before stopping it, which covers every menu loop above.
    /// </summary>
    public void StopMenuMusic()
    {
        if (menuMusicSpeaker.isPlaying)
            menuMusicSpeaker.Stop();
        if (menuMusicSpeaker2.isPlaying)
            menuMusicSpeaker2.Stop();
    }

    /// <summary>
    /// Picks the track by scene: Level2Natt plays gameTracks[1], while Level1Dag and any other
    /// scene play gameTracks[0]. Level2Natt therefore needs at least two tracks in the array.
    /// </summary>
    public void PlayGameMusic()
    {
        int clipTobePlayed = 0;

        if(MainManagerScript.Instance.CurrentScene == Scene.Level1Dag)
        {
            clipTobePlayed = 0;
        }
        if (MainManagerScript.Instance.CurrentScene == Scene.Level2Natt)
        {
            clipTobePlayed = 1;
        }

        gameMusicSpeaker.clip = gameTracks[clipTobePlayed];
        gameMusicSpeaker.volume = musicVolume;
        gameMusicSpeaker.Play();
    }

    public void StopGameMusic()
    {
        if (gameMusicSpeaker.isPlaying)
            gameMusicSpeaker.Stop();
    }

    /// <summary>
    /// Sets no volume, so it plays at whatever volume buttonSoundSpeaker last got from the click or
    /// hover sound.
    /// </summary>
    public void PlayBombReadySound()
    {
        buttonSoundSpeaker.clip = bombGUISoundReady;
        buttonSoundSpeaker.Play();
    }

    /// <summary>
    /// Play on a source that is already playing starts the clip over, so quick pickups restart the
    /// coin sound.
    /// </summary>
    public void PlayCashSound()
    {
        bankSoundSpeaker.clip = pickUpCoin;
        bankSoundSpeaker.volume = soundsVolume;
        bankSoundSpeaker.Play();
    }

    /// <summary>
    /// Stops any coin or purchase sound first, then picks a random purchase clip; the array needs
    /// at least one entry.
    /// </summary>
    public void PlayBuyUpgradeSound()
    {
        if (bankSoundSpeaker.isPlaying)
            bankSoundSpeaker.Stop();
        bankSoundSpeaker.volume = soundsVolume;
        bankSoundSpeaker.clip = buyUpgradeSound[Random.Range(0, buyUpgradeSound.Length)];
        bankSoundSpeaker.Play();
    }

    #endregion

    #region Other GUI sounds

    /// <summary>
    /// Click and hover share one speaker, so a hover cuts off a click that is still sounding, and a
    /// click cuts off a hover.
    /// </summary>
    public void PlayButtonSound()
    {
        buttonSoundSpeaker.volume = soundsVolume;
        buttonSoundSpeaker.clip = buttonClickSound;
        buttonSoundSpeaker.Play();
    }

    public void PlayOnMouseOver()
    {
        buttonSoundSpeaker.volume = soundsVolume;
        buttonSoundSpeaker.clip = onMouseOverSound;
        buttonSoundSpeaker.Play();
    }

    #endregion

    #region Thruster and Start

    /// <summary>
    /// Each thruster-speaker method replaces the clip, so it cuts off the previous start, beep or
    /// level-complete sound.
    /// </summary>
    public void PlayThrusterStart()
    {
        thrusterSpeaker.clip = thrusterStart;
        thrusterSpeaker.volume = soundsVolume;
        thrusterSpeaker.Play();
    }

    public void PlayReadeSteadyGo()
    {
        thrusterSpeaker.clip = startBeep;
        thrusterSpeaker.volume = soundsVolume;
        thrusterSpeaker.Play();
    }

    public void PlayThrusterLevelCompleted()
    {
        thrusterSpeaker.clip = thrusterLevelCompleteSound;
        thrusterSpeaker.volume = soundsVolume;
        thrusterSpeaker.Play();
    }

    #endregion

    /// <summary>
    /// Takes a speaker from the player pool, picks the clip, plays it with a slightly varied pitch,
    /// then returns finished speakers to the free list. It requires ResetSpeakers to have run and
    /// at least two player speakers, because the stealing branch indexes the used list without a
    /// check.
    /// </summary>
    public void PlayPlayerSound(PlayerSound sound)
    {
        tempPlayerSource = null;
        tempPlayerClip = null;

      

        // With two speakers, the first call takes one from the free list, leaving one free and one
        // used. Every later call finds fewer than two free and restarts the oldest used speaker,
        // so this branch never hands out the last free speaker. The stolen speaker moves to the
        // back of the list as the newest.
        if(playerFreeSpeakerList.Count < 2)
        {
            tempPlayerSource = playerUsedSpeakerList[0];
            playerUsedSpeakerList.RemoveAt(0);
            playerUsedSpeakerList.Add(tempPlayerSource);
            tempPlayerSource.Stop();
        }
        else
        {
            tempPlayerSource = playerFreeSpeakerList[0];
            playerFreeSpeakerList.RemoveAt(0);
            // The Contains check keeps each speaker in the used list at most once.
            if (!playerUsedSpeakerList.Contains(tempPlayerSource))
            {
                playerUsedSpeakerList.Add(tempPlayerSource);
            }
        }
        switch (sound)
        {
            case PlayerSound.FireBullet:
                tempPlayerClip = playerFireBullet[Random.Range(0, playerFireBullet.Length)];
                break;
            case PlayerSound.FireMissle:
                tempPlayerClip = playerFireMissle[Random.Range(0, playerFireMissle.Length)];
                break;
            case PlayerSound.FireBomb:
                // FireBomb always takes the first clip, whatever the array's length.
                tempPlayerClip = playerFireBomb[0];
                break;
            case PlayerSound.DamageBullet:
                tempPlayerClip = playerTakeBullet[Random.Range(0, playerTakeBullet.Length)];
                break;
            case PlayerSound.DamageBulletWarning:
                tempPlayerClip = bulletWarning;
                break;
            case PlayerSound.DamageMissle:
                tempPlayerClip = playerTakeMissle[Random.Range(0, playerTakeMissle.Length)];
                break;
            case PlayerSound.DamageMissleWarning:
                tempPlayerClip = missleWarning;
                break;
            case PlayerSound.DamageLaser:
                tempPlayerClip = playerTakeLaser[Random.Range(0, playerTakeLaser.Length)];
                break;
            case PlayerSound.DamageLaserWarning:
                tempPlayerClip = laserWarning;
                break;
            case PlayerSound.StartSound:
                tempPlayerClip = startBeep;
                break;
            case PlayerSound.DeathRattle:
                tempPlayerClip = death;
                break;
            case PlayerSound.DeathRattleLaser:
                tempPlayerClip = deathLaser;
                break;
            case PlayerSound.DamageLaserSpark:
                tempPlayerClip = laserSpark[Random.Range(0, laserSpark.Length)];
                break;

        }

        tempPlayerSource.volume = soundsVolume;
        // The pitch varies between 0.95 and 1.05, so repeats of one clip differ slightly. Priority
        // follows Unity's 0 to 256 scale, where lower wins: 150 here, against 20 in the
        // prioritised overload.
        tempPlayerSource.pitch = Random.Range(0.95f, 1.05f);
        tempPlayerSource.priority = 150;
        tempPlayerSource.clip = tempPlayerClip;
        tempPlayerSource.Play();

        // Each pass looks only at the front of the used list, so the loop frees finished speakers
        // from the front up to the first one still playing. It does nothing in its remaining
        // passes. Example: used [A done, B done, C playing, D done] frees A and B, and D waits for
        // a later call. The speaker just started is at the back and playing, so it stays in use.
        if(playerUsedSpeakerList.Count > 1)// LOOP TO CLEAR PLAYER USED SPEAKERS
        {
            for (int i = playerUsedSpeakerList.Count; i > 0; i--)
            {
                if(!playerUsedSpeakerList[0].isPlaying && !playerFreeSpeakerList.Contains(playerUsedSpeakerList[0]))
                {
                    playerFreeSpeakerList.Add(playerUsedSpeakerList[0]);
                    playerUsedSpeakerList.RemoveAt(0);
                }
            }
        }

        // The used list holds each speaker at most once, so this needs more than 25 player
        // speakers assigned. When it fires, it stops and frees every used speaker, including the
        // one started in this call.
        if(playerUsedSpeakerList.Count > 25)//INCASE losing bullets were too long
        {
            for (int i = playerUsedSpeakerList.Count; i > 0; i--)
            {
                playerUsedSpeakerList[0].Stop();
                playerFreeSpeakerList.Add(playerUsedSpeakerList[0]);
                playerUsedSpeakerList.RemoveAt(0);
            }
        }

    }

    /// <summary>
    /// Matches the overload above except for priority 20. The bool's value is never read; only the
    /// choice of overload matters.
    /// </summary>
    public void PlayPlayerSound(PlayerSound sound, bool isPrio)
    {
        tempPlayerSource = null;
        tempPlayerClip = null;

        if (playerFreeSpeakerList.Count < 2)
        {
            tempPlayerSource = playerUsedSpeakerList[0];
            playerUsedSpeakerList.RemoveAt(0);
            playerUsedSpeakerList.Add(tempPlayerSource);
            tempPlayerSource.Stop();
        }
        else
        {
            tempPlayerSource = playerFreeSpeakerList[0];
            playerFreeSpeakerList.RemoveAt(0);
            if (!playerUsedSpeakerList.Contains(tempPlayerSource))
            {
                playerUsedSpeakerList.Add(tempPlayerSource);
            }
        }
        switch (sound)
        {
            case PlayerSound.FireBullet:
                tempPlayerClip = playerFireBullet[Random.Range(0, playerFireBullet.Length)];
                break;
            case PlayerSound.FireMissle:
                tempPlayerClip = playerFireMissle[Random.Range(0, playerFireMissle.Length)];
                break;
            case PlayerSound.FireBomb:
                tempPlayerClip = playerFireBomb[0];
                break;
            case PlayerSound.DamageBullet:
                tempPlayerClip = playerTakeBullet[Random.Range(0, playerTakeBullet.Length)];
                break;
            case PlayerSound.DamageBulletWarning:
                tempPlayerClip = bulletWarning;
                break;
            case PlayerSound.DamageMissle:
                tempPlayerClip = playerTakeMissle[Random.Range(0, playerTakeMissle.Length)];
                break;
            case PlayerSound.DamageMissleWarning:
                tempPlayerClip = missleWarning;
                break;
            case PlayerSound.DamageLaser:
                tempPlayerClip = playerTakeLaser[Random.Range(0, playerTakeLaser.Length)];
                break;
            case PlayerSound.DamageLaserWarning:
                tempPlayerClip = laserWarning;
                break;
            case PlayerSound.StartSound:
                tempPlayerClip = startBeep;
                break;
            case PlayerSound.DeathRattle:
                tempPlayerClip = death;
                break;
            case PlayerSound.DeathRattleLaser:
                tempPlayerClip = deathLaser;
                break;
            case PlayerSound.DamageLaserSpark:
                tempPlayerClip = laserSpark[Random.Range(0, laserSpark.Length)];
                break;

        }

        tempPlayerSource.volume = soundsVolume;
        tempPlayerSource.pitch = Random.Range(0.95f, 1.05f);
        // 20 ranks ahead of every other priority this class sets, so Unity drops these voices last
        // when it runs short.
        tempPlayerSource.priority = 20;
        tempPlayerSource.clip = tempPlayerClip;
        tempPlayerSource.Play();

        if (playerUsedSpeakerList.Count > 1)// LOOP TO CLEAR PLAYER USED SPEAKERS
        {
            for (int i = playerUsedSpeakerList.Count; i > 0; i--)
            {
                if (!playerUsedSpeakerList[0].isPlaying && !playerFreeSpeakerList.Contains(playerUsedSpeakerList[0]))
                {
                    playerFreeSpeakerList.Add(playerUsedSpeakerList[0]);
                    playerUsedSpeakerList.RemoveAt(0);
                }
            }
        }
        if (playerUsedSpeakerList.Count > 25)
        {
            for (int i = playerUsedSpeakerList.Count; i > 0; i--)
            {
                playerUsedSpeakerList[0].Stop();
                playerFreeSpeakerList.Add(playerUsedSpeakerList[0]);
                playerUsedSpeakerList.RemoveAt(0);
            }
        }
    }


    /// <summary>
    /// Uses the same pool scheme as the player methods on the enemy speakers, with priority 50 and
    /// an overflow limit of 15.
    /// </summary>
    public void PlayEnemySound(EnemySound sound)
    {
        tempEnemySource = null;
        tempEnemyClip = null;
      
        if (enemyFreeSpeakerList.Count < 2)//ALWAYS LEAVE ONE SPEAKER OPEN
        {
            // At least two enemy speakers are needed. With one, the free count is already below
            // two while the used list is empty, and this index throws.
            tempEnemySource = enemyUsedSpeakerList[0];
            enemyUsedSpeakerList.RemoveAt(0);
            enemyUsedSpeakerList.Add(tempEnemySource);
            tempEnemySource.Stop();
        }
        else
        {
            tempEnemySource = enemyFreeSpeakerList[0];
            enemyFreeSpeakerList.RemoveAt(0);
            if(!enemyUsedSpeakerList.Contains(tempEnemySource))
            {
                enemyUsedSpeakerList.Add(tempEnemySource);
            }
        }
        switch (sound)
        {
            case EnemySound.FireBullet:
                tempEnemyClip = enemyFireBullet[Random.Range(0, enemyFireBullet.Length)];
                break;
            case EnemySound.FireMissle:
                tempEnemyClip = enemyFireMissle[Random.Range(0, enemyFireMissle.Length)];
                break;
            case EnemySound.FireLaserWarmUp:
                tempEnemyClip = enemyWarmUpLaser;
                break;
            case EnemySound.FireLaser:
                tempEnemyClip = enemyFireLaser;
                break;
            case EnemySound.FireMine:
                // FireMine always takes the first clip of its array.
                tempEnemyClip = enemyFireMine[0];
                break;
            case EnemySound.MineExplode:
                tempEnemyClip = mineExplode;
                break;
            case EnemySound.DamageBullet:
                tempEnemyClip = enemyTakeBullet[Random.Range(0, enemyTakeBullet.Length)];
                break;
            case EnemySound.DamageMissle:
                tempEnemyClip = enemyTakeMissle[Random.Range(0, enemyTakeMissle.Length)];
                break;
            case EnemySound.BallPop:
                tempEnemyClip = enemyBallKilled;
                break;
            case EnemySound.DamageBulletBlocker:
                tempEnemyClip = enemyTakeBulletBlocker[Random.Range(0, enemyTakeBulletBlocker.Length)];
                break;
            case EnemySound.DamageMissleBlocker:
                tempEnemyClip = enemyTakeMissleBlocker[Random.Range(0, enemyTakeMissleBlocker.Length)];
                break;
            case EnemySound.DeathRattle:
                tempEnemyClip = enemyKillSounds[Random.Range(0, enemyKillSounds.Length)];
                break;
            case EnemySound.Boj:
                tempEnemyClip = bojSound[Random.Range(0, bojSound.Length)];
                break;
            case EnemySound.BojFail:
                tempEnemyClip = bojFailSound;
                break;
            case EnemySound.Ricochet:
                tempEnemyClip = enemyRicochet[Random.Range(0,enemyRicochet.Length)];
                break;
            case EnemySound.ExplosionDamage:
                tempEnemyClip = enemyExplosionDamage[Random.Range(0, enemyExplosionDamage.Length)];
                break;
            case EnemySound.Thruster:
                tempEnemyClip = enemyThruster[Random.Range(0, enemyThruster.Length)];
                break;
            case EnemySound.ZigZag:
                tempEnemyClip = zigZag[Random.Range(0, zigZag.Length)];
                break;
            case EnemySound.Type1Explosion:
                tempEnemyClip = type1Explosion[Random.Range(0, type1Explosion.Length)];
                break;
            case EnemySound.Type2Crash:
                tempEnemyClip = type2Crash;
                break;
        }

        tempEnemySource.volume = soundsVolume;
        tempEnemySource.pitch = Random.Range(0.95f, 1.05f);
        // 50 for ordinary enemy sounds and 40 in the prioritised overload: both rank ahead of the
        // player's ordinary 150 but behind its prioritised 20.
        tempEnemySource.priority = 50;
        tempEnemySource.clip = tempEnemyClip;
        tempEnemySource.Play();


        // As in the player loop, only entries at the front are freed, up to the first speaker
        // still playing.
        if(enemyUsedSpeakerList.Count > 1)//LOOP TO CLEAR ENEMY USED SPEAKERS DONE PLAYING
        {
            for (int i = enemyUsedSpeakerList.Count; i > 0; i--)
            {
                if(!enemyUsedSpeakerList[0].isPlaying && !enemyFreeSpeakerList.Contains(enemyUsedSpeakerList[0]))
                {
                    enemyFreeSpeakerList.Add(enemyUsedSpeakerList[0]);
                    enemyUsedSpeakerList.RemoveAt(0);
                }
            }
        }


        if (enemyUsedSpeakerList.Count > 15)//Enemy Waves can be big, this is for when you get hit and there is to many speakers playing at same time, the oldest will be stopped
        {

            // This stops and frees every used speaker, including the one started in this call. The
            // used list can pass 15 only when more than 15 enemy speakers are assigned.
            for (int i = enemyUsedSpeakerList.Count; i > 0; i--)
            {
                enemyUsedSpeakerList[0].Stop();
                enemyFreeSpeakerList.Add(enemyUsedSpeakerList[0]);
                enemyUsedSpeakerList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Matches the overload above except for priority 40; isPrio itself is not read.
    /// </summary>
    public void PlayEnemySound(EnemySound sound, bool isPrio)
    {
        tempEnemySource = null;
        tempEnemyClip = null;

        if (enemyFreeSpeakerList.Count < 2)//ALWAYS LEAVE ONE SPEAKER OPEN
        {
            tempEnemySource = enemyUsedSpeakerList[0];
            enemyUsedSpeakerList.RemoveAt(0);
            enemyUsedSpeakerList.Add(tempEnemySource);
            tempEnemySource.Stop();
        }
        else
        {
            tempEnemySource = enemyFreeSpeakerList[0];
            enemyFreeSpeakerList.RemoveAt(0);
            if (!enemyUsedSpeakerList.Contains(tempEnemySource))
            {
                enemyUsedSpeakerList.Add(tempEnemySource);
            }
        }
        switch (sound)
        {
            case EnemySound.FireBullet:
                tempEnemyClip = enemyFireBullet[Random.Range(0, enemyFireBullet.Length)];
                break;
            case EnemySound.FireMissle:
                tempEnemyClip = enemyFireMissle[Random.Range(0, enemyFireMissle.Length)];
                break;
            case EnemySound.FireLaserWarmUp:
                tempEnemyClip = enemyWarmUpLaser;
                break;
            case EnemySound.FireLaser:
                tempEnemyClip = enemyFireLaser;
                break;
            case EnemySound.FireMine:
                tempEnemyClip = enemyFireMine[0];
                break;
            case EnemySound.MineExplode:
                tempEnemyClip = mineExplode;
                break;
            case EnemySound.DamageBullet:
                tempEnemyClip = enemyTakeBullet[Random.Range(0, enemyTakeBullet.Length)];
                break;
            case EnemySound.DamageMissle:
                tempEnemyClip = enemyTakeMissle[Random.Range(0, enemyTakeMissle.Length)];
                break;
            case EnemySound.BallPop:
                tempEnemyClip = enemyBallKilled;
                break;
            case EnemySound.DamageBulletBlocker:
                tempEnemyClip = enemyTakeBulletBlocker[Random.Range(0, enemyTakeBulletBlocker.Length)];
                break;
            case EnemySound.DamageMissleBlocker:
                tempEnemyClip = enemyTakeMissleBlocker[Random.Range(0, enemyTakeMissleBlocker.Length)];
                break;
            case EnemySound.DeathRattle:
                tempEnemyClip = enemyKillSounds[Random.Range(0, enemyKillSounds.Length)];
                break;
            case EnemySound.Boj:
                tempEnemyClip = bojSound[Random.Range(0, bojSound.Length)];
                break;
            case EnemySound.BojFail:
                tempEnemyClip = bojFailSound;
                break;
            case EnemySound.Ricochet:
                tempEnemyClip = enemyRicochet[Random.Range(0, enemyRicochet.Length)];
                break;
            case EnemySound.ExplosionDamage:
                tempEnemyClip = enemyExplosionDamage[Random.Range(0, enemyExplosionDamage.Length)];
                break;
            case EnemySound.Thruster:
                tempEnemyClip = enemyThruster[Random.Range(0, enemyThruster.Length)];
                break;
            case EnemySound.ZigZag:
                tempEnemyClip = zigZag[Random.Range(0, zigZag.Length)];
                break;
            case EnemySound.Type1Explosion:
                tempEnemyClip = type1Explosion[Random.Range(0, type1Explosion.Length)];
                break;
            case EnemySound.Type2Crash:
                tempEnemyClip = type2Crash;
                break;
        }

        tempEnemySource.volume = soundsVolume;
        tempEnemySource.pitch = Random.Range(0.95f, 1.05f);
        tempEnemySource.priority = 40;
        tempEnemySource.clip = tempEnemyClip;
        tempEnemySource.Play();
        
        if (enemyUsedSpeakerList.Count > 1)//LOOP TO CLEAR ENEMY USED SPEAKERS DONE PLAYING
        {
            for (int i = enemyUsedSpeakerList.Count; i > 0; i--)
            {
                if (!enemyUsedSpeakerList[0].isPlaying && !enemyFreeSpeakerList.Contains(enemyUsedSpeakerList[0]))
                {
                    enemyFreeSpeakerList.Add(enemyUsedSpeakerList[0]);
                    enemyUsedSpeakerList.RemoveAt(0);
                }
            }
        }


        if (enemyUsedSpeakerList.Count > 15)//Enemy Waves can be big, this is for when you get hit and there is to many speakers playing at same time, the oldest will be stopped
        {

            for (int i = enemyUsedSpeakerList.Count; i > 0; i--)
            {
                enemyUsedSpeakerList[0].Stop();
                enemyFreeSpeakerList.Add(enemyUsedSpeakerList[0]);
                enemyUsedSpeakerList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Hands a speaker from the laser pool to one enemy and records it as that enemy's speaker.
    /// Only FireLaserWarmUp and FireLaser choose a clip here. No priority is set in this method, so
    /// each laser speaker keeps its own priority.
    /// </summary>
    public void PlayLaserSound(Type8EnemyScript owner,EnemySound sound)
    {
        tempLaserSource = null;
        tempLaserClip = null;

        // A stolen speaker may still be held by another enemy. The ownership step at the end of
        // this method releases it from that enemy.
        if (enemyFreeLaserSpeakerList.Count < 2)//ALWAYS LEAVE ONE SPEAKER OPEN
        {
            tempLaserSource = enemyUsedLaserSpeakerList[0];
            enemyUsedLaserSpeakerList.RemoveAt(0);
            enemyUsedLaserSpeakerList.Add(tempLaserSource);
            tempLaserSource.Stop();
        }
        else
        {
            tempLaserSource = enemyFreeLaserSpeakerList[0];
            enemyFreeLaserSpeakerList.RemoveAt(0);
            if (!enemyUsedLaserSpeakerList.Contains(tempLaserSource))
            {
                enemyUsedLaserSpeakerList.Add(tempLaserSource);
            }
        }
        switch (sound)
        {
            case EnemySound.FireLaserWarmUp:
                tempLaserClip = enemyWarmUpLaser;
                break;
            case EnemySound.FireLaser:
                tempLaserClip = enemyFireLaser;
                break;
        }

        tempLaserSource.volume = soundsVolume;
        tempLaserSource.pitch = Random.Range(0.95f, 1.05f);
        tempLaserSource.clip = tempLaserClip;
        tempLaserSource.Play();

        if (enemyUsedLaserSpeakerList.Count > 1)//LOOP TO CLEAR ENEMY USED SPEAKERS DONE PLAYING
        {
            for (int i = enemyUsedLaserSpeakerList.Count; i > 0; i--)
            {
                // Frees finished laser speakers from the front up to the first one still playing,
                // as in the other pools.
                if (!enemyUsedLaserSpeakerList[0].isPlaying && !enemyFreeLaserSpeakerList.Contains(enemyUsedLaserSpeakerList[0]))
                {
                    enemyFreeLaserSpeakerList.Add(enemyUsedLaserSpeakerList[0]);
                    enemyUsedLaserSpeakerList.RemoveAt(0);
                }
            }
        }


        if (enemyUsedLaserSpeakerList.Count > 15)//Enemy Waves can be big, this is for when you get hit and there is to many speakers playing at same time, the oldest will be stopped
        {

            for (int i = enemyUsedLaserSpeakerList.Count; i > 0; i--)
            {
                enemyUsedLaserSpeakerList[0].Stop();
                enemyFreeLaserSpeakerList.Add(enemyUsedLaserSpeakerList[0]);
                enemyUsedLaserSpeakerList.RemoveAt(0);
            }
        }
        // The enemy that had this speaker before lets go of it, so its stop call cannot cut the new sound.
        Type8EnemyScript previousOwner;
        // The equality check leaves the earlier enemy alone if it has since been given a different
        // speaker.
        if (laserSpeakerOwners.TryGetValue(tempLaserSource, out previousOwner) && previousOwner.myLaserSpeaker == tempLaserSource)
            previousOwner.myLaserSpeaker = null;
        // The new owner is stored both here and on the enemy, so the next hand-off of this speaker
        // can check whether that enemy still points at it.
        laserSpeakerOwners[tempLaserSource] = owner;
        owner.myLaserSpeaker = tempLaserSource;
    }

    /// <summary>
    /// Returns a laser speaker to the free pool early. A speaker not in the used list, such as null
    /// or one already freed by a cleanup or an overflow, is ignored, so calling again does nothing.
    /// </summary>
    public void StopLaserSound(AudioSource speaker)
    {
        if(enemyUsedLaserSpeakerList.Contains(speaker))
        {
            speaker.Stop();
            enemyUsedLaserSpeakerList.Remove(speaker);
            enemyFreeLaserSpeakerList.Add(speaker);
        }
    }

    /// <summary>
    /// These float overloads broadcast the given volume without changing soundsVolume or
    /// musicVolume and without saving. The value holds only until the stored volumes are broadcast
    /// again.
    /// </summary>
    public void ChangeEnemyVolume(float volumeIN)
    {
        if(ChangeVolumeEnemies !=null)
            ChangeVolumeEnemies(volumeIN);
    }

    public void ChangePlayerVolume(float volumeIN)
    {
        if (ChangeVolumePlayer != null)
            ChangeVolumePlayer(volumeIN);
    }

    /// <summary>
    /// Unlike the overload without an argument, this one neither reads musicVolume nor saves it.
    /// </summary>
    public void ChangeMusicVolume(float volumeIN)
    {
        if (ChangeVolumeMusic != null)
            ChangeVolumeMusic(volumeIN);
    }

    public void ChangeAllVolume(float volumeIN)
    {
        if (ChangeVolumeAll != null)
            ChangeVolumeAll(volumeIN);
    }
}
