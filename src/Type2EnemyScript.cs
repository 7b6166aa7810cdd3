/*
 * Drives an enemy that swoops in on a curved entry, fires one bullet, climbs briefly, then dives
 * off the bottom of the play area. EngageBattle or EngageInFormation set the fly-in and dive
 * endpoints, then SendInTheUnit arms the flags that Update reads each frame. Update runs one phase
 * at a time: fly-in, a 0.1 s pause that ends in Shoot, a 2 s climb, then an accelerating dive that
 * despawns the unit. Shoot also starts a short muzzle flash, which Update fades in and out
 * separately from the movement phases.
 */
using UnityEngine;

public class Type2EnemyScript : EnemyClassScript {

	[SerializeField] private UISprite flare;
	[SerializeField] private Color firePrimaryStartColor;
	[SerializeField] private Color firePrimaryEndColor;
	[SerializeField] private Renderer fireRenderer;

	public GameObject myTurret;
	[SerializeField]
	private float shootingInterval = 1f;
	[HideInInspector]
	public Vector3 flyInStartPos;
	[HideInInspector]
	public Vector3 flyInEndPos;

	private float endRotation = 180f;
	private float currentRotation;
	private float startRotation;
	private float flyInSpeed = 2f;
	private float smallPauseTime = 0.1f;
	private float bigPauseTime = 2f;
	private float shakeStart = 0.1f;
	private float shakeEnd = 0.5f;
	private float delayFirstShoot;
	private float passedSmallPauseTime;
	private float bigPausePassedTime;
	private bool flyingIn;
	private bool isShooting;
	private bool gameBehave;
	private bool smallPause;
	private bool bigPause;
	/// <summary>
	/// Length in seconds of each half of the muzzle flash (fade-in, then fade-out), so a whole
	/// flash lasts about 0.12 s.
	/// </summary>
	private float litTime = 0.06f;
	private bool lightIn;
	private bool lightOut;
	private float passedLitTime;
	private bool isLit;
	private float passedShootingTime;
	private EnemyBulletScript myProjectile;

	void Start() {
		// Puts the flare material at its resting colour, so the first flash starts from the same
		// colour it later fades back to.
		fireRenderer.material.SetColor("_FlareColor", firePrimaryStartColor);
	}

	public override void EngageBattle() {

		if(myRigidbody != null) {
			myRigidbody.isKinematic = false;
		}

		elapsedTime = 0f;

		switch(side) {
			case ForceSide.Left:
				flyInStartPos = new Vector3(Random.Range(-900f, -500f), 100f, 0);
				break;
			case ForceSide.Center:
				flyInStartPos = new Vector3(Random.Range(-300, 300), 100f, 0);
				break;
			case ForceSide.Right:
				flyInStartPos = new Vector3(Random.Range(500f, 900f), 100f, 0);
				break;
			case ForceSide.None:
				flyInStartPos = new Vector3(Random.Range(-900, 900), 100f, 0);
				break;
		}

		Vector3 rot = new Vector3(0, 0, 180);
		transform.localRotation = Quaternion.Euler(rot);

		// The fly-in ends 100 units closer to the centre and at y = -200: a start at x = 700 ends
		// at (600, -200), and a start at x = -400 ends at (-300, -200).
		flyInEndPos = new Vector3(flyInStartPos.x + ((flyInStartPos.x > 0) ? -100 : 100), -200f, 0);

		// The dive begins where the fly-in ends, and endPos drops straight down to three times the
		// parent's height below zero.
		startPos = flyInEndPos;

		endPos = new Vector3(startPos.x, -transform.parent.localPosition.y * 3, 0f);

		// Right-side starts tilt to 130 degrees and the others to 210, and both turn to 180 during
		// the fly-in.
		startRotation = (flyInStartPos.x > 0) ? 130f : 210;
		endRotation = 180f;

		SendInTheUnit();

	}

	public override void EngageInFormation(Vector3 startPosIN, Vector3 endPosIN, Vector3 myRotation) {

		// In the GameOver or Slutspel state no new entry starts, and the unit is sent off with
		// DisEngageBattle instead.
		if(MainManagerScript.Instance.currentGameState != gameState.GameOver &&
		   MainManagerScript.Instance.currentGameState != gameState.Slutspel) {
			if(myRigidbody != null) {
				myRigidbody.isKinematic = false;
			}

			// Reparenting comes before endPos is computed, so the dive depth is taken from the
			// handler's height.
			transform.parent = EnemyHandlerScript.instance.transform;

			if(side == ForceSide.Center || side == ForceSide.None) {
				flyInStartPos = startPosIN;
				flyInEndPos = new Vector3(flyInStartPos.x + 100, -200f, 0);
				startRotation = 210;
			}
			if(side == ForceSide.Left) {
				flyInStartPos = startPosIN;
				flyInEndPos = new Vector3(flyInStartPos.x + 100, -200f, 0);
				startRotation = 210;
			}
			if(side == ForceSide.Right) {
				flyInStartPos = startPosIN;
				flyInEndPos = new Vector3(flyInStartPos.x - 100, -200f, 0);
				startRotation = 130f;
			}

			startPos = flyInEndPos;

			endPos = new Vector3(startPos.x, -transform.parent.localPosition.y * 3f, 0f);
			endRotation = 180f;

			transform.localPosition = flyInStartPos;

			Vector3 rot = new Vector3(0, 0, 180);
			transform.localRotation = Quaternion.Euler(rot);

			elapsedTime = 0f;
			SendInTheUnit();
		} else {
			DisEngageBattle();
		}

	}

	public override void SendInTheUnit() {

		this.rigidbody.isKinematic = false;

		float tempDist = Vector3.Distance(flyInStartPos, flyInEndPos);
		// duration is a rate, the fraction of the path covered per second, because Update
		// multiplies it by elapsed time. The fly-in path is about 316 units long (100 across, 300
		// down), so a speed product of 300 gives 300 * 2 / 316 ≈ 1.9, and the fly-in finishes in
		// roughly half a second.
		duration = moveSpeed * localSpeedFactor * flyInSpeed / tempDist;

		b_ingame = true;
		flyingIn = true;
		gameBehave = false;
		enemyEngine.pitch = Random.Range(0.9f, 1.1f);
		originalVolume = AudioManagerScript.Instance.soundsVolume;
		// The engine starts silent, and the dive phase in Update raises and lowers its volume.
		enemyEngine.volume = 0f;
		enemyEngine.Play();

		ScoreManagerScript.Instance.enemiesSpawned++;
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.Thruster);
	}

	private void Shoot() {
		// A bullet is taken only while the pool holds more than two; otherwise both the shot and
		// its flash are skipped.
		if(EnemyAmmunitionManager.Instance.enemyBulletsList.Count > 2) {
			myProjectile = EnemyAmmunitionManager.Instance.enemyBulletsList[0];
			EnemyAmmunitionManager.Instance.enemyBulletsList.RemoveAt(0);
			// The bullet is parented to this enemy and placed at the turret's local offset with
			// the turret's world rotation before FireBullet is called.
			myProjectile.transform.parent = transform;
			myProjectile.transform.localPosition = myTurret.transform.localPosition;
			myProjectile.transform.rotation = myTurret.transform.rotation;
			myProjectile.FireBullet();
			AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireBullet);

			// Light
			passedLitTime = 0f;
			lightIn = true;
			isLit = true;
		}
	}
	private void UpdateFireLight()
	{
	}
	public override void Explosion()
	{
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, true);
		// The integer overload excludes the upper bound, so this yields 0 or 1. That gives an even
		// split between generic scrap and Type2 scrap with a crash sound.
		int scrapRandomPicker = Random.Range(0, 2);
		if (scrapRandomPicker < 1)
		{
			ParticleManager.Instance.GetScrapParticle(transform.position);
		}
		else
		{
			ParticleManager.Instance.GetScrapParticle(transform.position, "Type2");
			AudioManagerScript.Instance.PlayEnemySound(EnemySound.Type2Crash);
		}
		
	}

	void Update() {

		// The flash runs before the pause check, so it finishes even while the game is paused.
		// Each half lerps the colour and the flare alpha over litTime, and the frame on which a
		// half ends returns early, skipping movement for that one frame.
		if (isLit)
		{
			if (lightIn)
			{
				passedLitTime += Time.deltaTime;
				float lerpValue = passedLitTime / litTime;
				Color newColor = Color.Lerp(firePrimaryStartColor, firePrimaryEndColor, lerpValue);
				fireRenderer.material.SetColor("_FlareColor", newColor);
				flare.alpha = lerpValue;
				if (passedLitTime >= litTime)
				{
					lightIn = false;
					lightOut = true;
					passedLitTime = 0f;
					return;
				}
			}

			if (lightOut)
			{
				passedLitTime += Time.deltaTime;
				float lerpValue = passedLitTime / litTime;
				Color newColor = Color.Lerp(firePrimaryEndColor, firePrimaryStartColor, lerpValue);
				fireRenderer.material.SetColor("_FlareColor", newColor);
				flare.alpha = 1f - lerpValue;
				if (passedLitTime >= litTime)
				{
					isLit = false;
					lightOut = false;
					passedLitTime = 0f;
					return;
				}
			}
		}

		if(isPaused) {
			return;
		}

		// SOrt out health and position if these change, as they will sometimes
		if(b_ingame && health <= 1) {
			b_ingame = false;
			KillMe();
		}

		if(b_ingame) {

			if(flyingIn) {
				elapsedTime += Time.deltaTime;
				// perc reaches 1 after 1 / duration seconds.
				float perc = elapsedTime * duration;

				transform.localPosition = new Vector3(Mathf.Lerp(flyInStartPos.x, flyInEndPos.x, perc),
				                                      Mathf.Lerp(flyInStartPos.y, flyInEndPos.y, perc),
				                                      0);

				currentRotation = Mathf.Lerp(startRotation, endRotation, perc);
				transform.rotation = Quaternion.Euler(0, 0, currentRotation);
				if(perc >= 1) {
					flyingIn = false;
					// Switches duration to the dive's rate, without the fly-in speed multiplier,
					// and starts the 0.1 s pause before the shot.
					float tempDist = Vector3.Distance(startPos, endPos);
					duration = moveSpeed * localSpeedFactor / tempDist;
					elapsedTime = 0f;
					smallPause = true;
					passedSmallPauseTime = 0f;
					bigPausePassedTime = 0f;
					gameBehave = true;
				}
			}


			if(gameBehave) {

				if(smallPause) {
					passedSmallPauseTime += Time.deltaTime;
					if(passedSmallPauseTime >= smallPauseTime) {
						smallPause = false;
						bigPause = true;

						Shoot();
					}
					// Movement is held while the short pause counts down.
					return;
				} else if(bigPause) {
					bigPausePassedTime += Time.deltaTime;
					if(bigPausePassedTime < bigPauseTime) {
						float climbProgress = bigPausePassedTime / bigPauseTime;
						// During the 2 s pause the unit rises 100 units above startPos. At the
						// end, startPos.y takes the height reached, so the dive starts there
						// without a jump.
						transform.localPosition = new Vector3(startPos.x, Mathf.Lerp(startPos.y, startPos.y + 100, climbProgress), 0);
						return;
					} else if(bigPausePassedTime >= bigPauseTime) {
						startPos.y = transform.localPosition.y;
						bigPause = false;
						AudioManagerScript.Instance.PlayEnemySound(EnemySound.Thruster);
					}
				}

				elapsedTime += Time.deltaTime;
				// Adding 5% of the running total on each frame makes elapsed time grow faster than
				// real time, so the dive accelerates. At 60 fps the first frame gives 0.0167 *
				// 1.05 ≈ 0.0175.
				elapsedTime += elapsedTime * 0.05f;
				float myPerc = elapsedTime * duration;
				// A sway of up to 5 units is added to both ends, so it shifts the whole lerp
				// sideways.
				float sinAdd = 5 * Mathf.Sin(Time.time);
				// The volume envelope (1 - p) * 2p is zero at both ends and peaks at half the base
				// volume when p = 0.5.
				enemyEngine.volume = originalVolume * (1f - myPerc) * (myPerc * 2f);
				transform.localPosition = new Vector3(Mathf.Lerp(startPos.x + sinAdd, endPos.x + sinAdd, myPerc),
				                                      Mathf.Lerp(startPos.y, endPos.y, myPerc),
				                                      0);
				if(myPerc >= 1) {
					b_ingame = false;
					DeSpawnMe();
				}
			}
		}

		// The disengage path reuses elapsedTime and whatever duration rate is current.
		if(isDisEngaging) {
			elapsedTime += Time.deltaTime;
			float myPerc = elapsedTime * duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, myPerc),
			                                      Mathf.Lerp(startDisengagePos.y, endDisengagePos.y, myPerc),
			                                      0);
			if(myPerc >= 1) {
				isDisEngaging = false;
				DeSpawnMe();
			}
		}
	}



}
