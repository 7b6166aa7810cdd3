/*
 * Freezes an Animator while the game is paused and sets it back to normal speed on unpause. It
 * follows MainManagerScript.ChangePauseState only while this component is enabled.
 */
using UnityEngine;

public class NighLightPauseListner : MonoBehaviour
{
    [SerializeField]
    private Animator myLightAnimator;

    private void OnEnable()
    {
        MainManagerScript.ChangePauseState += HandleChangePauseState;        
    }

    private void OnDisable()
    {
        // Unsubscribing keeps the static event from calling this listener after it is disabled or
        // destroyed.
        MainManagerScript.ChangePauseState -= HandleChangePauseState;
    }

    private void HandleChangePauseState(bool isPaused)
    {        
        if (!isPaused)
        {
            UnPause();
        }
        else
        {
            Pause();
        }
    }

	private void Pause()
	{
        myLightAnimator.speed = 0;
	}

    private void UnPause()
    {
        myLightAnimator.speed = 1;
    }
}
