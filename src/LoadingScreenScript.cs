using UnityEngine;

// Class for the loading screen
public class LoadingScreenScript : ScreenClassScript {

}
