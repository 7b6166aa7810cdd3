using UnityEngine;

/// <summary>
/// Class for the high score screen
/// </summary>
public class HighScoreScreenScript : ScreenClassScript
{
    /// <summary>
    /// Always returns to the main menu, without checking the animation state.
    /// </summary>
    public void BackButtonPressed()
    {
        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.MainView);
    }
}
