/*
 * Spins the object about z at speed degrees per second times a random 0.7 to 1.4 factor picked
 * once in Start.
 */
using UnityEngine;

public class RotateOverTimeScript : MonoBehaviour
{

	public float speed;
	private float randomSpeed;
	private bool isActive;

	void Start()
	{
		randomSpeed = Random.Range(.7f, 1.4f);
	}

	void Update()
	{
		transform.Rotate(Vector3.forward * Time.deltaTime * (speed * randomSpeed));
	}

}
