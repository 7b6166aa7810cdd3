/*
 * Pops up Slutspelsscript's player score as a label that grows from zero to full size over
 * animationTime seconds, then fades out over the same time and deactivates itself. OnEnable starts
 * the sequence, and Update drives two phases through the isAnimatingIN and isAnimatingOUT flags.
 * Both phases share passedAnimationTime, which AnimateOut resets between them.
 */
using UnityEngine;

public class SlutspelsBonusView : MonoBehaviour 
{
	[SerializeField]
	private UILabel bonus;

	private float lvalue;
	private float animationTime = 1f, passedAnimationTime;
	private bool isAnimatingIN, isAnimatingOUT;

	private void OnEnable()
	{
		bonus.transform.gameObject.SetActive(true);
		AnimateIN();
	}

	private void AnimateIN()
	{
		lvalue = 0f;
		passedAnimationTime = 0f;
		bonus.transform.localScale = Vector3.zero;
		bonus.text = Slutspelsscript.Instance.playerScore.ToString();
		bonus.alpha = 1f;
		isAnimatingIN = true;
	}

	// Update is called once per frame
	private void Update () 
	{
		if (isAnimatingIN)
		{
			lvalue = passedAnimationTime / animationTime;
			bonus.transform.localScale = Vector3.one * lvalue;

			if (lvalue >= 1f)
			{
				isAnimatingIN = false;
				AnimateOut();
			}
			
			// Time is added after the check, so the first frame scales to 0, and the last grow
			// frame can overshoot 1 slightly before AnimateOut sets the scale back to one.
			passedAnimationTime += Time.deltaTime;
		}
		if (isAnimatingOUT)
		{
			lvalue = passedAnimationTime / animationTime;
			bonus.alpha = 1f -lvalue;
			
			if (lvalue >= 1f)
			{
				isAnimatingOUT = false;
				End();
			}
			
			passedAnimationTime += Time.deltaTime;
		}

	}
	
	private void AnimateOut()
	{
		lvalue = 0f;
		bonus.transform.localScale = Vector3.one;
		passedAnimationTime = 0f;
		isAnimatingOUT = true;
	}
	
	private void End ()
	{
		lvalue = 0f;
		bonus.alpha = 0f;
		bonus.transform.localScale = Vector3.one;
		passedAnimationTime = 0f;
		bonus.transform.gameObject.SetActive(false);
		// Deactivating the object means the next enable runs OnEnable and replays the whole
		// sequence.
		gameObject.SetActive(false);
	}
}
