/*
 * Drives a zig-zagging enemy that drops in, then repeatedly pauses, fires from every turret and
 * slides diagonally down toward the other side. EngageBattle picks a start from side and sets the
 * first leg. The overridden SendInTheUnit sets the move rate, the engine sound and the Moving
 * state. Update then loops through Moving, BreakBeforeShoot and BreakAfterShoot; Shoot fires
 * during the first pause and, through DoneShooting, sets the next leg from the current position.
 * The enemy despawns once it is three screen heights from where it started.
 */
using UnityEngine;

public class Type6EnemyScript : EnemyClassScript {

	public	GameObject[]		myTurret;
	
	private	EnemyBulletScript	myProjectile;
	
	private	bool			isShooting;
	private	bool			shootAgain;
	
	private	float			passedShootingTime;
	
	[SerializeField]
	private	float			shootingInterval	= 0.75f;
	
	/// <summary>
	/// Distance from startPosition, checked on each moving frame against the despawn limit.
	/// </summary>
	private	float			distansFromStart;
	private	float			lerpPartDistans;
	
	private	float			delayTimer;
	
	private	bool			hasArrived;
	
	private	Vector3			startPosition;
	private	Vector3			currentPosition;
	
	/// <summary>
	/// currentSide records which way the last leg went; MoveToShootPosition flips it each time so
	/// the legs alternate.
	/// </summary>
	private	enum	ActiveSide{Left, Center, Right};
	private	ActiveSide		currentSide;
	private	ActiveSide		nextSide;

	private	bool			isLit;
	private	bool			isSmallPause;
	/// <summary>
	/// Seconds for each of the two stops around a volley, so the enemy halts 1.2 s per zig-zag.
	/// </summary>
	private	float			smallPauseTime	= 0.6f;
	private	float			passedSmallPauseTime;
	
	[SerializeField]
	private	UISprite	flareLeft;
	[SerializeField]
	private	UISprite	flareRight;

	[SerializeField]
	private	Color	firePrimaryStartColor;
	[SerializeField]
	private	Color	firePrimaryEndColor;

	[SerializeField]
	private	Renderer	fireRendererLeft;
	[SerializeField]
	private	Renderer	fireRendererRight;

	private	bool	lightIn;
	private	bool	lightOut;
	
	/// <summary>
	/// Seconds for the flares to fade from full back to hidden after a volley.
	/// </summary>
	private	float	litTime		= 0.2f;
	
	private	float	passedLitTime;
	
	/// <summary>
	/// Loop state read by Update: Moving lerps the current leg, then two timed pauses bracket the
	/// volley.
	/// </summary>
	private	enum	Behaviour	{Moving, BreakBeforeShoot, Shoot, BreakAfterShoot};
	private	Behaviour	currentBehaviour;
	
	
	private	void Start()
	{
		// Hides both flares and resets their materials, so they only show after a volley.
		flareLeft.alpha = 0;
		flareRight.alpha = 0;
		
		fireRendererLeft.material.SetColor("_FlareColor", firePrimaryStartColor);
		fireRendererRight.material.SetColor("_FlareColor", firePrimaryStartColor);
	}
	
	public override void EngageBattle()
	{
		if(myRigidbody!= null)
		{
			myRigidbody.isKinematic	= true;
		}
		
		elapsedTime = 0f;
		
		// Start x is picked by side with Random.Range on ints, which excludes the upper bound;
		// Left gives -800 to -301, for example. y is 100 in every case.
		switch(side)
		{
		
		case ForceSide.Left:
			startPos = new Vector3(Random.Range(-800,-300), 100 , 0);
		break;
		
		case ForceSide.Center:
			startPos = new Vector3(Random.Range(-300,300), 100 , 0);
		break;
		
		case ForceSide.Right:
			startPos = new Vector3(Random.Range(300,800), 100 , 0);
		break;
		
		case ForceSide.None:
			startPos = new Vector3(Random.Range(-800,800), 100 , 0);
		break;
		}
		
		
		// The first leg drifts left by a sixth of the screen width, using integer division (1920
		// px gives 320), and down 200 units.
		endPos = new Vector3(startPos.x - Screen.width/6, startPos.y - 200,0);
		
		base.transform.localPosition = startPos;
		
		Vector3	newRot	= new Vector3(0, 0, 180);
		base.transform.localRotation	= Quaternion.Euler(newRot);
		
		// Fixed reference for the despawn distance, since startPos itself is overwritten by every
		// new leg.
		startPosition = base.transform.localPosition;
		
		SendInTheUnit ();
	}
	
	public override	void	SendInTheUnit()
	{
		elapsedTime		= 0;
		
		base.rigidbody.isKinematic = false;
		
		float distance 	= Vector3.Distance(startPos, endPos);
		// Computed once from the first leg. Update uses it as a rate on elapsedTime for every
		// later leg as well.
		duration		= distance/moveSpeed * localSpeedFactor;
		
		// Starting as Left makes the first MoveToShootPosition send the enemy to the right.
		currentSide		= ActiveSide.Left;
		
		b_ingame		= true;
		
		// Pitch varies by up to ±10%, and volume starts silent so that Update can ramp it against
		// originalVolume.
		enemyEngine.pitch = Random.Range(0.9f, 1.1f);
		originalVolume = AudioManagerScript.Instance.soundsVolume;
		enemyEngine.volume = 0;
		enemyEngine.Play();
		
		ScoreManagerScript.Instance.enemiesSpawned++;
		
		currentBehaviour = Behaviour.Moving;
		
	}
	
	private	void	Shoot()
	{
		// Needs more than two pooled bullets to start, then rechecks before each turret, so this
		// method never takes the pool below two. If the pool is short, no new leg is set; the
		// finished leg keeps the enemy at its end point, so after the pauses it returns to
		// BreakBeforeShoot and tries again.
		if(EnemyAmmunitionManager.Instance.enemyBulletsList.Count > 2)
		{
			for(int i = 0; i < myTurret.Length; i++)
			{
				
				if(EnemyAmmunitionManager.Instance.enemyBulletsList.Count > 2)
				{
					myProjectile 					= EnemyAmmunitionManager.Instance.enemyBulletsList[0];
					EnemyAmmunitionManager.Instance.enemyBulletsList.RemoveAt(0);
					// Bullets become children of this enemy, placed at the turret's local position
					// with the turret's world rotation.
					myProjectile.transform.parent	= this.transform;
					myProjectile.transform.localPosition = myTurret[i].transform.localPosition;
					myProjectile.transform.rotation = myTurret[i].transform.rotation;
					myProjectile.FireBullet();
				}
				
			}
			AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireBullet);
			passedLitTime	= 0f;
			isLit			= true;
			// The flares jump to full brightness here, and Update fades them back over litTime.
			flareLeft.alpha = 1;
			flareRight.alpha = 1;
			
			fireRendererLeft.material.SetColor("_FlareColor", firePrimaryEndColor);
			fireRendererRight.material.SetColor("_FlareColor", firePrimaryEndColor);
			
			DoneShooting();
		}
	}
	
	private	void	ShootAgain()
	{
		// Follow-up volley with the same per-turret pool check. The sound, the fade restart and
		// the next leg happen even if no bullet was available.
		for(int i = 0; i < myTurret.Length; i++)
		{
			if(EnemyAmmunitionManager.Instance.enemyBulletsList.Count > 2)
			{
				myProjectile 					= EnemyAmmunitionManager.Instance.enemyBulletsList[0];
				EnemyAmmunitionManager.Instance.enemyBulletsList.RemoveAt(0);
				myProjectile.transform.parent	= this.transform;
				myProjectile.transform.localPosition = myTurret[i].transform.localPosition;
				myProjectile.transform.rotation = myTurret[i].transform.rotation;
				myProjectile.FireBullet();
			}
			
		}
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireBullet);
		passedLitTime	= 0f;
		isLit			= true;
		
		DoneShooting();
	}
	
	private void	MoveToShootPosition()
	{
		// Each new leg starts from the current position and moves a quarter of the screen width
		// sideways, opposite to the last leg, and 20% of the screen height down. On 1920x1080 that
		// is 480 across and 216 down, and resetting elapsedTime restarts the lerp.
		startPos = base.transform.localPosition;
		
		if(currentSide == ActiveSide.Right)
		{
			endPos = new Vector3(startPos.x - (isInFormation ? Screen.width/4 : Screen.width/4), startPos.y - Screen.height*0.2f, 0);
			currentSide = ActiveSide.Left;
		}else{
			endPos = new Vector3(startPos.x + (isInFormation ? Screen.width/4 : Screen.width/4), startPos.y - Screen.height*0.2f, 0);
			currentSide = ActiveSide.Right;
		}
		
		elapsedTime = 0f;
	}
	
	private	void	DoneShooting()
	{
		MoveToShootPosition();
	}
	
	public override	void	Explosion()
	{
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, true);
		// 0 or 1, so each death picks the default scrap or the Type6 scrap with even odds.
		int	random = Random.Range(0,2);
		
		if(random < 1)
		{
			ParticleManager.Instance.GetScrapParticle(transform.position);
		}else{
			ParticleManager.Instance.GetScrapParticle(transform.position, "Type6");
		}
	}
		
	private void Update () 
	{
		// The flare fade runs before the pause check. Past that check, health of 1 or less calls
		// KillMe immediately with no drawn-out sequence.
		if(isLit)
		{
			passedLitTime += Time.deltaTime;
			
			Color newColor	= Color.Lerp(firePrimaryEndColor, firePrimaryStartColor, passedLitTime/litTime);
			
			fireRendererLeft.material.SetColor("_FlareColor", newColor);
			fireRendererRight.material.SetColor("_FlareColor", newColor);
			
			flareLeft.alpha = 1 - passedLitTime/litTime;
			flareRight.alpha = 1 - passedLitTime/litTime;
			
			if(passedLitTime >= litTime)
			{
				
				isLit			= false;
						
				passedLitTime	= 0f;
			}
		}
		
		if(isPaused)
			return;
		
		if(b_ingame && health <= 1)
		{
			b_ingame	= false;
			KillMe();	
		}
		
		if(b_ingame)
		{
			delayTimer += Time.deltaTime;
			
			if(currentBehaviour == Behaviour.Moving)
			{
				elapsedTime = elapsedTime + Time.deltaTime;
			
				currentPosition		= base.transform.localPosition;
			
				distansFromStart	= Vector3.Distance(startPosition, currentPosition);
			
				enemyEngine.volume = Mathf.Clamp(originalVolume * (distansFromStart/2000) * (distansFromStart/2000 * 0.2f), 0, originalVolume);
			
				// Despawn limit of three screen heights from startPosition, for example 3240 units
				// at 1080 px high. The return skips the rest of this frame.
				if(distansFromStart > Screen.height*3)
				{
					b_ingame	= false;
					DeSpawnMe();
					return;
				}
			
				float percentage	= elapsedTime*duration;
			
				// Works out to 1 for any percentage, so x aims one unit past endPos.x.
				float shadowDrop	= 1*percentage + (1-1*percentage);
			
				transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x + shadowDrop*1, percentage), Mathf.Lerp(startPos.y, endPos.y, percentage), 0);
			
				// Lerp clamps at 1, so the enemy holds its end point while the pauses run.
				if(percentage >= 1)
				{
					currentBehaviour = Behaviour.BreakBeforeShoot;
				}
			}
			
			if(currentBehaviour == Behaviour.BreakBeforeShoot)
			{
				passedSmallPauseTime += Time.deltaTime;
				
				// After 0.6 s it fires and switches to BreakAfterShoot in the same step, resetting
				// the pause clock for the second wait.
				if(passedSmallPauseTime >= smallPauseTime)
				{
					currentBehaviour = Behaviour.BreakAfterShoot;
					Shoot();
					passedSmallPauseTime	= 0f;
				}
			}
			
			if(currentBehaviour == Behaviour.BreakAfterShoot)
			{
				passedSmallPauseTime += Time.deltaTime;
				
				// The second pause ends the cycle, resuming Moving on the leg Shoot just set and
				// playing the zig-zag sound.
				if(passedSmallPauseTime >= smallPauseTime)
				{
					currentBehaviour = Behaviour.Moving;
					passedSmallPauseTime	= 0f;
					AudioManagerScript.Instance.PlayEnemySound(EnemySound.ZigZag);
				}
			}
							
			
			// When shootAgain is set, one follow-up volley fires after shootingInterval (0.75 s by
			// default) and the flag clears.
			if(shootAgain)
			{
				passedShootingTime	+= Time.deltaTime;
			
				if(passedShootingTime >= shootingInterval)
				{
					shootAgain			= false;
					passedShootingTime	= 0;
					ShootAgain();
				}
			}
			
			// Volume by height: f = |y|/1100 and volume = original*(1-f)*2f. It is zero at y 0 and
			// reaches half the original at |y| 550, while y -275 gives 0.375 of the original. This
			// replaces the volume set in the Moving branch.
			float	percentageFromExit	= Mathf.Abs(base.transform.localPosition.y/1100f);
			
			enemyEngine.volume = originalVolume * ( (1 - percentageFromExit) * (percentageFromExit*2));
			
			
		}
		
		// Disengaging lerps between the disengage points with the same rate and despawns on
		// arrival.
		if(isDisEngaging)
		{
			elapsedTime = elapsedTime + Time.deltaTime;
			
			float percentage	= elapsedTime*duration;
			
			transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, percentage), Mathf.Lerp(startDisengagePos.y, endDisengagePos.y, percentage), 0);
		
			if(percentage >= 1)
			{
				isDisEngaging = false;
				DeSpawnMe();
			}
		}
	}
	
	
}
