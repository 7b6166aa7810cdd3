/*
 * Spawns an enemyPrefab as a child at the local origin one second after Awake, then again every 20
 * seconds, each time calling EngageBattle on the spawn's EnemyClassScript.
 */
using UnityEngine;

public class TestSpawnManager : MonoBehaviour 
{
	public static TestSpawnManager instance;
	public GameObject enemyPrefab;
	private EnemyClassScript enemy;

	// Use this for initialization
	private void Awake () 
	{
		instance = this;

		Invoke("SpawnEnemy",1);
	}

	private void PoolAmmunition()
	{
		EnemyAmmunitionManager.Instance.PoolBulletsAndMissles();
		Invoke("SpawnEnemy", 1f);
	}

	private void SpawnEnemy()
	{
		
		GameObject newEnemy = Instantiate(enemyPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		newEnemy.transform.parent = transform;
		newEnemy.transform.localPosition = Vector3.zero;
		newEnemy.transform.localScale = Vector3.one;
		// Each spawn overwrites enemy, so it refers only to the newest instance.
		enemy = newEnemy.GetComponent<EnemyClassScript>();
		enemy.EngageBattle();
		Invoke("SpawnEnemy", 20f);
	}
}
