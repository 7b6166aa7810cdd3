using UnityEngine;

public class LevelManagerScript : MonoBehaviour
{
    private static LevelManagerScript instance;
   
    /// <summary>
    /// Must hold at least 23 level scripts, indices 0 to 22.
    /// </summary>
    public LevelClassScript[] myLevels;
    
    private LevelClassScript currentLevelScript;
    
    private int gameLevel;

    public int[] upgradeCostPrimary;
    public int[] upgradeCostBomb;
    public int[] completionBonus;

    public float playerMachinegunLevel = 1.0f;
    public float playerBombLevel = 1.0f;
    public float playerRocketLevel = 1.0f;
    public float enemyArmourLevel = 1.0f;
    public float enemyAmmunitionLevel = 1.0f;
    public float playerSpeedLevel = 0.05f;
    public float enemySpeedLevel = 0.1f;
    public float interest = 0.2f;


    public static LevelManagerScript Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// Every time a new level begins
    /// 1. get the level script from storage, and loop through its various enemies that compose the level.
    /// 2. Create level of enemy ships out int the game space according to level script.
    /// </summary>
    public void GetLevelData()
    {

        // Clear the script to be able to refresh it on level restart
        EnemyHandlerScript.instance.timeToNextSpawnList.Clear();
        EnemyHandlerScript.instance.enemyIndexToSpawnList.Clear();
        EnemyHandlerScript.instance.estimatedLevelTime = 0;
        EnemyHandlerScript.instance.sideList.Clear();
       
        // Get what Badge level the player is on saved in the mainmanager
		gameLevel = MainManagerScript.Instance.CurrentLevel;

		// Remove rounds until we acquire the correct level to play
		int my_gameLevel = (gameLevel - 1) % 23;

		// If the playing continues deeper into the spacetime than all levels allows, keep setting the user back to create a cycle on the 3 last levels
		if (gameLevel > 23)
		{
			// Past level 23 the last three scripts repeat. For example, 24 maps to 20, 25 to 21,
			// 26 to 22 and 27 back to 20, continuing on from level 23 at index 22. CurrentLevel
			// must be at least 1, since 0 gives index -1.
			int rest = gameLevel % 3;

			// Set your level to be one of the last 3 levels
			my_gameLevel = 20 + rest;
		}

        // Use this badge level to get one of the 23 different levels
        currentLevelScript = myLevels[my_gameLevel];

		// Loop through spawn data of the new level

		for (int i = 0; i < currentLevelScript.enemyType.Length; i++)
        {

            // The arrays are parallel. enemyType sets the count, so timeToNextSpawn and Side must
            // be at least that long. estimatedLevelTime is the sum of all the gaps.
            EnemyHandlerScript.instance.timeToNextSpawnList.Add(currentLevelScript.timeToNextSpawn[i]);

            // This var is used to get an estimated time to the end of the level
            EnemyHandlerScript.instance.estimatedLevelTime += currentLevelScript.timeToNextSpawn[i];

            EnemyHandlerScript.instance.enemyIndexToSpawnList.Add(currentLevelScript.enemyType[i]);

            EnemyHandlerScript.instance.sideList.Add(currentLevelScript.Side[i]);

        }

        // Create enemies and spawn them
        EnemyHandlerScript.instance.CreateLevelEnemies();
    }
    


}
