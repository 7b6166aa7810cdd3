/*
 * Sends a tight column of enemies straight down from a random point high on the screen, 60 units
 * apart and launched in quick succession. Awake clones the members with formationID set to their
 * index, and Start looks up the player. Coroutines take units from the head of mySpawnList, which
 * empties as they go.
 */
using UnityEngine;
using System.Collections;

public class FormationSpawnerType7 : EnemyClassScript {
	GameObject tmpEnemy;
	EnemyClassScript tmpEnemyScript;

	public GameObject enemyType;
	public int ammount;
	// Use this for initialization
	void Awake ()
	{
		CreateMembers();
	}
	void Start()
	{
		// Stores the scene's PlayerScript in the inherited player field.
		player = FindObjectOfType<PlayerScript> ();
	}
	void CreateMembers()
	{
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
			tmpEnemyScript.formationID = i; 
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
		Vector3 spritePosition = new Vector3(0,0,0);
		Vector3 targetPosition = new Vector3(0,0,0);

		switch (side) {
		case ForceSide.Left: spritePosition = new Vector3(Random.Range(-800,-400),200,0); break;
		case ForceSide.Center: spritePosition = new Vector3(Random.Range (-300,300),200,0); break;
		case ForceSide.Right: spritePosition = new Vector3(Random.Range (400,800),200,0); break;
		case ForceSide.None: spritePosition = new Vector3(Random.Range(-800,800),200,0); break;
		}
		// The end keeps the start x and has y equal to the parent's local y times -3, so a parent
		// at 250 gives -750.
		targetPosition = new Vector3(spritePosition.x, transform.parent.localPosition.y * -3,0);
		for (int i = 0; i < myFormationMembers.Count; i++) {
			float offset = 0;
			switch (side) {
			case ForceSide.Left: offset = 60; break;
			// For Center and None the offsets point toward the middle: a spritePosition.x of -100
			// puts units at -100, -40 and 20.
			case ForceSide.Center: if(spritePosition.x >= 0)
				{offset = -60;}
				else
				{offset = 60;}
				break;
			case ForceSide.Right: offset = -60; break;
			case ForceSide.None: if(spritePosition.x >= 0)
				{ offset = -60; }
				else
				{ offset = 60;}
				break;
			}
			// Each member takes the spawner's side before its launch is scheduled.
			myFormationMembers[i].side = side;
			StartCoroutine(SendInUnit(i, spritePosition + new Vector3(i*offset,0,0), targetPosition + new Vector3(i*offset,0,0), new Vector3(0,0,-180)));
		}
	} 
	IEnumerator SendInUnit(int i, Vector3 startIN, Vector3 endIN, Vector3 myRotationIN)
	{
		// The delays are 0.12, 0.32, 0.52 s and so on, so units launch in index order and
		// mySpawnList[0] is the next unsent one.
		yield return new WaitForSeconds((i + 0.6f) * 0.2f);
		mySpawnList[0].EngageInFormation(startIN, endIN, myRotationIN);
		mySpawnList.RemoveAt(0);
	} 
}
