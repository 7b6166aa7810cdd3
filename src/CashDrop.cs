using UnityEngine;

/// <summary>
/// A falling coin. After timeBeforeBlink it blinks until lifeTime runs out. It is destroyed below
/// -800, at the end of its life, or after the pickup effect, which awards 100 score.
/// </summary>
public class CashDrop : MonoBehaviour {

	/// <summary>
	/// Checks if the coin is taken or not
	/// </summary>
	private bool taken = false;

	/// <summary>
	/// The effect duration.
	/// </summary>
	private float effectDuration = 0.12f;
	
	private bool animateKill = false;

	private bool isGamePaused = false;

	private bool isScalingUp = false;
	private bool isScalingDown = false;

	private float passedEffectTime = 0f;
	private float lerpValue = 0f;
	
	/// <summary>
	/// The life time of the prefab
	/// </summary>
	[SerializeField]
	private float lifeTime = 5f;

	/// <summary>
	/// The move speed.
	/// </summary>
	[SerializeField]
	private float moveSpeed;
	
	/// <summary>
	/// Sets the floats up for the blink. To actually trigger, set to true
	/// </summary>
	private bool isFading = false;
	
	/// <summary>
	/// Takes the current state of the blink. On is basic color, 
	/// </summary>
	private bool on = false;
	
	/// <summary>
	/// A time stamp for the blinking effect. Lower is faster
	/// </summary>
	[SerializeField]
	private float blinkInterval = 2f;
	
	[SerializeField]
	private float timeOff = 0.2f;
	
	/// <summary>
	/// Should the prefab wait some time before blinking kicks in
	/// </summary>
	[SerializeField]
	private float timeBeforeBlink = 2f;

	/// <summary>
	/// Is it the first iteration? 
	/// </summary>
	private bool isBeforeBlink = false;
	
	/// <summary>
	/// Keeps track of the passed time for the blinking effect
	/// </summary>
	private float passedBlinkTime = 0f;

	/// <summary>
	/// Keeps track of the passed time for the entire effect
	/// </summary>
	private float passedLifeTime = 0f;

	/// <summary>
	/// Keeps track of the passed time before the blinking starts
	/// </summary>
	private float passedTimeBeforeBlink = 0f;

	/// <summary>
	/// The start color.
	/// </summary>
	[SerializeField]
	private Color flareStartColor;

	/// <summary>
	/// The end color.
	/// </summary>
	[SerializeField]
	private Color flareEndColor;

	/// <summary>
	/// The blending color.
	/// </summary>
	private Color blendColor;
	
	/// <summary>
	/// The coin renderer.
	/// </summary>
	[SerializeField]
	private Renderer coinRenderer;

	/// <summary>
	/// The flare renderer.
	/// </summary>
	[SerializeField]
	private Renderer flareRenderer;

	/// <summary>
	/// The lerp value for the lifeTime.
	/// </summary>
	private float lifeTimeLerp = 0f;
	
	/// <summary>
	/// Sets the default variables
	/// </summary>
	void OnEnable() 
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;

		// The flare and alpha are reset on every enable, not only the first.
		flareRenderer.material.SetColor("_FlareColor", flareStartColor);
		coinRenderer.material.SetFloat("_Alpha", 1f);

		passedTimeBeforeBlink = 0f;

		isBeforeBlink = true;
	}

	void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}

	private void HandleChangePauseState (bool isPaused)
	{
		isGamePaused = isPaused;
	}
	
	/// <summary>
	/// Checks for collision. If the player collides, increase the drop counter and score
	/// </summary>
	void OnTriggerEnter(Collider coll) 
	{		
		// The name must match exactly. taken stops a second contact from counting the coin again.
		if (coll.gameObject.name == "Player" && !taken) 
		{
			// Stopping the blink, and the wait before it, keeps it from overwriting alpha and flare
			// colour during the pickup effect.
			isFading = false;
			isBeforeBlink = false;
			taken = true;

			ScoreManagerScript.Instance.currentDropsCollected++;
			SteamManager.Instance.CoinsCollected++;
			
			PlayEffect();
		}
	}

	/// <summary>
	/// Triggers the effect based on various changes
	/// </summary>
	private void PlayEffect() 
	{
		AudioManagerScript.Instance.PlayCashSound();

		coinRenderer.material.SetFloat("_Alpha", 1f);
		flareRenderer.material.SetColor("_FlareColor", flareEndColor);

		isScalingUp = true;
		lerpValue = 0f;
		passedEffectTime = 0f;
		
		animateKill = true;
	}

	/// <summary>
	/// Kills the game object
	/// </summary>
	private void KillMe()
	{
		Destroy(gameObject);
	}

	void Update ()
	{
		// The pickup effect runs before the pause check, so it finishes even while paused.
		if (animateKill)
		{
			// It is scaling up
			if (isScalingUp)
			{
				passedEffectTime += Time.deltaTime;

				lerpValue = (passedEffectTime / effectDuration); 
				
				// Scale grows from 1 to 3.5 over 0.12 s. The last frame may overshoot slightly.
				transform.localScale = Vector3.one + new Vector3
					(
						2.5f * lerpValue, 
						2.5f * lerpValue, 
						2.5f * lerpValue
						);
				
				if (lerpValue >= 1)
				{
					passedEffectTime = 0;
					isScalingUp = false;
					isScalingDown = true;
				}
			}
			
			// It is scaling down
			if (isScalingDown) 
			{
				passedEffectTime += Time.deltaTime;

				lerpValue = (passedEffectTime / effectDuration); 
				
				// The shrink starts at 2.5, not 3.5, so the scale jumps down once before falling
				// to 0.
				transform.localScale = Vector3.one 
					* 2.5f
					* (1f - lerpValue);
					
				
				if (lerpValue >= 1)
				{
					// Here the effect is totally done. This is the right place to add more score 
					// and score animation
					isScalingDown = true;
					// Destroy takes effect after this frame, so the rest of Update still runs
					// once.
					GameScript.Instance.AddScore(100);
					KillMe();
				}
			}
		}

		// Is the game paused
		if (isGamePaused || MainManagerScript.Instance.isGamePaused)
		{
			return;
		}

		// Decreses the position in y axis
		transform.localPosition += new Vector3
			(
				0, 
				Time.deltaTime * (-moveSpeed), 
				0
				);
		
		// Is it out of bounds?
		if (transform.localPosition.y < -800) 
		{
			KillMe();
		}
		
		if (isBeforeBlink) 
		{
			passedTimeBeforeBlink += Time.deltaTime;
			
			// Enough time passed
			if (passedTimeBeforeBlink >= timeBeforeBlink) 
			{
				// Okay that's enough
				isBeforeBlink = false;
				on = true;
				isFading = true;
				flareRenderer.material.SetColor("_FlareColor", flareStartColor);
				// The frame that starts blinking skips the lifetime count.
				return;
			}
		}
		
		// Lifetime counts from spawn, including the wait. With lifeTime 5 and timeBeforeBlink 2,
		// the coin blinks for about 3 s.
		passedLifeTime += Time.deltaTime;
		
		if (isFading) 
		{
			passedBlinkTime += Time.deltaTime;
			lifeTimeLerp = (passedLifeTime / lifeTime); 
			
			// The visible phase lasts blinkInterval and the hidden phase lasts timeOff.
			if (on) {
				coinRenderer.material.SetFloat("_Alpha", 1f);
				flareRenderer.material.SetColor("_FlareColor", flareStartColor);
				
				// Time to swith
				if (passedBlinkTime >= blinkInterval) {
					passedBlinkTime = 0;
					on = !on;
				}
			} else {
				coinRenderer.material.SetFloat("_Alpha", 0f);
				flareRenderer.material.SetColor("_FlareColor", flareEndColor);
				
				// Time to swith
				if (passedBlinkTime >= timeOff) {
					passedBlinkTime = 0;
					on = !on;
				}
			}
		}
		
		// lifeTimeLerp stays 0 until blinking starts, and it stops updating after pickup.
		if (lifeTimeLerp >= 1) {
			KillMe();
		}
	}
}
