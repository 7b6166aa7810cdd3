/*
 * An enemy bullet pooled in EnemyAmmunitionManager's bullet list. FireBullet detaches and releases
 * it, Update moves it along local y at speed units per second while unpaused, and a hit or leaving
 * range returns it through DespawnMe.
 */
using UnityEngine;

public class EnemyBulletScript : MonoBehaviour 
{
	public int spriteDepth;
	
	public UISprite mySprite;
	
	public float speed;
	
	public bool inGame;
	
	private bool isGamePaused;
	
	public void FireBullet()
	{
		this.transform.parent = null;
		this.myRigidbody.isKinematic = false;
		this.startPos = this.transform.position;
		this.inGame = true;
	}
	
	private void DespawnMe()
	{
		this.inGame = false;
		this.myRigidbody.isKinematic = true;
		this.transform.parent = EnemyAmmunitionManager.Instance.transform;
		this.transform.localPosition = Vector3.zero;
		
		if(!EnemyAmmunitionManager.Instance.enemyBulletsList.Contains(this))
		{
			EnemyAmmunitionManager.Instance.enemyBulletsList.Add(this);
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
		// Only an object named exactly "Player" counts here, while bombs match by prefix. Other
		// objects whose names start with Player leave the bullet flying.
		if(coll.gameObject.name == "Player" || coll.gameObject.name.StartsWith("PlayerBomb"))
		{
			// The spark is placed 0.1 below the bullet, at z 0.
			Vector3 position = new Vector3(this.transform.position.x, this.transform.position.y -0.1f, 0f);
			ParticleManager.Instance.GetExplosionParticle(ParticleType.Spark, position, true);
			DespawnMe();
		}
	}
	
	private Vector3 startPos;
	private Vector3 currentPos;
	
	private void Update()
	{
		if(inGame && !isGamePaused)
		{
			this.transform.Translate(0, speed * Time.deltaTime, 0);
			this.currentPos = this.transform.position;
			
			float distance = Vector3.Distance(startPos, currentPos);
			
			// Range ends at 3 units from the firing point, or when world y falls below 8.8.
			if(distance > 3 || distance < -3 || transform.position.y < 8.8f)
			{
				inGame = false;
				DespawnMe();
			}
		}
	}
	
	private Rigidbody myRigidbody;
}
