using UnityEngine;

public class NavigationClass : MonoBehaviour {

	/// <summary>
	/// Script supplied to the navigation gameobject.
	/// Empty as it only needs to be available and visible in the inspector
	/// </summary>
}
