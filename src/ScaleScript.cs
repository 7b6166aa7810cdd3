/*
 * Sizes a UISprite 0.2 seconds after Awake: width is twice the bottom-right anchor's local x, and
 * height keeps the 1920 by 1080 ratio. Example: anchor x 480 gives width 960 and height 540.
 */
using UnityEngine;

public class ScaleScript : MonoBehaviour
{

	public UISprite mySprite;
	public Transform bottomRightAnchor;

	private int originalWidth = 1920;
	private int originalHeight = 1080;
	
	void Awake()
	{
		Invoke("CheckScale", .2f);
	}
	
	void CheckScale()
	{
		
		float xValue = (bottomRightAnchor.localPosition.x * 2);
		
		float newScale = xValue / originalWidth;
		
		float newHeight = (originalHeight * newScale);
		mySprite.height = Mathf.RoundToInt(newHeight);
		mySprite.width = Mathf.RoundToInt(xValue);
	}

}
