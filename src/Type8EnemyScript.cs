/*
 * Drives a laser enemy that enters from a random left or right wing, then wanders between random
 * points while firing a beam on a timed cycle. It leaves when its lifeTime runs out or plays a
 * shrinking explosion sequence when killed. EngageBattle sets the first leg and calls
 * SendInTheUnit. After that, Update alternates the laser cooldown and emission, moves along curved
 * legs and calls MoveToNextPosition on each arrival. All of this shares the elapsedTime and
 * duration fields, so each new leg or glide resets elapsedTime.
 */
using UnityEngine;

public class Type8EnemyScript : EnemyClassScript{

    public LaserBeamScript myLaser;
	bool isEmitting = false;
    float emittingCoolDown = 3;
    float emitTime = 5;
	float emittedTime;
    float lerpPartDistans;
    float distToCalculate;
	bool isMoving;
	bool hasArrived = false;
	Vector3 startPosition;
	Vector3 currentPosition;
	[SerializeField]private float lifeTime = 30;
	public AudioSource myLaserSpeaker;
	[SerializeField]private UISprite mySprite;
	float myLocalSpeed;
	[SerializeField]private int startSpriteSize = 320;
	[SerializeField]private BoxCollider myCollider;
	float shrinkTime = .8f;
	float passedShrinkTime;
	
	[SerializeField]private GameObject thruster;
	int startNumberOfExplosions;
	
	public override void SendInTheUnit(){
		rigidbody.isKinematic = false;
        float distance = Vector3.Distance(startPos, endPos);
        // Update advances by elapsedTime × duration, so this leg takes distance / (moveSpeed ×
        // localSpeedFactor × 1.3) seconds. That makes it 1.3 times faster than the later legs set
        // in MoveToNextPosition.
        duration = moveSpeed * localSpeedFactor * 1.3f / distance;
		ScoreManagerScript.Instance.enemiesSpawned += 1;
        b_ingame = true;
		isMoving = true;
    }
	
	
	
	#region battle actions

	public override void EngageBattle(){
		if(myRigidbody != null){
			myRigidbody.isKinematic = false;
		}
		elapsedTime = 0;
		// The integer Random.Range excludes its maximum, so randDir is 0 or 1. For Center and None
		// it picks the left or the right wing.
		int randDir = UnityEngine.Random.Range(0, 2);
		switch (side){
			case ForceSide.Left:
				startPos = new Vector3(UnityEngine.Random.Range(-900f, -500f), 50, 0);
				endPos = new Vector3(UnityEngine.Random.Range(-800f, -500f), startPos.y-150, 0);
				break;
			case ForceSide.Center:
			if(randDir < 1){
				startPos = new Vector3(UnityEngine.Random.Range(-900f, -500f), 50, 0);
				endPos = new Vector3(UnityEngine.Random.Range(-800f, -500f), startPos.y-150, 0);
			}else{
				startPos = new Vector3(UnityEngine.Random.Range(500f, 900f), 50, 0);
				endPos = new Vector3(UnityEngine.Random.Range(500f, 900f), startPos.y-150, 0);
			}
			break;
			case ForceSide.Right:
				startPos = new Vector3(UnityEngine.Random.Range(500f, 900f), 50, 0);
				endPos = new Vector3(UnityEngine.Random.Range(500f, 900f), startPos.y-150, 0);
				break;
			case ForceSide.None:
			if(randDir < 1){
				startPos = new Vector3(UnityEngine.Random.Range(-900f, -500f), 50, 0);
				endPos = new Vector3(UnityEngine.Random.Range(-800f, -500f), startPos.y-150, 0);
			}else{
				startPos = new Vector3(UnityEngine.Random.Range(0f, Screen.width/2), 50, 0);
				endPos = new Vector3(UnityEngine.Random.Range(500f, 900f), startPos.y-150, 0);
			}
				break;
		}
		
		transform.localPosition = startPos;
		Vector3 newRot = new Vector3(0, 0, 180);
		transform.localRotation = Quaternion.Euler(newRot);
		
		startPosition = transform.localPosition;
		emittedTime = 0;

        distToCalculate = Vector3.Distance(startPos, endPos);
		SendInTheUnit();
	}
	
		#endregion
	#region moving actions
	
	void MoveToNextPosition(){
		startPos = transform.localPosition;
		// Each new leg ends at a random x between minus half and plus a quarter of the screen
		// width, and a y between -50 and minus half the screen height.
		endPos = new Vector3(UnityEngine.Random.Range(-Screen.width/2, Screen.width/4), UnityEngine.Random.Range(-50, -Screen.height/2), 0);
		float distance = Vector3.Distance(startPos, endPos);
		duration = moveSpeed * localSpeedFactor / distance;
		elapsedTime = 0;
		// Clearing hasArrived lets Update resume moving, so the ship keeps wandering from leg to
		// leg until lifeTime runs out.
		hasArrived = false;
		
	}
	
	void ArrivedAtDestinationPosition(){
		
		MoveToNextPosition();
	}
	#endregion
	#region fireing actions
	
	void Shoot(){
		myLaser.EmitLaser();
	}
	
		void StopShooting(){
			AudioManagerScript.Instance.StopLaserSound(myLaserSpeaker);
			// Resetting the cooldown and emittedTime here means any stop, whether from the cycle,
			// death or leaving, restarts the full three-second wait.
			emittingCoolDown = 3;
			emittedTime = 0;
			myLaser.StopEmitLaser();
		}
		
	#endregion
	
		#region disengage action
		
		
		public override void StartDisengaging(){
			StopShooting();
			
			// Only elapsedTime restarts, so the disengage glide uses whatever duration the current
			// leg set.
			elapsedTime = 0;
			myCollider.enabled = false;
			distToCalculate = Vector3.Distance(startDisengagePos, endDisengagePos);
			isDisEngaging = true;
				
			
		}
		#endregion
		
		
	#region kill action and sprite change
	public override void KillMe()
	{
			base.KillMe();
	}
	
	void ChangeSprite(string textureName){
		
		mySprite.spriteName = textureName;
		
	}
	
	void PlayKillAnimation(){
		// The collider goes off first so no more hits land during the explosion sequence that
		// Update plays while isKilled is set.
		myCollider.enabled = false;
		startNumberOfExplosions = numberOfExplosions;
		StopShooting();
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, false);
		passedKillTime = 0;
		isKilled = true;
		
		
	}
	#endregion
	
	
	public override void OnTriggerEnter(Collider coll) {
		// Hits are ignored until the ship is in play and has come down to local y 20 or below.
		if(!b_ingame || transform.localPosition.y > 20) return;
		
		if(coll.gameObject.name.StartsWith("PlayerBullet")){
			TakeBulletDamage(transform.position);
		}
		
				
		if(coll.gameObject.name.StartsWith("PlayerMissile")){
			TakeMissleDamage(transform.position);
		}
				
				
		if(coll.gameObject.name.StartsWith("PlayerBomb")){
			KillMe();
		}
		if(coll.gameObject.name == "Player"){
		
			KillMe();
		}
		

	}
	
	// Update is called once per frame
	void Update (){
		if(isPaused) return;
		// The kill sequence shrinks the ship to 0.3 scale over 0.8 seconds and sets off one
		// jittered explosion per killTimeInterval. When numberOfExplosions runs out it adds the
		// final burst and scrap, then calls KillMe.
		if(isKilled){
			passedKillTime += Time.deltaTime;
			passedShrinkTime += Time.deltaTime;
			transform.localScale = new Vector3(Mathf.Lerp(1, .3f, passedShrinkTime/shrinkTime),
			Mathf.Lerp(1, .3f, passedShrinkTime/shrinkTime),
			Mathf.Lerp(1, .3f, passedShrinkTime/shrinkTime));
			if(passedKillTime >= killTimeInterval){
				Vector3 randVec = new Vector3(
					transform.position.x + Random.Range(-0.16f, 0.16f),
					transform.position.y + Random.Range(-0.12f, 0.12f),
					0);
				
				ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, randVec, false);
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.ExplosionDamage);
				
				numberOfExplosions -= 1;
				passedKillTime = 0;
			
				if(numberOfExplosions <= 0){
						ParticleManager.Instance.GetExplosionParticle(ParticleType.Pow, randVec, false);
						ParticleManager.Instance.GetScrapParticle(transform.position);
						isKilled = false;
						KillMe();
				}
			}
		}

		
		// Death starts at health 1 or less and runs through the explosion sequence rather than
		// calling KillMe directly.
		if(b_ingame && health <= 1){
			b_ingame = false;
			PlayKillAnimation();
		}
		if(b_ingame)
		{
			
		
			// The laser cycles through three seconds of cooldown, then emitTime (five seconds) of
			// beam, then StopShooting, which restarts the wait.
			emittingCoolDown -= Time.deltaTime;
			if(emittingCoolDown <= 0 && !isEmitting && !isKilled){
				isEmitting = true;
				emittingCoolDown = 3;
				 Shoot();
			}
			if(isEmitting){
				emittedTime += Time.deltaTime;

					if(emittedTime >= emitTime){
						StopShooting();
						emittingCoolDown = 3;
						emittedTime = 0;
						isEmitting = false;
						
					}
				
			}
			lifeTime -= Time.deltaTime;
        
			if(isMoving && !hasArrived){
            elapsedTime += Time.deltaTime;
			currentPosition = transform.localPosition;
			// When lifeTime (30 seconds) runs out during a leg, the ship stops firing and leaves.
			// The return skips the rest of this frame.
			if(lifeTime <= 0){
				StopShooting();
				DisEngageBattle();
				return;
				}
            float fracJourney = elapsedTime * duration;
            
			// The offset bends the path. At fracJourney 0 the aim point is 100 right of and 100
			// below endPos, at 0.5 it is 50, and at 1 it is 0, so the leg ends exactly on endPos.
			float offset = 100 - (100 * fracJourney); 
			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x + offset, fracJourney), Mathf.Lerp(startPos.y, endPos.y - offset, fracJourney), 0);
			if(fracJourney >= 1){
				elapsedTime = 0;
				hasArrived = true;
                ArrivedAtDestinationPosition();
            }
			}
			// Volume follows height with deltaPos = |y| / 1100. At y -550 it peaks at half the
			// original volume, and at y -275 it is 0.75 × 0.5 = 0.375 of it.
			float deltaPos = Mathf.Abs(transform.localPosition.y/1100);
			enemyEngine.volume = originalVolume * (1 - deltaPos) * (deltaPos * 2);
			
		}
       

	
		if(isDisEngaging){
			elapsedTime += Time.deltaTime;
			float fracJourney = elapsedTime * duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, fracJourney),  Mathf.Lerp(startDisengagePos.y, endDisengagePos.y, fracJourney), 0);
			// While leaving, the ship also shrinks toward 0.2 scale along with the glide.
			transform.localScale = new Vector3(Mathf.Lerp(1, .2f, fracJourney),
			Mathf.Lerp(1, .2f, fracJourney),
			Mathf.Lerp(1, .2f, fracJourney));
			if(fracJourney >= 1){
				isDisEngaging = false;
				DeSpawnMe();

			}		
		}
	}
	

}
