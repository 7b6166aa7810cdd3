/*
 * Makes the object jitter on every unpaused frame by giving it a random local offset within
 * ±maxOffset and a random x/y scale between minScale and maxScale. Every tenth moving frame it
 * snaps back to zero offset and unit scale. The pause state arrives through
 * MainManagerScript.ChangePauseState, which it listens to only while enabled.
 */
using UnityEngine;

public class SmallMovementScript : MonoBehaviour 
{
	private bool isGamePaused;
	private int movementCounter;
	
	public float minScale = 0.98f;
	public float maxScale = 1.02f;
	public float maxOffset = 0.11f;
	
	private void Awake()
	{
		movementCounter = 0;
	}
	
	private void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
	}
	
	private void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}
	
	private void HandleChangePauseState (bool isPaused)
	{
		isGamePaused = isPaused;
	}

	// Update is called once per frame
	private void Update () 
	{
		if (!isGamePaused)
		{
			transform.localPosition = new Vector3(0f + Random.Range(-maxOffset,maxOffset),
			                                      0f + Random.Range(-maxOffset,maxOffset),
			                                      0f);
			
			transform.localScale = new Vector3(1f * Random.Range(minScale, maxScale), 
			                                   1f * Random.Range(minScale, maxScale),
			                                   1f);
			
			
			movementCounter++;
			// Only unpaused frames are counted: frames 1–9 render jittered, and on frame 10 the
			// jitter is overwritten by the reset in the same Update.
			if (movementCounter >= 10)
			{
				transform.localPosition = Vector3.zero;
				transform.localScale = Vector3.one;
				movementCounter = 0;
			}
		}

	}
}
