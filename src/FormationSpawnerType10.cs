/*
 * Spawns a column of enemies and later releases them one at a time along parallel downward paths.
 * Awake clones the prefab ammount times into hidden child slots and queues each one in both member
 * lists. EngageBattle places the spawner on the enemy handler, and StartEngagingTheFormation picks
 * a start and end point for the side. Each member then gets a coroutine whose delay grows with its
 * index, and each coroutine launches the head of mySpawnList, so units leave in creation order and
 * the queue empties as they go.
 */
using UnityEngine;
using System.Collections;

public class FormationSpawnerType10 : EnemyClassScript {
	GameObject tmpEnemy;
	EnemyClassScript tmpEnemyScript;

	public GameObject enemyType;
	public int ammount;
	int enemyDirection;
	// Use this for initialization
	void Awake ()
	{
		CreateMembers();
	}
	void CreateMembers()
	{
		// Each clone is parked at local y 3000 under this spawner and counted in the handler's
		// createdEnemies; an ammount of zero or less creates nothing.
		for(int i=0; i<ammount;i++)
		{
			tmpEnemy = Instantiate(enemyType, Vector3.one*3000, Quaternion.identity) as GameObject;
			tmpEnemy.transform.parent = transform;
			tmpEnemy.transform.localPosition = new Vector3(0,3000,0);
			tmpEnemy.transform.localScale = Vector3.one;
			tmpEnemyScript = tmpEnemy.GetComponent<EnemyClassScript>();
			tmpEnemyScript.isInFormation = true;
			tmpEnemyScript.formationParent = this;
			tmpEnemyScript.SetupHealth();
			myFormationMembers.Add(tmpEnemyScript);
			mySpawnList.Add(tmpEnemyScript);
			EnemyHandlerScript.instance.createdEnemies++;
		}
	}
	public override void EngageBattle ()
	{
		transform.position = EnemyHandlerScript.instance.transform.position;
		StartEngagingTheFormation();
	}
	public override void StartEngagingTheFormation()
	{
		transform.localPosition = new Vector3(0,0,0);
		elapsedTime = 0;
		// The integer overload of Random.Range excludes the upper bound, so enemyDirection is 0, 1
		// or 2, and it is only read when side is None.
		enemyDirection = Random.Range (0,3);
		Vector3 enemyRotation = new Vector3(0,0,180);

		switch (side) {
		case ForceSide.Left: startPos = new Vector3(Random.Range(-950f, -500f),100,0);
			// The path is straight down: endPos keeps startPos.x and ends below twice the parent's
			// local y, so a parent at local y 400 gives endPos.y = -850.
			endPos = new Vector3(startPos.x, -transform.parent.localPosition.y*2 - 50f,0); 
			break;
		case ForceSide.Center:  startPos = new Vector3(Random.Range (-300,300),100,0); 
			endPos = new Vector3(startPos.x, -transform.parent.localPosition.y*2 - 50f,0); 
			break;
		case ForceSide.Right: startPos = new Vector3(Random.Range (500f, 950f),100,0); 
			endPos = new Vector3(startPos.x, -transform.parent.localPosition.y*2 - 50f,0); 
			break;
		case ForceSide.None: switch (enemyDirection) {
			case 0: startPos = new Vector3(Random.Range (-300,300),100,0); 
				endPos = new Vector3(startPos.x, -transform.parent.localPosition.y*2 - 50f,0); 
				break;
			case 1: startPos = new Vector3(Random.Range(-950f, -500f),100,0); 
				endPos = new Vector3(startPos.x, -transform.parent.localPosition.y*2 - 50f,0); 
				break;
			case 2: startPos = new Vector3(Random.Range (500f, 950f),100,0); 
				endPos = new Vector3(startPos.x, -transform.parent.localPosition.y*2 - 50f,0); 
				break;
			}
			break;
		}

		for (int i = 0; i < myFormationMembers.Count; i++) {
			switch (side) {
			case ForceSide.Left:  StartCoroutine(SendInUnit(i, startPos + new Vector3(i*200,0,0), endPos+ new Vector3(i*200,0,0), enemyRotation));
				break;
			// For Center the column extends toward the middle: a startPos.x of 250 puts units at
			// 250, 50 and -150, while -250 puts them at -250, -50 and 150.
			case ForceSide.Center: if(startPos.x >= 0)
				{ StartCoroutine(SendInUnit(i, startPos + new Vector3(i*-200,0,0), endPos+ new Vector3(i*-200,0,0), enemyRotation)); }
				else
				{ StartCoroutine(SendInUnit(i, startPos + new Vector3(i*200,0,0), endPos+ new Vector3(i*200,0,0), enemyRotation));}
				break;
			case ForceSide.Right: StartCoroutine(SendInUnit(i, startPos + new Vector3(i*-200,0,0), endPos+ new Vector3(i*-200,0,0), enemyRotation)); break;
			case ForceSide.None:
				switch (enemyDirection) {
				case 0: StartCoroutine(SendInUnit(i, startPos + new Vector3(i*200,0,0), endPos+ new Vector3(i*200,0,0), enemyRotation)); break;
				case 1: StartCoroutine(SendInUnit(i, startPos + new Vector3(i*200,0,0), endPos+ new Vector3(i*200,0,0), enemyRotation)); break;
				case 2: StartCoroutine(SendInUnit(i, startPos + new Vector3(i*-200,0,0), endPos+ new Vector3(i*-200,0,0), enemyRotation)); break;
				}
				break;
			}
		}
	} 
	IEnumerator SendInUnit(int i, Vector3 startIN, Vector3 endIN, Vector3 myRotation)
	{
		// The delays are 0.05, 1.05, 2.05 s and so on, so the coroutines finish in index order and
		// mySpawnList[0] is the next unsent unit; this needs one queued entry per member, since
		// each call removes one.
		yield return new WaitForSeconds(i + 0.05f);
		mySpawnList[0].EngageInFormation(startIN, endIN, myRotation);
		mySpawnList.RemoveAt(0);
	} 
}
