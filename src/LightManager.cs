using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script is used to handle the light during "explosions"
/// </summary>
public class LightManager : MonoBehaviour {

    // Private Static Members
    /// <summary>
    /// The instance of the class
    /// </summary>
    private static LightManager instance;


    // Serialized Memmbers
    [SerializeField]
    /// <summary>
    /// GameObject that carries the light attatched to itself
    /// </summary>
    private GameObject[] explosionsLights;



    // Private Members
    /// <summary>
    /// The class that is used to set and control the light
    /// </summary>
    private LightController lightOut;
    /// <summary>
    /// The list of light stored within
    /// </summary>
    private List<LightController> lightList = new List<LightController>();


    // Public Static Methods
    /// <summary>
    /// Accessor for the private member instance
    /// </summary>
    public static LightManager Instance
    {
        // Null until Awake has run.
        get
        {
            return instance;
        }
    }


    // Use this for initialization
    /// <summary>
    /// Assigns the reference to itself and pools the lights.
    /// </summary>
    void Awake()
    {
        // This is assigned to the public reference so other classes can call it
        instance = this;
        PoolLights();
    }

    // Private methods
    /// <summary>
    /// This method places the lights in the list to be retrieved on a later occasion.
    /// </summary>
    private void PoolLights()
    {
        // Explixit loop through the stack
        for(int i =0; i < explosionsLights.Length; i++)
        {
            // Get to the class controlling this type of light from the array that holds the GameObjet Lights
            LightController lightController = explosionsLights[i].GetComponent<LightController>();
            // Put one of the light handle script into the list to be retrieved upon next occasion
            lightList.Add(lightController);
        }
    }



    // Public methods
    /// <summary>
    /// This method gets a light from the stack of ready made lights and sets it to work in the gamespace to create an explosion effect
    /// </summary>
    /// <param name="positionIN"></param>
    public void GetLight(Vector3 positionIN)
    {
        // If there are any ready made lights on the stack
        if (lightList.Count > 0)
        {
            // Get the first one in the list (this one has been reused once or multiple before)
            lightOut = lightList[0];

            // Remove the occurenc in the list
            lightList.RemoveAt(0);

            // Move the light to the given position
            lightOut.transform.position = positionIN;

            // Activate it to play its behaviour
            lightOut.EmitLight();           
        }
    }

    /// <summary>
    /// When the light behaviour is complete it should return to the lightlist to be reused at any other time.
    /// </summary>
    /// <param name="lightController"></param>
    public void ReturnLight(LightController lightController)
    {
        // Returns the light from the game to the main stash to be reused again
        if (!lightList.Contains(lightController))
        {
            // The Contains check keeps a light that is returned twice from being listed twice.
            // Otherwise GetLight could hand the same light out twice.
            lightList.Add(lightController);
        }
    }
}
