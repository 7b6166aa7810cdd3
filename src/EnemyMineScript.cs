/*
 * An enemy mine from EnemyAmmunitionManager's mine list. DeployMine detaches it and resets its
 * health and drop delay. Update waits out the delay, then moves the mine until it leaves range.
 * Player hits wear its health down until Explode plays effects and returns it to the pool.
 */
using UnityEngine;

public class EnemyMineScript : MonoBehaviour 
{
	public int spriteDepth;
	
	public UISprite mySprite;
	
	public bool inGame;
	
	private bool isGamePaused;
	
	private Vector3 startPos;
	private Vector3 currentPos;
	
	public float speed;
	
	[SerializeField] private float dropDelay = 1f;
	[SerializeField] private float passedDelayTime;
	
	private bool isDelay;
	
	public int health = 100;
	
	public void DeployMine()
	{
		this.passedDelayTime = 0f;
		this.isDelay = true;
		this.health = 100;
		this.transform.parent = null;
		
		this.startPos = new Vector3(this.transform.position.x, this.transform.position.y, 0f);
		this.inGame = true;
	}
	
	private void DespawnMe()
	{
		this.inGame = false;
		this.transform.parent = EnemyAmmunitionManager.Instance.transform;
		this.transform.localPosition = Vector3.zero;
		
		if(!EnemyAmmunitionManager.Instance.enemyMinesList.Contains(this))
		{
			EnemyAmmunitionManager.Instance.enemyMinesList.Add(this);
		}
	}
	
	/// <summary>
	/// From full health, five bullet hits of 20 or two missile hits of 50 bring health to 0 and
	/// explode the mine.
	/// </summary>
	private void TakeDamage(int damageIN)
	{
		this.health -= damageIN;
		
		if(this.health <= 0)
		{
			Explode();
		}
	}
	
	private void Explode()
	{
		ParticleManager.Instance.GetExplosionParticle(ParticleType.Pow, this.transform.position, false);
		AudioManagerScript.Instance.PlayEnemySound(EnemySound.MineExplode);
		DespawnMe();
	}
	
	private void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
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
		// Prefixes are checked from most to least specific, each with an early return, because
		// "PlayerBullet" and "PlayerMissile" also start with "Player". Any other Player-prefixed
		// object deals the remaining health and destroys the mine at once.
		if(coll.gameObject.name.StartsWith("PlayerBullet"))
		{
			TakeDamage(20);
			return;
		}
		
		if(coll.gameObject.name.StartsWith("PlayerMissile"))
		{
			TakeDamage(50);
			return;
		}
		
		if(coll.gameObject.name.StartsWith("Player"))
		{
			TakeDamage(this.health);
			return;
		}
	}
	
	
	private void Update()
	{
		if(inGame && !isGamePaused)
		{
			if(this.isDelay)
			{
				this.passedDelayTime += Time.deltaTime;
				// On the frame the delay runs out, the timer resets and the mine also moves in
				// that same frame.
				if(this.passedDelayTime < this.dropDelay)
				{
					return;
				}
				else
				{
					this.passedDelayTime = 0f;
					this.isDelay = false;
				}
			}
			
			// speed is applied per frame, without Time.deltaTime.
			this.transform.Translate(0f, speed, 0f);
			this.currentPos = this.transform.position;
			
			float distance = Vector3.Distance(startPos, currentPos);
			
			if(distance > 3 || distance < -3 || transform.position.y < 8.8f)
			{
				inGame = false;
				DespawnMe();
			}
		}
	}
}
