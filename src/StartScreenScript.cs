/*
 * Start-scene controller that makes sure a persistent manager object exists and resets game state
 * and music. After a short delay it shows either the intro view or the main view. Update runs
 * StartUp once the delay has passed, about 0.01 s after Start. HaveSeenIntro records that the
 * intro was watched and moves to the main view.
 */
using UnityEngine;

public class StartScreenScript : MonoBehaviour
{
    static StartScreenScript instance;

    [SerializeField]
    GameObject managerPrefab;

    float timerFirstPlay;
    float passedTimeFirstPlay;

    float delayTime = 0.01f;
    float passedDelayTime;
    bool isDelay;

    void Awake()
    {
        instance = this;
        // The manager prefab is created only when no DontDestroyOnLoadScript is found, so
        // re-entering this scene doesn't make a second one.
        if(FindObjectOfType<DontDestroyOnLoadScript>() == null)
        {
            Instantiate(managerPrefab, Vector3.zero, Quaternion.identity);
        }
       
    }

    public static StartScreenScript Instance { get { return instance; } }

    [SerializeField]
    MovieScript StartSceneVideo;

    void Start()
    {
        // Arms the delay, so StartUp runs from Update a frame or more after Start rather than
        // here.
        isDelay = true;      

        AudioManagerScript.Instance.StopGameMusic();
        AudioManagerScript.Instance.StopCrashMenuMusic();

        MainManagerScript.Instance.ResetAllVariables();
        NavigationManagerScript.Instance.HidePauseDimsprite();
    }

    public void StartMovieAndSound()
    {
        if(AVProWindowsMediaMovie.Instance != null)
            AVProWindowsMediaMovie.Instance.Play();

        if(AVProQuickTimeMovie.Instance != null)
            AVProQuickTimeMovie.Instance.PlayMovie();

        AudioManagerScript.Instance.PlayMainMenuMusic();
    }

    public void HaveSeenIntro()
    {
        MainManagerScript.Instance.seenIntro = true;
        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.MainView);
    }

    void StartUp()
    {
        GetSteam();

        // When the intro has been seen, the main view, its movie and its music start at once;
        // otherwise only the intro view is shown.
        if(MainManagerScript.Instance.seenIntro)
        {
            NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.MainView);
            StartMovieAndSound();
        }
        else
        {
            NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.IntroView);
        }
    }

    void GetSteam()
    {
        SteamLeaderboard.Instance.GetActiveLeaderboard();
    }

    void Update()
    {
        if(isDelay)
        {
            passedDelayTime += Time.deltaTime;

            // The comparison is strict, so a first frame of 0.016 s already exceeds 0.01 and
            // starts things at once.
            if(passedDelayTime > delayTime)
            {
                isDelay = false;
                passedDelayTime = 0F;
                StartUp();
            }
        }
    }
}
