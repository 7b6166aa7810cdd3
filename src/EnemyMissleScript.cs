/*
 * Moves a fired enemy missile along its local y axis and returns it to a pool under
 * EnemyAmmunitionManager when it touches an object named Player or Bomb or leaves range.
 * FireMissle detaches it and enables physics. Update moves it while inGame is set and the game is
 * unpaused. DespawnMe reparents it, resets it and puts it back in the list.
 */
using UnityEngine;

public class EnemyMissleScript : MonoBehaviour
{

	public UISprite mySprite;
	public bool inGame;
	private bool isGamePaused;
	private Vector3 startPos, currentPos;
	public float speed;
	private Rigidbody myRigidbody;
	[SerializeField]
	private GameObject trail;

	void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
		// The Rigidbody is fetched on enable, so FireMissle and DespawnMe need the object to have
		// been enabled at least once.
		myRigidbody = gameObject.GetComponent<Rigidbody>();
		myRigidbody.isKinematic = true;
	}

	void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}

	void HandleChangePauseState (bool isPaused)
	{
		isGamePaused = isPaused;
	}

	public void FireMissle()
	{

		trail.SetActive(true);
		transform.parent = null;
		
		myRigidbody.isKinematic = false;

		// Range is measured from this point, so the missile despawns once it is more than 4 units
		// from where it was fired.
		startPos = transform.position;	
	
		inGame = true;

	}

	void DespawnMe()
	{

		inGame = false;
		trail.SetActive(false);
		transform.parent = EnemyAmmunitionManager.Instance.transform;
		transform.localPosition = Vector3.zero;
		myRigidbody.isKinematic = true;
		// The Contains check keeps the missile from being listed twice if it despawns more than
		// once.
		if(!EnemyAmmunitionManager.Instance.enemyMisslesList.Contains(this))
		{
			EnemyAmmunitionManager.Instance.enemyMisslesList.Add(this);
		}

	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.name.StartsWith("Player") || coll.gameObject.name.StartsWith("Bomb"))
		{

			Vector3 particlePos = new Vector3(transform.position.x, transform.position.y - .1f,  0);

			ParticleManager.Instance.GetExplosionParticle(ParticleType.Spark, particlePos, true);
			ExplodeMe();
		}
	}

	private void ExplodeMe()
	{
		ParticleManager.Instance.GetExplosionParticle(ParticleType.Smoke, transform.position, true);
		DespawnMe();
	}

	void Update()
	{

		if(inGame && !isGamePaused)
		{
			// Moves speed units per frame, not per second.
			transform.Translate(0,speed,0);
			currentPos = transform.position;
			float distance = Vector3.Distance(startPos, currentPos);

			if(distance > 4 || distance < -4 || transform.position.y < 8.6f)
			{

				inGame = false;
				DespawnMe();
			}

		}

	}

}
