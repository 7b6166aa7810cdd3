/*
 * Keeps pools of ready-made particle objects under this manager, with one list for each effect
 * kind, so effects can be shown without creating objects during play. PoolParticles fills the
 * pools once from the prefab arrays set in the inspector. The Get methods take an object out of a
 * list, place it at the requested point and start it, and the Return methods put it back in its
 * list. An object counts as free only while it sits in a list, and the Contains check on return
 * keeps it from being listed twice in the same list. When an explosion-type list runs low, the Get
 * call adds new objects instead of showing one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pooled ParticleScript objects are tagged with one of these kinds, and ReturnParticle uses the
/// kind it is given to choose the list an object goes back to.
/// </summary>
public enum ParticleType
{
    SmallExplosion,
    LargeExplosion,
    Smoke,
    Pow,
    Spark,
    ScrapType2,
    ScrapType6
}

public class ParticleManager : MonoBehaviour 
{

		/// <summary>
		/// Set in Awake and read through Instance, so Instance is null until this component has
		/// awakened, and the last one to wake replaces any earlier one.
		/// </summary>
		private static ParticleManager instance;
		[SerializeField]
		private GameObject[] smallExplosionPrefabs;
		[SerializeField]
		private GameObject[] largeExplosionPrefabs;
		[SerializeField]
		private GameObject[] powExplosionPrefabs;
		[SerializeField]
		private GameObject[] smokeParticlePrefabs;
		[SerializeField]
		private GameObject[] sparkParticlePrefabs;
		[SerializeField]
		private GameObject[] scrapParticlePrefabs;
		/// <summary>
		/// These single prefabs back the two named scrap kinds that GetScrapParticle(Vector3,
		/// string) hands out.
		/// </summary>
		[SerializeField]
		private GameObject scrapParticleType2;
		[SerializeField]
		private GameObject scrapParticleType6;

		/// <summary>
		/// Reused scratch references that hold the component most recently looked up, and each
		/// method that reads one has written it earlier in the same call.
		/// </summary>
		private ParticleScript tempParticle;
		private ParticleScript tempParticleOut;
		private ScrapParticle tempScrapParticle;
		private ScrapParticle tempTypeScrap;

		/// <summary>
		/// Each list holds the free objects of one kind: an object is in its list while idle and
		/// out of it while playing.
		/// </summary>
		List<GameObject> smallExplosionParticleList = new List<GameObject>();
		List<GameObject> largeExplosionParticlList = new List<GameObject>();
		List<GameObject> powExplosionParticleList = new List<GameObject>();
		List<GameObject> smokeParticleList = new List<GameObject>();
		List<GameObject> sparkParticleList = new List<GameObject>();
		List<GameObject> scrapParicleList = new List<GameObject>();
		List<GameObject> scrapType2List = new List<GameObject>();
		List<GameObject> scrapType6List = new List<GameObject>();

		/// <summary>
		/// These mirror the sizes of four pools, are refreshed at the end of each ReturnParticle
		/// call, and are serialized so they show in the inspector.
		/// </summary>
		[SerializeField]
		int small;
		[SerializeField]
		int large;
		[SerializeField]
		int pow;
		[SerializeField]
		int spark;

		public static ParticleManager Instance
		{
				get{
						return instance;
				}
		}

		void Awake()
		{
				instance = this;
		}

		/// <summary>
		/// Must run before any Get call, or the lists are empty: explosion kinds then only grow on
		/// the first call, and scrap calls do nothing. Each loop clones every prefab a fixed number
		/// of times, for example 2 smoke prefabs times 8 gives 16 smoke objects, and 3 large
		/// prefabs times 2 gives 6. Calling it again adds another full set to each list.
		/// </summary>
		public void PoolParticles()
		{

				for( int i = 0; i < smallExplosionPrefabs.Length; i++ )
				{
						for( int j = 0; j < 1; j++ )
						{
								GameObject part = GameObject.Instantiate( smallExplosionPrefabs[i], Vector3.zero, Quaternion.identity ) as GameObject;
								// Setting the parent keeps the clone's world position, so
								// localPosition is zeroed afterwards to put it on the manager
								// itself.
								part.transform.parent = transform;
								part.transform.localPosition = Vector3.zero;
								// Effect objects get a uniform local scale of 0.004, and
								// GetExplosionParticle sets the same value again each time an
								// object is fetched.
								part.transform.localScale = Vector3.one * 0.004f;
								tempParticle = part.GetComponent<ParticleScript>();
								tempParticle.myParticleType = ParticleType.SmallExplosion;
								smallExplosionParticleList.Add(part);
						}
				}

				for( int i = 0; i < largeExplosionPrefabs.Length; i++ )
				{
						for( int j = 0; j < 2; j++ )
						{

								GameObject part = GameObject.Instantiate( largeExplosionPrefabs[i], Vector3.zero, Quaternion.identity ) as GameObject;
								part.transform.parent = transform;
								part.transform.localPosition = Vector3.zero;
								part.transform.localScale = Vector3.one * 0.004f;
								// Large, pow and spark clones get a random z rotation between 1
								// and 358 degrees, while small and smoke clones stay at identity
								// rotation.
								part.transform.rotation = Quaternion.Euler(0, 0, Random.Range(1f, 358f));
								tempParticle = part.GetComponent<ParticleScript>();
								tempParticle.myParticleType = ParticleType.LargeExplosion;
								largeExplosionParticlList.Add(part);
						}
				}


				for( int i = 0; i < powExplosionPrefabs.Length; i++ )
				{
						for( int j = 0; j < 1; j++ )
						{
								GameObject part = GameObject.Instantiate( powExplosionPrefabs[i], Vector3.zero, Quaternion.identity ) as GameObject;
								part.transform.parent = transform;
								part.transform.localPosition = Vector3.zero;
								part.transform.localScale = Vector3.one * 0.004f;
								part.transform.rotation = Quaternion.Euler(0, 0, Random.Range(1f, 358f));
								tempParticle = part.GetComponent<ParticleScript>();
								tempParticle.myParticleType = ParticleType.Pow;
								powExplosionParticleList.Add(part);
						}
				}


				for( int i = 0; i < smokeParticlePrefabs.Length; i++ )
				{
						for( int j = 0; j < 8; j++ )
						{
								GameObject part = GameObject.Instantiate( smokeParticlePrefabs[i], Vector3.zero, Quaternion.identity ) as GameObject;
								part.transform.parent = transform;
								part.transform.localPosition = Vector3.zero;
								part.transform.localScale = Vector3.one * 0.004f;
								tempParticle = part.GetComponent<ParticleScript>();
								tempParticle.myParticleType = ParticleType.Smoke;
								smokeParticleList.Add(part);
						}
				}

				for( int i = 0; i < sparkParticlePrefabs.Length; i++ )
				{
						for( int j = 0; j < 5; j++ )
						{
								GameObject part = GameObject.Instantiate( sparkParticlePrefabs[i], Vector3.zero, Quaternion.identity ) as GameObject;
								part.transform.parent = transform;
								part.transform.localPosition = Vector3.zero;
								part.transform.localScale = Vector3.one * 0.004f;
								part.transform.rotation = Quaternion.Euler(0, 0, Random.Range(1f, 358f));
								tempParticle = part.GetComponent<ParticleScript>();
								tempParticle.myParticleType = ParticleType.Spark;
								sparkParticleList.Add(part);
						}
				}


				for( int i = 0; i < scrapParticlePrefabs.Length; i++ )
				{
						for(int j = 0; j < 3; j++)
						{
								GameObject part = GameObject.Instantiate( scrapParticlePrefabs[i], Vector3.zero, Quaternion.identity ) as GameObject;
								part.transform.parent = transform;
								part.transform.localPosition = Vector3.zero;
								// Scrap clones keep unit scale and are not tagged with a
								// ParticleType here.
								part.transform.localScale = Vector3.one;
								scrapParicleList.Add(part);
						}
				}

				// Three clones are made of each single scrap prefab, and PoolMoreParticles has no
				// case that adds more of them.
				for( int i = 0; i < 3; i++ )
				{
						GameObject part = GameObject.Instantiate( scrapParticleType2, Vector3.zero, Quaternion.identity ) as GameObject;
						part.transform.parent = transform;
						part.transform.localPosition = Vector3.zero;
						part.transform.localScale = Vector3.one;
						scrapType2List.Add(part);
				}

				for( int i = 0; i < 3; i++ )
				{
						GameObject part = GameObject.Instantiate( scrapParticleType6, Vector3.zero, Quaternion.identity ) as GameObject;
						part.transform.parent = transform;
						part.transform.localPosition = Vector3.zero;
						part.transform.localScale = Vector3.one;
						scrapType6List.Add(part);
				}
		}

		/// <summary>
		/// Sends a top-up request to the helper for that kind; the two scrap kinds match no case,
		/// so they add nothing.
		/// </summary>
		void PoolMoreParticles( ParticleType type, int ammount )
		{

				switch( type )
				{
				case ParticleType.SmallExplosion:
						PoolSmallExplosions( ammount );
						break;
				case ParticleType.LargeExplosion:
						PoolLargeExplosions( ammount );
						break;
				case ParticleType.Smoke:
						PoolSmokeParticles( ammount );
						break;
				case ParticleType.Pow:
						PoolPowParticles( ammount );
						break;
				case ParticleType.Spark:
						PoolSparkParticles( ammount );
						break;
				}

		}

		/// <summary>
		/// Adds antal new clones, cycling through the prefab array, which must not be empty because
		/// i % Length throws for a zero length. New clones are created at world (5000, 5000, 5000),
		/// and setting the parent keeps that world position, so unlike PoolParticles they do not
		/// start on the manager.
		/// </summary>
		void PoolSmallExplosions( int antal )
		{
				for( int i = 0; i < antal; i++ )
				{
						// Picks prefabs in turn. With 3 prefabs, i = 0,1,2,3 picks 0,1,2,0.
						int prefabIndex = i % smallExplosionPrefabs.Length;
						GameObject part = GameObject.Instantiate( smallExplosionPrefabs[prefabIndex], Vector3.one * 5000, Quaternion.identity ) as GameObject;
						part.transform.parent = transform;
						part.transform.localScale = Vector3.one * 0.004f;
						tempParticle = part.GetComponent<ParticleScript>();
						tempParticle.myParticleType = ParticleType.SmallExplosion;
						smallExplosionParticleList.Add(part);
				}
		}

		/// <summary>
		/// Unlike the first fill, these large clones get no random z rotation; the pow and spark
		/// helpers below do the same.
		/// </summary>
		void PoolLargeExplosions( int antal )
		{
				for( int i = 0; i < antal; i++ )
				{

						int prefabIndex = i % largeExplosionPrefabs.Length;
						GameObject part = GameObject.Instantiate( largeExplosionPrefabs[prefabIndex], Vector3.one * 5000, Quaternion.identity ) as GameObject;
						part.transform.parent = transform;
						part.transform.localScale = Vector3.one * 0.004f;
						tempParticle = part.GetComponent<ParticleScript>();
						tempParticle.myParticleType = ParticleType.LargeExplosion;
						largeExplosionParticlList.Add(part);
				}
		}

		void PoolPowParticles( int antal )
		{
				for( int i = 0; i < antal; i++ )
				{
						int prefabIndex = i % powExplosionPrefabs.Length;
						GameObject part = GameObject.Instantiate( powExplosionPrefabs[prefabIndex], Vector3.one * 5000, Quaternion.identity ) as GameObject;
						part.transform.parent = transform;
						part.transform.localScale = Vector3.one * 0.004f;
						tempParticle = part.GetComponent<ParticleScript>();
						tempParticle.myParticleType = ParticleType.Pow;
						powExplosionParticleList.Add(part);
				}
		}

		void PoolSmokeParticles( int antal )
		{
				for( int i = 0; i < antal; i++ )
				{
						int prefabIndex = i % smokeParticlePrefabs.Length;
						GameObject part = GameObject.Instantiate( smokeParticlePrefabs[prefabIndex], Vector3.one * 5000, Quaternion.identity ) as GameObject;
						part.transform.parent = transform;
						part.transform.localScale = Vector3.one * 0.004f;
						tempParticle = part.GetComponent<ParticleScript>();
						tempParticle.myParticleType = ParticleType.Smoke;
						smokeParticleList.Add(part);
				}
		}

		void PoolSparkParticles( int antal )
		{
				for( int i = 0; i < antal; i++ )
				{
						int prefabIndex = i % sparkParticlePrefabs.Length;
						GameObject part = GameObject.Instantiate( sparkParticlePrefabs[prefabIndex], Vector3.one * 5000, Quaternion.identity ) as GameObject;
						part.transform.parent = transform;
						part.transform.localScale = Vector3.one * 0.004f;
						tempParticle = part.GetComponent<ParticleScript>();
						tempParticle.myParticleType = ParticleType.Spark;
						sparkParticleList.Add(part);
				}
		}

		/// <summary>
		/// Shows one pooled effect of the given kind at positionIn, or grows that pool instead. A
		/// random free object is chosen, moved to the point, its scale reset, and removed from the
		/// list before PlayAnimation, so it cannot be handed out again while it plays. Kinds other
		/// than the five explosion-type ones match no branch and do nothing.
		/// </summary>
		public void GetExplosionParticle( ParticleType particleType, Vector3 positionIn, bool useSpeed )
		{
				if( particleType == ParticleType.SmallExplosion )
				{
						// At least two free objects are needed. With one or none, two clones are
						// added and nothing is shown on this call; for example, a list of 1 grows
						// to 3, and the next call plays one.
						if( smallExplosionParticleList.Count > 1 )
						{
								int randomInt = Random.Range(0, smallExplosionParticleList.Count);
								smallExplosionParticleList[randomInt].transform.position = positionIn;
								Vector3 temp = smallExplosionParticleList[randomInt].transform.position;
								// The object ends 0.1 lower on z than the requested point, for
								// example z = 0 becomes -0.1.
								temp.z -= 0.1f;
								smallExplosionParticleList[randomInt].transform.position = temp;
								smallExplosionParticleList[randomInt].transform.localScale = Vector3.one * 0.004f;
								// The component is fetched before RemoveAt because, after removal,
								// randomInt would point at a different object or past the end of
								// the list.
								tempParticleOut = smallExplosionParticleList[randomInt].GetComponent<ParticleScript>();
								smallExplosionParticleList.RemoveAt(randomInt);
								tempParticleOut.PlayAnimation(useSpeed);
						}else{
								PoolMoreParticles( ParticleType.SmallExplosion, 2);
						}
				}

				if( particleType == ParticleType.LargeExplosion )
				{
						if( largeExplosionParticlList.Count > 1 )
						{
								int randomInt = Random.Range(0, largeExplosionParticlList.Count);
								largeExplosionParticlList[randomInt].transform.position = positionIn;
								Vector3 temp = largeExplosionParticlList[randomInt].transform.position;
								temp.z -= 0.1f;
								largeExplosionParticlList[randomInt].transform.position = temp;
								largeExplosionParticlList[randomInt].transform.localScale = Vector3.one * 0.004f;
								tempParticleOut = largeExplosionParticlList[randomInt].GetComponent<ParticleScript>();
								largeExplosionParticlList.RemoveAt(randomInt);
								tempParticleOut.PlayAnimation(useSpeed);
						}else{
								PoolMoreParticles( ParticleType.LargeExplosion, 2);
						}
				}

				if( particleType == ParticleType.Pow )
				{
						if( powExplosionParticleList.Count > 1 )
						{
								int randomInt = Random.Range(0, powExplosionParticleList.Count);
								powExplosionParticleList[randomInt].transform.position = positionIn;
								Vector3 temp = powExplosionParticleList[randomInt].transform.position;
								temp.z -= 0.1f;
								powExplosionParticleList[randomInt].transform.position = temp;
								powExplosionParticleList[randomInt].transform.localScale = Vector3.one * 0.004f;
								tempParticleOut = powExplosionParticleList[randomInt].GetComponent<ParticleScript>();
								powExplosionParticleList.RemoveAt(randomInt);
								tempParticleOut.PlayAnimation(useSpeed);
						}else{
								PoolMoreParticles( ParticleType.Pow, 2);
						}
				}

				if( particleType == ParticleType.Smoke )
				{
						if( smokeParticleList.Count > 1 )
						{
								int randomInt = Random.Range(0, smokeParticleList.Count);
								smokeParticleList[randomInt].transform.position = positionIn;
								Vector3 temp = smokeParticleList[randomInt].transform.position;
								temp.z -= 0.1f;
								smokeParticleList[randomInt].transform.position = temp;
								smokeParticleList[randomInt].transform.localScale = Vector3.one * 0.004f;
								tempParticleOut = smokeParticleList[randomInt].GetComponent<ParticleScript>();
								smokeParticleList.RemoveAt(randomInt);
								tempParticleOut.PlayAnimation(useSpeed);
						}else{
								PoolMoreParticles( ParticleType.Smoke, 2);
						}
				}

				if( particleType == ParticleType.Spark )
				{
						// Sparks use a higher threshold and a larger refill: with 2 or fewer free,
						// five clones are added, so a list of 2 becomes 7.
						if( sparkParticleList.Count > 2 )
						{
								int randomInt = Random.Range(0, sparkParticleList.Count);
								sparkParticleList[randomInt].transform.position = positionIn;
								Vector3 temp = sparkParticleList[randomInt].transform.position;
								temp.z -= 0.1f;
								sparkParticleList[randomInt].transform.position = temp;
								sparkParticleList[randomInt].transform.localScale = Vector3.one * 0.004f;
								tempParticleOut = sparkParticleList[randomInt].GetComponent<ParticleScript>();
								sparkParticleList.RemoveAt(randomInt);
								tempParticleOut.PlayAnimation(useSpeed);
						}else{
								PoolMoreParticles( ParticleType.Spark, 5);
						}
				}
		}

		public void GetMissileExplosion( Vector3 positionIn )
		{

		}
		/// <summary>
		/// Emits a random generic scrap object at positionIn. With two or fewer free, nothing
		/// happens and no clones are added. Emit is called on the component that was fetched before
		/// RemoveAt.
		/// </summary>
		public void GetScrapParticle( Vector3 positionIn )
		{
				if( scrapParicleList.Count > 2 )
				{
						int randomInt = Random.Range(0, scrapParicleList.Count);
						scrapParicleList[randomInt].transform.position = positionIn;
						Vector3 temp = scrapParicleList[randomInt].transform.position;
						temp.z -= 0.1f;
						scrapParicleList[randomInt].transform.position = temp;
						scrapParicleList[randomInt].transform.localScale = Vector3.one;
						tempScrapParticle = scrapParicleList[randomInt].GetComponent<ScrapParticle>();
						tempScrapParticle.Emit();
						scrapParicleList.RemoveAt(randomInt);
				}
		}

		/// <summary>
		/// Emits the first free Type2 or Type6 scrap object chosen by exact string match; any other
		/// string, or an empty list, does nothing. Returns append to the end of the list, so taking
		/// index 0 hands out the object that has been idle the longest.
		/// </summary>
		public void GetScrapParticle( Vector3 positionIn, string typeIN )
		{
				//scrap particle

				if( typeIN == "Type2" && scrapType2List.Count > 0 )
				{
						scrapType2List[0].transform.position = positionIn;
						Vector3 temp = scrapType2List[0].transform.position;
						temp.z -= 0.1f;
						scrapType2List[0].transform.position = temp;
						scrapType2List[0].transform.localScale = Vector3.one;
						tempScrapParticle = scrapType2List[0].GetComponent<ScrapParticle>();
						tempScrapParticle.Emit();
						scrapType2List.RemoveAt(0);
				}
				if( typeIN == "Type6" && scrapType6List.Count > 0 )
				{
						scrapType6List[0].transform.position = positionIn;
						Vector3 temp = scrapType6List[0].transform.position;
						temp.z -= 0.1f;
						scrapType6List[0].transform.position = temp;
						scrapType6List[0].transform.localScale = Vector3.one;
						tempScrapParticle = scrapType6List[0].GetComponent<ScrapParticle>();
						tempScrapParticle.Emit();
						scrapType6List.RemoveAt(0);
				}
		}

		/// <summary>
		/// Puts a finished object back in the list for myType and resets its local position to
		/// zero. The Contains check means an object returned twice is still listed once, and
		/// ScrapType2 and ScrapType6 reach the same lists as the dedicated scrap return methods.
		/// </summary>
		public void ReturnParticle( GameObject prefab, ParticleType myType )
		{
				switch( myType )
				{
				case ParticleType.SmallExplosion:
						prefab.transform.localPosition = Vector3.zero;
						if( !smallExplosionParticleList.Contains(prefab) )
						{
								smallExplosionParticleList.Add(prefab);
						}
						break;
				case ParticleType.LargeExplosion:
						prefab.transform.localPosition = Vector3.zero;
						if( !largeExplosionParticlList.Contains(prefab) )
						{
								largeExplosionParticlList.Add(prefab);
						}
						break;
				case ParticleType.Smoke:
						prefab.transform.localPosition = Vector3.zero;
						if( !smokeParticleList.Contains(prefab) )
						{
								smokeParticleList.Add(prefab);
						}
						break;
				case ParticleType.Pow:
						prefab.transform.localPosition = Vector3.zero;
						if( !powExplosionParticleList.Contains(prefab) )
						{
								powExplosionParticleList.Add(prefab);
						}
						break;
				case ParticleType.Spark:
						prefab.transform.localPosition = Vector3.zero;
						if( !sparkParticleList.Contains(prefab) )
						{
								sparkParticleList.Add(prefab);
						}
						break;
				case ParticleType.ScrapType2:
						prefab.transform.localPosition = Vector3.zero;
						if( !scrapType2List.Contains(prefab) )
						{
								Debug.Log("3");
								scrapType2List.Add(prefab);
						}
						break;
				case ParticleType.ScrapType6:
						prefab.transform.localPosition = Vector3.zero;
						if( !scrapType6List.Contains(prefab) )
						{
								Debug.Log("4");
								scrapType6List.Add(prefab);
						}
						break;
				}
				// These counters refresh only here, so after a Get call they show stale sizes
				// until the next return.
				small = smallExplosionParticleList.Count;
				large = largeExplosionParticlList.Count;
				pow = powExplosionParticleList.Count;
				spark = sparkParticleList.Count;
		}

		/// <summary>
		/// The generic scrap counterpart of ReturnParticle, with the same position reset and
		/// duplicate check.
		/// </summary>
		public void ReturnScrapParticle( GameObject prefab )
		{
				prefab.transform.localPosition = Vector3.zero;
				if( !scrapParicleList.Contains(prefab) )
				{
						scrapParicleList.Add(prefab);
				}
		}

		/// <summary>
		/// Reaches the same list as ReturnParticle with ScrapType2, with the same reset and
		/// duplicate check.
		/// </summary>
		public void ReturnType2ScrapPrefab( GameObject prefab )
		{
				prefab.transform.localPosition = Vector3.zero;
				if( !scrapType2List.Contains(prefab) )
				{
						scrapType2List.Add(prefab);
				}
		}

		/// <summary>
		/// Reaches the same list as ReturnParticle with ScrapType6, with the same reset and
		/// duplicate check.
		/// </summary>
		public void ReturnType6ScrapPrefab( GameObject prefab )
		{
				prefab.transform.localPosition = Vector3.zero;
				if( !scrapType6List.Contains(prefab) )
				{
						scrapType6List.Add(prefab);
				}
		}

}
