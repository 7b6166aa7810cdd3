/*
 * A player bullet handed out by the AmmunitionManager pool. FireBullet sizes it from the machine
 * gun level and releases it, Update moves it while the game is not paused, and a hit or leaving
 * range sends it back to the pool through DespawnMe. Pause state arrives through
 * MainManagerScript.ChangePauseState, which is subscribed only while the object is enabled.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour 
{
	public int spriteDepth;
	
	public UISprite mySprite;
	
	public bool inGame;
	
	private bool isGamePaused;
	
	private Vector3 startPos;
	private Vector3 currentPos;
	
	[SerializeField] private int sizeMinimum = 136;
	[SerializeField] private int sizeMaximum = 400;
	
	[SerializeField] private float colliderMinimum = 45f;
	[SerializeField] private float colliderMaximum = 80f;
	
	[SerializeField] private float flareScaleMin = 69f;
	[SerializeField] private float flareScaleMax = 200.0f;
	
	public float speed;
	
	private Rigidbody myRigidBody;
	private SphereCollider myCollider;
	
	[SerializeField] private GameObject trail;
	
	public Side bulletSide;
	public BulletType myBulletType;
	
	public enum Side
	{
		Center,
		Left,
		Right
	}
	
	public enum BulletType
	{
		Normal,
		Trace
	}
	
	[SerializeField] private Transform flare;
	
	/// <summary>
	/// Components are fetched here, so FireBullet and DespawnMe rely on the object having been
	/// enabled first. The body starts kinematic so it rests in the pool.
	/// </summary>
	private void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
		
		myRigidBody = gameObject.GetComponent<Rigidbody>();
		myRigidBody.isKinematic = true;
		
		myCollider = gameObject.GetComponent<SphereCollider>();
	}
	
	private void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}
	
	private void HandleChangePauseState (bool isPaused)
	{
		this.isGamePaused = isPaused;
	}
	
	public void FireBullet()
	{
		// The level is read as a 0 to 1 fraction of 10, and Mathf.Lerp clamps it, so levels of 10
		// or more give the maximum. At level 5 the height is Lerp(136, 400, 0.5) = 268.
		this.mySprite.height = (int)Mathf.Lerp(this.sizeMinimum, this.sizeMaximum, (LevelManagerScript.Instance.playerMachinegunLevel / 10f));
		this.myCollider.center = new Vector3(0f, Mathf.Lerp(this.colliderMinimum, this.colliderMaximum, (LevelManagerScript.Instance.playerMachinegunLevel / 10f)),0f);
		this.flare.localScale = new Vector3(this.flare.localScale.x, Mathf.Lerp(this.flareScaleMin, this.flareScaleMax, (LevelManagerScript.Instance.playerMachinegunLevel / 10f)), this.flare.localScale.z);
		
		myRigidBody.isKinematic = false;
		// The start point keeps z at 0 so it matches the flattened positions that Update measures
		// from.
		this.startPos = new Vector3(this.transform.position.x, this.transform.position.y, 0f);
		this.inGame = true;
	}
	
	private void LeftSide()
	{
		this.myCollider.radius = 16f;
		this.myCollider.center = new Vector3(0f,45f,0f);
	}
	
	private void RightSide()
	{
		this.myCollider.radius = 16f;
		this.myCollider.center = new Vector3(0f,45f,0f);
	}
	
	private void CenterSide()
	{
		this.myCollider.radius = 10f;
		this.myCollider.center = new Vector3(0f,5f,0f);
	}
	
	/// <summary>
	/// Returns the bullet to the pool list for its type. The Contains check stops a bullet that
	/// despawns twice from being queued twice.
	/// </summary>
	private void DespawnMe()
	{
		this.inGame = false;
		this.myRigidBody.isKinematic = true;
		this.transform.parent = AmmunitionManager.Instance.transform;
		this.transform.localPosition = Vector3.zero;
		
		if(this.myBulletType == BulletType.Trace)
		{
			if(!AmmunitionManager.Instance.playerBulletTraceList.Contains(this))
			{
				AmmunitionManager.Instance.playerBulletTraceList.Add(this);
			}
		}
		else
		{
			if(!AmmunitionManager.Instance.playerBulletsList.Contains(this))
			{
				AmmunitionManager.Instance.playerBulletsList.Add(this);
			}
		}
	}
	
	private void OnTriggerEnter(Collider coll)
	{
		// Each check needs inGame, so once the first match has despawned the bullet, the later
		// checks do nothing in the same call.
		if(inGame && coll.gameObject.name.StartsWith("EnemyType"))
		{
			ParticleManager.Instance.GetExplosionParticle(ParticleType.Spark, this.transform.position, true);
			DespawnMe();
		}
		if(inGame && coll.gameObject.name.StartsWith("EnemyMi"))
		{
			ParticleManager.Instance.GetExplosionParticle(ParticleType.Spark, this.transform.position, true);
			DespawnMe();
		}
		
		if(inGame && coll.gameObject.name.StartsWith("Boj"))
		{
			ParticleManager.Instance.GetExplosionParticle(ParticleType.Spark, this.transform.position, true);
			DespawnMe();
		}
	}
	
	private void Update()
	{
		if(inGame && !this.isGamePaused)
		{
			this.transform.Translate(0f, this.speed * Time.deltaTime, 0f);
			
		
			
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0f);
			
			this.currentPos = this.transform.position;
			
			float distance = Vector3.Distance(startPos, currentPos);
			
			// Range ends at 3 units straight-line distance from the firing point, or when world y
			// passes 11, whichever comes first.
			if(distance > 3 || distance < -3 || this.transform.position.y > 11f)
			{
				inGame = false;
				DespawnMe();
			}
			
		}
	}
}
