/*
 * Drives a heavy enemy that takes fixed damage per hit, flies one straight or diagonal line from
 * above the screen to below it, and despawns at the end. EngageBattle picks the line from the
 * force side and the unit's rotation. Update then lerps along the line each frame, and kills the
 * unit once health falls to 1 or less. Explosion spreads four blasts across the hull.
 */
using UnityEngine;

public class Type3EnemyScript : EnemyClassScript {


	[SerializeField]
	private Transform explosionCaller;

	/// <summary>
	/// Each bullet removes 30 health and awards 1 point.
	/// </summary>
	public override void TakeBulletDamage(Vector3 positionIN) {
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.DamageBulletBlocker);
		health -= 30;
		GameScript.Instance.AddScore(1);
	}

	/// <summary>
	/// Each missile removes 80 health and awards 5 points, so one missile does the work of almost
	/// three bullets.
	/// </summary>
	public override void TakeMissleDamage(Vector3 positionIN) {
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.DamageMissleBlocker);
		health -= 80;
		GameScript.Instance.AddScore(5);
	}

	public override void Explosion() {
		// The single explosionCaller transform is moved to four local offsets in turn. Its world
		// position after each move places one blast across the hull's width.
		explosionCaller.transform.localPosition = new Vector3(-200f, 30f, 0);
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, explosionCaller.transform.position, true);
		explosionCaller.transform.localPosition = new Vector3(-100f, 0f, 0);
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, explosionCaller.transform.position, true);
		explosionCaller.transform.localPosition = new Vector3(100, 30f, 0f);
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, explosionCaller.transform.position, true);
		explosionCaller.transform.localPosition = new Vector3(200f, 0f, 0);
		ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion, explosionCaller.transform.position, true);
		ParticleManager.Instance.GetScrapParticle(transform.position);
	}

	public override void EngageBattle() {

		if(myRigidbody != null) {
			myRigidbody.isKinematic = false;
		}

		elapsedTime = 0f;

		// Used only for ForceSide.None, where 0, 1 and 2 choose the centre, left or right path.
		int startSide = Random.Range(0, 3);
		Vector3 enemyRotation = new Vector3(0, 0, 0);
		switch(side) {
		case ForceSide.Left:
			enemyRotation = new Vector3(0, 0, -125);
			// Left entries start between 1200 and 501 units left of centre and travel right by
			// twice the parent's height. With a parent at y = 400, the end is 800 units further
			// right at y = -850.
			startPos = new Vector3(Random.Range(-1200, -500), 200f, 0);
				endPos = new Vector3(startPos.x + (transform.parent.localPosition.y * 2), -transform.parent.localPosition.y * 2 - 50, 0f);
			break;
		case ForceSide.Center:
			enemyRotation = new Vector3(0, 0, 180);
			startPos = new Vector3(Random.Range(-500, 500), 200f, 0);
			// Centre paths drop straight down, and the -50 places the end 50 units below twice the
			// parent's height.
			endPos = new Vector3(startPos.x, -transform.parent.localPosition.y * 2 - 50, 0f);
			break;
		case ForceSide.Right:
			enemyRotation = new Vector3(0, 0, 125);
			startPos = new Vector3(Random.Range(500, 1200), 200f, 0);
			endPos = new Vector3(startPos.x - (transform.parent.localPosition.y * 2), -transform.parent.localPosition.y * 2 - 50, 0f);
			break;
		case ForceSide.None:
			switch(startSide) {
			case 0:
				enemyRotation = new Vector3(0, 0, 180);
				startPos = new Vector3(Random.Range(-500, 500), 200f, 0);
					endPos = new Vector3(startPos.x, -transform.parent.localPosition.y * 2 - 50, 0f);
				break;
			case 1:
				enemyRotation = new Vector3(0, 0, -125);
				startPos = new Vector3(Random.Range(-1200, -500), 200f, 0);
					endPos = new Vector3(startPos.x + (transform.parent.localPosition.y * 2), -transform.parent.localPosition.y * 2 - 50, 0f);
				break;
			case 2:
				enemyRotation = new Vector3(0, 0, 125);
				startPos = new Vector3(Random.Range(500, 1200), 200f, 0);
					endPos = new Vector3(startPos.x - (transform.parent.localPosition.y * 2), -transform.parent.localPosition.y * 2 - 50, 0f);
				break;
			}
			break;
		}
		transform.rotation = Quaternion.Euler(enemyRotation);

		SendInTheUnit();

	}

	/// <summary>
	/// Unlike the other enemies, this one has a single flight phase, so pausing freezes everything
	/// at once.
	/// </summary>
	void Update() {

		if(isPaused) {
			return;
		}

		// SOrt out health and position if these change, as they will sometimes
		if(b_ingame && health <= 1) {
			b_ingame = false;
			KillMe();
		}

		// move and rotate and stuff
		if(b_ingame) {
			elapsedTime += Time.deltaTime;
			float perc = elapsedTime * duration;

			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, perc),
				Mathf.Lerp(startPos.y, endPos.y, perc),
				0);

			// Silent at the start and end of the path and loudest halfway, at half the base
			// volume.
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
			// The disengage path applies the same volume envelope to its own progress.
			enemyEngine.volume = originalVolume * (1f - perc) * (perc * 2f);
			if(perc >= 1) {
				isDisEngaging = false;
				DeSpawnMe();
			}
		}

	}
}
