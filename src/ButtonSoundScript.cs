/*
 * Two public button sound hooks; both bodies are empty and do nothing.
 */
using UnityEngine;

public class ButtonSoundScript : MonoBehaviour 
{
	
	public void PlayOnMouseOver ()
	{
	}
	
	public void PlayOnClickSound ()
	{
	}
}
