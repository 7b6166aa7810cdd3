using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This script is used to pool cash drops.
/// Cashdrops are speherical grey cubes that enemy ships drop when killed.
/// Collecting cashdrops adds score to the players total as well as increasing their current interest ratings.
/// 
/// For more information about Cashdrops look in the CashDrop.cs file.
/// 
/// </summary>
public class CashDropManager : MonoBehaviour
{
    // Private Static Members
    /// <summary>
    /// The instance of the class
    /// </summary>
    private static CashDropManager instance;

    // Serialized Memmbers
    [SerializeField]
    /// <summary>
    /// The prefab version of the CashDrop
    /// </summary>
    private GameObject CashDropPrefab;


    // Private Members
    /// <summary>
    /// Temporary variable to store the CashDrop in before accessing it
    /// </summary>
    private CashDrop tempCashDrop;
    /// <summary>
    /// The List of cashdrops
    /// </summary>
    private List<CashDrop> cashDropList = new List<CashDrop>();


    // Public Static Methods
    /// <summary>
    /// Accessor for the private member instance
    /// </summary>
    public static CashDropManager Instance
    {
        // The instance is assigned in Awake and the pool is filled in Start. Before this object's
        // Awake has run, this returns null. A GetCashDrop call made before Start sees an empty
        // list, so it hands out nothing and only schedules ten new drops.
        get
        {
            // If more than one CashDropManager is in the scene, the one whose Awake ran last is
            // returned.
            return instance;
        }
    }


    // Use this for initialization
    /// <summary>
    /// Set the static reference to itself
    /// </summary>
    void Awake()
    {
        // Give this instance to the public reference that all can access, CashDropManager.Instance
        instance = this;
    }
    /// <summary>
    /// Initialize pooling of the cashdrops
    /// </summary>
    void Start()
    {
        // Call method PoolCashDrops to populate the cashDropList with 30 cashdrop objects initially
        PoolCashDrops();
    }


    // Private Methods
    /// <summary>
    /// Spawns 30 cashdrops in storage hideaways to be reused in gameplay
    /// </summary>
    private void PoolCashDrops()
    {        
        // Instantiate 30 cashdrop objects and add them to cashDropList        
        for (int i = 0; i < 30; i++)
        {
            // Instantiate the gameObject
            GameObject go = Instantiate(CashDropPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            // Make the cashdrop an instance under this object
            go.transform.parent = this.transform;

            // Position the new object far away in the sky and scale it back down to 1,1,1
            go.transform.localPosition = new Vector3(-2000, 3000, 0);
            // Parenting keeps the world transform, so the local scale is reset here to match the
            // parent. Pooled drops wait inactive at local (-2000, 3000, 0). GetCashDrop only hands
            // a drop out while more than two remain, and it refills by ten once fewer than five
            // are left. For example, with 5 in the list a call hands one out, 4 remain, and ten
            // more are queued.
            go.transform.localScale = Vector3.one;

            // Get the cashdrop script
            tempCashDrop = go.GetComponent<CashDrop>();

            // Add the cashdrop to the cashDropList for storage
            cashDropList.Add(tempCashDrop);

            // Deactivate the gameObject
            tempCashDrop.gameObject.SetActive(false);
        }
    }



    // Public Methods
    /// <summary>
    /// Called from the aliens that give cash when killed
    /// </summary>
    /// <param name="positionIN"></param>
    public void GetCashDrop(Vector3 positionIN)
    {
        // The first cashDrop on the Stack list is always populated
        // If some cash are left on the list we are honoured to give the player a new cash
        if (cashDropList.Count > 2)
        {
            // Get the first cashdrop in the list
            tempCashDrop = cashDropList[0];         

            // Remove it from the list
            cashDropList.RemoveAt(0);

            // Change its position to the Parameter
            tempCashDrop.gameObject.transform.position = positionIN;

            // Activate it
            tempCashDrop.gameObject.SetActive(true);
        }

        // If there are less than 5 cashs left on the stack
        if (cashDropList.Count < 5)
        {
            // Call PoolSomeMoreDrops to add 10 new cashs on the stack
            PoolSomeMoreDrops();
        }
    }
    /// <summary>
    /// Spawns 10 cash drops
    /// </summary>
    private void PoolSomeMoreDrops()
    {
        // Loop through 
        for (int i = 0; i < 10; i++)
        {
            // Make a service call CreateDrop toexecute the set at different times,
            // so the load of creating a huge amount of cashs uniquelly are reduced for each frame.
            StartCoroutine(CreateDrop(i * 0.1f));
        }
    }
    /// <summary>
    /// Service call to create cashs at different times into record
    /// </summary>
    /// <param name="timeIN"></param>
    /// <returns></returns>
    private IEnumerator CreateDrop(float timeIN)
    {
        // Wait for appropriate cycle
        yield return new WaitForSeconds(timeIN);       

        // Create a cashdrop 
        GameObject go = Instantiate(CashDropPrefab, Vector3.one * 3000, Quaternion.identity) as GameObject;

        // Make it instance of this object
        go.transform.parent = this.transform;

        // Scale it back down to 1,1,1
        go.transform.localScale = Vector3.one;

        // And place it far away in the stars
        go.transform.localPosition = new Vector3(-2000, 3000, 0);

        // Get the cashdrop script
        tempCashDrop = go.GetComponent<CashDrop>();

        // Add it to the stack of cash-drops
        cashDropList.Add(tempCashDrop);

        // Dactivate it            
        tempCashDrop.gameObject.SetActive(false);
    }
}
