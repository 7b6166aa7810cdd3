using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script is used to spawn and constantly keep a stash of the projectiles that enemies fire.
/// There are four types of enemy projectiles held here: bullets, missles, mines and ball projectiles.
/// 
/// Every couple of seconds the stashes are checked and topped up when they run low.
///
/// </summary>
public class EnemyAmmunitionManager : MonoBehaviour {

    // Private Static Members
    /// <summary>
    /// The instance of the class
    /// </summary>
    private static EnemyAmmunitionManager instance;


    // Serialized Members
    [SerializeField]
    /// <summary>
    /// The enemy bullet GameObject that should be cloned
    /// </summary>
    private GameObject enemyBulletPrefab;
    /// <summary>
    /// Each prefab below must carry the matching projectile script, because GetComponent is used on
    /// every clone and its result is stored unchecked.
    /// </summary>
    [SerializeField]
    /// <summary>
    /// The enemy missle GameObject that should be cloned
    /// </summary>
    private GameObject enemyMisslePrefab;
    [SerializeField]
    /// <summary>
    /// The enemy mine GameObject that should be cloned
    /// </summary>
    private GameObject enemyMinePrefab;
    /// <summary>
    /// Prefab for ball projectiles. Balls are created only by PoolBulletsAndMissles, never by
    /// CheckPools.
    /// </summary>
    [SerializeField]
    private GameObject enemyBallProjectile;


    // Private Members
    /// <summary>
    /// For internal temporary storage of the newly spawned projectile scripts
    /// </summary>
    private EnemyBulletScript tmpBullet;
    /// <summary>
    /// Scratch references reused by every spawn loop. They hold the last spawned projectile and
    /// nothing more.
    /// </summary>
    private EnemyMissleScript tmpMissle;
    private EnemyMineScript tmpMine;
    private EnemyBallProjectile tmpBall;
    /// <summary>
    /// Seconds since the last CheckPools call.
    /// </summary>
    private float passedTime;
    /// <summary>
    /// The Ammunition stashes that hold the different types of enemy projectiles
    /// </summary>
    public List<EnemyBulletScript> enemyBulletsList = new List<EnemyBulletScript>();
    /// <summary>
    /// These lists are only ever appended to here. Their counts drop only when entries are removed
    /// elsewhere.
    /// </summary>
    public List<EnemyMissleScript> enemyMisslesList = new List<EnemyMissleScript>();
    public List<EnemyMineScript> enemyMinesList = new List<EnemyMineScript>();
    public List<EnemyBallProjectile> enemyBallProjectileList = new List<EnemyBallProjectile>();
    /// <summary>
    /// Seconds between pool checks.
    /// </summary>
    private float nextCheck = 2.0f;



    // Public Static Methods
    /// <summary>
    /// Accessor for the private member instance
    /// </summary>
    public static EnemyAmmunitionManager Instance 
    {
        // Null until Awake has run. The last Awake to run wins if there are several managers.
        get
        {
            return instance;
        }  
    }



    // Use this for initialization
    /// <summary>
    /// Assigns the reference to itself.
    /// </summary>
    void Awake()
    {
        // This is assigned to the public reference so other classes can call it
        instance = this;
    }

    /// <summary>
    /// This method creates the stash and populates it by spawning the gameobject.
    /// </summary>
    public void PoolBulletsAndMissles()
    {
        // Loop through 100 times
        for (int i = 100; i > 0; i--)
        {
           // Instantiate the gameObject
            GameObject go = Instantiate(enemyBulletPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // This object is always a child to this class's transform, and can be reused and found through this classes transform.
            go.transform.parent = this.transform;
            // Position the newly spawned gameObject at these coordinates
            go.transform.localScale = new Vector3(2,2,2);
            // Bullets from the initial pool are set to local scale 2, while CheckPools top-ups use
            // scale 1. The position is set after parenting, so every projectile starts at this
            // manager's origin.
            go.transform.localPosition = Vector3.zero;
            
            // Return a reference to the projectile's script
            tmpBullet = go.GetComponent<EnemyBulletScript>();
            // Save the new projectile instance to the List that holds all the stored ammount
            enemyBulletsList.Add(tmpBullet);       
        }

         // Loop through 50 times
        for (int i = 50; i > 0; i--)
        {
           // Instantiate the gameObject
            GameObject go = Instantiate(enemyMisslePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // This object is always a child to this class's transform, and can be reused and found through this classes transform.
            go.transform.parent = this.transform;
            // Position the newly spawned gameObject at these coordinates            
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Return a reference to the projectile's script
            tmpMissle = go.GetComponent<EnemyMissleScript>();
            // Save the new projectile instance to the List that holds all the stored ammount
            enemyMisslesList.Add(tmpMissle);           
        }

        // Loop through 30 times
        for (int i = 30; i > 0; i--)
        {
           // Instantiate the gameObject
            GameObject go = Instantiate(enemyMinePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // This object is always a child to this class's transform, and can be reused and found through this classes transform.
            go.transform.parent = this.transform;
            // Position the newly spawned gameObject at these coordinates            
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Return a reference to the projectile's script
            tmpMine = go.GetComponent<EnemyMineScript>();
            // Save the new projectile instance to the List that holds all the stored ammount
            enemyMinesList.Add(tmpMine);           
        }

        // Loop through 50 times
        for (int i = 50; i > 0; i--)
        {
           // Instantiate the gameObject
            GameObject go = Instantiate(enemyBallProjectile, Vector3.zero, Quaternion.identity) as GameObject;
            // This object is always a child to this class's transform, and can be reused and found through this classes transform.
            go.transform.parent = this.transform;
            // Position the newly spawned gameObject at these coordinates            
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Return a reference to the projectile's script
            tmpBall = go.GetComponent<EnemyBallProjectile>();
            // Save the new projectile instance to the List that holds all the stored ammount
            enemyBallProjectileList.Add(tmpBall);           
        }
       

        // This must stay after all four loops, so GameScript is told only once 100 bullets, 50
        // missiles, 30 mines and 50 balls exist. Each call adds another full set.
        GameScript.Instance.DonePoolingBulletsAndMissles();
    }


    #region Check Pool sizes

    /// <summary>
    /// Called from Update about every two seconds. It tops up bullets, missiles and mines in
    /// batches of ten.
    /// </summary>
    private void CheckPools()
    {
        // Bullets are refilled below 10. For example, 9 left becomes 19.
        if (enemyBulletsList.Count < 10)
        {
            for (int i = 10; i > 0; i--)
            {
                // Instantiate the gameObject
                GameObject go = Instantiate(enemyBulletPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // This object is always a child to this class's transform, and can be reused and found through this classes transform.
                go.transform.parent = this.transform;
                // Position the newly spawned gameObject at these coordinates
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;

                // Return a reference to the projectile's script
                tmpBullet = go.GetComponent<EnemyBulletScript>();
                // Save the new projectile instance to the List that holds all the stored ammount
                enemyBulletsList.Add(tmpBullet);
            }
        }

        // Missiles and mines use a lower threshold of 5 but the same batch of 10. For example, 4
        // left becomes 14.
        if (enemyMisslesList.Count < 5)
        {
            for (int i = 10; i > 0; i--)
            {
                // Instantiate the gameObject
                GameObject go = Instantiate(enemyMisslePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // This object is always a child to this class's transform, and can be reused and found through this classes transform.
                go.transform.parent = this.transform;
                // Position the newly spawned gameObject at these coordinates            
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                // Return a reference to the projectile's script
                tmpMissle = go.GetComponent<EnemyMissleScript>();
                // Save the new projectile instance to the List that holds all the stored ammount
                enemyMisslesList.Add(tmpMissle);
            }
        }
        
        if (enemyMinesList.Count < 5)
        {
            for (int i = 10; i > 0; i--)
            {
                // Instantiate the gameObject
                GameObject go = Instantiate(enemyMinePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // This object is always a child to this class's transform, and can be reused and found through this classes transform.
                go.transform.parent = this.transform;
                // Position the newly spawned gameObject at these coordinates            
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                // Return a reference to the projectile's script
                tmpMine = go.GetComponent<EnemyMineScript>();
                // Save the new projectile instance to the List that holds all the stored ammount
                enemyMinesList.Add(tmpMine);
            }
        }
    }

    #endregion


    #region Update
    
    /// <summary>
    /// Runs CheckPools on a timer rather than every frame, so instantiation happens at most once
    /// per interval.
    /// </summary>
    void Update()
    {
        passedTime += Time.deltaTime;
    
        if (passedTime >= nextCheck)
        {
            // Resetting to zero drops any overshoot. A check that fires at 2.03 s therefore makes
            // the next one due 2 s later, not 1.97 s.
            passedTime = 0;
            CheckPools();
        }
    }
    #endregion
}
