/*
 * Builds a V-shaped formation of 3, 5 or 7 enemies that fly down the screen, the leader first and
 * each wider pair after it. Awake clones the prefab into hidden children and gives each a
 * formationID equal to its index in mySpawnList. When engaged, a start and end point are chosen
 * for the side, every queued unit takes the spawner's side, and timed coroutines launch units by
 * index, so mySpawnList is read here but never shrunk.
 */
using UnityEngine;
using System.Collections;

public class FormationSpawnerType2 : EnemyClassScript {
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
			tmpEnemy = Instantiate(enemyType, new Vector3(0,3000,0), Quaternion.identity) as GameObject;
			tmpEnemy.transform.parent = transform;
			tmpEnemy.transform.localScale = Vector3.one;
			tmpEnemy.transform.localPosition = new Vector3(0,3000,0);
			tmpEnemyScript = tmpEnemy.GetComponent<EnemyClassScript>();
			tmpEnemyScript.isInFormation = true;
			tmpEnemyScript.formationParent = this;
			tmpEnemyScript.SetupHealth();
			myFormationMembers.Add(tmpEnemyScript);
			mySpawnList.Add(tmpEnemyScript);
			// formationID equals the index that SendInUnit later receives as ID, so each slot of
			// the V maps to one fixed member.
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
		// This is the horizontal gap between neighbouring slots; the n-th pair sits at plus and
		// minus n times 160 from the leader.
		float offset = 160f;

		switch (side) {
		case ForceSide.Left: spritePosition = new Vector3(Random.Range (-800,-400),100,0); 
			// The end point keeps the start x and lies below three times the parent's local y, so
			// a parent at 300 gives a target y of -900.
			targetPosition = new Vector3(spritePosition.x, -transform.parent.localPosition.y*3, 0);
			break;
		case ForceSide.Center: spritePosition = new Vector3(Random.Range (-300,300),100,0); 
			targetPosition = new Vector3(spritePosition.x, -transform.parent.localPosition.y*3, 0);
			break;
		case ForceSide.Right: spritePosition = new Vector3(Random.Range (400,800),100,0); 
			targetPosition = new Vector3(spritePosition.x, -transform.parent.localPosition.y*3, 0);
			break;
		case ForceSide.None: spritePosition = new Vector3(Random.Range (-800,800),100,0); 
			targetPosition = new Vector3(spritePosition.x, -transform.parent.localPosition.y*3, 0);
			break;
		}
		for (int i = 0; i < mySpawnList.Count; i++) {
			mySpawnList[i].side = side;
		}
		// Only member counts of 3, 5 and 7 are handled, and any other count launches no units. The
		// loop counters only order the waves, and each branch runs once.
		if(myFormationMembers.Count == 3)
		{
			for(int i = 0; i < 2 ; ++i){
				if(i == 0)
				{
					// The first argument is the wave number, and it alone sets the launch delay;
					// the leader is always wave 1.
					StartCoroutine(SendInUnit(1, spritePosition, targetPosition, new Vector3(0,0,-180),0,false));
				}
				if(i == 1)
				{		
					// With three members the pair goes out in wave 3, at 0.93 s, not wave 2.
					StartCoroutine(SendInUnit(3, spritePosition + new Vector3(-offset,0,0), targetPosition+ new Vector3(-offset,0,0), new Vector3(0,0,-180),1,false));
					StartCoroutine(SendInUnit(3, spritePosition + new Vector3(offset,0,0), targetPosition+ new Vector3(offset,0,0), new Vector3(0,0,-180),2,true));
				}
			}
		}
		if(myFormationMembers.Count == 5)
		{
			for(int i = 0; i < 4 ; ++i){
				if(i == 0)
				{
					StartCoroutine(SendInUnit(1, spritePosition , targetPosition, new Vector3(0,0,-180),0,false));
				}
				if(i == 1)
				{			
					StartCoroutine(SendInUnit(2, spritePosition + new Vector3(-offset,0,0), targetPosition+ new Vector3(-offset,0,0), new Vector3(0,0,-180),1,false));
					StartCoroutine(SendInUnit(2, spritePosition + new Vector3(offset,0,0), targetPosition+ new Vector3(offset,0,0), new Vector3(0,0,-180),2,false));
				}
				if(i == 2)
				{
					StartCoroutine(SendInUnit(3, spritePosition + new Vector3(-offset*2,0,0), targetPosition+ new Vector3(-offset*2,0,0), new Vector3(0,0,-180),3,false));
					StartCoroutine(SendInUnit(3, spritePosition + new Vector3(offset*2,0,0), targetPosition+ new Vector3(offset*2,0,0), new Vector3(0,0,-180),4,true));
				}
				
			}
		}
		if(myFormationMembers.Count == 7)
		{
			for(int i = 0; i < 5 ; ++i){
				if(i == 0)
				{
					StartCoroutine(SendInUnit(1, spritePosition , targetPosition, new Vector3(0,0,-180),0,false));
				}
				if(i == 1)
				{	
					StartCoroutine(SendInUnit(2, spritePosition + new Vector3(-offset,0,0), targetPosition+ new Vector3(-offset,0,0), new Vector3(0,0,-180),1,false));
					StartCoroutine(SendInUnit(2, spritePosition + new Vector3(offset,0,0), targetPosition+ new Vector3(offset,0,0), new Vector3(0,0,-180),2,false));
				}
				if(i == 2)
				{	
					StartCoroutine(SendInUnit(3, spritePosition + new Vector3(-offset*2,0,0), targetPosition+ new Vector3(-offset*2,0,0), new Vector3(0,0,-180),3,false));
					StartCoroutine(SendInUnit(3, spritePosition + new Vector3(offset*2,0,0), targetPosition+ new Vector3(offset*2,0,0), new Vector3(0,0,-180),4,false));
				}
				if(i == 3)
				{	
					StartCoroutine(SendInUnit(4, spritePosition + new Vector3(-offset*3,0,0), targetPosition+ new Vector3(-offset*3,0,0), new Vector3(0,0,-180),5,false));
					StartCoroutine(SendInUnit(4, spritePosition + new Vector3(offset*3,0,0), targetPosition+ new Vector3(offset*3,0,0), new Vector3(0,0,-180),6,true));
				}
				
			}
		}
	} 
	IEnumerator SendInUnit(int i, Vector3 startIN, Vector3 endIN, Vector3 myRotationIN, int ID, bool done)
	{
		// The delay is (wave + 0.1) × 0.3 s: wave 1 is 0.33 s, wave 2 is 0.63 s, wave 3 is 0.93 s
		// and wave 4 is 1.23 s, so the V opens outward from the leader.
		yield return new WaitForSeconds((i + 0.1f) * 0.3f);
		// Units are picked by ID rather than dequeued; the check only skips the launch when the
		// list is empty.
		if(mySpawnList.Count > 0)
		{
		mySpawnList[ID].EngageInFormation(startIN, endIN, myRotationIN);
		}
	} 
}
