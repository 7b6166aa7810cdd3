/*
 * An enemy ball projectile drawn from EnemyAmmunitionManager's ball list. FireBullet detaches and
 * releases it, Update pushes it along local z while unpaused, and a hit or leaving range returns
 * it to the pool through DespawnMe.
 */
using UnityEngine;

public class EnemyBallProjectile : MonoBehaviour 
{
	public UISprite mySprite;
	
	public float speed;
	
	public bool inGame;
	
	private bool isGamePaused;
	
	public void FireBullet()
	{
		this.transform.parent = null;
		this.myRigidbody.isKinematic = false;
		this.startPos = this.transform.position;
		this.trailRenderer.SetActive(false);
		this.inGame = true;
	}
	
	private void DespawnMe()
	{
		this.trailRenderer.SetActive(false);
		this.inGame = false;
		this.myRigidbody.isKinematic = true;
		this.transform.parent = EnemyAmmunitionManager.Instance.transform;
		this.transform.localPosition = Vector3.zero;
		
		if(!EnemyAmmunitionManager.Instance.enemyBallProjectileList.Contains(this))
		{
			EnemyAmmunitionManager.Instance.enemyBallProjectileList.Add(this);
		}
	}
	
	
	private void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
		this.myRigidbody = gameObject.GetComponent<Rigidbody>();
		this.myRigidbody.isKinematic = true;
	}
	
	private void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}
	
	private void HandleChangePauseState (bool isPaused)
	{
		this.isGamePaused = isPaused;
	}
	
	private void OnTriggerEnter(Collider coll)
	{
		// This check must come first with its return. Names starting with "PlayerMissile" also
		// start with "Player" and would otherwise set off the smoke explosion.
		if(coll.gameObject.name.StartsWith("PlayerMissile"))
		{
			DespawnMe();
			return;
		}
		
		if(coll.gameObject.name.StartsWith("Player") || coll.gameObject.name.StartsWith("Bomb"))
		{
			ExplodeMe();
		}
	}
	
	private void ExplodeMe()
	{
		ParticleManager.Instance.GetExplosionParticle(ParticleType.Smoke, this.transform.position, true);
		DespawnMe();
	}
	
	
	[SerializeField] private GameObject trailRenderer;
	
	
	private Vector3 startPos;
	private Vector3 currentPos;
	
	private void Update()
	{
		if(inGame && !isGamePaused)
		{
			// speed is added once per frame and is not scaled by Time.deltaTime, so the distance
			// travelled depends on frame rate.
			this.transform.Translate(0f, 0f, speed);
			this.currentPos = this.transform.position;
			
			float distance = Vector3.Distance(startPos, currentPos);
			// It retires after 4 units from its firing point, or once its world y drops below 8.8.
			if(distance > 4f || distance < -4f || transform.position.y < 8.8f)
			{
				inGame = false;
				DespawnMe();
			}
			
		}
	}
	
	private Rigidbody myRigidbody;
}
