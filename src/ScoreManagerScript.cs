/*
 * Counts kills and drops for the current level and across levels, and holds currency and
 * target-practice values, exposing itself through a static Instance set in Awake. While enabled it
 * listens to MainManagerScript.ChangeGameOverState, and on that event it marks the game over and
 * adds the level counts to the totals.
 */
using UnityEngine;

public class ScoreManagerScript : MonoBehaviour {

		private static ScoreManagerScript instance;

		public bool isGameover;

		//Level Scores
		public int currentenemiesKilled = 0;
		public int currentDropsCollected = 0;
		/// <summary>
		/// enemiesSpawned and dropsSpawned are zeroed for each level but, unlike kills and drops,
		/// are not added to any total.
		/// </summary>
		public int enemiesSpawned;
		public int dropsSpawned;
		public int highscore;

		public int enemiesKilledTotal = 0;
		public int dropsCollectedTotal = 0;
		int currency;
		int targetPractice;
		[SerializeField]
		float completion;
		float interest = 0.2f;

		public static ScoreManagerScript Instance
		{
				get{
						return instance;
				}
		}

		public int Currency 
		{
				get{
						return currency;
				}
				set{ 
						currency = value;
				}
		}

		public int TargetPractice 
		{
				get{
						return targetPractice;
				}
				set{ 
						targetPractice = value;
				}
		}

		public float Interest
		{
				get{ return interest; }
		}

		void Awake()
		{
				instance = this;
		}

		void OnEnable()
		{
				// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed
				// manager from receiving the event.
				MainManagerScript.ChangeGameOverState += HandleChangeGameOverState;
		}

		void OnDisable()
		{
				MainManagerScript.ChangeGameOverState -= HandleChangeGameOverState;
		}

		void HandleChangeGameOverState (bool isGameOver)
		{
				// The flag is set to true whatever the argument is.
				isGameover = true;
				SetScores();
		}

		/// <summary>
		/// Adds this level's kills and drops to the running totals before zeroing them.
		/// </summary>
		public void ResetLevelVariables()
		{
				enemiesKilledTotal += currentenemiesKilled;
				currentenemiesKilled = 0;
				enemiesSpawned = 0;
				dropsSpawned = 0;
				dropsCollectedTotal += currentDropsCollected;
				currentDropsCollected = 0;
		}

		void SetScores()
		{
				// The current level's kills and drops are added to the totals.
				enemiesKilledTotal += currentenemiesKilled;
				dropsCollectedTotal += currentDropsCollected;
		}


}
