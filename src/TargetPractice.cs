/*
 * Grows labelTransform's x and y scale from 0 to 1 over animationTime seconds, then deactivates
 * the object.
 */
using UnityEngine;

public class TargetPractice : MonoBehaviour 
{
	[SerializeField]
	private Transform labelTransform;
	private float passedAnimationTime, lerpvalue;
	private bool isActive;
	private float animationTime = 2f;

	private void awake()
	{
		labelTransform.localScale = Vector3.zero;
	}

	// Use this for initialization
	private void Start () 
	{
		isActive = true;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if (isActive)
		{
			passedAnimationTime += Time.deltaTime;
			lerpvalue = passedAnimationTime / animationTime;

			// At two seconds lerpvalue reaches 1. The scale is still written on that frame,
			// possibly a little above 1.
			if (lerpvalue >= 1f)
			{
				isActive = false;
				gameObject.SetActive(false);
			}

			labelTransform.localScale = new Vector3(lerpvalue,lerpvalue,1f);
		}
	}
}
