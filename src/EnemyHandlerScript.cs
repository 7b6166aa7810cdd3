/*
 * Singleton that prepares each level's enemies and releases them on a timer. CreateLevelEnemies
 * turns three parallel lists, with entry i in each describing the same spawn, into inactive
 * enemies queued by type in enemyMatrix. Update counts down enemyInterval, and only during
 * GameTime, while not paused and after StartSpawningEnemies; each time it reaches zero
 * SendOutEnemy pops the front entry and activates the front enemy of that type. Game over, level
 * complete and an empty list stop the release.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyHandlerScript : MonoBehaviour {
	public static EnemyHandlerScript instance;
    public List<EnemyClassScript> inGameEnemies = new List<EnemyClassScript>();
	public GameObject[] enemyType;
    /// <summary>
    /// One row per prefab in enemyType; Awake creates the rows, so it must run before
    /// CreateLevelEnemies fills them.
    /// </summary>
    public List<List<EnemyClassScript>> enemyMatrix = new List<List<EnemyClassScript>>();
    public List<EnemyClassScript> allCreatedEnemies = new List<EnemyClassScript>();
	public int createdEnemies, spawednEnemies, despawnedEnemies;
	public float estimatedLevelTime;
	
	/// <summary>
	/// Delay after the matching spawn before the next; read in step with enemyIndexToSpawnList and
	/// sideList.
	/// </summary>
	public List<float> timeToNextSpawnList = new List<float>();
	/// <summary>
	/// 1-based prefab indices: a value of 1 uses enemyType[0] and row 0.
	/// </summary>
	public List<int> enemyIndexToSpawnList = new List<int>();
    public List<ForceSide> sideList = new List<ForceSide>();
	
	
	public float enemyInterval;

	private bool isPaused, hasStartedLevel;
	private GUIStyle myStyle = new GUIStyle ();

    public Transform TopLeftAnchor, bottomRightAnchor;

    /// <summary>
    /// StartSpawningEnemies clears this list, SendOutEnemy adds each released enemy and KillMe
    /// removes it.
    /// </summary>
    public List<EnemyClassScript> currentAvailableEnemies = new List<EnemyClassScript>(); //used to see if enemies are located inside screenwidth etc. for targeting purposes

	void Awake () {
		instance = this;
		myStyle.normal.textColor = Color.red;
        for(int i = 0; i < enemyType.Length; i++){
            List<EnemyClassScript> tmpList = new List<EnemyClassScript>();
            enemyMatrix.Add(tmpList);
        }
    }

    void OnEnable(){
        MainManagerScript.ChangePauseState += ChangePauseState;
        MainManagerScript.ChangeGameOverState += HandleChangeGameOverState;
        MainManagerScript.ChangelevelCompleteState += HandleChangelevelCompleteState;
        MainManagerScript.StartSlutspelEvent += HandleStartSlutspelEvent;
    }

    void HandleStartSlutspelEvent ()
    {
    }

    void OnDisable(){
        MainManagerScript.ChangePauseState -= ChangePauseState;
        MainManagerScript.ChangeGameOverState -= HandleChangeGameOverState;
        MainManagerScript.ChangelevelCompleteState -= HandleChangelevelCompleteState;
        MainManagerScript.StartSlutspelEvent -= HandleStartSlutspelEvent;
    }

    void HandleChangelevelCompleteState (bool levelCompleted)
    {
        StopSpawningEnemies();
    }

    void HandleChangeGameOverState (bool isGameOver)
    {
        StopSpawningEnemies();
    }

    void ChangePauseState(bool paused){
        isPaused = paused;
    }
	
	public void GetLevelData(){
        LevelManagerScript.Instance.GetLevelData();
	}

    public void CreateLevelEnemies(){
		for(int i = 0; i < timeToNextSpawnList.Count; i++){
			//create enemies
            int enemyIndex = enemyIndexToSpawnList[i];
            // Creation follows list order, so the front of each row is always the next entry of
            // that type.
            GameObject tmpEnemy = Instantiate(enemyType[enemyIndex-1], Vector3.zero, Quaternion.identity) as GameObject;
			tmpEnemy.transform.parent = transform;
            // Parked off screen, past the right anchor and 3000 up, until released.
            tmpEnemy.transform.localPosition = new Vector3(bottomRightAnchor.position.x+200, 3000, 0);
			tmpEnemy.transform.localScale = Vector3.one;

            EnemyClassScript tmpEnemyScript = tmpEnemy.GetComponent<EnemyClassScript>();
			tmpEnemyScript.ammunitionLevel = LevelManagerScript.Instance.enemyArmourLevel;
			tmpEnemyScript.moveSpeed = LevelManagerScript.Instance.enemySpeedLevel;
			tmpEnemyScript.armourLevel = LevelManagerScript.Instance.enemyArmourLevel;
            tmpEnemyScript.currentGameLevel = MainManagerScript.Instance.CurrentLevel;
            tmpEnemyScript.side =sideList[i];
			tmpEnemyScript.SetupHealth();

            enemyMatrix[enemyIndex-1].Add(tmpEnemyScript); //matrix keeps track of all free enemies and is only used for sending into level

            allCreatedEnemies.Add(tmpEnemyScript);
			
			tmpEnemy.SetActive(false);
            // Formation leaders are not counted here.
            if(!tmpEnemyScript.isFormationParent){
				createdEnemies++;
			}
		}
        // Calls DoneCreatingEnemies only after every entry has been created.
        GameScript.Instance.DoneCreatingEnemies();
    }

	public void StartSpawningEnemies(){
        currentAvailableEnemies.Clear();
        hasStartedLevel = true;
	}

    private void StopSpawningEnemies()
    {
        hasStartedLevel = false;
    }
	
	public void SendOutEnemy(){
		//set unit to active
        if(timeToNextSpawnList.Count > 0){
            int tmpEnemyIndex = enemyIndexToSpawnList[0]-1;
            // Expects an unreleased enemy of that type; the row and the three lists are trimmed
            // together so they stay aligned.
            EnemyClassScript tmpEnemyScript = enemyMatrix[tmpEnemyIndex][0];
            currentAvailableEnemies.Add(tmpEnemyScript);
            enemyMatrix[tmpEnemyIndex].RemoveAt(0); //remove the unit from matrix
            tmpEnemyScript.gameObject.SetActive(true);
            tmpEnemyScript.EngageBattle();
            spawednEnemies++;
            //REMOVE THE ENEMY INFO FROM THE LISTS
            enemyIndexToSpawnList.RemoveAt(0);
            timeToNextSpawnList.RemoveAt(0);
        }else{
            // An empty list stops the release until StartSpawningEnemies is called again.
            hasStartedLevel = false;
        }

	}
	
	// Update is called once per frame
	void Update () {

        if(isPaused || !hasStartedLevel || MainManagerScript.Instance.currentGameState != gameState.GameTime){
            return;
        }

        enemyInterval-=Time.deltaTime;
		
		//skapa ny fiende
		if(enemyInterval <= 0 && timeToNextSpawnList.Count > 0){
            // The next delay is read from the entry about to be released; with times 2 and 3 and
            // the interval at 0, the first spawns at once and the second 2 s later.
            enemyInterval = timeToNextSpawnList[0];
			SendOutEnemy();
		}
	}
}
