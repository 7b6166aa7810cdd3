/*
 * Fetches the movie texture from this object's material when it wakes, sets it to loop, and
 * forwards stop, pause and play requests straight to it.
 */
using UnityEngine;

public class MovieScript : MonoBehaviour {
	
	public MovieTexture movieTexture;
	[SerializeField]
	private float passedTime;
	[SerializeField]
	private float updateInterval;
	[SerializeField]
	private float smallPauseTimer; 
	private bool isUpdating;
	private bool isSmallPause;

	void Awake(){
		// The as cast leaves movieTexture null when the main texture is not a MovieTexture.
		movieTexture = gameObject.renderer.material.mainTexture as MovieTexture;
		movieTexture.loop = true;
		isUpdating = true;
		isSmallPause = false;

	}
	
	public void StopVideo (){

		movieTexture.Stop ();
	}

	public void PauseVideo(){

		movieTexture.Pause ();
	}

	public void PlayVideo(){

		movieTexture.Play ();

	}

}
