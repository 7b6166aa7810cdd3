/*
 * Moves a fighter along x toward the next BojScript target, shoots there until that target is in
 * the enemy state, and on request flies off the top and deactivates. Update runs these phases from
 * flags and stops completely while paused. MoveToNextPosition and DisEngageFight set the start,
 * end and speed values that the Update phases read. moveSpeed is turned into a fraction of the
 * path per second, so every move runs at the same rate whatever its length.
 */
using UnityEngine;

public class EnemyFighterScript : MonoBehaviour {
    private BojScript currentBoj;
    private BojScript nextBoj;
    private bool isMovingToNextTarget;
    private bool isShooting;
    private bool isLastMove;
    private bool isDisengaging;
    public bool isFighting;
    public bool isLookingForTarget;
    private Transform currentTarget;
    private float moveDuration = 0.5f;
    private float lookingTime = 0.3f;
    private float shootInterval = 0.05f;
    public float moveSpeed;
    private float elapsedMoveTime;
    private float passedLookingTime;
    private float intervalTimePassed;
    private Vector3 startPos;
    private Vector3 endPos;
    
    
    public bool testGetTarget;

    private bool isPaused;

    private void OnEnable(){
       MainManagerScript.ChangePauseState += ChangePauseState;
    }
    
    private void OnDisable(){
      MainManagerScript.ChangePauseState -= ChangePauseState;
    }
    
    private void ChangePauseState(bool paused){
        isPaused = paused;
    }
    
    /// <summary>
    /// moveSpeed becomes 500 divided by the distance, and Update multiplies elapsed/0.5 by it, so
    /// travel runs at 1000 units per second; a 250-unit move gives 2 and ends after 0.125 s.
    /// </summary>
    private void MoveToNextPosition(){
        startPos = transform.localPosition;
        endPos = nextBoj.transform.localPosition;
        float dist = Vector3.Distance(startPos,endPos);
		moveSpeed = 500;
		moveSpeed = moveSpeed/dist;
        elapsedMoveTime = 0;
        isMovingToNextTarget = true;
    }

    private void StartShooting(){
        isShooting = true;
    }

    private void StopShooting(){
        isShooting = false;
    }

    /// <summary>
    /// Exit goes from the current spot to a random x across the screen width at y 600, at whatever
    /// moveSpeed the last move left.
    /// </summary>
    public void DisEngageFight(){
        isFighting = false;
        startPos.x = transform.localPosition.x;
        endPos.x = Random.Range(-Screen.width/2,Screen.width/2);
        startPos.y = transform.localPosition.y;
        endPos.y = 600;

        elapsedMoveTime = 0;
        isDisengaging = true;
    }

    private void Update() {
        if(isPaused)
            return;
        // Looking, moving and shooting are separate flags, so more than one phase can advance in
        // the same frame.
        if(isFighting){

            if(isLookingForTarget){
                passedLookingTime+=Time.deltaTime;
                if(passedLookingTime >= lookingTime){
                    isLookingForTarget = false;
                }
            }

            if(isMovingToNextTarget){
                elapsedMoveTime+=Time.deltaTime;
                float percentageComplete = (elapsedMoveTime/moveDuration)*moveSpeed;
                // Only x is interpolated; y and z are forced to 0 each frame.
                transform.localPosition = new Vector3(Mathf.Lerp(startPos.x,endPos.x,percentageComplete),0,0);

                // The last move ends the fight; any other move starts shooting on arrival.
                if(percentageComplete >= 1){
                    if(isLastMove){
                        isMovingToNextTarget = false;
                        isFighting = false;
                        return;
                    }else{
                        isMovingToNextTarget = false;
                        StartShooting();
                    }
                }
            }

            if(isShooting){
                intervalTimePassed+=Time.deltaTime;
                // The counter wraps every 0.05 s.
                if(intervalTimePassed >= shootInterval){
                    intervalTimePassed = 0;
                }
                
                // Shooting reads nextBoj each frame, so it must be set before this phase runs.
                if(nextBoj.currentState == BojScript.activeState.enemy){
                    StopShooting();
                }
            }
        }

        // One-shot Inspector switch that restarts fighting and then clears itself.
        if(testGetTarget){
            testGetTarget = false;
            isFighting = true;
        }

        // Runs outside the fighting block, so exit still advances after isFighting is cleared;
        // Mathf.Lerp clamps past 1, and the object deactivates on arrival.
        if(isDisengaging){
            elapsedMoveTime+=Time.deltaTime;
            float percentageComplete = (elapsedMoveTime/moveDuration)*moveSpeed;
            transform.localPosition = new Vector3(Mathf.Lerp(startPos.x,endPos.x,percentageComplete),Mathf.Lerp(startPos.y,endPos.y,percentageComplete),0);
            if(percentageComplete >= 1){
                isDisengaging = false;
                gameObject.SetActive(false);
            }
        }
    }



}
