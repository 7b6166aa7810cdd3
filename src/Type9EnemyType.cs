/*
 * Drives a turret enemy that drops in from the top and then repeats a cycle of fire, short pause
 * and a zigzag leg 100 units lower. It despawns once it has gone below the bottom anchor. When a
 * leg ends, Update calls Shoot. Shoot takes pooled bullets and ball projectiles from
 * EnemyAmmunitionManager and starts the pause, and when the pause ends GetNewPosition sets the
 * next leg. A ball shot also starts a flare pulse that Update fades in and out. Death plays a
 * shrinking explosion sequence before KillMe.
 */
using UnityEngine;

public class Type9EnemyType : EnemyClassScript{
	
	public GameObject[] myMisslieTurrets;
	public GameObject myBallTurret;
	private EnemyBallProjectile myProjectile;
	private EnemyMissleScript myMissle;
	private EnemyBulletScript myBullet;
	float passedShootingTime;
	[SerializeField]private float shootingInterval = 2;
	float shortPauseShooting = 1;
	float passedPauseTime;
	bool isShortPause = false;
	
	[SerializeField]private UISprite mySprite;
	
	bool isMoving;
	float currentRot;
	float startRot;
	float endRot;
	
	[SerializeField]private UISprite flareLeft;
	[SerializeField]private UISprite flareRight;
	[SerializeField]private Color firePrimaryStartColor;
	[SerializeField]private Color firePrimaryEndColor;
	[SerializeField]private Renderer fireRendererLeft;
	[SerializeField]private Renderer fireRendererRight;
	bool lightIn;
	bool lightOut;
	float litTime = .2f;
	float passedLitTime;
	bool isLit;
	
	float shrinkTime = .5f;
	float passedShrinkTime;
	
	[SerializeField]private SphereCollider myCollider;
	
	
	
	/// <summary>
	/// The flares start hidden and the fire material starts at its start colour, which is also the
	/// state the fade-out returns to.
	/// </summary>
	void Start(){
		flareLeft.alpha = 0;
		flareRight.alpha = 0;
		fireRendererLeft.material.SetColor("_FlareColor", firePrimaryStartColor);
		fireRendererRight.material.SetColor("_FlareColor", firePrimaryStartColor);
		
		
	}
	
	void PlayKillAnimation(){
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, false);
		passedKillTime = 0;
		isKilled = true;
		// Turning the collider off keeps further hits from landing during the explosion sequence.
		myCollider.enabled = false;
		
		
	}
	
	#region battle actions

	public override void EngageBattle(){
		
		if(myRigidbody != null){
			myRigidbody.isKinematic = false;
		}
		// Every side starts at y 200 and the first leg drops 200 straight down; only the x range
		// differs.
		switch (side){
			case ForceSide.Left:
				startPos = new Vector3(Random.Range(-800f, -400f), 200, 0);
				endPos = new Vector3(startPos.x, startPos.y - 200, 0);
				break;
			case ForceSide.Center:
				startPos = new Vector3(Random.Range(-200f, 200f), 200, 0);
				endPos = new Vector3(startPos.x, startPos.y - 200, 0);
				break;
			case ForceSide.Right:
				startPos = new Vector3(Random.Range(400f, 800f), 200, 0);
				endPos = new Vector3(startPos.x, startPos.y - 200, 0);
				break;
			case ForceSide.None:
				startPos = new Vector3(Random.Range(-800f, 800f), 200, 0);
				endPos = new Vector3(startPos.x, startPos.y - 200, 0);
				break;
		}
		elapsedTime = 0;
		
		
		Vector3 newRot = new Vector3(0, 0, 180);
		transform.localRotation = Quaternion.Euler(newRot);
		
		// isMoving lets Update fire exactly once when this first leg completes.
		isMoving = true;
	
		SendInTheUnit();
	}
	
		#endregion
	#region fireing actions
	
	void Shoot(){
		// Firing shows this sprite, and GetNewPosition swaps it back to a side sprite for the next
		// leg.
		mySprite.spriteName = "Type9TexM";
		// The bullet pool is checked once for more than two entries. Then one bullet per missile
		// turret is taken from the front of the list, parented to this ship and placed on that
		// turret.
		if(EnemyAmmunitionManager.Instance.enemyBulletsList.Count > 2){
			for(int i = 0; i < myMisslieTurrets.Length; i++){
				
				myBullet = EnemyAmmunitionManager.Instance.enemyBulletsList[0];
		
				EnemyAmmunitionManager.Instance.enemyBulletsList.RemoveAt(0);
				myBullet.transform.parent = transform;
				myBullet.transform.localPosition = myMisslieTurrets[i].transform.localPosition;
				myBullet.transform.rotation = myMisslieTurrets[i].transform.rotation;
				myBullet.FireBullet();
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireBullet);
		
			}
		}
		// One ball projectile is fired from the ball turret when its pool holds more than two, and
		// this also starts the flare light-up.
		if(EnemyAmmunitionManager.Instance.enemyBallProjectileList.Count > 2){
			myProjectile = EnemyAmmunitionManager.Instance.enemyBallProjectileList[0];
		
			EnemyAmmunitionManager.Instance.enemyBallProjectileList.RemoveAt(0);
			myProjectile.transform.parent = transform;
			myProjectile.transform.localPosition = myBallTurret.transform.localPosition;
			myProjectile.transform.rotation = myBallTurret.transform.rotation;
			myProjectile.FireBullet();
			AudioManagerScript.Instance.PlayEnemySound(EnemySound.BallPop);
			passedLitTime = 0;
			lightIn = true;
			isLit = true;
		}
		// The short pause starts whether or not anything was fired, and when it ends Update calls
		// GetNewPosition.
		passedPauseTime = 0;
		isShortPause = true;

	}
	
	#endregion
	#region moving actions
	
	void GetNewPosition(){
		elapsedTime = 0;
		// The ship despawns instead of taking another leg once its world y is below the
		// bottom-right anchor.
		if(transform.position.y < EnemyHandlerScript.instance.bottomRightAnchor.position.y){
			DeSpawnMe();
			return;
		}
		startPos = transform.localPosition;
		// Each leg drops 100 units to a random x anywhere across the screen width.
		endPos = new Vector3(Random.Range(-Screen.width/2, Screen.width/2), startPos.y - 100, 0);
		float distance = Vector3.Distance(startPos, endPos);
		
		duration = moveSpeed * localSpeedFactor / distance;
		
		// Moving left picks the TexR sprite and a negative rotation range, and moving right picks
		// the TexL sprite and a positive one.
		if(startPos.x > endPos.x){
			ChangeSprite("Type9TexR");
			
			
			startRot = -1;
			endRot = -40;
			
			
		}else{
			ChangeSprite("Type9TexL");
			
			
			startRot = 1;
			endRot = 40;
		}
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.ZigZag);
		isMoving = true;
	}
	
	void ChangeSprite(string spriteNameIn){
		
		mySprite.spriteName = spriteNameIn;
		
	}
	
	#endregion
	// Update is called once per frame
	void Update (){
		// The flare pulse lerps the fire colour to its end colour and the flare alpha to 1 over
		// litTime (0.2 s), then back over another 0.2 s. This block and the kill sequence come
		// before the pause check, so both keep running while paused.
		if(isLit){
			if(lightIn){
				passedLitTime += Time.deltaTime;
				Color newColor = Color.Lerp(firePrimaryStartColor, firePrimaryEndColor, passedLitTime/litTime);
				fireRendererLeft.material.SetColor("_FlareColor", newColor);
				fireRendererRight.material.SetColor("_FlareColor", newColor);
				flareLeft.alpha = passedLitTime/litTime;
				flareRight.alpha = passedLitTime/litTime;
				if(passedLitTime >= litTime){
					lightIn = false;
					lightOut = true;
					passedLitTime = 0;
				}
			}
			if(lightOut){
				passedLitTime += Time.deltaTime;
				Color newColor = Color.Lerp(firePrimaryEndColor, firePrimaryStartColor, passedLitTime/litTime);
				fireRendererLeft.material.SetColor("_FlareColor", newColor);
				fireRendererRight.material.SetColor("_FlareColor", newColor);
				flareLeft.alpha = 1-(passedLitTime/litTime);
				flareRight.alpha = 1-(passedLitTime/litTime);
				if(passedLitTime >= litTime){
					isLit = false;
					passedLitTime = 0;
				}
			}
		}
		// The kill sequence shrinks the ship to 0.7 scale over 0.5 s and sets off a jittered
		// explosion each killTimeInterval until numberOfExplosions reaches 0.
		if(isKilled){
			passedKillTime += Time.deltaTime;
			passedShrinkTime += Time.deltaTime;
			transform.localScale = new Vector3(Mathf.Lerp(1, .7f, passedShrinkTime/shrinkTime),
			Mathf.Lerp(1, .7f, passedShrinkTime/shrinkTime),
			Mathf.Lerp(1, .7f, passedShrinkTime/shrinkTime));
			if(passedKillTime >= killTimeInterval){
				Vector3 randVec = new Vector3(
					transform.position.x + Random.Range(-0.2f, 0.2f),
					transform.position.y + Random.Range(-0.2f, 0.2f),
					0);
				
				ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, randVec, false);
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.ExplosionDamage);
				
				numberOfExplosions -= 1;
				passedKillTime = 0;
			
				if(numberOfExplosions <= 0){
						isKilled = false;
						KillMe();
				}
			}
		}
		
		
		
	if(isPaused) return;
	if(b_ingame && health <= 1){
			b_ingame = false;
			PlayKillAnimation();
		}
	
		if(b_ingame)
		{
			// The ball turret aims at the player, with Vector3.forward as its up direction.
			myBallTurret.transform.LookAt(PlayerScript.Instance.transform, Vector3.forward);
			
			elapsedTime += Time.deltaTime;
			float fracJourney = elapsedTime * duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, fracJourney), Mathf.Lerp(startPos.y, endPos.y, fracJourney), 0);
			
			// The rotation rises from startRot, then the second Lerp brings it back. With values 1
			// and 40 it peaks near 20.5 at the halfway point and returns to 1 at the end, never
			// reaching 40.
			if(fracJourney < .5f){
				currentRot = Mathf.Lerp(startRot, endRot, fracJourney);
			}else{
				currentRot = Mathf.Lerp(endRot, startRot, fracJourney);
			}
			
			// Mathf.Lerp clamps its input, so during the pause fracJourney runs past 1 while the
			// ship stays on endPos. isMoving makes Shoot run only once per leg.
			if(fracJourney >= 1){
				if(isMoving){
					isMoving = false;
					Shoot();
				}
				
			}
			
			if(isShortPause){
				passedPauseTime += Time.deltaTime;
				if(passedPauseTime >= shortPauseShooting){
					isShortPause = false;
					GetNewPosition();
				}
			}
			
			// Engine volume depends on height: it peaks at half the original volume at |y| 550.
			float deltaPos = Mathf.Abs(transform.localPosition.y/1100);
			enemyEngine.volume = originalVolume * (1 - deltaPos) * (deltaPos * 2);
		}
		
		if(isDisEngaging){
			elapsedTime += Time.deltaTime;
			float fracJourney = elapsedTime * duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, fracJourney),  Mathf.Lerp(startDisengagePos.y, endDisengagePos.y, fracJourney), 0);
			if(fracJourney >= 1){
				isDisEngaging = false;
				DeSpawnMe();

			}		
		}
			
		
	}

}
