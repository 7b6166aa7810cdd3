/*
 * Drives a minelaying enemy that crosses the screen sideways on a shallow downward slope, dropping
 * a mine at a fixed random interval. EngageBattle picks the crossing direction and matches the
 * sprite's facing and the mine spawn point to it. Update times the launch light, freezes the mine
 * animator while paused, plays a drawn-out death with repeated explosions and shrinking, and
 * otherwise moves the unit and calls DropMine. A hit that drops health to 1 or less disables the
 * collider and hands motion to the death branch, which ends in KillMe.
 */
using UnityEngine;

public class Type4EnemyScript : EnemyClassScript {

	[SerializeField]
	private UISprite turtleSprite;
	private int spriteCounter;

	[SerializeField]
	private Light lightFire;
	private float passedFireLightTime;
	private bool isLit;

	[SerializeField]
	private float IntervalMax = 3f;
	[SerializeField]
	private float IntervalMin = 3f;
	[SerializeField]
	private Transform spawnPoint;
	[SerializeField]
	private Vector3 spawnPointPosLeft;
	[SerializeField]
	private Vector3 spawnPointPosRight;

	private float dropInterval = 3f;
	private float passedDropTime;
	private EnemyMineScript myMine;
	private float fireLightTime = 0.2f;		// The time the firelight is lit

	// Used for changing things if the enemy is killed
	[SerializeField]
	private Animator mineAnimator;
	[SerializeField]
	private SphereCollider myCollider;
	private float passedShrinkTime;
	/// <summary>
	/// Seconds taken to shrink from full size to 70% once killed.
	/// </summary>
	private float shrinkTime = 0.7f;
	private bool isShrinking;

	public override void EngageBattle() {

		if(myRigidbody != null) {
			myRigidbody.isKinematic = false;
		}

		// Yields 0 or 1, used for Center and None to choose left-to-right or right-to-left.
		int startSide = Random.Range(0, 2);
		Vector3 enemyRotation = new Vector3(0, 0, 0);
		switch(side) {
		case ForceSide.Left:
			// Starts 100 units outside the left anchor at a random height from 0 down to half the
			// screen height plus 20% more. Ends 100 units past the right anchor and 35% of the
			// screen height lower. With Screen.height 768, the start y lies between -537.6 and 0
			// and the drop is 268.8.
			startPos = new Vector3(GameScript.Instance.topLeftAnchor.localPosition.x - 100f, Random.Range(-(Screen.height / 2) - Screen.height * 0.2f, 0), 0);
			endPos = new Vector3(GameScript.Instance.bottomRightAnchor.localPosition.x + 100f, startPos.y - (Screen.height * 0.35f), 0);
			// The sprite turns to face the direction of travel, and the spawn point moves to the
			// matching offset so mines appear on the correct side.
			enemyRotation = new Vector3(0, 0, 90);
			spawnPoint.localPosition = spawnPointPosLeft;
			break;
		case ForceSide.Center:
			switch(startSide) {
			case 0:
				startPos = new Vector3(GameScript.Instance.topLeftAnchor.localPosition.x - 100f, Random.Range(-(Screen.height / 2) - Screen.height * 0.2f, 0), 0);
				endPos = new Vector3(GameScript.Instance.bottomRightAnchor.localPosition.x + 100f, startPos.y - (Screen.height * 0.35f), 0);
				enemyRotation = new Vector3(0, 0, 90);
				spawnPoint.localPosition = spawnPointPosLeft;
				break;
			case 1:
				startPos = new Vector3(GameScript.Instance.bottomRightAnchor.localPosition.x + 100f, Random.Range(-(Screen.height / 2) - Screen.height * 0.2f, 0), 0);
				endPos = new Vector3(GameScript.Instance.topLeftAnchor.localPosition.x - 100f, startPos.y - (Screen.height * 0.35f), 0);
				enemyRotation = new Vector3(0, 0, -90);
				spawnPoint.localPosition = spawnPointPosRight;
				break;
			}
			break;
		case ForceSide.Right:
			startPos = new Vector3(GameScript.Instance.bottomRightAnchor.localPosition.x + 100f, Random.Range(-(Screen.height / 2) - Screen.height * 0.2f, 0), 0);
			endPos = new Vector3(GameScript.Instance.topLeftAnchor.localPosition.x - 100f, startPos.y - (Screen.height * 0.35f), 0);
			enemyRotation = new Vector3(0, 0, -90);
			spawnPoint.localPosition = spawnPointPosRight;
			break;
		case ForceSide.None:
			switch(startSide) {
			case 0:
				startPos = new Vector3(GameScript.Instance.topLeftAnchor.localPosition.x - 100f, Random.Range(-(Screen.height / 2) - Screen.height * 0.2f, 0), 0);
				endPos = new Vector3(GameScript.Instance.bottomRightAnchor.localPosition.x + 100f, startPos.y - (Screen.height * 0.35f), 0);
				enemyRotation = new Vector3(0, 0, 90);
				spawnPoint.localPosition = spawnPointPosLeft;
				break;
			case 1:
				startPos = new Vector3(GameScript.Instance.bottomRightAnchor.localPosition.x + 100f, Random.Range(-(Screen.height / 2) - Screen.height * 0.2f, 0), 0);
				endPos = new Vector3(GameScript.Instance.topLeftAnchor.localPosition.x - 100f, startPos.y - (Screen.height * 0.35f), 0);
				enemyRotation = new Vector3(0, 0, -90);
				spawnPoint.localPosition = spawnPointPosRight;
				break;
			}
			break;
		}
		turtleSprite.transform.localRotation = Quaternion.Euler(enemyRotation);
		Vector3 rot = new Vector3(0, 0, 180);
		transform.localRotation = Quaternion.Euler(rot);

		// Picked once per engage, so every drop of this pass uses the same interval.
		dropInterval = Random.Range(IntervalMin, IntervalMax);
		elapsedTime = 0f;

		SendInTheUnit();
	}

	void DropMine() {

		AudioManagerScript.Instance.PlayEnemySound(EnemySound.FireMine);

		// Takes the first pooled mine, parents it to this enemy, moves it to the spawn point's
		// world position and points it downward with a 180 degree rotation before deploying.
		myMine = EnemyAmmunitionManager.Instance.enemyMinesList[0];
		EnemyAmmunitionManager.Instance.enemyMinesList.RemoveAt(0);
		myMine.transform.parent = transform;
		myMine.transform.localPosition = Vector3.zero;
		myMine.transform.position = spawnPoint.position;
		Vector3 myRotation = new Vector3(0, 0, 180);
		Quaternion rot = Quaternion.Euler(myRotation);
		myMine.transform.rotation = rot;
		myMine.DeployMine();

		// Light
		lightFire.intensity = 1f;	
		passedFireLightTime = 0f;
		isLit = true;
	}
	private void PlayKillAnimation()
	{

		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, transform.position, false);
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.ExplosionDamage);
		// Starts the death sequence. Update then spawns a further explosion every killTimeInterval
		// until numberOfExplosions reaches zero.
		passedKillTime = 0f;
		shrinkTime = 0.7f;
		isKilled = true;
		
	}


	void Update() {

		// Updates the light on fire
		if (isLit)
		{			
			passedFireLightTime += Time.deltaTime;
			if (passedFireLightTime >= fireLightTime)
			{
				isLit = false;
				passedFireLightTime = 0f;
				lightFire.intensity = 0.5f;
			}
		}

		if(isPaused) {
			// Pausing stops the mine animator by setting its speed to 0, and unpausing restores 1.
			// The thresholds keep the value from being written every frame.
			if(mineAnimator.speed > 0) {
				mineAnimator.speed = 0;
			}
			return;
		} else {
			if(mineAnimator.speed < 0.99f) {
				mineAnimator.speed = 1;
			}
		}

		if(isKilled)
		{
			passedShrinkTime += Time.deltaTime;
			// Mathf.Lerp clamps its factor, so the scale settles at 0.7 after shrinkTime even
			// though passedShrinkTime keeps growing.
			transform.localScale = new Vector3(Mathf.Lerp(1, 0.7f, passedShrinkTime / shrinkTime), Mathf.Lerp(1, 0.7f, passedShrinkTime / shrinkTime), Mathf.Lerp(1, 0.7f, passedShrinkTime / shrinkTime));

			elapsedTime += Time.deltaTime;
			// The dying unit keeps following its path with the same elapsed time and rate, so it
			// does not halt when hit.
			float perc = elapsedTime * duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, perc),
			                                      Mathf.Lerp(startPos.y, endPos.y, perc),
			                                      0);
			passedKillTime += Time.deltaTime;

			if (passedKillTime >= killTimeInterval)
			{
				// Each explosion is offset by up to 0.1 world units in x and y from the unit's
				// centre.
				Vector3 newPos = new Vector3(transform.position.x + Random.Range(-0.10f, 0.1f), transform.position.y + Random.Range(-0.10f, 0.1f), 0);
				ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, newPos, false);
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.ExplosionDamage);
				numberOfExplosions--;
				passedKillTime = 0f;
				if (numberOfExplosions <= 0)
				{
					isKilled = false;
					KillMe();
				}
			}
		}

		// SOrt out health and position if these change, as they will sometimes
		if(b_ingame && health <= 1) {
			b_ingame = false;
			// Disabling the collider stops further hits during the death sequence, and clearing
			// b_ingame hands motion to the isKilled branch.
			myCollider.enabled = false;
			PlayKillAnimation();
		}

		// move and rotate and stuff
		if(b_ingame) {

			// Do the minelaying stuff here
			passedDropTime += Time.deltaTime;
			// The drop timer runs only while the unit is alive and in play, so no mines drop
			// during the death sequence or while disengaging.
			if (passedDropTime >= dropInterval)
			{
				passedDropTime = 0f;
				DropMine();
			}


			elapsedTime += Time.deltaTime;
			float perc = elapsedTime * duration;

			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, perc),
				Mathf.Lerp(startPos.y, endPos.y, perc),
				0);

			// Silent at both ends of the crossing and loudest halfway, at half the base volume.
			enemyEngine.volume = originalVolume * (1f - perc) * (perc * 2f);
			if(perc >= 1) {
				b_ingame = false;
				DeSpawnMe();
			}
		}

		if(isDisEngaging) {
			elapsedTime += Time.deltaTime;
			float perc = elapsedTime * duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, perc),
			                                      Mathf.Lerp(startDisengagePos.y, endDisengagePos.y, perc),
			                                      0);
			if(perc >= 1) {
				isDisEngaging = false;
				DeSpawnMe();
			}
		}

	}

}
