using UnityEngine;

public class CloudAnimatorController : MonoBehaviour {

	[SerializeField]
	private Animator cloudAnimator;

	void OnEnable () 
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
	}

	void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}
	
	/// <summary>
	/// Sets the state of the game. Is the game paused or not
	/// </summary>
	/// <param name="isPaused">If set to <c>true</c> is paused.</param>
	private void HandleChangePauseState (bool isPaused)
	{
		if (isPaused)
		{
			Pause();
		}
		else {
			UnPause();
		}
	}

	private void Pause()
	{
		// Speed 0 holds the clouds on their current frame. Speed 1 resumes the normal playback
		// rate.
		cloudAnimator.speed = 0;
	}

	private void UnPause()
	{
		cloudAnimator.speed = 1;
	}
}
