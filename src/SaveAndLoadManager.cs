/*
 * Holds a static reference to the most recently awakened SaveAndLoadManager, exposed through
 * Instance.
 */
using UnityEngine;

public class SaveAndLoadManager : MonoBehaviour 
{

		static SaveAndLoadManager instance;

		public static SaveAndLoadManager Instance
		{
				get{
						return instance;
				}
		}

		void SaveData()
		{

		}

		void LoadData()
		{

		}

		void Awake()
		{
				instance = this;
		}




}
