/*
 * Bonus-round spawner that works out in Awake how many buoys to spawn for the current level and
 * spreads them evenly over allowedTimeToSpawn. The first buoy spawns at once and the rest come
 * from Update while the game isn't paused. Each buoy gets a reference back to this script and a
 * level-scaled speed. When MainManagerScript raises EndSlutspelEvent, playerScore goes to the
 * score manager, the bonus HUD and SteamManager, and then this object deactivates.
 */
using UnityEngine;

public class Slutspelsscript : MonoBehaviour 
{
    static Slutspelsscript instance;
    public int playerScore;
    float lerpValue;

    float passedTime;

    [SerializeField]
    GameObject buoy;

    [SerializeField]
    float allowedTimeToSpawn;
    int numbersOfBuoysToSpawn;
    float buoySpawnInterval;
    float passedSpawnTime;

    BojScript tempBuoy;

    [SerializeField]
    Transform rotationSpinner;
    [SerializeField]
    Transform startPos;
    [SerializeField]
    Transform endPos;

    int spawnedBuoys;
    
    void Awake()
    {
        instance = this;
        spawnedBuoys = 0;
        // Level 0 gives 20 buoys and level 10 gives 35. Lerp clamps, so level 20 and above give
        // 50.
        numbersOfBuoysToSpawn = Mathf.CeilToInt(Mathf.Lerp(20f, 50f, MainManagerScript.Instance.CurrentLevel / 20f));
        // An allowedTimeToSpawn of 10 with 20 buoys spawns one every 0.5 s.
        buoySpawnInterval = allowedTimeToSpawn / numbersOfBuoysToSpawn;
        StartSlutspel ();  
    }

    void OnEnable()
    {
		MainManagerScript.EndSlutspelEvent += HandleEndSlutspelEvent;
    }

	void OnDisable()
	{
		MainManagerScript.EndSlutspelEvent -= HandleEndSlutspelEvent;
	}

	void HandleEndSlutspelEvent ()
	{
        EndFight();
	}

    public static Slutspelsscript Instance { get { return instance; } }

    void StartSlutspel()
    {
        passedSpawnTime = 0;
        SpawnBuoy();
    }

    void SpawnBuoy()
    {
        // Once the count is reached, further calls from Update do nothing.
        if(spawnedBuoys < numbersOfBuoysToSpawn)
        {
            // Created far off at 5000 on every axis; EnterSlutSpel then gives it its path.
            GameObject buoyObject = Instantiate(buoy, Vector3.one * 5000, Quaternion.identity) as GameObject;
            BojScript bojScript = buoyObject.GetComponent<BojScript>();
            buoyObject.transform.parent = transform;
            buoyObject.transform.localScale = Vector3.one * 1.2f;
            bojScript.slutspelsScript = this;
            // Speed is start × (1 + (level − 1) × ramp). With a start of 100, level 3 and a ramp
            // of 0.1, that is 120.
            bojScript.moveSpeed = MainManagerScript.Instance.buoyStartSpeed + MainManagerScript.Instance.buoyStartSpeed * (MainManagerScript.Instance.CurrentLevel - 1) * MainManagerScript.Instance.buoySpeedRampUpFactor;
            // The spinner is rotated and moved before startPos and endPos are read below.
            rotationSpinner.rotation = Quaternion.Euler (new Vector3(0f, 0f, Random.Range(0f, 359f)));
            rotationSpinner.localPosition = new Vector3(Random.Range(-400f, 400f), Random.Range(-400f, 400f), 0);
            bojScript.EnterSlutSpel(startPos.position, endPos.position);
            spawnedBuoys++;
        }
    }

    public void AddScore()
    {
    }

    void EndFight()
    {
        ScoreManagerScript.Instance.TargetPractice = playerScore;        
        GameScript.Instance.ShowBonusRoundScore(playerScore);
        SteamManager.Instance.BuoyScore += playerScore;
        // Deactivating triggers OnDisable, which unsubscribes from the end event.
        gameObject.SetActive(false);
    }

    void Update()
    {
        if(MainManagerScript.Instance.isGamePaused)
            return;

        passedSpawnTime += Time.deltaTime;

        if(passedSpawnTime >= buoySpawnInterval)
        {
            SpawnBuoy();
            passedSpawnTime = 0;
        }
    }
}
