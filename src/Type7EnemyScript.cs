/*
 * Flies a diving enemy from a random point near the top down the screen on a curving path,
 * swapping its sprite once while it turns. It despawns at the end of the path or at the end of a
 * disengage glide. EngageBattle or EngageInFormation set the start, end and turn direction, and
 * Update drives the motion from elapsedTime times duration, which is the share of the path covered
 * per second.
 */
using UnityEngine;

public class Type7EnemyScript : EnemyClassScript{
	public UISprite mySpite;
	Vector3 targetPosition;
	public float offset;
	private bool turnLeft;
	
	
	
	
	private bool hasChangedSprite = false;
	private float myRotation;
	private bool isPlayingThruster = false;

	
	#region battle actions

	public override void EngageBattle(){
		
		if(myRigidbody != null){
			myRigidbody.isKinematic = false;
		}
		elapsedTime = 0;
		// Each side picks its own start x range at y 100. turnLeft is set so ships starting right
		// of the middle drift left and the others drift right.
		switch (side){
			case ForceSide.Left:
				startPos = new Vector3(Random.Range(-900, -300), 100, 0);
				turnLeft = false;
				break;
			case ForceSide.Center:
				startPos = new Vector3(Random.Range(-300, 300), 100, 0);
				turnLeft = startPos.x > 0 ? true : false;
				break;
			case ForceSide.Right:
				startPos = new Vector3(Random.Range(300, 900), 100, 0);
				turnLeft = true;
				break;
			case ForceSide.None:
				startPos = new Vector3(Random.Range(-900, 900), 100, 0);
				turnLeft = startPos.x > 0 ? true : false;
				break;
		}
		Vector3 newRot = new Vector3(0, 0, 180);
				transform.localRotation = Quaternion.Euler(newRot);
		
		// The end keeps the start x and sits at the parent's local y times -3, so a parent at y
		// 200 gives an end y of -600.
		endPos = new Vector3(startPos.x, transform.parent.localPosition.y * -3, 0);
		SendInTheUnit();
	}
	
		#endregion
	#region formation actions
	public override void EngageInFormation(Vector3 startPosIN, Vector3 endPosIN, Vector3 myRotation){
		// In the GameOver or Slutspel state the ship disengages at once instead of joining the
		// formation.
		if(MainManagerScript.Instance.currentGameState != gameState.GameOver && MainManagerScript.Instance.currentGameState != gameState.Slutspel){
			if(side == ForceSide.Center || side == ForceSide.None){
				turnLeft = startPosIN.x < 0 ? false : true;
			} else{
				turnLeft = side == ForceSide.Right ? true : false;
			}
			
			transform.parent = EnemyHandlerScript.instance.transform;
			elapsedTime = 0;
			startPos = startPosIN;
			endPos = endPosIN;
			Vector3 newRot = new Vector3(0, 0, 180);
			transform.localRotation = Quaternion.Euler(newRot);
			SendInTheUnit();
		} else{
			DisEngageBattle();
		}
		
	}
	#endregion
	
	void ChangeSprite(float angle){
		if(!hasChangedSprite){
			// The rotation moves from 180 toward 145 in magnitude, so it crosses this one-degree
			// window near 30 percent of the path. The sign of the angle picks the sprite.
			if(angle < 170 && angle > 169){
				mySpite.spriteName = "Type7TexR";
				hasChangedSprite = true;
				

			}
			if(angle > -170 && angle < -169){
				mySpite.spriteName = "Type7TexL";
				hasChangedSprite = true;
				

			}
		}
	}
	// Update is called once per frame
	void Update (){
		
		if(isPaused) return;
		if(b_ingame && health < 1) {
			b_ingame = false;
			KillMe();
		}
		
        if (b_ingame)
        {
			elapsedTime += Time.deltaTime;
			
			float fracJourney = elapsedTime * duration;
			// The sideways offset stays 0 until 40 percent of the path, then grows by 800 per
			// whole path, capped at 1200. It adds 500 per formationID and is negated when turning
			// left. At the end with formationID 1 it is 480 + 500 = 980.
			offset = (-0.4f + fracJourney) * 800;
			offset = Mathf.Clamp(offset, 0, 1200);
			offset += formationID * 500;
			offset = turnLeft ? -offset : offset;
			float endRot = turnLeft ? 145 : -145;
			float startRot = turnLeft ? 180 : -180;
			myRotation = Mathf.Lerp(startRot, endRot, fracJourney);
			if(!hasChangedSprite){
				ChangeSprite(myRotation );
			}
			transform.localPosition = new Vector3(Mathf.Lerp(startPos.x, endPos.x + offset, fracJourney),  Mathf.Lerp(startPos.y, endPos.y, fracJourney), 0);
			transform.rotation = Quaternion.Euler(0,0,myRotation);
			
			// Engine volume rises and falls over the path and peaks at half the original volume
			// midway, where (1 - 0.5) × 1 = 0.5.
			enemyEngine.volume = originalVolume * (1 - fracJourney) * (fracJourney * 2);
			if(fracJourney >= .35f && !isPlayingThruster){
				isPlayingThruster = true;
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.Thruster);
					
				}

			if(fracJourney >= 1 ){
				b_ingame = false;
			
                DeSpawnMe();
				
			}
            
        }	
		if (isDisEngaging){
			elapsedTime += Time.deltaTime;
			float fracJourney = elapsedTime * duration;
			transform.localPosition = new Vector3(Mathf.Lerp(startDisengagePos.x, endDisengagePos.x, fracJourney),  Mathf.Lerp(startDisengagePos.y, endDisengagePos.y, fracJourney), 0);
			if(fracJourney >= 1){
				isDisEngaging = false;
				DeSpawnMe();

			}		
		}
	}

}
