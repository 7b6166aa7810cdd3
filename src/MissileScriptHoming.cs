/*
 * Player homing missile. FireMissle picks a random target from EnemyHandlerScript's available
 * enemies when there are any, resets its timers and starts in the Straight state. Update counts
 * total lifetime and explodes at lifeTime. It flies straight for timeNoTurn seconds and then, in
 * Home, rotates about z at turnSpeed degrees per second while the angle to the target lies in set
 * bands. Hitting an Enemy, lifetime expiry or leaving range returns it to playerHomingList under
 * AmmunitionManager.
 */
using UnityEngine;

public class MissileScriptHoming : MonoBehaviour
{

	public UISprite mySprite;
	public bool inGame;
	private bool isGamePaused;
	private Vector3 startPos, currentPos;
	public float speed;
	private Rigidbody myRigidbody;
	private float lvalue, passedTime, tmpOffset;
	private float startSpeed, endSpeed;
	private float duration = .4f, startDuration = .4f;
	private float slightDelay;

	[SerializeField]
	private float offset;
	private bool isOffsettingOUT, isOffsettingIN, isReleased;
	private bool isLeftSideMissle;
	private float startAngle = 6;
	
	[SerializeField]
	private GameObject trail;
	private bool soundOnce;


	[SerializeField]
	private float maxTurnAngle;
	[SerializeField]
	private float turnSpeed;

	[SerializeField]
	private float timeNoTurn;
	[SerializeField]
	private float passedTimeNoTurn;

	[SerializeField]
	private float lifeTime;
	[SerializeField]
	private float passedLifeTime;
	private float currentTurnSpeed;

	private Transform target;
	private MissileState myState;

	enum MissileState
	{
		Straight,
		Home
	}


	[SerializeField]
	private Transform looker;
	[SerializeField]
	private Transform aimer;

	private Quaternion currentQuat;
	private Quaternion goalQuat;

	private Vector3 startRotation;
	private Vector3 endRotation;


	void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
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

	public void FireMissle(bool isLeft)
	{

		// With no available enemies the target is left as it was, and the Home branch skips
		// turning whenever it is null.
		if(EnemyHandlerScript.instance.currentAvailableEnemies.Count > 0)
		{
			target = EnemyHandlerScript.instance.currentAvailableEnemies[Random.Range(0, EnemyHandlerScript.instance.currentAvailableEnemies.Count)].transform;
		}

		myState = MissileState.Straight;
		passedTimeNoTurn = 0;
		passedLifeTime = 0;

		trail.SetActive(true);
		isLeftSideMissle = isLeft;

		transform.parent = null;
		
		myRigidbody.isKinematic = false;

		inGame = true;
		
	}
	
	void DespawnMe()
	{
		
		trail.SetActive(false);
		inGame = false;
		// Reparenting under the manager and zeroing the local position parks the missile at the
		// pool's transform.
		transform.parent = AmmunitionManager.Instance.transform;
		transform.localPosition = Vector3.zero;
		myRigidbody.isKinematic = true;
		if(!AmmunitionManager.Instance.playerHomingList.Contains(this))
		{
			AmmunitionManager.Instance.playerHomingList.Add(this);
		}
		
	}
	
	void Explode()
	{
		ParticleManager.Instance.GetExplosionParticle(ParticleType.Smoke, transform.position, true);
		DespawnMe();
	}

	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.name.StartsWith("Enemy"))
		{
			inGame = false;
			Explode();
		}
	}
	
	void Update()
	{

		if(isGamePaused || !inGame)
			return;

		passedLifeTime += Time.deltaTime;
		if(passedLifeTime >= lifeTime)
		{
			Explode();
		}

		if(myState == MissileState.Straight)
		{
			passedTimeNoTurn += Time.deltaTime;
			if(passedTimeNoTurn >= timeNoTurn)
			{
				passedTimeNoTurn = 0;
				myState = MissileState.Home;
				// Returning skips movement on the frame of the switch, so homing starts on the
				// next frame.
				return;
			}
		}

		if(myState == MissileState.Home && target != null)
		{

			looker.LookAt(target);
			// The sign of the turn depends on which side of the missile's x position the target
			// lies.
			currentTurnSpeed = (transform.position.x > target.transform.position.x) ? turnSpeed : -turnSpeed;
			Vector3 currentDir = transform.TransformDirection(Vector3.up);
			// Both vectors are unit length, so dotprod is the cosine of the angle between the
			// heading and the target.
			Vector3 toOther = (target.position - transform.position).normalized;
			float dotprod = Vector3.Dot(currentDir, toOther);
			Debug.Log(dotprod);

			// Target above: it turns only while the cosine is between 0.8 and 1, about 0 to 37
			// degrees off. Target below or level: it turns only between 0 and -0.9, about 90 to
			// 154 degrees off.
			if(target.transform.position.y > transform.position.y)
			{
				if(dotprod< 1 && dotprod > .8f)
				{
					transform.Rotate(Vector3.forward * currentTurnSpeed * Time.deltaTime);
				}

			}else
				if(dotprod < 0 && dotprod > -.9f)
			{
				transform.Rotate(Vector3.forward * currentTurnSpeed * Time.deltaTime);
			}



		}
		
		// Moves speed units per second along the missile's current local up, so any rotation above
		// bends its path.
		transform.Translate(0, speed * Time.deltaTime, 0);

		float distance = Vector3.Distance(startPos, currentPos);
		
		if(distance > 4 || distance < -4 || transform.position.y > 13)
		{
			inGame = false;
			DespawnMe();
		}
		

	}
	
}
