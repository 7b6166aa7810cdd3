/*
 * Drives one enemy unit that flies straight down a lane while its turret tracks the player and
 * fires pooled ball projectiles. EngageBattle picks a start and end point, then SendInTheUnit
 * starts the run. From then on Update does all the work each frame: it moves the unit, fires on a
 * timer, flashes the muzzle light, and handles the damage and kill sequence. DisEngageBattle hands
 * motion over to the disengage branch of Update. That branch and the normal run both end in
 * DeSpawnMe.
 */
using UnityEngine;

public class Type10EnemyScript : EnemyClassScript
{

public GameObject myTurret;
private EnemyBallProjectile myProjectile;
private bool isShooting;
private float passedShootingTime;
[SerializeField]
private float shootingInterval = 1.0f;

[SerializeField] private Light lightFire;
private float passedFireLightTime = 0;
/// <summary>
/// Update switches lightFire off once passedFireLightTime reaches this, so each flash lasts 0.2 s,
/// about 12 frames at 60 fps.
/// </summary>
private float fireLightTime = 0.2f;
private bool isLit;

void Start () {
	player = FindObjectOfType<PlayerScript>();
}

public override void EngageBattle () 
{
	if(myRigidbody!=null) {
		myRigidbody.isKinematic = false;
	}
	
	elapsedTime = 0;
	// Only read in the ForceSide.None branch; the int overload of Random.Range excludes the upper
	// bound, so this yields 0, 1 or 2.
	int sideIndex = Random.Range(0, 3);
	Vector3 RotatePos = new Vector3(0,0,0);
	
	switch (side)
	{
	  case ForceSide.Left:
		  startPos = new Vector3(Random.Range(-950f, -500f),100,0);
 	      // The lane is vertical because x is kept, and the end y depends on the parent's height:
 	      // a parent at y 300 gives an end y of -650.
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
	
	// Whatever the switch chose, RotatePos is reset here, so every unit of this type faces 180
	// degrees about z.
	RotatePos = new Vector3 (0, 0, 180);
	transform.localRotation = Quaternion.Euler(RotatePos);
	SendInTheUnit();
}

public override void DisEngageBattle (){
		if(b_ingame){
			b_ingame = false;
			startDisengagePos = transform.localPosition;
			endDisengagePos = endPos;
			StartDisengaging();
		}
}

private void Shoot () {
	// A shot happens only when the shared pool holds more than two balls, so at least two always
	// remain; with two or fewer, this interval passes without a shot.
	if(EnemyAmmunitionManager.Instance.enemyBallProjectileList.Count>2){
		myProjectile = EnemyAmmunitionManager.Instance.enemyBallProjectileList[0];
		EnemyAmmunitionManager.Instance.enemyBallProjectileList.RemoveAt(0);
		
		// The turret's local position is reused in the enemy's own space, which lines up only when
		// the turret is a direct child of this transform.
		myProjectile.transform.parent = transform;
		myProjectile.transform.localPosition = myTurret.transform.localPosition;
		myProjectile.transform.rotation = myTurret.transform.rotation;
		myProjectile.FireBullet();
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.BallPop);
		passedFireLightTime = 0;
		isLit = true;
		lightFire.enabled = true;
	}
}

private void PlayKillAnimation () 
{
	ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, false);
	passedKillTime = 0;
	isKilled=true;
}

public override void OnTriggerEnter (Collider coll){

	// Hits are ignored while the unit is out of the fight or still above y 20. It starts at y 100,
	// so it cannot be hit at the very start of its run.
	if(!b_ingame || transform.localPosition.y>20) {
		return;
	}
	
	
	// The checks are independent prefix tests on the collider's name, so one object matching
	// several patterns would apply each effect.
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

	private void Update (){
        if (isLit)
        {
            passedFireLightTime += Time.deltaTime;
            if (passedFireLightTime >= fireLightTime)
            {
                isLit = false;
                passedFireLightTime = 0;
                lightFire.enabled = false;
            }
        }
        if (isPaused) {
		return;
	}
	
	// Every killTimeInterval seconds one more blast is placed within 0.2 units of the unit. For
	// example, numberOfExplosions 3 gives three blasts, then KillMe.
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
	
	// Clearing b_ingame first makes the movement and shooting block below skip this frame; the
	// blast sequence begins on the next frame.
	if(b_ingame && health<=1){
		b_ingame = false;
		PlayKillAnimation();
	}
		
	
	if(b_ingame){

		// The turret aims at the player with Vector3.forward as its up axis.
		myTurret.transform.LookAt(PlayerScript.Instance.transform,Vector3.forward);
		elapsedTime += Time.deltaTime;
		// duration is a rate, the fraction of the path covered per second. Mathf.Lerp clamps t to
		// 0..1, so the position stops at endPos even if the value overshoots.
		float percentageComplete = elapsedTime *duration;
		transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, percentageComplete), Mathf.Lerp(startPos.y , endPos.y, percentageComplete),0);
	
		passedShootingTime += Time.deltaTime;
		if(passedShootingTime>=shootingInterval){
			passedShootingTime = 0;
			Shoot ();
		}

		if(percentageComplete>=1)  {
			b_ingame = false;
			DeSpawnMe ();
			}
		
		// With f = |y|/1100, the factor (1-f)*2f is 0 at y 0 and peaks at 0.5 at y -550, giving
		// half of originalVolume.
		float floatPos = Mathf.Abs((transform.localPosition.y)/1100);
		enemyEngine.volume = originalVolume * ((1-floatPos) *(floatPos *2));
	}
	
	if(isDisEngaging){
		elapsedTime += Time.deltaTime;
		// Motion continues from wherever the unit stood toward endPos, using the same rate and the
		// same elapsedTime counter.
		float percentageComplete = elapsedTime *duration;
		transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, percentageComplete), Mathf.Lerp(startDisengagePos.y , endDisengagePos.y, percentageComplete),0);
		if(percentageComplete>=1)  {
			isDisEngaging = false;
			DeSpawnMe ();
		}
			
	}
}
}
