/*
 * Sends a line of enemies across the screen from one edge to the other, sinking slightly and
 * spaced 200 apart. Left and Right fix the direction, and Center and None pick it at random. Start
 * and end points come from the screen size, so the path scales with resolution. Each member is
 * released two seconds after the one before by a coroutine that takes the head of mySpawnList.
 */
using UnityEngine;
using System.Collections;

public class FormationSpawnerType4 : EnemyClassScript {
	GameObject tmpEnemy;
	EnemyClassScript tmpEnemyScript;

	public GameObject enemyType;
	public int ammount;
	Vector3 spriteRotation;
	// Use this for initialization
	void Awake ()
	{
		CreateMembers();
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
		// choice is 0 for left to right or 1 for right to left, because the integer Random.Range
		// excludes 2.
		int choice = Random.Range (0,2);
		float offset = 0;
		switch (side) {
		// The start x is 30% of the screen width past the left edge, so a width of 1000 gives
		// -800; y is random between about -0.7 × height and 0, with the height halved by integer
		// division first.
		case ForceSide.Left: startPos = new Vector3(-(Screen.width/2) - (Screen.width*0.3f), Random.Range(-(Screen.height/2) - (Screen.height*0.2f), 0),0);
			// The end lies just as far past the right edge and 35% of the screen height lower, so
			// a height of 800 drops the path by 280.
			endPos = new Vector3((Screen.width/2) + (Screen.width*0.3f), startPos.y - (Screen.height*0.35f),0);
			// A negative offset places each later unit further left, trailing the leader on a
			// left-to-right pass, and the sprite is turned -80 degrees.
			offset = -200; spriteRotation = new Vector3(0,0,-80);
			break;
		case ForceSide.Center:
			switch(choice)
			{
			case 0: startPos = new Vector3(-(Screen.width/2) - (Screen.width*0.3f), Random.Range(-(Screen.height/2) - (Screen.height*0.2f), 0),0);
				endPos = new Vector3((Screen.width/2) + (Screen.width*0.3f), startPos.y - (Screen.height*0.35f),0); 
				offset = -200; spriteRotation = new Vector3(0,0,-80);
				break;
			case 1: startPos = new Vector3((Screen.width/2) + (Screen.width*0.3f), Random.Range(-(Screen.height/2) - (Screen.height*0.2f), 0),0);
				endPos = new Vector3(-(Screen.width/2) - (Screen.width*0.3f), startPos.y - (Screen.height*0.35f),0);
				offset = 200; spriteRotation = new Vector3(0,0,80);
				break;
			}
			break;
		case ForceSide.Right: startPos = new Vector3((Screen.width/2) + (Screen.width*0.3f), Random.Range(-(Screen.height/2) - (Screen.height*0.2f), 0),0);
			endPos = new Vector3(-(Screen.width/2) - (Screen.width*0.3f), startPos.y - (Screen.height*0.35f),0);
			offset = 200; spriteRotation = new Vector3(0,0,80);
			break;
		case ForceSide.None:
			switch(choice)
			{
			case 0: startPos = new Vector3(-(Screen.width/2) - (Screen.width*0.3f), Random.Range(-(Screen.height/2) - (Screen.height*0.2f), 0),0);
				endPos = new Vector3((Screen.width/2) + (Screen.width*0.3f), startPos.y - (Screen.height*0.35f),0);
				offset = -200; spriteRotation = new Vector3(0,0,-80);
				break;
			case 1: startPos = new Vector3((Screen.width/2) + (Screen.width*0.3f), Random.Range(-(Screen.height/2) - (Screen.height*0.2f), 0),0);
				endPos = new Vector3(-(Screen.width/2) - (Screen.width*0.3f), startPos.y - (Screen.height*0.35f),0);
				offset = 200; spriteRotation = new Vector3(0,0,80);
				break;
			}
			break;
		}
		for (int i = 0; i < myFormationMembers.Count; i++) {
			StartCoroutine(SendInUnit(i, startPos + new Vector3(i*offset,0,0), endPos + new Vector3(i*offset,0,0), spriteRotation));
		}
	} 
	IEnumerator SendInUnit(int i, Vector3 startIN, Vector3 endIN, Vector3 myRotationIN)
	{
		// i * 2 gives whole seconds (0, 2, 4 and so on), so units leave in index order and the
		// head of mySpawnList is the next unsent one.
		yield return new WaitForSeconds(i * 2);
		mySpawnList[0].EngageInFormation(startIN, endIN, myRotationIN);
		mySpawnList.RemoveAt(0);
	} 
}
