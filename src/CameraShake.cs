using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	[SerializeField]
	[Range(0, 1)]
	private float localShakeFactor;

	/// <summary>
	/// Sets if the shake is for the GameCamera or the MainCamera
	/// </summary>
	[SerializeField]
	private bool isGameCamera = false;

	private bool isShaking = false;
	
	private float shakeAmount;

	private float offsetGameCamera = 0.02f;
	private float offsetMainCamera = 0.04f;

	private Vector3 startPos;
	private float passedTime = 0f;
	private float timeToAnimate = 0.6f;

	[SerializeField]
	private float sinus;

	[SerializeField]
	private float lerpvalue;

	void OnEnable()
	{
		MainManagerScript.ShakeCameraEvent += HandleShakeCameraEvent;
	}

	void OnDisable()
	{
		MainManagerScript.ShakeCameraEvent -= HandleShakeCameraEvent;
	}

	/// <summary>
	/// Starts the camera shake on a incoming delegate event.
	/// </summary>
	/// <param name="amount">How strong should this frame shake?</param>
	private void HandleShakeCameraEvent(float amount)
	{
		// A request during a running shake is ignored, not restarted or stacked.
		if (isShaking)
		{
			return;
		}
		
		passedTime = 0;
		startPos = transform.position;
		shakeAmount = amount;
		ShakeMyWorld();
	}

	/// <summary>
	/// Register the current camera position
	/// </summary>
	private void ShakeMyWorld() 
	{		
		passedTime = 0f;
		startPos = transform.position;
		isShaking = true;
	}

	/// <summary>
	/// Reset to start position.
	/// </summary>
	private void StopTheShake() 
	{
		passedTime = 0f;
		transform.position = startPos;
	}
	
	void Update ()
	{
		if (!isShaking)
		{
			return;
		}

		// The value runs from 0 to 1 over timeToAnimate (0.6 s).
		lerpvalue = (passedTime / timeToAnimate);
		
		if (lerpvalue >= 1)
		{
			isShaking = false;
			// The camera returns exactly to its position from before the shake.
			StopTheShake();
			return;
		}

		// A fast sine of Time.time gives jitter. Its amplitude is lerped up from zero, so the
		// shake grows until it snaps back. On the game camera with a factor and amount of 1, the
		// peak offset is 0.02.
		sinus = Mathf.Sin(Time.time * 1500);
		float offset = (isGameCamera ? offsetGameCamera : offsetMainCamera) * sinus;

		transform.position = new Vector3
			(
				Mathf.Lerp(startPos.x, startPos.x + offset * localShakeFactor * shakeAmount, lerpvalue), 
				Mathf.Lerp(startPos.y, startPos.y + offset * localShakeFactor * shakeAmount, lerpvalue), 
				startPos.z
				);

		// Time advances after drawing, so the first frame has zero offset.
		passedTime += Time.deltaTime; 
	}
}
