/*
 * Drives an enemy unit that flies straight down a lane and fires bursts of five pooled ball
 * projectiles in fixed fan patterns. EngageBattle sets the lane and SendInTheUnit starts the run;
 * Update then moves the unit and counts down to each burst. When a burst starts, Update records
 * which horizontal band the unit is in. Shoot, called once at the start and then every
 * localShootInterval, picks each shot's world rotation from that band and the shot's place in the
 * burst. Damage, the multi-blast kill sequence and disengaging work as in the single-shot turret
 * enemy.
 */
using UnityEngine;

public class Type29EnemyScript : EnemyClassScript
{

	public GameObject myTurret;
    private EnemyBallProjectile myProjectile;
	private bool isShooting;
	private float passedShootingTime;
	[SerializeField]
	private float shootingInterval = 2.0f;
    private float passedFireLightTime;
    [SerializeField]
    private float localShootInterval = 0.5f;
    private float fireLightTime = 0.2f;
    private float passedLocalShootingTime;
    private bool isLit;
    private bool isShootingLocal;
    /// <summary>
    /// Counts 1 to 5 within a burst and selects the row of the angle table in Shoot.
    /// </summary>
    private int shotIndex;
    /// <summary>
    /// Band from 1 (far left) to 4 (far right), fixed at the start of each burst so the whole fan
    /// uses one pattern.
    /// </summary>
    private int fireSide;

	void Start () {
		player = FindObjectOfType<PlayerScript>();
	}
	
	public override void EngageBattle () {
		if(myRigidbody!=null) {
			myRigidbody.isKinematic = false;
		}
		
		elapsedTime = 0;
		int sideIndex = Random.Range(0, 3);
		Vector3 RotatePos = new Vector3(0,0,0);
		
		switch (side)
		{
		  case ForceSide.Left:
			  startPos = new Vector3(Random.Range(-950f, -500f),100,0);
	 	      endPos = new Vector3(startPos.x,-transform.parent.localPosition.y*2-50,0);
		      break;
		  case ForceSide.Center:
			  startPos = new Vector3(Random.Range(-300f, 300f),100,0);
	 	      endPos = new Vector3(startPos.x,-transform.parent.localPosition.y*2-50,0);
			  break;
		  case ForceSide.Right:
			  RotatePos = new Vector3(0,0,125);
			  startPos = new Vector3(Random.Range(500f, 950f),100,0);
	 	      endPos = new Vector3(startPos.x,-transform.parent.localPosition.y*2-50,0);
		      break;
		  case ForceSide.None:
		      switch (sideIndex)
		      { 
		      case 0:
				  RotatePos = new Vector3(0,0,180);
		          startPos = new Vector3(Random.Range(-300f, 300f),100,0);
	 		      endPos = new Vector3(startPos.x,-transform.parent.localPosition.y*2-50,0);
		          break;
	             case 1:
				  RotatePos = new Vector3(0,0,-125);
		          startPos = new Vector3(Random.Range(-950f, -500f),100,0);
	     		  endPos = new Vector3(startPos.x,-transform.parent.localPosition.y*2-50,0);
		          break;
	             case 2:
				  RotatePos = new Vector3(0,0,125);
		          startPos = new Vector3(Random.Range(500f, 950f),100,0);
	 		      endPos = new Vector3(startPos.x,-transform.parent.localPosition.y*2-50,0);
		          break;
		      }
		      break;
		}
		
		// As in the single-shot variant, every unit ends up facing 180 degrees about z whatever
		// lane was chosen.
		RotatePos = new Vector3 (0, 0, 180);
		transform.localRotation = Quaternion.Euler(RotatePos);
		SendInTheUnit();
	}
	
	public override void DisEngageBattle (){
        if (b_ingame) {
            b_ingame=false;
            startDisengagePos = transform.localPosition;
            endDisengagePos = endPos;
            StartDisengaging();
        }
	}
	
	private void Shoot () {

        // The index advances even when the pool is too small below, so a missed shot skips its
        // angle rather than delaying the pattern.
        shotIndex++;
        shootingInterval = 5;


        // The fifth shot closes the burst; resetting passedShootingTime here makes the next gap
        // count from the last shot, not from the burst start.
        if (shotIndex >= 5)
        {
            passedShootingTime = 0;
            isShootingLocal = false;
        }

        if(EnemyAmmunitionManager.Instance.enemyBallProjectileList.Count>2){
            myProjectile = EnemyAmmunitionManager.Instance.enemyBallProjectileList[0];
            EnemyAmmunitionManager.Instance.enemyBallProjectileList.RemoveAt(0);
            
            myProjectile.transform.parent = transform;
            myProjectile.transform.localPosition = myTurret.transform.localPosition;
            Quaternion rot;
            rot = new Quaternion();
            // Bands 1 and 4 mirror each other: pitch steps 90, 65, 40, 25, 0, fanning out to one
            // side. Bands 2 and 3 mirror each other by sweeping 40, 65, 90, 65, 40 from one side
            // across to the other.
            switch (shotIndex)
            { 
                case 1:

                    if (fireSide == 1)
                    {
                        rot = Quaternion.Euler(90, 0, 0);
                    }
                    if (fireSide == 2)
                    {
                        rot = Quaternion.Euler(40, 90, 90);
                    }
                    if (fireSide == 3)
                    {
                        rot = Quaternion.Euler(40, -90, -90);
                    }
                    if(fireSide == 4)
                    {
                        rot = Quaternion.Euler(90, 0, 0);
                    }


                    
                    break;

                case 2:

                    if (fireSide == 1)
                    {
                        rot = Quaternion.Euler(65, 90, 90);
                    }
                    if (fireSide == 2)
                    {
                        rot = Quaternion.Euler(65, 90, 90);
                    }
                    if (fireSide == 3)
                    {
                        rot = Quaternion.Euler(65, -90, -90);
                    }
                    if (fireSide == 4)
                    {
                        rot = Quaternion.Euler(65, -90, -90);
                    }

                    break;
                
                case 3:

                    if (fireSide == 1)
                    {
                        rot = Quaternion.Euler(40, 90, 90);
                    }
                    if (fireSide == 2)
                    {
                        rot = Quaternion.Euler(90, 0, 0);
                    }
                    if (fireSide == 3)
                    {
                        rot = Quaternion.Euler(90, 0, 0);
                    }
                    if (fireSide == 4)
                    {
                        rot = Quaternion.Euler(40, -90, -90);
                    }

                    break;
                
                case 4:

                    if (fireSide == 1)
                    {
                        rot = Quaternion.Euler(25, 90, 90);
                    }
                    if (fireSide == 2)
                    {
                        rot = Quaternion.Euler(65, -90, -90);
                    }
                    if (fireSide == 3)
                    {
                        rot = Quaternion.Euler(65, 90, 90);
                    }
                    if (fireSide == 4)
                    {
                        rot = Quaternion.Euler(25, -90, -90);
                    }

                    break;
                
                case 5:

                    if (fireSide == 1)
                    {
                        rot = Quaternion.Euler(0, 90, 90);
                    }
                    if (fireSide == 2)
                    {
                        rot = Quaternion.Euler(40, -90, -90);
                    }
                    if (fireSide == 3)
                    {
                        rot = Quaternion.Euler(40, 90, 90);
                    }
                    if (fireSide == 4)
                    {
                        rot = Quaternion.Euler(0, -90, -90);
                    }


                    break;



            
            }

            // The world rotation comes from the table alone, so the turret's aim at the player
            // does not steer these shots.
            myProjectile.transform.rotation = rot;
            myProjectile.FireBullet();
            AudioManagerScript.Instance.PlayEnemySound(EnemySound.BallPop);
            passedFireLightTime = 0;
            // Only the flash timer in Update reads isLit.
            isLit = true;
        }
	}
	
	private void PlayKillAnimation () {
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, false);
		passedKillTime = 0;
		isKilled=true;
	}
	
	public override void OnTriggerEnter (Collider coll){

		// Hits are ignored until the unit is in game and at or below y 20.
		if(!b_ingame || transform.localPosition.y>20) {
			return;
		}
		
		
		if(coll.gameObject.name.StartsWith("PlayerBullet")){
			TakeBulletDamage(transform.position);
		}
		if(coll.gameObject.name.StartsWith("PlayerMissile")){
			TakeMissleDamage(transform.position);
		}
		if(coll.gameObject.name.StartsWith("PlayerBomb")){
			KillMe();
		}
		
		if(coll.gameObject.name == "Player") {
			KillMe ();
		}
	}

	// Update is called once per frame
	private void Update (){

        // The flash timer runs before the pause check, so it still expires while paused.
        if (isLit)
        {
            passedFireLightTime += Time.deltaTime;
            if (passedFireLightTime >= fireLightTime)
            {
                isLit = false;
                passedFireLightTime = 0;
            }
        }
        
		if(isPaused) {
			return;
		}
		
		if(isKilled){
			passedKillTime +=Time.deltaTime;
			if(passedKillTime >=killTimeInterval){
				var newPos = new Vector3(transform.position.x+Random.Range(-0.2f,0.2f),transform.position.y+Random.Range(-0.2f,0.2f),0);
				ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion,newPos, false);
                AudioManagerScript.Instance.PlayEnemySound(EnemySound.ExplosionDamage);
				numberOfExplosions--;
				passedKillTime = 0;	
			if (numberOfExplosions <=0){
				isKilled = false;
				KillMe ();
			}
			}
		} 
		
		// Low health starts the blast sequence above on the next frame; b_ingame is cleared so
		// movement and firing stop now.
		if(b_ingame && health<=1){
			b_ingame = false;
			PlayKillAnimation();
		}
		
		if(b_ingame){
            myTurret.transform.LookAt(PlayerScript.Instance.transform, Vector3.forward);
			elapsedTime += Time.deltaTime;
			float percentageComplete = elapsedTime *duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, percentageComplete), Mathf.Lerp(startPos.y , endPos.y, percentageComplete),0);
			passedShootingTime += Time.deltaTime;
			// A burst starts only when none is running: shotIndex restarts at 0 and the first
			// Shoot here makes it 1.
			if(passedShootingTime>=shootingInterval && !isShootingLocal){
                shotIndex = 0;
                isShootingLocal = true;

                // Bands follow local x. For example, -600 gives 1, -200 gives 2, 100 gives 3 and
                // 600 gives 4. At exactly -400 or 400 no branch matches and fireSide keeps its
                // previous value.
                if (transform.localPosition.x < -400)
                {
                    fireSide = 1;
                }
                if (transform.localPosition.x > -400)
                {
                    if (transform.localPosition.x < 400)
                    {
                        fireSide = transform.localPosition.x < 0 ? 2 : 3;
                    }
                }
                if (transform.localPosition.x > 400)
                {
                    fireSide = 4;
                }


                Shoot();
  


			}

            // This also runs in the frame a burst starts. The previous burst's last shot zeroed
            // passedLocalShootingTime, so the five shots land about 0.5 s apart, across roughly 2
            // s.
            if (isShootingLocal)
            {
                passedLocalShootingTime += Time.deltaTime;
                if (passedLocalShootingTime >= localShootInterval)
                {
                    passedLocalShootingTime = 0;
                    Shoot();

                }
            }

			if(percentageComplete>=1)  {
				b_ingame = false;
				DeSpawnMe ();
			}
			
			// The engine is loudest at y -550, where (1-f)*2f reaches 0.5 with f = |y|/1100.
			float floatPos = Mathf.Abs((transform.localPosition.y)/1100);
			enemyEngine.volume = originalVolume * ((1-floatPos) *(floatPos *2));
		}
		if(isDisEngaging){
			elapsedTime += Time.deltaTime;
			// The exit moves from the current position to endPos with the same rate and the
			// elapsedTime counter carried over.
			float percentageComplete = elapsedTime *duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, percentageComplete), Mathf.Lerp(startDisengagePos.y , endDisengagePos.y, percentageComplete),0);
			if(percentageComplete>=1)  {
				isDisEngaging = false;
				DeSpawnMe ();
			}
				
		}
	}
}
