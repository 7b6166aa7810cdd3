using UnityEngine;

public class CameraParallaxScript : MonoBehaviour {
	
	private float positionX = 0f;

	private float easingStart = 0f;
	private float easingTimeStamp;
	
	private bool isMoving = false;
	private bool isPaused = false;

	public bool hasMoved = false;

	private float prevXPos = 0f;
	private float currentXpos = 0f;

	private float minimumPositionX = -2.1f;
	private float maximumPositionX = 2.1f;

	public delegate void moveCameraDelegate (float dist);
	public static event moveCameraDelegate moveCameraEvent;

	/// <summary>
	/// Moves the camera based on the calculation of the players travel distance
	/// </summary>
	/// <param name="moveIN">Distance that the player has travelled</param>
	public void MoveCamera(float moveIN)
	{
		// The travel distance is divided by 30. A travel of 63 gives 2.1, the value held in
		// maximumPositionX.
		positionX = moveIN / 30f;
		isMoving = true;
		hasMoved = true;
	}
	
	public void StopMoving()
	{
		isMoving = false;
	}
}
