/*
 * Level spawn data set in the inspector: delays, enemy types from 1 to 30, and sides.
 */
using UnityEngine;

public class LevelClassScript : MonoBehaviour {

	public float[] timeToNextSpawn;
	[Range(1,30)]
	public int[] enemyType;
	public ForceSide[] Side;
}
