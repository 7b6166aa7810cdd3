/*
 * Switches the thruster between a start-screen look and an in-game look, and in game sizes and
 * places the thruster sprite from a thrust input. SetStartThruster shows the start object and
 * fixes its local position and scale, SetGameThruster shows the center object, and UpdateThruster
 * reshapes the sprite only while the center object is active.
 */
using UnityEngine;

public class ThrusterScript : MonoBehaviour 
{
	[SerializeField] private GameObject thrusterCenter;
	[SerializeField] private GameObject thrusterStart;
	
	[SerializeField] private UISprite thrusterSprite;
	
	[SerializeField] private float spritePositionMinimum = 20.0f;
	/// <summary>
	/// The minimum position is above the maximum, so the sprite moves down as thrusterLerp rises.
	/// With these defaults, at 0.5 it sits at Lerp(20, -33, 0.5) = -6.5.
	/// </summary>
	[SerializeField] private float spritePositionMaximum = -33.0f;
	[SerializeField] private float spritePositionCenter = 5.44f;
	
	[SerializeField] private Vector2 spriteSizeMinimum;
	[SerializeField] private Vector2 spriteSizeMaximum;
	
	
	private float thrusterLerp;
	
	public void SetStartThruster()
	{
		if(this.thrusterCenter.activeSelf)
		{
			this.thrusterCenter.SetActive(false);
		}
		
		if(!this.thrusterStart.activeSelf)
		{
			this.thrusterStart.SetActive(true);
		}
		
		transform.localPosition = new Vector3(6f,-160f,0f);
		transform.localScale = Vector3.one * 1.4f;
	}
	
	public void SetGameThruster()
	{
		if(this.thrusterStart.activeSelf)
		{
			this.thrusterStart.SetActive(false);
		}
		
		if(!this.thrusterCenter.activeSelf)
		{
			this.thrusterCenter.SetActive(true);
		}
	}
	
	/// <summary>
	/// thrust is read as -1 to 1. Negative values pull thrusterLerp from 0.5 toward 0, and positive
	/// values push it toward 1. For example, thrust = -0.5 gives 0.25 and thrust = 0.5 gives 0.75.
	/// A thrust of exactly 0 keeps the previous value.
	/// </summary>
	public void UpdateThruster(float thrust)
	{
				
		if(thrust < 0)
		{
			this.thrusterLerp = Mathf.Lerp(0.5f,0f,Mathf.Abs(thrust));
		}
		if(thrust > 0)
		{
			this.thrusterLerp = Mathf.Lerp(0.5f,1f,thrust);
		}
		
		if(this.thrusterCenter.activeSelf)
		{
			// Width and height are truncated to whole pixels by the int cast.
			this.thrusterSprite.width = (int)Mathf.Lerp(this.spriteSizeMinimum.x, this.spriteSizeMaximum.x, this.thrusterLerp);
			this.thrusterSprite.height = (int)Mathf.Lerp(this.spriteSizeMinimum.y, this.spriteSizeMaximum.y, this.thrusterLerp);
			
			this.thrusterSprite.transform.localPosition = new Vector3(0f,Mathf.Lerp(this.spritePositionMinimum, this.spritePositionMaximum, this.thrusterLerp),0f);
			
		}
		
	}
			
}
