using UnityEngine;

///<summary>
/// Keeps the game object alive between scenes. Assumes the entire prefab 
/// part that needs to be saved will be "Dont destroy".
///</summary>
public class DontDestroyOnLoadScript : MonoBehaviour
{
	#region Fields

    private static DontDestroyOnLoadScript instance = null;

	#endregion
	
	#region Properties

    public static DontDestroyOnLoadScript Instance
    {
        get
        {
            return instance;
        }
    }

	#endregion

	#region Methods
	
    private void Awake() 
	{
        // The first instance survives scene loads. Any later copy, such as one from reloading its
        // scene, destroys its whole game object.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        } else {
            Destroy(this.gameObject);
            Debug.Log("Deleating Manager");
        }
    }

	#endregion
}
