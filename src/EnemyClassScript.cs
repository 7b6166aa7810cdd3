/*
 * Base behaviour for one enemy unit. While enabled it listens to the game-state events on
 * MainManagerScript, and game over, level complete and the slutspel event all make a live unit
 * start to leave. A unit enters play through EngageBattle, which picks a random path for its side,
 * or through EngageInFormation, which takes a path from a formation leader. Both then call
 * SendInTheUnit, which sets b_ingame, derives duration and starts the engine sound. Trigger hits
 * lower health or call KillMe. KillMe and DeSpawnMe either destroy the unit or, for a formation
 * member, hand it to the leader's DeleteMember, which destroys the leader once its last member is
 * gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public enum ForceSide
{
    Left,
    Center,
    Right,
    None,
    Type5TopCenter,
    Type5BottomCenter
}

public class EnemyClassScript : MonoBehaviour {
    /// <summary>
    /// Path endpoints in parent-local space: startPos and endPos for the attack run, and the
    /// disengage pair that DisEngageBattle fills in.
    /// </summary>
    [HideInInspector]
    public Vector3 startPos, endPos,
    startDisengagePos, endDisengagePos;
    [HideInInspector]
    public float elapsedTime;
    /// <summary>
    /// Set by SendInTheUnit and cleared by DisEngageBattle, KillMe and DeSpawnMe; trigger damage
    /// and DisEngageBattle both do nothing while it is false.
    /// </summary>
    [HideInInspector]
    public bool b_ingame;
    [HideInInspector]
    public bool isDisEngaging, isKilled;
    [HideInInspector]
    public PlayerScript player;

    public int currentGameLevel = 0;
    public bool isInFormation = false, isFormationParent = false; //these are only used if the enemy is part of a formation
    public EnemyClassScript formationParent = null; //this is only used if the enemy is part of a formation
    public Rigidbody myRigidbody;
    public ForceSide side;
    public int health = 20;
    public int myScoreValue = 5;
    public int formationID = 0; //used to determen which trigger spawned the formation
    
    /// <summary>
    /// Unscaled health; SetupHealth always derives health from this value, not from the current
    /// health.
    /// </summary>
    [SerializeField]
    private int OriginalHealth = 20;
    /// <summary>
    /// Not a time in seconds: SendInTheUnit and DisEngageBattle set it to a speed divided by the
    /// path length, so longer paths give smaller values.
    /// </summary>
    [HideInInspector]
    public float duration = 1f;
    /// <summary>
    /// Position of the last member removed through DeleteMember, where the leader drops cash; it
    /// keeps its default until a member is removed.
    /// </summary>
    private Vector3 lastPos;
    private float disEngageDuration = 2f;
    public float moveSpeed = 0.05f;
    public float armourLevel = 1f, ammunitionLevel = 1f;
    public bool isPaused = true;
    public List<EnemyClassScript> myFormationMembers = new List<EnemyClassScript>(); //for leaders
    public List<EnemyClassScript> mySpawnList = new List<EnemyClassScript>(); //usedfor formation entering purposes
    /// <summary>
    /// Multiplies moveSpeed in both duration formulas.
    /// </summary>
    public float localSpeedFactor = 1;

    [SerializeField]
	public float killTimeInterval;
	public float passedKillTime = 0;
	public int numberOfExplosions;
    public AudioSource enemyEngine;
    public float originalVolume;
    public float volumeScreenPosition = 0;

    /// <summary>
    /// Adds (factor - 1) times the original health for each level after the first, rounded up; with
    /// 20, a factor of 1.5 and level 3 this gives 20 + 20 * (0.5 * 2) = 40, and level 1 keeps 20.
    /// </summary>
    public void SetupHealth(){
		health = Mathf.CeilToInt(OriginalHealth+OriginalHealth*((MainManagerScript.Instance.enemyRampUpHealthFactor-1)*(MainManagerScript.Instance.CurrentLevel-1)));
	}

    /// <summary>
    /// Ignores e if it is not a member, but still runs the emptiness check, so a call on a leader
    /// with no members destroys the leader.
    /// </summary>
    public virtual void DeleteMember(EnemyClassScript e){
        if(myFormationMembers.Contains(e)){
            lastPos = e.transform.position;
            myFormationMembers.Remove(e);
            Destroy(e.gameObject);
        }

        // The last member's removal drops cash at that member's position and then destroys the
        // leader itself.
        if(myFormationMembers.Count < 1){
            CashDropManager.Instance.GetCashDrop(lastPos);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The rigidbody stays kinematic until EngageBattle, EngageInFormation or SendInTheUnit turns
    /// that off; each subscription here is removed in OnDisable.
    /// </summary>
    public virtual void OnEnable(){
        if(myRigidbody != null){
            myRigidbody.isKinematic = true;
        }

        MainManagerScript.ChangePauseState += ChangePauseState;
        MainManagerScript.ChangeGameOverState += HandleChangeGameOverState;
        MainManagerScript.ChangelevelCompleteState += HandleChangelevelCompleteState;
        MainManagerScript.StartSlutspelEvent += HandleStartSlutspelEvent;
    }

    void HandleStartSlutspelEvent ()
    {
        DisEngageBattle();
    }

    void HandleChangelevelCompleteState (bool levelCompleted)
    {
        DisEngageBattle();
    }

    /// <summary>
    /// Shifts both path ends left by 100 units per unit of dist, so dist 0.5 moves them 50 units.
    /// </summary>
    void HandlemoveCameraEvent (float dist)
    {
        startPos.x = startPos.x - dist*100;
        endPos.x = endPos.x - dist*100;
    }
    
    public virtual void OnDisable(){

        MainManagerScript.ChangePauseState -= ChangePauseState;
        MainManagerScript.ChangeGameOverState -= HandleChangeGameOverState;
        MainManagerScript.ChangelevelCompleteState -= HandleChangelevelCompleteState;
        MainManagerScript.StartSlutspelEvent -= HandleStartSlutspelEvent;
    }
    
    public virtual void ChangePauseState(bool paused){
        isPaused = paused;
        if(paused){ //paused
            if(!isFormationParent){ //just so that every enemy doesn't call this
                enemyEngine.volume = 0;
            }
        }
    }

    void HandleChangeGameOverState (bool isGameOver)
    {
        DisEngageBattle();
    }
    
    /// <summary>
    /// Resets the run timer and randomises the x of both ends within the band for side; the start y
    /// is 50 and the end y is three parent heights below, so this needs a parent and
    /// EnemyHandlerScript.instance.
    /// </summary>
    public virtual void EngageBattle(){
        if(myRigidbody != null){
            myRigidbody.isKinematic = false;
        }

        elapsedTime = 0;
        // Type5TopCenter and Type5BottomCenter match no case and keep the previous startPos and
        // endPos.
        switch(side){
            case ForceSide.Left:
                startPos = new Vector3(Random.Range(EnemyHandlerScript.instance.TopLeftAnchor.position.x + 20,-100),50,0);
                endPos = new Vector3(Random.Range(EnemyHandlerScript.instance.TopLeftAnchor.position.x + 20,-100),-transform.parent.localPosition.y*3,0);
                break;

            case ForceSide.Center:
                // The int overload excludes its maximum, so with a screen 1920 wide x falls in
                // -480..479.
                startPos = new Vector3(Random.Range(-Screen.width/4,Screen.width/4),50,0);
                endPos = new Vector3(Random.Range(-Screen.width/4,Screen.width/4),-transform.parent.localPosition.y*3,0);
                break;

            case ForceSide.Right:
                startPos = new Vector3(Random.Range(100,EnemyHandlerScript.instance.bottomRightAnchor.position.x - 50),50,0);
                endPos = new Vector3(Random.Range(0,EnemyHandlerScript.instance.bottomRightAnchor.position.x - 50),-transform.parent.localPosition.y*3,0);
                break;

            case ForceSide.None:
                startPos = new Vector3(Random.Range(EnemyHandlerScript.instance.TopLeftAnchor.position.x + 50,EnemyHandlerScript.instance.bottomRightAnchor.position.x-50),50,0);
                endPos = new Vector3(Random.Range(EnemyHandlerScript.instance.TopLeftAnchor.position.x + 50,EnemyHandlerScript.instance.bottomRightAnchor.position.x-50),-transform.parent.localPosition.y*3,0);
                break;
        }

        SendInTheUnit();
    }

    /// <summary>
    /// Outside game over and slutspel it moves the unit under the handler, places it at the start
    /// with the given rotation and launches it; otherwise it only disengages.
    /// </summary>
    public virtual void EngageInFormation(Vector3 startPosIN, Vector3 endPosIN, Vector3 myRotation){
        if(MainManagerScript.Instance.currentGameState != gameState.GameOver && MainManagerScript.Instance.currentGameState != gameState.Slutspel){
            if(myRigidbody != null){
                myRigidbody.isKinematic = false;
            }

            transform.parent = EnemyHandlerScript.instance.transform;
            startPos = startPosIN;
            endPos = endPosIN;
            transform.localPosition = startPos;
            transform.rotation = Quaternion.Euler(myRotation);
            elapsedTime = 0;
            SendInTheUnit();
        }else{
            DisEngageBattle();
        }
    }

	public virtual void SendInTheUnit(){
		rigidbody.isKinematic = false;
        float dist = Vector3.Distance(startPos,endPos);
		// For moveSpeed 0.05, localSpeedFactor 1 and a 500-unit path, duration is 0.0001.
		duration = (moveSpeed*localSpeedFactor/dist);
		b_ingame = true;
		ScoreManagerScript.Instance.enemiesSpawned++;
        enemyEngine.pitch = Random.Range(0.9f,1.1f);
        // Stores the full sounds volume while the engine starts at a quarter of it.
        originalVolume = AudioManagerScript.Instance.soundsVolume;
        enemyEngine.volume = (AudioManagerScript.Instance.soundsVolume/4);
        enemyEngine.Play();
	}
	
	/// <summary>
	/// The b_ingame check makes repeated game-state events schedule the exit only once.
	/// </summary>
	public virtual void DisEngageBattle(){
        if(b_ingame){
            b_ingame = false;
            startDisengagePos = transform.localPosition;
            // Units left of centre leave to the left and the rest to the right; the y offset is
            // the current y minus a random 1..200, added to the current y.
            if(transform.localPosition.x < 0){
                endDisengagePos = transform.localPosition + new Vector3(NavigationManagerScript.Instance.topLeftAnchor.localPosition.x-200,transform.localPosition.y - Random.Range(1f,200f),0);
            }else{
                endDisengagePos = transform.localPosition + new Vector3(NavigationManagerScript.Instance.bottomRightAnchor.localPosition.x+200,transform.localPosition.y - Random.Range(1f,200f),0);
            }
            float dist = Vector3.Distance(startDisengagePos,endDisengagePos);
		    // The factor 10 makes the exit value ten times that of an entry run of the same
		    // length.
		    duration = (moveSpeed*localSpeedFactor*10/dist);

            // Cancelling first keeps only one pending StartDisengaging, which fires after a random
            // 0.1 to 0.5 s.
            CancelInvoke("StartDisengaging");
            Invoke("StartDisengaging", Random.Range(0.1f,0.5f));
        }
	}
    
    /// <summary>
    /// Restarts the timer so the exit is timed from zero.
    /// </summary>
    public virtual void StartDisengaging(){
        elapsedTime = 0;
        isDisEngaging = true;
    }

    void GiveBulletHitScore ()
    {
        GameScript.Instance.AddScore(1);
    }

    void GiveMissileHitScore ()
    {
        GameScript.Instance.AddScore(2);
    }
        
    public virtual void TakeBulletDamage(Vector3 positionIN){
        AudioManagerScript.Instance.PlayEnemySound(EnemySound.DamageBullet);
        int ricochetSound = Random.Range(0,11); //odds for playing are 2 in 11
        if(ricochetSound < 2){
            AudioManagerScript.Instance.PlayEnemySound(EnemySound.Ricochet);
        }
        
        // A bullet removes 30 health and a missile 80; each hit also scores 1 or 2 points.
        health -= 30;
        GiveBulletHitScore();
    }

    public virtual void TakeMissleDamage(Vector3 positionIN){
        AudioManagerScript.Instance.PlayEnemySound(EnemySound.DamageMissle);
        health -= 80;
        GiveMissileHitScore();
    }

    public virtual void TakeBombDamage(){
        KillMe();
    }
		
    public virtual void Explosion(){
        ParticleManager.Instance.GetExplosionParticle(ParticleType.SmallExplosion,transform.position,true);
        ParticleManager.Instance.GetScrapParticle(transform.position);
    }
		
	/// <summary>
	/// Takes the unit out of the targeting list and credits the kill score and the kill counters
	/// before removing it.
	/// </summary>
	public virtual void KillMe(){
        if(EnemyHandlerScript.instance.currentAvailableEnemies.Contains(this)){
            EnemyHandlerScript.instance.currentAvailableEnemies.Remove(this);
        }
        AudioManagerScript.Instance.PlayEnemySound(EnemySound.DeathRattle,true);
        Explosion();
        b_ingame = false;
        GameScript.Instance.AddScore(myScoreValue);
        ScoreManagerScript.Instance.currentenemiesKilled += 1;
        SteamManager.Instance.EnemiesKilled++;

        // A formation member is destroyed by its leader's DeleteMember; a single unit is parked at
        // y 150 under the handler, counted as despawned and destroyed here.
        if(isInFormation){
            formationParent.DeleteMember(this);
        }else{
            transform.parent = EnemyHandlerScript.instance.transform;
            transform.localPosition = new Vector3(0,150,0);
            EnemyHandlerScript.instance.inGameEnemies.Remove(this);
            EnemyHandlerScript.instance.despawnedEnemies+=1;
            Destroy(gameObject);
        }
	}

    /// <summary>
    /// Same removal as KillMe but with no sound, score or counters.
    /// </summary>
    public virtual void DeSpawnMe(){
        b_ingame = false;

        if(isInFormation){

            formationParent.DeleteMember(this);
            
        }else{
            transform.localPosition = new Vector3(0,150,0);
            Destroy(gameObject);
        }
    }

    public virtual void StartEngagingTheFormation(){}

    public virtual void AddParallax(){

    }

    public virtual void OnTriggerEnter(Collider coll){
		// Hits count only while in game and at or below the top anchor; the checks are separate,
		// so a name matching more than one prefix applies each effect.
		if( b_ingame && transform.position.y <= EnemyHandlerScript.instance.TopLeftAnchor.position.y){
			if(coll.gameObject.name.StartsWith("PlayerBullet")){
				TakeBulletDamage(transform.position);
			}
			if(coll.gameObject.name.StartsWith("PlayerMissile")){
				TakeMissleDamage(transform.position);
			}
			if(coll.gameObject.name.StartsWith("PlayerBomb")){
				KillMe();
			}
			if(coll.gameObject.name == "Player"){
				KillMe();
			}

		}
	}
}
