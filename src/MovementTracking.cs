using UnityEngine;

/// <summary>
/// Holds per-object movement data, with no behaviour of its own. Other scripts or the inspector set
/// these values.
/// </summary>
public class MovementTracking : MonoBehaviour {
	public float angle; //Angle the movement is happening at
	public float time; //How much time has been dedicated to making this move
	public float duration; //What the intended duration of this move is
	public float offsetX; //The amount of X our Object travelled since last movement
	public float offsetY; //The amount of Y  our Object travelled since last movement
	public float sinus; //Refers to given movements X speed multiplier
	public float cosinus; //Refers to given movement Y speed multiplier
}
