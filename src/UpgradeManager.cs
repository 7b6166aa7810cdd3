/*
 * Stores the last instance to run Awake in a static field, exposed through Instance.
 */
using UnityEngine;


public class UpgradeManager : MonoBehaviour {

	static UpgradeManager instance;



	public static UpgradeManager Instance
	{
		get{ return instance;}
	}



	// Use this for initialization
	void Awake () {
		instance = this;
	}


}
