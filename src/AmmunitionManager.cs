/*
 * Sets up a scene-wide singleton that creates the player's ammunition objects ahead of use.
 * PoolBulletsAndMissles empties the four lists. It then instantiates 50 normal bullets, 16
 * missiles and 2 homing missiles, parents each one under this manager at the local origin and
 * stores its script component. Finally it asks EnemyAmmunitionManager to pool its own ammunition.
 * Awake must run before any caller reads Instance. Awake also points the missile atlas at its
 * material.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmmunitionManager : MonoBehaviour
{

    /// <summary>
    /// Set only in Awake, so it is null until then, and the last instance to wake replaces any
    /// earlier one.
    /// </summary>
    private static AmmunitionManager instance;

    public static AmmunitionManager Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject playerBulletPrefab;
    public GameObject playerBulletTracePrefab;
    public GameObject playerMisslePrefab;
    public GameObject playerMissleHomingPrefab;

    /// <summary>
    /// Each list holds only the components created by the most recent PoolBulletsAndMissles call,
    /// because that call clears all four first.
    /// </summary>
    public List<BulletScript> playerBulletsList = new List<BulletScript>();
    public List<MissileScript> playerMisslesList = new List<MissileScript>();
    public List<MissileScriptHoming> playerHomingList=new List<MissileScriptHoming>();
    public List<BulletScript> playerBulletTraceList = new List<BulletScript>();

    /// <summary>
    /// Scratch references reused by the pooling loops, holding only the latest component fetched.
    /// </summary>
    private BulletScript tmpBullet;
    private MissileScript tmpMissle;
    private MissileScriptHoming tmpHoming;
    private Rigidbody tmpRigidbody;


    [SerializeField]
    private UIAtlas missileAtlas;
    [SerializeField]
    private Material missileMaterial;

    void Awake()
    {
        instance = this;
        // Throws if either serialized reference is left unassigned in the inspector, since
        // missileAtlas is dereferenced directly.
        missileAtlas.spriteMaterial = missileMaterial;
    }          

    public void PoolBulletsAndMissles()
    {
        //================POOL PLAYER BULLETS=================
        playerBulletsList.Clear();
        playerMisslesList.Clear();
        playerHomingList.Clear();
        playerBulletTraceList.Clear();

        // Counts down from 50 to 1, so exactly 50 bullets are made.
        for (int i = 50; i > 0; --i)
        {
            

            GameObject bullet = Instantiate(playerBulletPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // The parent is set first, so the scale and position that follow are relative to this
            // manager and every copy starts at its origin with unit scale.
            bullet.transform.parent = this.transform;
            bullet.transform.localScale = Vector3.one;
            bullet.transform.localPosition = Vector3.zero;
            tmpBullet = bullet.GetComponent<BulletScript>();
            // Only bullets have a type set here, and every pooled bullet is marked Normal.
            tmpBullet.myBulletType = BulletScript.BulletType.Normal;
            playerBulletsList.Add(tmpBullet);
        }

        // Counts from 16 down to 1, giving 16 missiles.
        for (int i = 16; i>0; --i)
        {
            GameObject missle = Instantiate(playerMisslePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            missle.transform.parent = this.transform;
            missle.transform.localScale = Vector3.one;
            missle.transform.localPosition = Vector3.zero; 
            tmpMissle = missle.GetComponent<MissileScript>();
            playerMisslesList.Add(tmpMissle);
        }

        // Counts from 2 down to 1, giving 2 homing missiles.
        for (int i = 2; i > 0; --i)
        {
            GameObject missle = Instantiate(playerMissleHomingPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            missle.transform.parent = this.transform;
            missle.transform.localScale = Vector3.one;
            missle.transform.localPosition = Vector3.zero;           
            tmpHoming = missle.GetComponent<MissileScriptHoming>();
            playerHomingList.Add(tmpHoming);
           
        }

        // Enemy pooling runs after the player pools are full, and it needs
        // EnemyAmmunitionManager.Instance to be set already.
        EnemyAmmunitionManager.Instance.PoolBulletsAndMissles();
    }



}
