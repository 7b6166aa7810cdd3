/*
 * A buoy that, once EnterSlutSpel places it, slides in a straight line from a start point to an
 * end point that may be pushed out past the play area's edge. Player contacts toggle it between
 * neutral and player. Each toggle recolours the flare and starts a short sprite flip, which Update
 * steps through frame by frame. When the trip finishes, the buoy leaves play and adds bouyValue to
 * slutspelsScript.playerScore if it is in the player state. Static MainManagerScript events pause
 * its movement or turn off its collisions.
 */
using UnityEngine;

public class BojScript : MonoBehaviour {

	/// <summary>
	/// The distance before the middle of the camera to spawn
	/// </summary>
	private float offsetSide = 10f;
	
	/// <summary>
	/// Half of the height from the camera to spawn
	/// </summary>
	private float offsetHeight = 10.0f;

	/// <summary>
	/// The neutral color
	/// </summary>
	public Color neutralColor;
	/// <summary>
	/// The player color
	/// </summary>
	public Color playerColor;
	/// <summary>
	/// The enemy color
	/// </summary>
	public Color enemyColor;
	
	[SerializeField]
	private MeshRenderer flareRenderer;
	
	public activeState currentState = activeState.neutral;
	
	public enum activeState {
		
		neutral,
		player,
		enemy
	}
	
	private int fillMeterPlayer;
	private int fillMeterEnemy;
	private bool isActive = false;
	
	private bool inGame = false;

	/// <summary>
	/// The time for the buoy to complete its trip
	/// </summary>
	private float duration = 5.0f;
	
	/// <summary>
	/// Used to get a offset for the start position
	/// </summary>
	private float randomStartValue;

	/// <summary>
	/// Keeps track of passed time.
	/// </summary>
	private float passedTime = 0f;

    public UISprite mySprite;


	private bool flipBuoy = false;
	
	private bool isFlipping = false;
	
	private float passedFlipTime = 0f;

	private float flipTimePerPicture = 0.05f;

	private float lerpValue = 0f;
	
	private float offset = 0f;

	/// <summary>
	/// The amount of points that the player gets from bringing in the buoy
	/// </summary>
	[SerializeField]
	private int bouyValue = 100;
	
	private int spriteCounter = 0;

	[HideInInspector]
	public Slutspelsscript slutspelsScript;

	/// <summary>
	/// The start position of the animation
	/// </summary>
	private Vector3 startPos;
	
	/// <summary>
	/// The target position of the animation
	/// </summary>
	private Vector3 endPos;

	/// <summary>
	/// The move speed.
	/// </summary>
	public float moveSpeed;

	/// <summary>
	/// Is the game paused?
	/// </summary>
	private bool paused = false;

	void Awake() 
	{
		// Forces full alpha so colours set in the inspector always render opaque on the flare.
		neutralColor.a = 1;
		playerColor.a = 1;
		enemyColor.a = 1;
		
		flareRenderer.material.SetColor("_FlareColor", neutralColor);
		
		spriteCounter = 0;
	}

	void OnEnable()
	{
		// These are static events, so the handlers are removed again in OnDisable to stop disabled
		// objects from receiving them.
		MainManagerScript.ChangePauseState += HandleChangePauseState;
		MainManagerScript.EndSlutspelEvent += HandleEndSlutspelEvent;
	}

	void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
		MainManagerScript.EndSlutspelEvent -= HandleEndSlutspelEvent;
	}
	
	private void HandleChangePauseState (bool isPaused)
	{
		paused = isPaused;
	}

	private void HandleEndSlutspelEvent ()
	{
		isActive = false;
	}

	/// <summary>
	/// Starts the BoyScript by taking in positions and starting to move.
	/// </summary>
	/// <param name="startPosIn">Start position in world space</param>
	/// <param name="endPosIn">End position in world space</param>
	public void EnterSlutSpel(Vector3 startPosIn, Vector3 endPosIn)
	{
		// The integer Random.Range excludes its maximum, so this yields 0 to 10. Values 0 to 8
		// pick neutral, 9 of 11 cases, and 9 to 10 pick player.
		int myRandomInt = Random.Range(0, 11);
		if (myRandomInt < 9){
			currentState = activeState.neutral;
		} else {
			currentState = activeState.player;
		}
		// Runs before the positions are set, so every entry starts with a flip animation and the
		// matching flare colour.
		ChangeState();
		
		startPos = startPosIn;
		transform.position = startPos;
		endPos = endPosIn;

		// When the end point lies inside the area bounded by topLeftAnchor and bottomRightAnchor
		// on the side it heads toward, one coordinate moves 50 units past an edge. With an end of
		// (0,0), a top at y 100 and a right edge at x 300, topDistance is 100 and rightDistance is
		// 300, so x becomes 350. If the start and end x are equal, nothing is adjusted.
		if (startPos.x < endPos.x) 
		{			
			if (startPos.y < endPos.y) 
			{
				if (endPos.y < GameScript.Instance.topLeftAnchor.position.y) 
				{
					if (endPos.x < GameScript.Instance.bottomRightAnchor.position.x) 
					{
						Vector3 maxStart = new Vector3(GameScript.Instance.bottomRightAnchor.position.x, GameScript.Instance.topLeftAnchor.position.y, 0f);
						Vector3 maxTop = new Vector3(endPos.x, GameScript.Instance.topLeftAnchor.position.y, 0f);
						Vector3 maxRight = new Vector3(GameScript.Instance.bottomRightAnchor.position.x, endPos.y, 0f);
						
						float topDistance = Vector3.Distance(endPos, maxTop);
						float rightDistance = Vector3.Distance(endPos, maxRight);
						
						if (topDistance > rightDistance) 
						{
							endPos.y = GameScript.Instance.topLeftAnchor.position.y + 50;
						} else {
							endPos.x = GameScript.Instance.bottomRightAnchor.position.x + 50;
						}
					}
				}
			} else {		
				// This branch also covers a level path where start y equals end y, using the
				// bottom edge.
				if (endPos.y > GameScript.Instance.bottomRightAnchor.position.y)  
				{				
					if (endPos.x < GameScript.Instance.bottomRightAnchor.position.x) 
					{
						Vector3 maxStart = new Vector3(GameScript.Instance.bottomRightAnchor.position.x, GameScript.Instance.bottomRightAnchor.position.y, 0f);
						Vector3 maxTop = new Vector3(endPos.x, GameScript.Instance.bottomRightAnchor.position.y, 0f);
						Vector3 maxRight = new Vector3(GameScript.Instance.bottomRightAnchor.position.x, endPos.y, 0f);
						
						float topDistance = Vector3.Distance(endPos, maxTop);
						float rightDistance = Vector3.Distance(endPos, maxRight);
						
						if (topDistance > rightDistance) 
						{
							endPos.y = GameScript.Instance.bottomRightAnchor.position.y - 50;
						} else {
							endPos.x = GameScript.Instance.bottomRightAnchor.position.x + 50;
						}
					}
				}
			}
		} else if (startPos.x > endPos.x) {			
			// Mirrors the rightward branches for leftward travel, using topLeftAnchor.x as the
			// side edge and subtracting 50.
			if (startPos.y < endPos.y) 
			{				
				if (endPos.y < GameScript.Instance.topLeftAnchor.position.y) 
				{					
					if (endPos.x > GameScript.Instance.topLeftAnchor.position.x) 
					{
						Vector3 maxStart = new Vector3(GameScript.Instance.topLeftAnchor.position.x, GameScript.Instance.topLeftAnchor.position.y, 0f);
						Vector3 maxTop = new Vector3(endPos.x, GameScript.Instance.topLeftAnchor.position.y, 0f);
						Vector3 maxRight = new Vector3(GameScript.Instance.topLeftAnchor.position.x, endPos.y, 0f);
						
						float topDistance = Vector3.Distance(endPos, maxTop);
						float rightDistance = Vector3.Distance(endPos, maxRight);
						
						if (topDistance > rightDistance) 
						{
							endPos.y = GameScript.Instance.topLeftAnchor.position.y + 50;
						} else {
							endPos.x = GameScript.Instance.topLeftAnchor.position.x - 50;
						}
					}
				}
			} else {				
				if (endPos.y > GameScript.Instance.bottomRightAnchor.position.y)  
				{				
					if (endPos.x > GameScript.Instance.topLeftAnchor.position.x) 
					{
						Vector3 maxStart = new Vector3(GameScript.Instance.bottomRightAnchor.position.x, GameScript.Instance.bottomRightAnchor.position.y, 0f);
						Vector3 maxTop = new Vector3(endPos.x, GameScript.Instance.bottomRightAnchor.position.y, 0f);
						Vector3 maxRight = new Vector3(GameScript.Instance.topLeftAnchor.position.x, endPos.y, 0f);
						
						float topDistance = Vector3.Distance(endPos, maxTop);
						float rightDistance = Vector3.Distance(endPos, maxRight);
						
						if (topDistance > rightDistance) 
						{
							endPos.y = GameScript.Instance.bottomRightAnchor.position.y - 50;
						} else {
							endPos.x = GameScript.Instance.topLeftAnchor.position.x - 50;
						}
					}
				}
			}
		}
		
		// Both flags must be set for collisions to count, and inGame alone gates Update's
		// movement.
		isActive = true;
		inGame = true;
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnTriggerEnter(Collider coll) 
	{		
		// Contacts are ignored before entry, after EndSlutspelEvent clears isActive, and once the
		// trip has ended.
		if (!isActive || !inGame)
		{
			return;
		}
		
		// Ignoring contacts while isFlipping is true stops one pass from toggling the state
		// repeatedly during the 0.3 second animation.
		if (coll.gameObject.name.StartsWith("PlayerB") && !isFlipping) 
		{
			switch (currentState)
			{
			case activeState.neutral:
				currentState = activeState.player;
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.Boj);
				break;
				
			case activeState.player:
				currentState = activeState.neutral;
				AudioManagerScript.Instance.PlayEnemySound(EnemySound.BojFail);
				break;
			default:
				break;
			}
			
			ChangeState();
			
		}
	}

	/// <summary>
	/// Changes the state.
	/// </summary>
	private void ChangeState() 
	{		
		// Cleared only by step 7 of FlipBuoy, so collisions stay blocked until the full sequence
		// ends.
		isFlipping = true;
		FlipBuoy();
		switch (currentState) {
		case activeState.neutral:
			flareRenderer.material.SetColor("_FlareColor", neutralColor);
			break;
			
		case activeState.player:
			flareRenderer.material.SetColor("_FlareColor", playerColor);
			break;
		}
	}

	/// <summary>
	/// Flips the the buoy.
	/// </summary>
	private void FlipBuoy() 
	{		
		// Each call advances one step. Steps 1 to 6 show a frame and set flipBuoy, so Update calls
		// again after flipTimePerPicture. Steps 4 and 5 replay earlier frames rotated 180 degrees.
		// Step 7 resets the counter and ends flipping.
		spriteCounter++;
		switch (spriteCounter) {
		case 1:
			mySprite.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			mySprite.spriteName = "flip01Tex00";			
			passedFlipTime = 0f;
			flipBuoy = true;
			break;
		case 2:
			mySprite.spriteName = "flip02Tex00";
			passedFlipTime = 0f;
			flipBuoy = true;
			break;
		case 3:
			mySprite.spriteName = "flip03Tex00";
			passedFlipTime = 0f;
			flipBuoy = true;
			break;
		case 4:
			mySprite.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			mySprite.spriteName = "flip02Tex00";
			passedFlipTime = 0f;
			flipBuoy = true;
			break;
		case 5:
			mySprite.spriteName = "flip01Tex00";
			passedFlipTime = 0f;
			flipBuoy = true;
			break;
		case 6:
			mySprite.spriteName = "targetTex";
			passedFlipTime = 0f;
			flipBuoy = true;
			break;
		case 7:
			spriteCounter = 0;
			passedFlipTime = 0f;
			isFlipping = false;
			flipBuoy = false;
			break;
		}
	}

	/// <summary>
	/// Gives out points to the player
	/// </summary>
	private void OutOfPlay() 
	{		
		// A buoy that ends its trip in the neutral state awards nothing.
		if (currentState == activeState.player)
		{
			slutspelsScript.playerScore += bouyValue;
		}
	}

	void Update ()
	{
		// While paused, the flip timer and the movement both freeze.
		if (paused || !inGame)
		{
			return;
		}
		
		// Used to handle sprite change
		if (flipBuoy)
		{
			passedFlipTime += Time.deltaTime;
			if (passedFlipTime >= flipTimePerPicture) 
			{
				flipBuoy = false;
				FlipBuoy();
			}
		}
		
		// Progress grows by moveSpeed each second. At a moveSpeed of 0.2 the trip takes 5 seconds,
		// and at the 0.3 cap it takes about 3.3 seconds.
		lerpValue += Time.deltaTime * moveSpeed;

		if (lerpValue >= 1.0f)
		{
			// Assigning points to the player
			inGame = false;
			
			// inGame is cleared first, so Update returns early from the next frame on and points
			// are added only once.
			OutOfPlay();
		}

		// Mathf.Lerp clamps its factor to 0..1, so an overshoot on the last frame lands exactly on
		// endPos. z is always forced to 0.
		transform.position = new Vector3(Mathf.Lerp(startPos.x, endPos.x, lerpValue), Mathf.Lerp(startPos.y, endPos.y, lerpValue), 0f); 

		// Caps the speed after this frame's move, so a larger inspector value affects only the
		// first frame.
		if (moveSpeed >= 0.3) {
			moveSpeed = 0.3f;
		}
	}
}
