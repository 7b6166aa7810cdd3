/*
 * Scales a transform 0.2 seconds after Awake from twice the bottom-right anchor's local x over
 * 1920. Example: anchor x 960 gives 1, doubled to a scale of 2.
 */
using UnityEngine;

public class ScaleGAmeScript : MonoBehaviour
{

	public static ScaleGAmeScript instance;
	public Transform bottomRightAnchor;
	public Transform myTransformToScale;

	private int originalWidth = 1920;

	void Awake()
	{
		Invoke("CheckScale", .2f);
	}

	public void CheckScale()
	{

		float xValue = (bottomRightAnchor.localPosition.x * 2);

		float newScale = xValue / originalWidth;
		myTransformToScale.localScale = Vector3.one * (newScale * 2);
	}


}
