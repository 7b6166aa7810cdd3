/*
 * Drives a player missile taken from the AmmunitionManager pool. FireMissle enables its collider,
 * trail and physics, records its start and picks a random launch delay of 0.02 to 0.16 seconds.
 * Update waits out that delay and plays the launch sound once. It then steps through three timed
 * phases (release, offsetting out, offsetting in), each ramping endSpeed, while the missile moves
 * at startSpeed units per second along its local y axis. The missile despawns into
 * playerMisslesList when it hits an object named Enemy, travels more than 4 units, or rises above
 * y 13.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour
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

	private float startRotation;
	private float startAngle = 6;

	[SerializeField]
	private GameObject trail;
	private bool soundOnce;
	[SerializeField]
	private SphereCollider myCollider;

	void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
		myRigidbody = gameObject.GetComponent<Rigidbody>();
		myRigidbody.isKinematic = true;
		myCollider.enabled = false;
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

		myCollider.enabled = true;
		trail.SetActive(true);
		isLeftSideMissle = isLeft;

		myRigidbody.isKinematic = false;

		passedTime = 0;
		lvalue = 0;
		tmpOffset = 0;
		soundOnce = false;
		// z is set to 0 here and clamped to 0 in Update, so the range check only measures distance
		// in the play plane.
		startPos = new Vector3(transform.position.x, transform.position.y, 0);	
		startSpeed = speed;

		mySprite.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

		inGame = true;
		isReleased = true;

		slightDelay = Random.Range(.02f, .16f);

	}




	void DespawnMe()
	{
		myCollider.enabled = false;
		trail.SetActive(false);
		inGame = false;
		// Position resets to local zero under the missile's current parent; no reparenting happens
		// here.
		transform.localPosition = Vector3.zero;
		myRigidbody.isKinematic = true;
		if(!AmmunitionManager.Instance.playerMisslesList.Contains(this))
		{
			AmmunitionManager.Instance.playerMisslesList.Add(this);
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

		if(inGame && !isGamePaused)
		{

			if(isReleased)
			{

				// passedTime keeps its value into the release phase, so release does not start at
				// zero: with a delay of 0.1, the first release frame has lvalue of about 0.25 of
				// the 0.4 second startDuration.
				if(slightDelay >= passedTime)
				{
					passedTime += Time.deltaTime;

					return;
				}

				if(!soundOnce)
				{
					soundOnce = true;
					AudioManagerScript.Instance.PlayPlayerSound(PlayerSound.FireMissle);


				}

				lvalue = passedTime/startDuration;
				endSpeed = Mathf.Lerp(0,(startSpeed)/2, lvalue);
				passedTime += Time.deltaTime;

				// Each phase clears passedTime so the next ramp starts from 0. Phase blocks are
				// checked in order within one frame, so the offsetting-out block runs in the same
				// frame that release ends.
				if(lvalue >= 1)
				{
					isReleased = false;
					passedTime = 0;
					isOffsettingOUT = true;
				}



			}

			if(isOffsettingOUT && !isOffsettingIN)
			{
				lvalue = passedTime/duration;
				passedTime += Time.deltaTime;

				endSpeed = Mathf.Lerp(startSpeed/2, startSpeed, lvalue);

				if(lvalue >= 1)
				{
					isOffsettingOUT = false;
					passedTime = 0;
					isOffsettingIN = true;
				}
			}

			if(isOffsettingIN && !isOffsettingOUT)
			{

				lvalue = passedTime/duration;
				passedTime += Time.deltaTime;

				endSpeed = Mathf.Lerp(startSpeed, startSpeed * 2, lvalue);

				// After offsetting in ends, no phase flag is set, so only movement and the range
				// check run from then on.
				if(lvalue >= 1)
				{
					isOffsettingIN = false;
					passedTime = 0;
					tmpOffset = 0;


				}

			}

			// startSpeed is copied from speed at fire time, so the missile moves startSpeed units
			// per second.
			transform.Translate(0,startSpeed* Time.deltaTime,0);
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);

			currentPos = transform.position;
			float distance = Vector3.Distance(startPos, currentPos);

			if(distance > 4 || distance < -4 || transform.position.y > 13)
			{
				inGame = false;
				DespawnMe();
			}

		}

	}

}
