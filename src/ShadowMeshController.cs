/*
 * Shows a day or night animated mesh depending on the current scene, and freezes the mesh animator
 * while the game is paused. Start hides both meshes and then activates only the one matching
 * Level1Dag or Level2Natt, so other scenes show neither.
 */
using UnityEngine;

public class ShadowMeshController : MonoBehaviour
{
	private bool isMoving;
	[SerializeField]
	private GameObject dayMesh, nightMesh;
	[SerializeField]
	private Animator meshAnimator;
	private float filmTime;
	
	private void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable means pause changes reach this
		// object only while it is enabled.
		MainManagerScript.ChangePauseState += HandleChangePauseState;
	}

	private void HandleChangePauseState (bool isPaused)
	{
		if (isPaused)
		{
			meshAnimator.speed = 0;
		}
		else
		{
			meshAnimator.speed = 1;
		}
	}

	private void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}

	// Use this for initialization
	void Start () 
	{
		dayMesh.SetActive(false);
		nightMesh.SetActive(false);

		if (MainManagerScript.Instance.CurrentScene == Scene.Level1Dag)
		{
			dayMesh.SetActive(true);
			meshAnimator.Play("play");
		}

		if (MainManagerScript.Instance.CurrentScene == Scene.Level2Natt)
		{
			nightMesh.SetActive(true);
			meshAnimator.Play("play");
		}
	}
}
