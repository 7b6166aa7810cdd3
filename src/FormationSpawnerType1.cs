/*
 * Formation leader that creates ammount members of enemyType as its children in Awake and flies
 * them in as a staggered line. When engaged it picks a heading from side, or at random for
 * ForceSide.None, and a start and end point. For each member it starts a SendInUnit coroutine that
 * waits 0.2 s per index, then hands the front of mySpawnList its offset path through
 * EngageInFormation. mySpawnList is used up as members launch, while myFormationMembers shrinks
 * only as DeleteMember removes members, destroying the leader after the last one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FormationSpawnerType1 : EnemyClassScript {
	public GameObject enemyType;
	private GameObject tmpEnemy;
	private EnemyClassScript tmpEnemyScript;
	
	public int ammount;

    private int enemyDirection;
	
	void Awake () {
		CreateMembers();
	}


	
	/// <summary>
	/// Each member is parked 3000 units up under the leader and linked back to it so KillMe and
	/// DeSpawnMe go through DeleteMember; members are counted in the handler's createdEnemies, so
	/// EnemyHandlerScript.instance must exist during Awake.
	/// </summary>
	private void CreateMembers(){
		for(int i = 0; i < ammount; i++){
			tmpEnemy = Instantiate(enemyType,Vector3.one*3000, Quaternion.identity) as GameObject;
			tmpEnemy.transform.parent = transform;
			tmpEnemy.transform.localPosition = new Vector3(0,3000,0);
			tmpEnemy.transform.localScale = Vector3.one;
			
			tmpEnemyScript = tmpEnemy.GetComponent<EnemyClassScript>();
			tmpEnemyScript.isInFormation = true;
			tmpEnemyScript.formationParent = this;
			tmpEnemyScript.SetupHealth();
			
			myFormationMembers.Add(tmpEnemyScript);
			mySpawnList.Add(tmpEnemyScript);
			EnemyHandlerScript.instance.createdEnemies+=1;
		}	
	}


	/// <summary>
	/// Replaces the single-unit entry, so the leader itself never runs SendInTheUnit.
	/// </summary>
	public override void EngageBattle(){
        transform.position = EnemyHandlerScript.instance.transform.position;
        StartEngagingTheFormation();
	}
	
	public override void StartEngagingTheFormation(){
        transform.localPosition = new Vector3(0, 0, 0);
        elapsedTime = 0;
        // Int overload, so 0, 1 or 2; only ForceSide.None reads it.
        enemyDirection = Random.Range(0, 3);
        Vector3 rotationValues = new Vector3(0, 0, 0);
		switch(side){
			case ForceSide.Left:
                rotationValues = new Vector3(0, 0, -125);
                startPos = new Vector3(Random.Range(-1200f, -800f),100,0);
                // The end lies three parent heights down and as far across; with parent y 200 and
                // start x -1000, the run goes from (-1000, 100) to (-400, -600).
                endPos = new Vector3(startPos.x+transform.parent.localPosition.y*3,transform.parent.localPosition.y*-3,0);
				break;
				
			case ForceSide.Center:
                rotationValues = new Vector3(0, 0, 180);
                startPos = new Vector3(Random.Range(-300, 300),100,0);
                endPos = new Vector3(startPos.x,transform.parent.localPosition.y*-3,0);
				break;
				
			case ForceSide.Right:
                rotationValues = new Vector3(0, 0, 125);
                startPos = new Vector3(Random.Range(800f, 1200f),100,0);
                endPos = new Vector3(startPos.x-transform.parent.localPosition.y*3,transform.parent.localPosition.y*-3,0);
				break;
            case ForceSide.None:
                switch(enemyDirection)
                {
                    case 0:
                        rotationValues = new Vector3(0, 0, 180);
                        startPos = new Vector3(Random.Range(-300, 300), 100, 0);
                        endPos = new Vector3(startPos.x, transform.parent.localPosition.y * -3, 0);
                        break;

                    case 1:
                        rotationValues = new Vector3(0, 0, -125);
                        startPos = new Vector3(Random.Range(-1200f, -800f), 100, 0);
                        endPos = new Vector3(startPos.x + transform.parent.localPosition.y * 3, transform.parent.localPosition.y * -3, 0);
                        break;

                    case 2:
                        rotationValues = new Vector3(0, 0, 125);
                        startPos = new Vector3(Random.Range(800f, 1200f), 100, 0);
                        endPos = new Vector3(startPos.x - transform.parent.localPosition.y * 3, transform.parent.localPosition.y * -3, 0);
                        break;
                }
                break;
		}
		
		// Type5TopCenter and Type5BottomCenter match no case, so no members launch for them.
		for(int i = 0; i < myFormationMembers.Count; i++){
            switch (side)
            {
                case ForceSide.Left:
                    // Members are spaced 140 units apart, beside each other rather than along the
                    // line of flight.
                    StartCoroutine(SendInUnit(i, startPos + new Vector3(i*140, 0, 0), endPos + new Vector3(i*140, 0, 0),rotationValues));
                    break;

                case ForceSide.Center:
                    // A centre line grows toward the middle of the screen: to the left when it
                    // starts at x >= 0, otherwise to the right.
                    if (startPos.x >= 0)
                    {
                        StartCoroutine(SendInUnit(i, startPos + new Vector3(i * -140, 0, 0), endPos + new Vector3(i * -140, 0, 0),rotationValues));
                    }
                    else
                    {
                        StartCoroutine(SendInUnit(i, startPos + new Vector3(i * 140, 0, 0), endPos + new Vector3(i * 140, 0, 0), rotationValues));
                    }
                    break;

                case ForceSide.Right:
                    StartCoroutine(SendInUnit(i, startPos + new Vector3(i * -140, 0, 0), endPos + new Vector3(i * -140, 0, 0),rotationValues));
                    break;
                case ForceSide.None:
                    switch (enemyDirection)
                    {
                        // Unlike the centre side, this case always grows to the right.
                        case 0:
                            StartCoroutine(SendInUnit(i, startPos + new Vector3(i * 140, 0, 0), endPos + new Vector3(i * 140, 0, 0), rotationValues));
                            break;

                        case 1:
                            StartCoroutine(SendInUnit(i, startPos + new Vector3(i * 140, 0, 0), endPos + new Vector3(i * 140, 0, 0), rotationValues));
                            break;

                        case 2:
                            // Subtracting spreads the right-side heading leftward, as in the Right
                            // case.
                            StartCoroutine(SendInUnit(i, startPos - new Vector3(i * 140, 0, 0), endPos - new Vector3(i * 140, 0, 0), rotationValues));
                            break;
                    }
                   break;
            }
            
		}
		
	}
	
	/// <summary>
	/// Member i waits i * 0.2 s, so the coroutines finish in index order and each takes the next
	/// unlaunched member from the front of the list.
	/// </summary>
	private IEnumerator SendInUnit(int i, Vector3 startIN, Vector3 endIN, Vector3 myRotation){
		yield return new WaitForSeconds(i*0.2f);
        mySpawnList[0].EngageInFormation(startIN, endIN, myRotation);
		mySpawnList.RemoveAt(0);
	}
}
