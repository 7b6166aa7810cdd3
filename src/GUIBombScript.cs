/*
 * Shows the bomb charge on the HUD. The red sprite fills by the given rate until the bomb is
 * ready, then it hides and the green sprite appears instead.
 */
using UnityEngine;

public class GUIBombScript : MonoBehaviour {
	private static GUIBombScript instance;
	
	public static GUIBombScript Instance{
		get{
			return instance;
		}
	}
	
	[SerializeField]private UISprite bombSpriteRed;
	[SerializeField]private UISprite bombSpriteGreen;
	
	void Awake(){
		instance = this;
		bombSpriteRed.alpha = 1;
		bombSpriteGreen.alpha = 0;
		
	}
	
	public void UpdateGUI(float fillrate, bool isReady){
		
		
		bombSpriteRed.fillAmount = fillrate;
		bombSpriteGreen.alpha = isReady == true ? 1 : 0;
		bombSpriteRed.alpha = isReady == true ? 0 : 1;
		
	}
	
	
	
}
