/*
 * Releases a diagonal line of enemies from a random point near the top, each moving down and to
 * the left, launched four seconds apart. The side limits the random start x, and members are
 * launched by their index in mySpawnList, which is never consumed.
 */
using UnityEngine;
using System.Collections;

public class FormationSpawnerType6 : EnemyClassScript {
	GameObject tmpEnemy;
	EnemyClassScript tmpEnemyScript;

	public GameObject enemyType;
	public int ammount;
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

		switch (side) {
		case ForceSide.Left: startPos = new Vector3(Random.Range(-900,-300),100,0); break;
		case ForceSide.Center: startPos = new Vector3(Random.Range (-300,300),100,0); break;
		case ForceSide.Right: startPos = new Vector3(Random.Range (300,900),100,0); break;
		case ForceSide.None: startPos = new Vector3(Random.Range(-900,900),100,0); break;
		}
		// Every member shares one drift: left by an eighth of the screen width (integer division)
		// and down by 30% of its height, so 1024×768 gives (-128, -230.4).
		endPos = new Vector3(startPos.x - Screen.width /8, startPos.y - (Screen.height*0.3f),0);
		for (int i = 0; i < myFormationMembers.Count; i++) {
			float offset = 0;
			switch (side) {
			case ForceSide.Left: offset = 100; break;
				// For Center and None the line extends toward the middle: a startPos.x of 200 puts
				// units at 200, 100 and 0.
				case ForceSide.Center: if(startPos.x >= 0)
				{offset = -100;}
				else
				{offset = 100;}
				break;
			case ForceSide.Right: offset = -100; break;
			case ForceSide.None: if(startPos.x >= 0)
				{ offset = -100; }
				else
				{ offset = 100;}
				break;
			}
			StartCoroutine(SendInUnit(i, startPos + new Vector3(i*offset,0,0), endPos + new Vector3(i*offset,0,0), new Vector3(0,0,-180),i));
		}
	} 
	IEnumerator SendInUnit(int i, Vector3 startIN, Vector3 endIN, Vector3 myRotationIN, int ID)
	{
		// The delays are 0, 4 and 8 s and so on; the check only skips the launch when the list is
		// empty.
		yield return new WaitForSeconds(i * 4);
		if(mySpawnList.Count > 0)
		{
			mySpawnList[ID].EngageInFormation(startIN, endIN, myRotationIN);
		}
	} 
}
