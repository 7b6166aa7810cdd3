/*
 * Drives a basic enemy unit that flies a straight or diagonal lane with its sprite gently swaying
 * and no weapon of its own. EngageBattle picks a lane and rotation. SendInTheUnit turns on the day
 * or night thruster, derives the speed, sets up engine audio and marks the unit in game. Update
 * then moves it along the lane and fades the engine in and out. The unit dies at once through
 * KillMe when health falls to 1 or less; otherwise it despawns at the lane end. DisEngageBattle
 * sends it off along a continued diagonal that Update runs 1.5 times faster.
 */
using UnityEngine;

public class Type1EnemyScript : EnemyClassScript
{
    float currentRotation;
    [SerializeField]
    UISprite mySprite;
    /// <summary>
    /// Sway amplitude in degrees; Update multiplies it by a sine, so the sprite tilts between -0.5
    /// and 0.5.
    /// </summary>
    float maxRotation = 0.5f;
    float type1KilledTimer = 1f;
    float randomRotationSpeed;
    bool wasKilled = false;

    [SerializeField] private GameObject thruster;
    [SerializeField] private GameObject lamp;
    [SerializeField] private GameObject thrusterFlare;
    [SerializeField] private GameObject shadowPlane;

    [SerializeField] private BoxCollider myCollider;

    private float type1PassedKilledTime;

    [SerializeField] private GameObject smokeTrailDAY;
    [SerializeField] private GameObject smokeTrailNIGHT;

    [SerializeField] private KillAfterTime killThrusterDAY;
    [SerializeField] private KillAfterTime killThrusterNIGHT;

    [SerializeField] private GameObject thrusterDay;
    [SerializeField] private GameObject thrusterNight;

    public override void EngageBattle() {
	if(myRigidbody!=null) {
		myRigidbody.isKinematic = false;
	}
	
	elapsedTime = 0;
	int sideIndex = Random.Range(0, 3);
	Vector3 RotatePos = new Vector3(0,0,0);
	
	switch (side)
	{
	  case ForceSide.Left:
		  RotatePos = new Vector3(0,0,-125);
		  startPos = new Vector3(Random.Range(-950f, -500f),100,0);
 	      // The left lane drifts right by three times the parent's height. For example, start x
 	      // -700 and parent y 200 give an end of (-100, -600).
 	      endPos = new Vector3(startPos.x+transform.parent.localPosition.y*3,transform.parent.localPosition.y*-3,0);
	      break;
	  case ForceSide.Center:
			RotatePos = new Vector3(0,0,180);
		  startPos = new Vector3(Random.Range(-300f, 300f),100,0);
 	      endPos = new Vector3(startPos.x,transform.parent.localPosition.y*-3,0);
		  break;
	  case ForceSide.Right:
		  RotatePos = new Vector3(0,0,125);
		  startPos = new Vector3(Random.Range(500f, 950f),100,0);
 	      // Mirror of the left lane: x shrinks by the same amount, so the unit drifts left.
 	      endPos = new Vector3(startPos.x-transform.parent.localPosition.y*3,transform.parent.localPosition.y*-3,0);
	      break;
	  case ForceSide.None:
	      switch (sideIndex)
	      { 
	      case 0:
			  RotatePos = new Vector3(0,0,180);
	          startPos = new Vector3(Random.Range(-300f, 300f),100,0);
 		      endPos = new Vector3(startPos.x,transform.parent.localPosition.y*-3,0);
	          break;
             case 1:
			  RotatePos = new Vector3(0,0,-125);
	          startPos = new Vector3(Random.Range(-950f, -500f),100,0);
     		  endPos = new Vector3(startPos.x+transform.parent.localPosition.y*3,transform.parent.localPosition.y*-3,0);
	          break;
             case 2:
			  RotatePos = new Vector3(0,0,125);
	          startPos = new Vector3(Random.Range(500f, 950f),100,0);
 		      endPos = new Vector3(startPos.x-transform.parent.localPosition.y*3,transform.parent.localPosition.y*-3,0);
	          break;
	      }
	      break;
	}

	// The lane rotation chosen above is applied as is, so diagonal lanes tilt the unit by ±125
	// degrees.
	transform.localRotation = Quaternion.Euler(RotatePos);
	SendInTheUnit();
}

	public override void SendInTheUnit () 
	{
        // Only Level1Dag gets the day thruster; every other scene gets the night one.
        if(MainManagerScript.Instance.CurrentScene == Scene.Level1Dag)
        {
            thrusterDay.SetActive(true);
        }
        else
        {
            thrusterNight.SetActive(true);
        }

		rigidbody.isKinematic=false;
		float dist = Vector3.Distance(startPos, endPos);
		// A rate in path fractions per second. For example, moveSpeed*localSpeedFactor of 400 over
		// a distance of 800 gives 0.5, so the run takes 2 s.
		duration = moveSpeed*localSpeedFactor/dist;
		randomRotationSpeed = Random.Range(16.0f,21.0f);
		b_ingame = true;
		
		enemyEngine.pitch = Random.Range(0.9f,1.1f);
		// Update scales engine volume from originalVolume, while the run starts at a quarter of
		// the sound volume.
		originalVolume = AudioManagerScript.Instance.soundsVolume;
		enemyEngine.volume = AudioManagerScript.Instance.soundsVolume/4f;
		enemyEngine.Play();
		
		ScoreManagerScript.Instance.enemiesSpawned ++;
	}
	
	public override void DisEngageBattle (){
		if(b_ingame){
			b_ingame = false;
			startDisengagePos = transform.localPosition;
			// The disengage path keeps the lane's sideways direction. A left-lane unit, whose end
			// x is greater than its start x, gets +400; a straight lane gets 0. The target is
			// endPos plus (xChanger, -400).
			float xChanger = endPos.x >startPos.x ? 400:-400;
			if(endPos.x == startPos.x) {
				xChanger = 0;
			}
			endDisengagePos = endPos+new Vector3(xChanger,-400,0);
			StartDisengaging();
		}
	}
	
	public override void KillMe () 
	{
       

		// The smoke trail is unparented so it survives the Destroy below. Only Level1Dag and
		// Level2Natt are handled; in other scenes the trail stays attached.
		if(MainManagerScript.Instance.CurrentScene == Scene.Level1Dag)
		{
            smokeTrailDAY.transform.parent = null;
		    killThrusterDAY.StartKillTimer();
		}
        if (MainManagerScript.Instance.CurrentScene == Scene.Level2Natt)
		{
            smokeTrailNIGHT.transform.parent = null;
		    killThrusterNIGHT.StartKillTimer();
		}

        // The Contains guard lets KillMe run for units that were never, or are no longer, in the
        // available list.
        if (EnemyHandlerScript.instance.currentAvailableEnemies.Contains(this)) {
            EnemyHandlerScript.instance.currentAvailableEnemies.Remove(this);
        }

        AudioManagerScript.Instance.PlayEnemySound(EnemySound.Type1Explosion,true);
        Explosion(); 
        b_ingame = false;
        GameScript.Instance.AddScore(myScoreValue);
        ScoreManagerScript.Instance.currentenemiesKilled++;
        SteamManager.Instance.EnemiesKilled++;
        
        // Formation members are removed by formationParent. A lone unit is moved under the
        // handler, parked at y 150, dropped from inGameEnemies, counted as despawned and
        // destroyed.
        if(isInFormation){
			formationParent.DeleteMember(this);
		}else{
		transform.parent = EnemyHandlerScript.instance.transform;
		  transform.localPosition = new Vector3(0,150,0);
		  EnemyHandlerScript.instance.inGameEnemies.Remove(this);
		  EnemyHandlerScript.instance.despawnedEnemies ++;
		  Destroy(this.gameObject);
		}
	}
		
	void Update () 
	{
        if (isPaused) {
		return;
	}
	
	// There is no delayed blast sequence for this type; low health kills the unit the same frame.
	if(b_ingame && health<=1){
		b_ingame = false;
		KillMe();
	}
	
	if(b_ingame)
	{
		// Time.time drives the sine, so the sway continues smoothly across frames;
		// randomRotationSpeed, set to 16–21 per unit, keeps units out of step.
		float randomRotation = maxRotation *Mathf.Sin (Time.time*randomRotationSpeed);
		Vector3 targetRotation = new Vector3(0,0,randomRotation);
		Quaternion myRotation = Quaternion.Euler(targetRotation);
		
		mySprite.transform.localRotation = myRotation;
		
		elapsedTime += Time.deltaTime;
		float percentageComplete = elapsedTime *duration;
		transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x, percentageComplete), Mathf.Lerp(startPos.y , endPos.y, percentageComplete),0);
		
		
		// With p the path fraction, (1-p)*2p is 0 at both ends and peaks at 0.5 at mid-path.
		enemyEngine.volume = originalVolume * ((1-percentageComplete) *(percentageComplete *2));
		
	if(percentageComplete>=1)  {
			b_ingame = false;
			DeSpawnMe ();
			}
	}
	
	if(isDisEngaging){
		elapsedTime += Time.deltaTime;
		// The extra 1.5 factor makes the exit path complete faster than the entry path would at
		// the same distance.
		float percentageComplete = elapsedTime *duration *1.5f;
		transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, percentageComplete), Mathf.Lerp(startDisengagePos.y , endDisengagePos.y, percentageComplete),0);
		if(percentageComplete>=1)  {
			isDisEngaging = false;
			DeSpawnMe ();
		}
			
	}
}
}
