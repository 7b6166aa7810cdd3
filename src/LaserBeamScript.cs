/*
 * Runs a charged laser for the parent Type8EnemyScript. EmitLaser starts a 2 second charge while a
 * flare fades between two colors, and then Emit shows the beam, enables its collider and switches
 * to the firing sound. A player entering the live beam takes one hit and starts a drain that
 * damages them again every 0.1 seconds until they leave the collider. StopEmitLaser cancels
 * everything and hides the beam. Pause events from MainManagerScript freeze Update and pause or
 * resume the charge animation.
 */
using UnityEngine;

public class LaserBeamScript : MonoBehaviour
{

	[SerializeField]
	private GameObject laserBeam;
	[SerializeField]
	private Renderer flare;
	[SerializeField]
	private Color startColor;
	[SerializeField]
	private Color endColor;
	private float flickerFlare;
	[SerializeField]
	private BoxCollider laserCollider;
	private bool drainOverTime;
	private float passedDrainTime;
	private bool isActive;
	public float coolDownAfterHitTimer = 1f;
	private bool canDamage;
	private bool coolDown;
	public bool isBlinking;
	private float blinkingLerp;
	public float biggestFloat;
	public float smallestFloat;
	public float passedCoolDownTime;
	private Type8EnemyScript typeParent;
	private bool isGamePaused;
	[SerializeField]
	private UISprite chargeSpriteAnimation;
	[SerializeField]
	private UISpriteAnimation realAnimation;
	[SerializeField]
	private Renderer chargeFlareRenderer;
	[SerializeField]
	private Color startChargeFlareColor;
	[SerializeField]
	private Color endChargeFlareColor;
	

	void Awake()
	{
		//default sets
		typeParent = transform.GetComponentInParent<Type8EnemyScript>();
		isActive = false;
		canDamage = false;
		drainOverTime = false;

		chargeFlareRenderer.material.SetColor("_FlareColor", startChargeFlareColor);

		// Starting hidden means the beam only appears after a full charge has completed.
		SetInActive();

	}

	void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
	}

	void HandleChangePauseState (bool isPaused)
	{
		isGamePaused = isPaused;

		if(isPaused)
		{
			realAnimation.Pause();
		}

		if(!isPaused)
		{
			realAnimation.Play();
		}

	}

	void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}

	public void SetInActive()
	{

		flare.material.SetColor("_FlareColor", startColor);

		laserBeam.SetActive(false);
		laserCollider.enabled = false;
		drainOverTime = false;

	}

	public void EmitLaser()
	{
		BlinkBeforeEmitting();

	}

	public void StopEmitLaser()
	{
		isActive = false;
		isBlinking = false;
		chargeSpriteAnimation.gameObject.SetActive(false);
		SetInActive();
	}

	void BlinkBeforeEmitting()
	{

		AudioManagerScript.Instance.PlayLaserSound(typeParent, EnemySound.FireLaserWarmUp);

		chargeSpriteAnimation.gameObject.SetActive(true);
		chargeFlareRenderer.material.SetColor("_FlareColor", startChargeFlareColor);

		isActive = true;
		blinkingLerp = 0;
		isBlinking = true;
		canDamage = false;
	}

	void BlinkAfterEmitting()
	{

	}

	void Emit()
	{

		laserBeam.SetActive(true);
		laserCollider.enabled = true;
		AudioManagerScript.Instance.StopLaserSound(typeParent.myLaserSpeaker);
		AudioManagerScript.Instance.PlayLaserSound(typeParent, EnemySound.FireLaser);
		flare.material.SetColor("_FlareColor", endColor);
		blinkingLerp = 0;
		isActive = true;
		canDamage = true;
		coolDown = false;

	}

	void HitPlayer()
	{
		PlayerScript.Instance.TakeLaserDamage();
	}

	void DrainPlayer()
	{
		PlayerScript.Instance.TakeLaserDrainDamage();
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.name == "Player")
		{

			if(isActive && canDamage)
			{
				// Resetting the drain timer here puts the first drain tick 0.1 seconds after
				// entry.
				passedDrainTime = 0;
				coolDown = true;

				// A second entry while a drain is running deals no extra direct hit; OnTriggerExit
				// clears the flag, so the next entry after leaving hits again.
				if(drainOverTime)
					return;

				HitPlayer();
				drainOverTime = true;

			}

		}
	}

	void OnTriggerExit(Collider coll)
	{
		if(coll.name == "Player")
		{
			if(drainOverTime)
				drainOverTime = false;
		}
	}

	void Update()
	{

		if(isGamePaused)
			return;

		if(isActive)
		{


			if(isBlinking)
			{
				blinkingLerp += Time.deltaTime;

				// After 2 seconds the charge visuals are reset and the beam fires; the return
				// skips the cool-down and drain checks for this frame.
				if(blinkingLerp >= 2)
				{
					chargeFlareRenderer.material.SetColor("_FlareColor", startChargeFlareColor);
					realAnimation.ResetToBeginning();
					chargeSpriteAnimation.gameObject.SetActive(false);

					isBlinking = false;
					Emit();
					return;
				}

				// Example: 1 second into the charge gives lerpvalue 0.5, halfway between the two
				// charge colors.
				float lerpvalue = blinkingLerp / 2;
				Color lerpColor = Color.Lerp(startChargeFlareColor, endChargeFlareColor, lerpvalue);
				chargeFlareRenderer.material.SetColor("_FlareColor", lerpColor);

			}

			if(coolDown)
			{

				passedCoolDownTime += Time.deltaTime;

				// passedCoolDownTime is cleared only here, so a cool-down cut off by StopEmitLaser
				// keeps its elapsed time for the next run.
				if(passedCoolDownTime >= coolDownAfterHitTimer)
				{
					passedCoolDownTime = 0;
					coolDown = false;
					canDamage = true;
				}
			}


			if(drainOverTime && canDamage)
			{

				passedDrainTime += Time.deltaTime;

				// With this threshold a player staying in the beam is drained about ten times per
				// second.
				if(passedDrainTime >= .1f)
				{
					passedDrainTime = 0;
					DrainPlayer();
				}

			}

		}

	}

}
