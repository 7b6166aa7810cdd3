/*
 * Slides a screen between off-screen and its local origin over `duration` seconds while fading
 * `dimsprite`, and notifies `NavigationManagerScript` when each slide finishes. `animateIN` and
 * `animateOUT` only set up the start and end points, reset `elapsedTime` and arm `isActive`. The
 * per-frame `Update` then moves the transform and alpha. When `Update` reaches completion it snaps
 * the final position and sets the resting state. It then calls `DoneAnimatingIn` or
 * `DoneAnimatingOut`, which subclasses may override.
 */
using UnityEngine;

public enum AnimateScreenSide
{
    Bottom,
    Left,
    Right,
    Top
}

public class ScreenClassScript : MonoBehaviour
{
	/// <summary>
	/// `Update` acts only in `AnimatingIN` and `AnimatingOUT`; `Active` and `InActive` are resting
	/// states set when a slide completes.
	/// </summary>
	public enum animateState
	{
		InActive,
		AnimatingIN,
		Active,
		AnimatingOUT,
	}

	public AnimateScreenSide animateInFromSide;
	[HideInInspector]
	public AnimateScreenSide animateOutToSide;
	public float duration = 1.0f;
	/// <summary>
	/// Gates all work in `Update`; `animateIN` and `animateOUT` set it, and completing a slide
	/// clears it.
	/// </summary>
	private bool isActive;

	public float elapsedTime;
	public animateState currentState;

	public UISprite dimsprite;

	public Transform myView;

	private Vector3 animatePositionStart;
	private Vector3 animatePositionEnd;

	/// <summary>
	/// Activates the view and places it 1.5 screen sizes off the chosen side, so a Left entry on a
	/// 1920-wide screen starts at x = -2880 and ends at the origin. The dim sprite starts at alpha
	/// 0.
	/// </summary>
	public virtual void animateIN()
	{
		myView.gameObject.SetActive(true);

		this.dimsprite.enabled = true;
		this.dimsprite.alpha = 0.0f;

		this.elapsedTime = 0.0f;

		switch(animateInFromSide)
		{
			case (AnimateScreenSide.Bottom):
				animatePositionStart = new Vector3(0, - Screen.height * 1.5f, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
			case (AnimateScreenSide.Left):
				animatePositionStart = new Vector3( - Screen.width * 1.5f, 0, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
			case (AnimateScreenSide.Right):
				animatePositionStart = new Vector3( Screen.width * 1.5f, 0, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
			case (AnimateScreenSide.Top):
				animatePositionStart = new Vector3(0, Screen.height * 1.5f, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
		}

		animatePositionEnd = new Vector3(0,0,0);

		this.currentState = animateState.AnimatingIN;

		this.isActive = true;
	}

	public virtual void DoneAnimatingIn()
	{
		NavigationManagerScript.Instance.ScreenIn();
	}

	protected virtual void OnChangeLanguage()
	{
		Debug.LogWarning("You are using the empty virtual method for OnChangeLanguage on " + name);
	}

	/// <summary>
	/// Moves this screen away opposite to where the next screen enters, from the origin, with the
	/// dim sprite fading from 1. For example, if the next screen comes from Right, this one ends at
	/// x = -1.5 × width.
	/// </summary>
	public void animateOUT(AnimateScreenSide nextScreenInFrom)
	{
		this.dimsprite.enabled = true;
		this.dimsprite.alpha = 1f;

		this.elapsedTime = 0.0f;

		animatePositionStart = Vector3.zero;

		switch(nextScreenInFrom)
		{
			case (AnimateScreenSide.Bottom):
				animatePositionEnd = new Vector3(0, Screen.height * 1.5f, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
			case (AnimateScreenSide.Left):
				animatePositionEnd = new Vector3( Screen.width * 1.5f, 0, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
			case (AnimateScreenSide.Right):
				animatePositionEnd = new Vector3( - Screen.width * 1.5f, 0, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
			case (AnimateScreenSide.Top):
				animatePositionEnd = new Vector3(0, - Screen.height * 1.5f, 0);
				this.gameObject.transform.localPosition = animatePositionStart;
				break;
		}

		this.currentState = animateState.AnimatingOUT;

		this.isActive = true;

	}

	public virtual void DoneAnimatingOut()
	{
		NavigationManagerScript.Instance.ScreenOut();
	}

	public virtual void Update ()
	{
		if (this.isActive)
		{
			// With `duration` 1 and `elapsedTime` 0.25, the screen is a quarter of the way there.
			// Mathf.Lerp clamps t to [0,1], so an overshoot on the last frame does not move past
			// the end point.
			float completion = this.elapsedTime / this.duration;

			switch (this.currentState)
			{
			case animateState.AnimatingIN:

				// `elapsedTime` is reset by `animateIN` and increased only after this switch, so
				// it is exactly 0 on the first in-frame alone and the labels refresh once per
				// entry.
				if(this.elapsedTime == 0)
				{
					OnChangeLanguage();
				}

				this.gameObject.transform.localPosition =
					new Vector3(Mathf.Lerp(animatePositionStart.x, animatePositionEnd.x, completion),
				            Mathf.Lerp(animatePositionStart.y, animatePositionEnd.y, completion),
				            0);
				this.dimsprite.alpha = completion;

				if (completion >= 1)
				{
					this.isActive = false;

					this.dimsprite.alpha = 1;
					this.dimsprite.enabled = false;

					// Snaps exactly to the origin so accumulated frame steps leave no offset.
					this.gameObject.transform.localPosition = Vector3.zero;

					currentState = animateState.Active;

					DoneAnimatingIn();
				}

				break;
			case animateState.AnimatingOUT:

				this.gameObject.transform.localPosition =
					new Vector3(Mathf.Lerp(animatePositionStart.x, animatePositionEnd.x, completion),
				            Mathf.Lerp(animatePositionStart.y, animatePositionEnd.y, completion),
				            0);
				this.dimsprite.alpha = 1.0f - completion;

				if (completion >= 1)
				{
					this.isActive = false;
					this.dimsprite.alpha = 0;

					this.dimsprite.enabled = false;

					// After leaving, the screen is parked below the view regardless of which side
					// it exited.
					this.gameObject.transform.localPosition = new Vector3(0,-(Screen.height * 1.5f), 0);

					currentState = animateState.InActive;

					DoneAnimatingOut();

					// Hidden only after `DoneAnimatingOut` has notified the navigation manager.
					myView.gameObject.SetActive(false);

				}

				break;
			}

			this.elapsedTime += Time.deltaTime;
		}
	}
}
