using UnityEngine;
using System;
using System.Text;
using Steamworks;



/// <summary>
/// Singleton that owns the Steamworks lifetime. The first instance survives scene loads, and later
/// copies destroy themselves in Awake.
/// </summary>
class SteamManager : MonoBehaviour {


	/// <summary>
	/// If Steam did not launch the game under this app id, RestartAppIfNecessary returns true and
	/// this process quits.
	/// </summary>
	const uint steamAppId = 480;

	/// <summary>
	/// These names must match the stats defined for the app on Steam exactly, or the GetStat and
	/// SetStat calls for them return false.
	/// </summary>
	const string steamStatTakeOff= "TakeOffs";
	const string steamStatEnemiesKilled = "EnemiesKilled";
	const string steamStatBuoys = "BuoyScore";
	const string steamStatBombsUsed = "BombsUsed";
	const string steamStatCleanSheet = "CleanSheets";
	const string steamStatCoinsCollected = "CoinsCollected";

	private static SteamManager m_instance;
	private static SteamStatsAndAchievements m_StatsAndAchievements;

	private bool m_bInitialized = false;
	private SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

	[SerializeField]
	SteamLeaderboard leaderBoard;

	int userSteamID;
	public CSteamID mySteamID;

	[SerializeField]
	UILabel statsName, statsValue;


	// Made static to simplify SteamManager access.
	// If there is a NULL check anywhere then Unity's null 
	// check is used which checks if the object was destroyed. This works since 
	// Unity's fake null check overrides the == operator. Actual null checks 
	// done by accessing the variable directly will fail since a static variable 
	// on a DontDestroyOnLoad object does not survive a scene transition.
	public static SteamManager Instance { get { return m_instance; } }
	public static SteamStatsAndAchievements StatsAndAchievements {get{return m_StatsAndAchievements;}}

	public static bool Initialized { get { return m_instance.m_bInitialized; } }

	static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText) {
		Debug.LogWarning(pchDebugText);
	}

	//variables within the Game
	int takeoffs;
	int enemiesKilled;
	int buoyScore;
	int bombsUsed;
	int cleanSheet;
	int coinsCollected;



	public int UserSteamID {
		get { return userSteamID; }
		set { userSteamID = value;}
	}
	public int TakeOffs{
		get{return takeoffs;}
		set{ takeoffs = value;}
	}

	public int EnemiesKilled{
		get{return enemiesKilled;}
		set{enemiesKilled = value;}
	}
	public int BuoyScore{
		get{return buoyScore;}
		set{buoyScore = value;}
	}
	public int BombsUsed{
		get{return bombsUsed;}
		set{bombsUsed = value;}
	}

	public int CleanSheet{
		get{return cleanSheet;}
		set{cleanSheet = value;}
	}

	public int CoinsCollected{
		get{return coinsCollected;}
		set{coinsCollected = value;}
	}



	void Awake() {
		// Our first Awake is potentially this one, so it's up to
		// us to do NULL check work here.
		if (m_instance != null) {
			Destroy (gameObject);
			return;
		}
		// The instance is registered before Steam starts, so it stays reachable even when init
		// fails or the app quits for a restart.
		m_instance = this;
		DontDestroyOnLoad (gameObject);
	
		m_StatsAndAchievements = GetComponent<SteamStatsAndAchievements>();

		// Initialize SteamAPI, if this fails we bail out since we depend on Steam for lots of stuff.
		//  Common reasons:
		//      a) Steam client isn't loaded/running
		//      b) Wrong `steam_appid.txt`. You should have one in the same directory as your exe, if you don't it defaults to Spacewar (ie, Steam Dev tools appid) which is probably not what you want.
		//      c) your Steam account doesn't own a game license for the `steam_appid.txt` game
		// If you're running your game from the Unity editor then you can consider adding the command line argument `-debug_steamapi` which can provide further clues as to what's happening https://partner.steamgames.com/doc/sdk/api/debugging
		// Or you can debug/validate steam via their website https://partner.steamgames.com/dashboard -> APPNAME -> Steamworks Settings -> Debug/Validate (on the sidebar)

		try {
			// If Steam is not running or the game wasn't started through Steam, SteamAPI_RestartAppIfNecessary starts the 
			// Steam client and also launches this game again if the User owns it. This can act as a rudimentary form of DRM.

			// See the Valve documentation for more information: https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
			if (SteamAPI.RestartAppIfNecessary((AppId_t)steamAppId)) 
			{
				Application.Quit();
				return;
			}
		}
		catch (System.DllNotFoundException e) { // We catch this exception here, as it will be the first occurrence of it.
			Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);

			Application.Quit();
			return;
		}

		// Initializes the Steamworks API.
		// If this returns false then this indicates one of the following conditions:
		// [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
		// [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a [code-inline]steam_appid.txt[/code-inline] in your game directory next to the executable, with your app ID in it and nothing else. Steam will look for this file in the current working directory. If you are running your executable from a different directory you may need to relocate the [code-inline]steam_appid.txt[/code-inline] file.
		// [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration access level.
		// [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
		// [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
		// Valve's documentation for this is located here:
		// https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
		m_bInitialized = SteamAPI.Init();
		// On failure the object stays alive with m_bInitialized false, so OnEnable, Update and
		// OnDestroy skip their Steam calls.
		if (!m_bInitialized)
		{
			Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);

			return;
		}
	}

	/// <summary>
	/// Unity runs OnEnable after Awake, so on the first enable m_bInitialized already holds the
	/// init result.
	/// </summary>
	void OnEnable() {
		if (m_instance == null) {
			m_instance = this;
		}

		if (!m_bInitialized) {
			return;
		}

		// The delegate is kept in a field so it is not collected while Steam holds it. The null
		// check stops it being registered again on each re-enable.
		if (m_SteamAPIWarningMessageHook == null) {
			// Set up our callback to receive warning messages from Steam.
			// You must launch with "-debug_steamapi" in the launch args to receive warnings.
			m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
			SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
		}

		mySteamID = Steamworks.SteamUser.GetSteamID();
		UserSteamID = (int)mySteamID.m_SteamID;

		// Every enable reloads the counts from Steam, which replaces any local values not yet sent
		// with SetStat.
		GetStats ();
		

	}


	void OnDestroy() {
		if (!m_bInitialized) {
			return;
		}

		// Shutdown the Steamworks API
		SteamAPI.Shutdown();
	}

	void OnApplicationQuit () {
		if (!m_bInitialized) {
			return;
		}

		SteamAPI.Shutdown ();
		m_bInitialized = false;
	}

	void GetUserInfo()
	{
		CSteamID userSteamID = SteamUser.GetSteamID();

	}



	/// <summary>
	/// Writes one value per line in a fixed order: take-offs, kills, buoy score, bombs, clean
	/// sheets, coins.
	/// </summary>
	public void ShowStats()
	{
		statsValue.text = TakeOffs.ToString() + "\n" +
						  EnemiesKilled.ToString()+ "\n" +
						  BuoyScore.ToString()+ "\n" +
						  BombsUsed.ToString()+ "\n" +
						  CleanSheet.ToString()+ "\n" +
						  CoinsCollected.ToString();
	}

	/// <summary>
	/// Sends all six local counts to Steam, then redraws the label.
	/// </summary>
	public void UpdateAllSteamStats()
	{
		SetStat (steamStatTakeOff, TakeOffs);
		SetStat (steamStatEnemiesKilled, enemiesKilled);
		SetStat (steamStatBuoys, BuoyScore);
		SetStat (steamStatBombsUsed, BombsUsed);
		SetStat (steamStatCleanSheet, CleanSheet);
		SetStat (steamStatCoinsCollected, CoinsCollected);

		ShowStats ();
	}

	/// <summary>
	/// Only the take-off stat is sent to Steam. The label keeps its old text until ShowStats runs.
	/// </summary>
	public void AddTakeOff()
	{

		TakeOffs ++;
		SetStat (steamStatTakeOff, TakeOffs);
	}

	/// <summary>
	/// This sends the current count as it stands, so callers change EnemiesKilled before calling
	/// it.
	/// </summary>
	public void SetEnemiesKilledStats()
	{

		SetStat (steamStatEnemiesKilled, EnemiesKilled);
	}

	public void SetBuoyStats()
	{
		SetStat (steamStatBuoys, BuoyScore);

	}
	public void SetBombStats()
	{
		SetStat (steamStatBombsUsed, BombsUsed);
	}

	public void SetCleanSheetStats()
	{
		SetStat (steamStatCleanSheet, CleanSheet);
	}

	/// <summary>
	/// Copies all six values from Steam's per-user stats into the fields, then redraws the label.
	/// </summary>
	public void GetStats()
	{


		bool ret = SteamUserStats.GetStat (steamStatTakeOff, out  takeoffs);
		ret = SteamUserStats.GetStat (steamStatEnemiesKilled, out  enemiesKilled);
		ret = SteamUserStats.GetStat (steamStatBuoys, out  buoyScore);
		ret = SteamUserStats.GetStat (steamStatBombsUsed, out  bombsUsed);
		ret = SteamUserStats.GetStat (steamStatCleanSheet, out  cleanSheet);
		ret = SteamUserStats.GetStat (steamStatCoinsCollected, out  coinsCollected);

		ShowStats ();
	}

	void SetStat(string statsName, int statsValue)
	{

		bool ret = SteamUserStats.SetStat(statsName, statsValue);
		if (!ret)
			Debug.LogError("[Steamworks.NET] SetStat " + statsName + " failed.", this);
	}

	void ResetAllStats()
	{

		// Passing false resets the stats and leaves achievements unlocked.
		bool ret = SteamUserStats.ResetAllStats (false);
	}


	/// <summary>
	/// Steam callbacks only fire while RunCallbacks is called each frame.
	/// </summary>
	void Update() {
		if (!m_bInitialized) {
			return;
		}

		// Run Steam client callbacks
		SteamAPI.RunCallbacks();
	}
}
