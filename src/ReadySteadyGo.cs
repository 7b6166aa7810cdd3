/*
 * Plays a three-step countdown. Each of ready, steady and go grows from scale 0 to 1 over
 * animationTime (1 second), then is hidden at scale 0 and the next one is shown. After go
 * finishes, the counter resets and this GameObject deactivates itself.
 */
using UnityEngine;

public class ReadySteadyGo : MonoBehaviour
{

	[SerializeField]
	private Transform ready, steady, go;

	private float passedAnimationTime;
	private float animationTime = 1f;
	private float lerpvalue;

	private int counter;

	private bool isActive;

	/// <summary>
	/// Start runs only once per object, so re-enabling it after the sequence has cleared isActive
	/// does not replay the countdown.
	/// </summary>
	void Start()
	{
		ready.gameObject.SetActive(true);
		counter = 0;
		isActive = true;
	}

	void Update()
	{

		if(isActive)
		{
			switch (counter) 
			{
				case 0:

				passedAnimationTime += Time.deltaTime;
				// Example: at 0.5 seconds lerpvalue is 0.5 and the object is at half size; the
				// first frame past 1 second ends the step.
				lerpvalue = passedAnimationTime/animationTime;
				ready.localScale = new Vector3(lerpvalue, lerpvalue, 1);

				if(lerpvalue >= 1f)
				{
					passedAnimationTime = 0;
					ready.localScale = Vector3.zero;
					ready.gameObject.SetActive(false);
					steady.gameObject.SetActive(true);
					counter = 1;

				}

				break;
				case 1:
					
					passedAnimationTime += Time.deltaTime;
					lerpvalue = passedAnimationTime/animationTime;
					steady.localScale = new Vector3(lerpvalue, lerpvalue, 1);
					
					if(lerpvalue >= 1f)
					{
						passedAnimationTime = 0;
						steady.localScale = Vector3.zero;
						steady.gameObject.SetActive(false);
						go.gameObject.SetActive(true);
						counter = 2;
						
						
					}
					
					break;
				case 2:
					
				passedAnimationTime += Time.deltaTime;
				lerpvalue = passedAnimationTime/animationTime;
				go.localScale = new Vector3(lerpvalue, lerpvalue, 1);
				
					if(lerpvalue >= 1f)
					{
						isActive = false;
						go.localScale = Vector3.zero;
						go.gameObject.SetActive(false);
						passedAnimationTime = 0;
						counter = 0;
						gameObject.SetActive(false); 
					
					}
					
					break;

			}
		}

	}

}
