/*
 * Drives a heavier enemy that makes one straight pass across the play area, fires a repeating
 * three-step volley cycle, and dies through a shrinking, multi-explosion sequence. EngageBattle
 * uses side to pick the start and end points, the sprite and the thruster layout, then hands off
 * to SendInTheUnit. Update then advances the pass each frame by the fraction elapsedTime*duration
 * and despawns the enemy at 1. Every shootingInterval, Shoot dispatches on currentShot, and each
 * shot method fires and then moves currentShot to the next step. Row volleys set topRow, lightIn
 * and isLit, so Update fades the matching thruster flares in and back out.
 */
using UnityEngine;

public class Type5EnemyScript : EnemyClassScript {
	
	/// <summary>
	/// Local positions for the parents of the four thruster flares, one set per heading. The first
	/// word is the corner and the second is the pass direction (left, center or right) that the
	/// SetThrusterPositions methods apply.
	/// </summary>
	[SerializeField]
	private Vector3	bottomLeftLeft;
	[SerializeField]
	private Vector3	bottomLeftCenter;
	[SerializeField]
	private Vector3	bottomLeftRight;
	
	[SerializeField]
	private Vector3	bottomRightLeft;
	[SerializeField]
	private Vector3	bottomRightCenter;
	[SerializeField]
	private Vector3	bottomRightRight;
	
	[SerializeField]
	private Vector3	topLeftLeft;
	[SerializeField]
	private Vector3	topLeftCenter;
	[SerializeField]
	private Vector3	topLeftRight;
	
	[SerializeField]
	private Vector3	topRightLeft;
	[SerializeField]
	private Vector3	topRightCenter;
	[SerializeField]
	private Vector3	topRightRight;
	
	
	/// <summary>
	/// Seconds between shots. With three steps in the cycle, the default of 2 means each volley
	/// type repeats every 6 seconds.
	/// </summary>
	[SerializeField]
	private	float shootingInterval = 2;

	[SerializeField]
	private GameObject[]	topTurrets;
	[SerializeField]
	private	GameObject[]	bottomTurrets;

	[SerializeField]
	private	GameObject		myMissleTurret;

	/// <summary>
	/// Hold the pooled bullet or missile being fired; they are overwritten on every shot.
	/// </summary>
	private	EnemyBulletScript	myProjectile;
	private	EnemyMissleScript	myMissle;
	
	private	bool			isShooting;	
	private	float			passedShootingTime;

	[SerializeField]
	private	UISprite	mySprite;

	/// <summary>
	/// currentShot is the position in the repeating FirstRow, SecondRow, Missile cycle, and Start
	/// begins it at FirstRow.
	/// </summary>
	private	enum	shootType {FirstRow, SecondRow, Missile};
	private	shootType	currentShot;
	
	
	
	[SerializeField]
	private	UISprite	flareLeftTop;
	[SerializeField]
	private	UISprite	flareRightTop;
	[SerializeField]
	private	UISprite	flareLeftBottom;
	[SerializeField]
	private	UISprite	flareRightBottom;

	[SerializeField]
	private	Color	firePrimaryStartColor;
	[SerializeField]
	private	Color	firePrimaryEndColor;

	[SerializeField]
	private	Renderer	fireRendererLeftTop;
	[SerializeField]
	private	Renderer	fireRendererRightTop;
	[SerializeField]
	private	Renderer	fireRendererLeftBottom;
	[SerializeField]
	private	Renderer	fireRendererRightBottom;

	/// <summary>
	/// Flare animation state: lightIn fades from the start color to the end color, lightOut fades
	/// back, and topRow picks which pair of flares Update drives.
	/// </summary>
	private	bool	lightIn;
	private	bool	lightOut;
	
	private	bool	topRow;
	
	/// <summary>
	/// Seconds for each half of the flare pulse, so a full in-and-out flash lasts 0.3 s.
	/// </summary>
	private	float	litTime		= 0.15f;
	
	private	float	passedLitTime;
	private	bool	isLit;
	
	/// <summary>
	/// Seconds over which the dying ship scales from 1 down to 0.7.
	/// </summary>
	private	float	shrinkTime	= 1.2f;
	private	float	passedShrinkTime;
	
	/// <summary>
	/// Disabled when the kill sequence starts, so the dying ship no longer takes part in
	/// collisions.
	/// </summary>
	[SerializeField]
	private	SphereCollider	myCollider;
	
	
	/// <summary>
	/// Sets every thruster material to its start color and hides all four flare sprites, so the
	/// first pulse fades in from nothing.
	/// </summary>
	private	void Start()
	{
		currentShot	= shootType.FirstRow;

		fireRendererLeftTop.material.SetColor("_FlareColor", firePrimaryStartColor);
		fireRendererRightTop.material.SetColor("_FlareColor", firePrimaryStartColor);
		fireRendererLeftBottom.material.SetColor("_FlareColor", firePrimaryStartColor);
		fireRendererRightBottom.material.SetColor("_FlareColor", firePrimaryStartColor);
		
		flareLeftTop.alpha		= 0;
		flareRightTop.alpha		= 0;
		flareLeftBottom.alpha	= 0;
		flareRightBottom.alpha	= 0;
	}
	
	/// <summary>
	/// Moves the flare parents to their center-pass offsets. The Left and Right variants below do
	/// the same for sideways passes and match the sprite chosen in EngageBattle.
	/// </summary>
	private	void SetThrusterPositionsCenter()
	{
		flareLeftBottom.transform.parent.transform.localPosition	= bottomLeftCenter;
		flareRightBottom.transform.parent.transform.localPosition	= bottomRightCenter;
		flareLeftTop.transform.parent.transform.localPosition		= topLeftCenter;
		flareRightTop.transform.parent.transform.localPosition		= topRightCenter;
	}
		
	private	void SetThrusterPositionsLeft()
	{	
		flareLeftBottom.transform.parent.transform.localPosition	= bottomLeftLeft;
		flareRightBottom.transform.parent.transform.localPosition	= bottomRightLeft;
		flareLeftTop.transform.parent.transform.localPosition		= topLeftLeft;
		flareRightTop.transform.parent.transform.localPosition		= topRightLeft;
	}
	
	private	void SetThrusterPositionsRight()
	{	
		flareLeftBottom.transform.parent.transform.localPosition	= bottomLeftRight;
		flareRightBottom.transform.parent.transform.localPosition	= bottomRightRight;
		flareLeftTop.transform.parent.transform.localPosition		= topLeftRight;
		flareRightTop.transform.parent.transform.localPosition		= topRightRight;
	}
	
	public override void EngageBattle()
	{
		if(myRigidbody!= null)
		{
			myRigidbody.isKinematic	= true;
		}
		
		// Rolled up front although only the Center case reads it. Random.Range with ints excludes
		// the upper bound, so the result is 0 or 1.
		int	randomMidFly = Random.Range(0,2);
		
		switch(side)
		{
		case ForceSide.None:
		
			// Gives 0 to 3. Cases 0 and 1 repeat the Left and Right passes. Cases 2 and 3 are
			// vertical passes that start 300 below the bottom anchor or 300 above the top anchor
			// and end 300 beyond the opposite one.
			int	randomTurn = Random.Range(0,4);
			switch(randomTurn)
			{
				case 0:
					mySprite.spriteName = "Type5TexL";
					// Starts 100 left of the top-left anchor, and lower than the bottom anchor by
					// 100 plus the parent's local y, because startPos is applied as a local
					// position. The end lies 400 to 600 to the right at y 200; for example, a
					// start x of -700 gives an end x between -300 and -100.
					startPos = new Vector3(EnemyHandlerScript.instance.TopLeftAnchor.localPosition.x - 100, EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y), 0);
					endPos = new Vector3(startPos.x + Random.Range(400.0f, 600.0f), 200 , 0);
					SetThrusterPositionsLeft();
					break;
				case 1:
					mySprite.spriteName = "Type5TexR";
					// Mirror of case 0: starts 100 right of the bottom-right anchor and ends 400
					// to 600 to the left at y 200.
					startPos = new Vector3(EnemyHandlerScript.instance.bottomRightAnchor.localPosition.x + 100, EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y), 0);
					endPos = new Vector3(startPos.x - Random.Range(400.0f, 600.0f), 200 , 0);
					SetThrusterPositionsRight();
					break;
				case 2:
					mySprite.spriteName = "Type5TexM";
					startPos = new Vector3(Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - 300 , 0);
					endPos = new Vector3(startPos.x + Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.TopLeftAnchor.localPosition.y + 300 , 0);
					SetThrusterPositionsCenter();
					break;
				case 3:
					mySprite.spriteName = "Type5TexM";
					startPos = new Vector3(Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.TopLeftAnchor.localPosition.y + 300 , 0);
					endPos = new Vector3(startPos.x + Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - 300, 0);
					SetThrusterPositionsCenter();
					break;
			}
			break;
		case ForceSide.Left:
			
			mySprite.spriteName = "Type5TexL";
			
			startPos = new Vector3(EnemyHandlerScript.instance.TopLeftAnchor.localPosition.x - 100, EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y), 0);
			endPos = new Vector3(startPos.x + Random.Range(400.0f, 600.0f), 200 , 0);
			SetThrusterPositionsLeft();
			break;

		case ForceSide.Right:
			
			mySprite.spriteName = "Type5TexR";
			
			startPos = new Vector3(EnemyHandlerScript.instance.bottomRightAnchor.localPosition.x + 100, EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y), 0);
			endPos = new Vector3(startPos.x - Random.Range(400.0f, 600.0f), 200 , 0);
			SetThrusterPositionsRight();
			break;

		case ForceSide.Center:
			
			// 0 flies from below up to y 200 and 1 flies from y 200 down. x starts within ±50 of
			// center and drifts another ±50.
			switch(randomMidFly)
			{
			case 0:
				mySprite.spriteName = "Type5TexM";
			
				startPos = new Vector3(Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y) , 0);
				endPos = new Vector3(startPos.x + Random.Range(-50.0f, 50.0f), 200 , 0);
				SetThrusterPositionsCenter();
				break;
			
			case 1:
				mySprite.spriteName = "Type5TexM";
			
				startPos = new Vector3(Random.Range(-50.0f, 50.0f), 200 , 0);
				endPos = new Vector3(startPos.x + Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y) , 0);
				SetThrusterPositionsCenter();
				break;
			}
			break;
		
		// Same path as Center case 0 without the random pick; Type5TopCenter below matches case 1.
		case ForceSide.Type5BottomCenter:
			
			mySprite.spriteName = "Type5TexM";
			
			startPos = new Vector3(Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y), 0);
			endPos = new Vector3(startPos.x + Random.Range(-50.0f, 50.0f), 200 , 0);
			SetThrusterPositionsCenter();
			break;
		
		case ForceSide.Type5TopCenter:
			
			mySprite.spriteName = "Type5TexM";
			
			startPos = new Vector3(Random.Range(-50.0f, 50.0f), 200 , 0);
			endPos = new Vector3(startPos.x + Random.Range(-50.0f, 50.0f), EnemyHandlerScript.instance.bottomRightAnchor.localPosition.y - (100 + base.transform.parent.localPosition.y), 0);
			SetThrusterPositionsCenter();
			break;
		
		}
		
		// Every path faces 180 degrees about z. The shot timer and path progress restart at zero
		// before handing off.
		Vector3	newRot	= new Vector3(0, 0, 180);
		base.transform.localRotation	= Quaternion.Euler(newRot);
		
		passedShootingTime	= 0f;
		
		elapsedTime = 0f;
		
		SendInTheUnit ();
	}
	
	private	void	Shoot()
	{
		// Each target method advances currentShot itself, giving FirstRow, SecondRow, Missile,
		// then back to FirstRow.
		switch(currentShot)
		{
		case shootType.FirstRow:
			ShootRow1();
			break;
		case shootType.SecondRow:
			ShootRow2();
			break;
		case shootType.Missile:
			ShootMissle();
			break;
		}
	}
	
	private	void	ShootRow1()
	{
		// Fires only when the pool holds more than two bullets. Each top turret takes one from the
		// front of the list, is given it as a child at its origin with the turret's world
		// rotation, and then calls FireBullet.
		if(EnemyAmmunitionManager.Instance.enemyBulletsList.Count > 2)
		{
			for(int i = 0; i < topTurrets.Length; i++)
			{
				myProjectile 						= EnemyAmmunitionManager.Instance.enemyBulletsList[0];
				EnemyAmmunitionManager.Instance.enemyBulletsList.RemoveAt(0);
				myProjectile.transform.parent		= topTurrets[i].transform;
				myProjectile.transform.localPosition= Vector3.zero;
				myProjectile.transform.rotation		= topTurrets[i].transform.rotation;
				myProjectile.FireBullet();
				
				// Starts the top-flare pulse: topRow selects the top pair and lightIn begins the
				// fade-in from zero time.
				passedLitTime	= 0f;
				topRow			= true;
				lightIn			= true;
				isLit			= true;
			}
			AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireBullet);
		}
		
		// Advances even when the pool was too small, so a skipped volley is not retried.
		currentShot	= shootType.SecondRow;
	}
	
	private	void	ShootRow2()
	{
		// Same pattern for the bottom turrets; topRow is false so the bottom flares pulse instead.
		if(EnemyAmmunitionManager.Instance.enemyBulletsList.Count > 2)
		{
			for(int i = 0; i < bottomTurrets.Length; i++)
			{
				myProjectile 						= EnemyAmmunitionManager.Instance.enemyBulletsList[0];
				EnemyAmmunitionManager.Instance.enemyBulletsList.RemoveAt(0);
				myProjectile.transform.parent		= bottomTurrets[i].transform;
				myProjectile.transform.localPosition= Vector3.zero;
				myProjectile.transform.rotation		= bottomTurrets[i].transform.rotation;
				myProjectile.FireBullet();
			}
			
			passedLitTime	= 0f;
			topRow			= false;
			lightIn			= true;
			isLit			= true;
			AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireBullet);
		}
		
		currentShot	= shootType.Missile;
	}
	
	private	void	ShootMissle()
	{
		// Takes one missile from the front of the missile pool, needing more than two there, and
		// fires it from myMissleTurret. It then restarts the lit timer and plays the missile
		// sound.
		if(EnemyAmmunitionManager.Instance.enemyMisslesList.Count > 2)
		{
			myMissle 							= EnemyAmmunitionManager.Instance.enemyMisslesList[0];
			EnemyAmmunitionManager.Instance.enemyMisslesList.RemoveAt(0);
			myMissle.transform.parent			= myMissleTurret.transform;
			myMissle.transform.localPosition	= Vector3.zero;
			myMissle.transform.rotation			= myMissleTurret.transform.rotation;
			myMissle.FireMissle();
			
			passedLitTime	= 0f;
			isLit			= true;
			AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireMissle);
		}
		
		// Closes the cycle so the next shot is a top-row volley again.
		currentShot	= shootType.FirstRow;
	}
	
	private	void	PlayKillAnimation()
	{
		// One explosion plays now. passedKillTime is reset so that Update's timed explosions count
		// from this point.
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, false);
		passedKillTime	= 0f;
		isKilled		= true;
		myCollider.enabled	= false;
	}
	
	private void Update () 
	{
		// The flare pulse runs before the pause check, so a flash in progress finishes even while
		// paused; everything after the check stops.
		if(isLit)
		{
			if(topRow)
			{
				if(lightIn)
				{
					passedLitTime += Time.deltaTime;
			
					// t = passedLitTime/litTime rises from 0 to 1 over 0.15 s and lerps the
					// material color and the flare alpha together; after 0.075 s both are halfway.
					Color newColor	= Color.Lerp(firePrimaryStartColor, firePrimaryEndColor, passedLitTime/litTime);
			
					fireRendererLeftTop.material.SetColor("_FlareColor", newColor);
					fireRendererRightTop.material.SetColor("_FlareColor", newColor);
					
					flareLeftTop.alpha = passedLitTime/litTime;
					flareRightTop.alpha = passedLitTime/litTime;
					
					// At t ≥ 1 the timer resets and lightOut takes over. Because lightOut is
					// tested by a separate if, the fade-out already advances in this same frame.
					if(passedLitTime >= litTime)
					{
						lightIn			= false;
						lightOut		= true;
				
						passedLitTime	= 0f;
					}
				}
				// The fade-out mirrors the fade-in from the end color back to the start color, and
				// ends the pulse by clearing isLit.
				if(lightOut)
				{
					passedLitTime += Time.deltaTime;
			
					Color newColor	= Color.Lerp(firePrimaryEndColor, firePrimaryStartColor, passedLitTime/litTime);
			
					fireRendererLeftTop.material.SetColor("_FlareColor", newColor);
					fireRendererRightTop.material.SetColor("_FlareColor", newColor);
					
					flareLeftTop.alpha = 1 - passedLitTime/litTime;
					flareRightTop.alpha = 1 - passedLitTime/litTime;
			
					if(passedLitTime >= litTime)
					{
						lightOut		= false;
						isLit			= false;
						
				
						passedLitTime	= 0f;
					}
				}
				
				
			
			}else{
			
				// Bottom-row branch with identical timing, driving the bottom flares instead.
				if(lightIn)
				{
					passedLitTime += Time.deltaTime;
			
					Color newColor	= Color.Lerp(firePrimaryStartColor, firePrimaryEndColor, passedLitTime/litTime);
			
					fireRendererLeftBottom.material.SetColor("_FlareColor", newColor);
					fireRendererRightBottom.material.SetColor("_FlareColor", newColor);
					
					flareLeftBottom.alpha = passedLitTime/litTime;
					flareRightBottom.alpha = passedLitTime/litTime;
			
					if(passedLitTime >= litTime)
					{
						lightIn			= false;
						lightOut		= true;
				
						passedLitTime	= 0f;
					}
				}
				if(lightOut)
				{
					passedLitTime += Time.deltaTime;
			
					Color newColor	= Color.Lerp(firePrimaryEndColor, firePrimaryStartColor, passedLitTime/litTime);
			
					fireRendererLeftBottom.material.SetColor("_FlareColor", newColor);
					fireRendererRightBottom.material.SetColor("_FlareColor", newColor);
					
					flareLeftBottom.alpha = 1 - passedLitTime/litTime;
					flareRightBottom.alpha = 1 - passedLitTime/litTime;
			
					if(passedLitTime >= litTime)
					{
						lightOut		= false;
						isLit			= false;
						
				
						passedLitTime	= 0f;
					}
				}
			}
			
			
		}
		
		
		
		if(isPaused)
			return;
		
		if(isKilled)
		{
			// Two clocks run while dying: passedKillTime spaces the explosions and resets after
			// each one, while passedShrinkTime drives the scale and never resets.
			passedKillTime	+= Time.deltaTime;
			
			passedShrinkTime+= Time.deltaTime;
			
			// Mathf.Lerp clamps its fraction, so the scale falls from 1 to 0.7 over 1.2 s and then
			// holds; at 0.6 s it is 0.85.
			transform.localScale = new Vector3(Mathf.Lerp(1, 0.7f, passedShrinkTime/shrinkTime), Mathf.Lerp(1, 0.7f, passedShrinkTime/shrinkTime), Mathf.Lerp(1, 0.7f, passedShrinkTime/shrinkTime));
			
			// Each killTimeInterval spawns an explosion jittered up to 0.2 units in x and y, plays
			// the damage sound and counts down by one. Once numberOfExplosions reaches zero,
			// KillMe ends the enemy.
			if(passedKillTime >= killTimeInterval)
			{
				Vector3	offsetedPosition = new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), transform.position.y + Random.Range(-0.2f, 0.2f), 0);
				ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, offsetedPosition, false);
				
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.ExplosionDamage);
				numberOfExplosions--;
				
				passedKillTime	= 0f;
				if(numberOfExplosions <= 0)
				{
					isKilled	= false;
					KillMe();
				}
			}
		}
		
		// Health of 1 or less counts as dead. Clearing b_ingame first makes the kill sequence
		// start only once and stops the path and shooting below in this same frame.
		if(b_ingame && health <= 1)
		{
			b_ingame	= false;
			PlayKillAnimation();
		}
		
		if(b_ingame)
		{
			
			passedShootingTime	+= Time.deltaTime;
			
			if(passedShootingTime >= shootingInterval)
			{
				// Resetting to zero instead of subtracting the interval drops any overshoot past
				// it.
				passedShootingTime = 0;
				
				Shoot();
			}
		
		
			elapsedTime = elapsedTime + Time.deltaTime;
			
			// duration acts as a rate: progress is elapsedTime times duration, so the pass ends
			// when elapsedTime reaches 1/duration.
			float percentage	= elapsedTime*duration;
			
			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, percentage), Mathf.Lerp(startPos.y, endPos.y, percentage), 0);
			
			// Volume follows (1-p)*2p: zero at both ends and half the original volume at mid-pass;
			// at p = 0.25 it is 0.375 of the original.
			enemyEngine.volume = originalVolume * ( (1 - percentage) * (percentage*2));
			
			// Reaching the end point despawns the enemy rather than killing it.
			if(percentage >= 1)
			{
				b_ingame	= false;
				DeSpawnMe();
			}
		}
		
		// Disengaging reuses elapsedTime and duration to lerp between the disengage points and
		// despawns on arrival.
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
