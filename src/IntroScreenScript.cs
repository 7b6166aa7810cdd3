/*
 * Shows the intro screen text in upper case and, once the screen has finished animating in, checks
 * whether a movie player loaded its movie. If a player exists without a loaded movie and the game
 * is not paused, it sets the shared missingCodec flag and shows a warning label. The pause screen
 * then ignores its continue, controls and settings actions.
 */
using UnityEngine;

/// <summary>
/// Class for the intro screen
/// </summary>
public class IntroScreenScript : ScreenClassScript
{
    public UILabel text1;
    public UILabel text2;
    [SerializeField]
    private UILabel missingCodecLabel;

    private void Start()
    {
        // Fills the labels once at start, so localized text shows before any language change.
        OnChangeLanguage();
    }

    public override void DoneAnimatingIn()
    {
        NavigationManagerScript.Instance.ScreenIn();

        if (AVProWindowsMediaMovie.Instance != null)
        {
            if (!AVProWindowsMediaMovie.Instance.MovieHasLoaded && !MainManagerScript.Instance.isGamePaused)
            {
                MainManagerScript.Instance.missingCodec = true;
                missingCodecLabel.gameObject.SetActive(true);
            }
        }
        if (AVProQuickTimeMovie.Instance != null)
        {
            if (AVProQuickTimeMovie.Instance.MovieInstance == null && !MainManagerScript.Instance.isGamePaused)
            {
                MainManagerScript.Instance.missingCodec = true;
                missingCodecLabel.gameObject.SetActive(true);
            }
        }
    }

    protected override void OnChangeLanguage()
    {
        if (LocalizationManager.Instance == null || text1 == null)
        {
            Debug.LogWarning("Check your implementation of OnChangeLanguage in " + this.name);
            return;
        }
        text1.text = LocalizationManager.Instance.intro.text1.GetPhrase().ToUpper();
        text2.text = LocalizationManager.Instance.intro.text2.GetPhrase().ToUpper();
    }
}
