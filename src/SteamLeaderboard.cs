/*
 * Keeps two Steam leaderboards, one read globally and one read for friends, and copies their
 * entries onto one shared set of on-screen label rows. Enabling the component registers Steam
 * call-result handlers and starts both leaderboard lookups. Each successful lookup allows uploads
 * and starts downloads. Each download handler rebuilds its own name, rank and score lists, and
 * redraws the labels only when its view is the active one. Three views share the labels: a window
 * around the player, the global top entries, and friends. The chosen view is saved in PlayerPrefs
 * under "activeLeaderboard", restored on enable, and uploading a score re-downloads the boards so
 * the rows refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Steamworks;

public class SteamLeaderboard : MonoBehaviour
{
    /// <summary>
    /// The three views that share the label rows. The enum's own numbers (Global 0, Local 1,
    /// Friends 2) are not the numbers saved to PlayerPrefs or passed to the menu, which use Local
    /// 0, Global 1, Friends 2, so never cast between them.
    /// </summary>
    public enum showLeaderboard
    {
        Global,
        Local,
        Friends
    };
    private LeaderboardEntry_t[] myLeaderBoardEntryArray = new LeaderboardEntry_t[10];
    private List<LeaderboardEntry_t> myLeaderBoardEntryList = new List<LeaderboardEntry_t>();

    /// <summary>
    /// Persona names of the global top entries, filled in parallel with scoreList and rankList so
    /// that index i in all three describes the same entry.
    /// </summary>
    public List<string> playerNameList = new List<string>();

    private List<int> scoreList = new List<int>();
    private List<int> rankList = new List<int>();

    /// <summary>
    /// Raw entries from the last around-the-player download; the three local lists below are
    /// rebuilt from them at matching indices.
    /// </summary>
    private List<LeaderboardEntry_t> myLocalLeaderBoardEntryList = new List<LeaderboardEntry_t>();

    private List<string> localPlayerNameList = new List<string>();

    private List<int> localScoreList = new List<int>();
    private List<int> localRankList = new List<int>();






    private LeaderboardEntry_t[] friendsLeaderBoardEntryArray = new LeaderboardEntry_t[10];
    private List<LeaderboardEntry_t> myFriendsLeaderBoardEntryList = new List<LeaderboardEntry_t>();

    private List<string> friendsPlayerNameList = new List<string>();

    private List<int> friendsScoreList = new List<int>();
    private List<int> friendsRankList = new List<int>();




    /// <summary>
    /// FindLeaderboard only looks up a board by this exact name, so a board with this name must
    /// already exist on Steam or the lookup reports it as not found.
    /// </summary>
    private const string leaderboardname = "GlobalLeaderboard";
    private const string friendsLeaderboardname = "FriendsLeaderboard";

    /// <summary>
    /// Set in Awake, so Instance is null until this component has woken, and the last instance to
    /// wake replaces any earlier one.
    /// </summary>
    private static SteamLeaderboard instance;
    /// <summary>
    /// Stays false until the global lookup reports a found board; while false, uploads to it return
    /// without calling Steam.
    /// </summary>
    private bool canUseLeaderboard = false;

    private int totalNumbersOfLeaderboardEntries;

    private int localTotalNumbersOfLeaderboardEntries;

    private int entries;
    private int scoreToPost;
    private int[] tempList1;
    private int[] tempList2;

    private SteamLeaderboard_t flygareLeaderboard;
    private LeaderboardFindResult_t result;
    private SteamAPICall_t steamHandler;
    private SteamLeaderboard_t steamLeaderboard;
    private SteamLeaderboardEntries_t steamLocalLeaderboard;
    private SteamLeaderboardEntries_t steamLeaderboardEntriesAroundPlayer;
    private SteamLeaderboardEntries_t steamLeaderboardEntriesALL;
    private CallResult<LeaderboardFindResult_t> leaderboardFindResult;
    private CallResult<LeaderboardScoresDownloaded_t> leaderboardScoresDownloadedAroundPlayer;
    private CallResult<LeaderboardScoresDownloaded_t> leaderboardScoresDownloadedALL;
    private CallResult<LeaderboardScoreUploaded_t> leaderboardScoreUploaded;

    /// <summary>
    /// The three label arrays are indexed in parallel, one row per index. Each Show method clears
    /// indices 0 to 4 without a null or length check, so each array needs at least five assigned
    /// elements.
    /// </summary>
    [SerializeField] private UILabel[] leaderboardNameLabel;
    [SerializeField] private UILabel[] leaderboardRankLabel;
    [SerializeField] private UILabel[] leaderboardScoreLabel;
    private bool canUseFriendsLeaderboard = false;

    private int friendsTotalNumbersOfLeaderboardEntries;

    private int friendsEntries;
    private int fiendsScoreToPost;
    private int[] friendsTempList1;
    private int[] friendsTempList2;

    private SteamLeaderboard_t flygareFriendsLeaderboard;
    private LeaderboardFindResult_t friendsResult;
    private SteamAPICall_t steamFriendsHandler;
    private SteamLeaderboard_t steamFriendsLeaderboard;
    private SteamLeaderboardEntries_t friendsSteamLeaderboardEntriesAroundPlayer;
    private SteamLeaderboardEntries_t friendsSteamLeaderboardEntriesALL;
    private CallResult<LeaderboardFindResult_t> friendsLeaderboardFindResult;
    private CallResult<LeaderboardScoresDownloaded_t> friendsLeaderboardScoresDownloadedAroundPlayer;
    private CallResult<LeaderboardScoresDownloaded_t> friendsLeaderboardScoresDownloadedALL;
    private CallResult<LeaderboardScoreUploaded_t> friendsLeaderboardScoreUploaded;

    /// <summary>
    /// Chooses which download handler may redraw the labels, and is written by each Show method, so
    /// the last view shown is the one later downloads refresh.
    /// </summary>
    public showLeaderboard activeLeaderboard;

    private int currrentGlobalRank;
    private string userName;
    private int highscore;

    /// <summary>
    /// Not read or written anywhere else in this class.
    /// </summary>
    public bool onLeaderboard = false;

    [SerializeField] private Color playerColor;
    [SerializeField] private Color normalColor;

    /// <summary>
    /// Row index of the last label row whose name matched UserName, or -1 until any row has
    /// matched. It is not reset when a later redraw finds no match.
    /// </summary>
    public int playerActiveRowInLeaderboard = -1;

    void Awake()
    {
        // Only stores the static reference; Steam calls wait for OnEnable.
        instance = this;
    }

    public static SteamLeaderboard Instance { get { return instance; } }

    #region LeaderboardENUM
    public bool CanUseLeaderboard
    {
        get
        {
            return this.canUseLeaderboard;
        }
    }
    #endregion

    #region friendsLeaderboardENUM
    public bool CanUseFriendsLeaderboard
    {
        get
        {
            return this.canUseFriendsLeaderboard;
        }
    }
    #endregion

    #region LocalENUMs
    /// <summary>
    /// Set from the player's own entry in the around-the-player download, together with Highscore
    /// and UserName.
    /// </summary>
    public int CurrentGlobalRank
    {
        get { return currrentGlobalRank; }
        set { currrentGlobalRank = value; }
    }
    public string UserName
    {
        get { return userName; }
        set { userName = value; }
    }
    public int Highscore
    {
        get { return highscore; }
        set { highscore = value; }
    }
    #endregion

    #region LeaderboardLogic
    public void OnEnable()
    {
        // The call-result handlers are created before the lookups start, so the lookup results
        // have handlers waiting for them. Each request type has its own CallResult, so the two
        // downloads started for the global board do not share one.
        leaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
        leaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
        leaderboardScoresDownloadedAroundPlayer = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloadedAroundPlayer);
        leaderboardScoresDownloadedALL = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloadedALL);

        // Starts the asynchronous global lookup. The Show and download methods can only work after
        // OnLeaderboardFindResult has stored the board handle.
        FindLeaderBoard();
        friendsLeaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnFriendsLeaderboardFindResult);
        friendsLeaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnFriendsLeaderboardScoreUploaded);
        friendsLeaderboardScoresDownloadedALL = CallResult<LeaderboardScoresDownloaded_t>.Create(OnFriendsLeaderboardScoresDownloadedAll);

        FindFriendsLeaderBoard();


        // Restores the saved view. The codes match those written by the Show methods: 0 becomes
        // Local, 1 Global, 2 Friends. Any other saved number leaves activeLeaderboard as it was,
        // and a missing key falls back to Global.
        if (PlayerPrefs.HasKey("activeLeaderboard"))
        {
            switch (PlayerPrefs.GetInt("activeLeaderboard"))
            {
                case 0:
                    activeLeaderboard = showLeaderboard.Local;
                    break;
                case 1:
                    activeLeaderboard = showLeaderboard.Global;
                    break;
                case 2:
                    activeLeaderboard = showLeaderboard.Friends;
                    break;
            }
        }
        else
        {
            activeLeaderboard = showLeaderboard.Global;
        }
    }

    /// <summary>
    /// Ignores bIOFailure and relies on m_bLeaderboardFound. If the board is not found, no handle
    /// is stored, uploads stay disabled and nothing is downloaded.
    /// </summary>
    private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        if (pCallback.m_bLeaderboardFound != 0)
        {
            //The leaderboard handle is stored in a member variable for use later.
            steamLeaderboard = pCallback.m_hSteamLeaderboard;
            canUseLeaderboard = true;
            // Both downloads go out against the same handle. Their results can arrive in either
            // order, and each handler redraws only if its own view is active.
            DownloadCompleteLeaderboard();
            DownloadLeaderboardScoresAroundPlayer();
        }
    }

    /// <summary>
    /// Same flow as the global lookup, but it starts only the friends download.
    /// </summary>
    private void OnFriendsLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        if (pCallback.m_bLeaderboardFound != 0)
        {
            //The leaderboard handle is stored in a member variable for use later.
            steamFriendsLeaderboard = pCallback.m_hSteamLeaderboard;
            canUseFriendsLeaderboard = true;
            DownLoadFriendsLeaderboard();
        }
    }

    void OnLeaderboardScoresDownloadedAroundPlayer(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        // A result with zero entries is ignored, so the lists and labels keep whatever they held
        // from an earlier download.
        if (pCallback.m_cEntryCount > 0)
        {
            steamLeaderboardEntriesAroundPlayer = pCallback.m_hSteamLeaderboardEntries;
            HandleDownloadedLeaderboardScoresAroundPlayer(pCallback);           
        }
    }

    void OnLeaderboardScoresDownloadedALL(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        if (pCallback.m_cEntryCount > 0)
        {
            steamLeaderboardEntriesALL = pCallback.m_hSteamLeaderboardEntries;
            HandleDownloadedLeaderboardScoresGlobal(pCallback);
        }
    }

    void OnFriendsLeaderboardScoresDownloadedAll(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        if (pCallback.m_cEntryCount > 0)
        {
            friendsSteamLeaderboardEntriesALL = pCallback.m_hSteamLeaderboardEntries;
            HandleFriendsDownloadedLeaderboardScores(pCallback);
        }
    }

    /// <summary>
    /// Does not check whether the upload succeeded. It simply re-reads both global views so the
    /// rows reflect the board after the upload.
    /// </summary>
    void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
    {
        DownloadCompleteLeaderboard();
        DownloadLeaderboardScoresAroundPlayer();
    }

    void OnFriendsLeaderboardScoreUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
    {
        DownLoadFriendsLeaderboard();
    }

    /// <summary>
    /// Redraws the labels for the current view and tells the menu which tab is active. It passes 2,
    /// 1 or 0, the same codes used in PlayerPrefs.
    /// </summary>
    public void GetActiveLeaderboard()
    {
        switch (activeLeaderboard)
        {
            case showLeaderboard.Friends:
                ShowFriendsLeaderboardStats();
                MainMenuScreenScript.Instance.SetActiveLeaderboard(2);
                break;
            case showLeaderboard.Global:
                MainMenuScreenScript.Instance.SetActiveLeaderboard(1);
                ShowLeaderboardGlobal();
                break;
            case showLeaderboard.Local:
                MainMenuScreenScript.Instance.SetActiveLeaderboard(0);
                ShowLeaderboardStatsAroundPlayer();
                break;
        }
    }
    #endregion

    #region LeaderboardDisplay
    public void ShowLeaderboardStatsAroundPlayer()
    {
        // Blanks the first five rows first, so rows beyond the new entry count do not keep names
        // from a previous view.
        for (int i = 0; i < 5; i++)
        {
            leaderboardNameLabel[i].text = string.Empty;
            leaderboardScoreLabel[i].text = string.Empty;
            leaderboardRankLabel[i].text = string.Empty;
        }

        // One row per downloaded entry. The around-the-player request spans two places above to
        // two below, so at most five rows arrive, and fewer near the top or bottom of the board.
        for (int i = 0; i < localPlayerNameList.Count; i++)
        {
            if (leaderboardScoreLabel[i] != null)
            {
                leaderboardScoreLabel[i].text = string.Empty;
                leaderboardScoreLabel[i].text = localScoreList[i].ToString();
                leaderboardScoreLabel[i].color = normalColor;
            }

            if (leaderboardRankLabel[i] != null)
            {
                leaderboardRankLabel[i].text = string.Empty;
                leaderboardRankLabel[i].text = localRankList[i].ToString();
                leaderboardRankLabel[i].color = normalColor;
            }

            if (leaderboardNameLabel[i] != null)
            {
                leaderboardNameLabel[i].text = string.Empty;
                leaderboardNameLabel[i].text = localPlayerNameList[i];
                leaderboardNameLabel[i].color = normalColor;
                // The player's row is found by comparing persona names, not Steam IDs, so another
                // entry with the same name would also be highlighted. The last match wins the
                // stored row index.
                if (localPlayerNameList[i] == UserName)
                {
                    playerActiveRowInLeaderboard = i;
                    leaderboardNameLabel[i].color = playerColor;
                    leaderboardScoreLabel[i].color = playerColor;
                    leaderboardRankLabel[i].color = playerColor;
                }

            }
        }

        // Saving the view here means the next enable, and later downloads, reopen this view.
        activeLeaderboard = showLeaderboard.Local;
        PlayerPrefs.SetInt("activeLeaderboard", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same drawing as the around-the-player view, but from the global top lists. It relies on
    /// UserName set by the around-the-player handler to highlight the player.
    /// </summary>
    public void ShowLeaderboardGlobal()
    {
        for (int i = 0; i < 5; i++)
        {
            leaderboardNameLabel[i].text = string.Empty;
            leaderboardScoreLabel[i].text = string.Empty;
            leaderboardRankLabel[i].text = string.Empty;
        }

        for (int i = 0; i < playerNameList.Count; i++)
        {
            if (leaderboardScoreLabel[i] != null)
            {
                leaderboardScoreLabel[i].text = string.Empty;
                leaderboardScoreLabel[i].text = scoreList[i].ToString();
                leaderboardScoreLabel[i].color = normalColor;
            }

            if (leaderboardRankLabel[i] != null)
            {
                leaderboardRankLabel[i].text = string.Empty;
                leaderboardRankLabel[i].text = rankList[i].ToString();
                leaderboardRankLabel[i].color = normalColor;
            }

            if (leaderboardNameLabel[i] != null)
            {
                leaderboardNameLabel[i].text = string.Empty;
                leaderboardNameLabel[i].text = playerNameList[i];
                leaderboardNameLabel[i].color = normalColor;
                if (playerNameList[i] == UserName)
                {
                    playerActiveRowInLeaderboard = i;
                    leaderboardNameLabel[i].color = playerColor;
                    leaderboardScoreLabel[i].color = playerColor;
                    leaderboardRankLabel[i].color = playerColor;

                }
            }


        }
        activeLeaderboard = showLeaderboard.Global;
        PlayerPrefs.SetInt("activeLeaderboard", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Draws the friends list. The rank shown is each friend's global rank, not their place among
    /// friends, so rows could read 12, 40, 87.
    /// </summary>
    public void ShowFriendsLeaderboardStats()
    {
        for (int i = 0; i < 5; i++)
        {
            leaderboardNameLabel[i].text = string.Empty;
            leaderboardScoreLabel[i].text = string.Empty;
            leaderboardRankLabel[i].text = string.Empty;
        }

        // More than four friends fills exactly the five rows: for example, seven friends show
        // entries 0 to 4. Four or fewer fill only as many rows as there are entries, such as rows
        // 0 to 2 for three friends.
        if (friendsPlayerNameList.Count > 4)
        {
            for (int i = 0; i < 5; i++)
            {
                if (leaderboardScoreLabel[i] != null)
                {
                    leaderboardScoreLabel[i].text = string.Empty;
                    leaderboardScoreLabel[i].text = friendsScoreList[i].ToString();
                    leaderboardScoreLabel[i].color = normalColor;
                }

                if (leaderboardRankLabel[i] != null)
                {
                    leaderboardRankLabel[i].text = string.Empty;
                    leaderboardRankLabel[i].text = friendsRankList[i].ToString();
                    leaderboardRankLabel[i].color = normalColor;
                }

                if (leaderboardNameLabel[i] != null)
                {
                    leaderboardNameLabel[i].text = string.Empty;
                    leaderboardNameLabel[i].text = friendsPlayerNameList[i];
                    leaderboardNameLabel[i].color = normalColor;
                    if (friendsPlayerNameList[i] == UserName)
                    {
                        playerActiveRowInLeaderboard = i;
                        leaderboardNameLabel[i].color = playerColor;
                        leaderboardScoreLabel[i].color = playerColor;
                        leaderboardRankLabel[i].color = playerColor;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < friendsPlayerNameList.Count; i++)
            {
                if (leaderboardRankLabel[i] != null)
                {
                    leaderboardRankLabel[i].text = string.Empty;
                    leaderboardRankLabel[i].text = friendsRankList[i].ToString();
                    leaderboardRankLabel[i].color = normalColor;
                }

                if (leaderboardScoreLabel[i] != null)
                {
                    leaderboardScoreLabel[i].text = string.Empty;
                    leaderboardScoreLabel[i].text = friendsScoreList[i].ToString();
                    leaderboardScoreLabel[i].color = normalColor;
                }

                if (leaderboardNameLabel[i] != null)
                {
                    leaderboardNameLabel[i].text = string.Empty;
                    leaderboardNameLabel[i].text = friendsPlayerNameList[i];
                    leaderboardNameLabel[i].color = normalColor;
                    if (friendsPlayerNameList[i] == UserName)
                    {
                        playerActiveRowInLeaderboard = i;
                        leaderboardNameLabel[i].color = playerColor;
                        leaderboardScoreLabel[i].color = playerColor;
                        leaderboardRankLabel[i].color = playerColor;
                    }
                }
            }
        }
        activeLeaderboard = showLeaderboard.Friends;
        PlayerPrefs.SetInt("activeLeaderboard", 2);
        PlayerPrefs.Save();
    }
    #endregion

    #region GetLeaderboard
    /// <summary>
    /// Looks for our custom leaderboard.
    /// </summary>
    private void FindLeaderBoard()
    {
        // Asynchronous: the handle only identifies the pending call, and the board handle itself
        // arrives later in OnLeaderboardFindResult.
        SteamAPICall_t handle = SteamUserStats.FindLeaderboard(leaderboardname);
        leaderboardFindResult.Set(handle);
    }

    private void FindFriendsLeaderBoard()
    {
        SteamAPICall_t handle = SteamUserStats.FindLeaderboard(friendsLeaderboardname);
        friendsLeaderboardFindResult.Set(handle);
    }


    /// <summary>
    /// Uses the leaderboard handle to query the top scores around the player.
    /// </summary>
    public void DownloadLeaderboardScoresAroundPlayer()
    {
        // Requests the entries from two ranks above the player to two below, up to five entries.
        // The player's own row is in there if the player has a score on this board.
        SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntries(
            steamLeaderboard,
            ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser,
            -2, // how many places above you you should get.
            2);

        leaderboardScoresDownloadedAroundPlayer.Set(handle);
    }

    public void DownloadCompleteLeaderboard()
    {
        // Requests the global entries in the range 0 to 5. The result goes to
        // OnLeaderboardScoresDownloadedALL and fills the global lists.
        SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntries(
            steamLeaderboard,
            ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal,
            0,
            5);

        leaderboardScoresDownloadedALL.Set(handle);
    }

    private void DownLoadFriendsLeaderboard()
    {
        // A friends request returns entries for the player's Steam friends on the friends board.
        // The friends handler shows at most five of them.
        SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntries(
            steamFriendsLeaderboard,
            ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends,
            0,
            5);

        friendsLeaderboardScoresDownloadedALL.Set(handle);
    }

    #endregion

    #region FillLeaderboard
    void HandleDownloadedLeaderboardScoresAroundPlayer(LeaderboardScoresDownloaded_t callbackIN)
    {
        // All four local lists are cleared before refilling, so they always hold exactly this
        // download's entries in Steam's order.
        localTotalNumbersOfLeaderboardEntries = callbackIN.m_cEntryCount;
        myLocalLeaderBoardEntryList.Clear();
        localPlayerNameList.Clear();
        localScoreList.Clear();
        localRankList.Clear();

        LeaderboardEntry_t myCachedLeaderBoardEntry = new LeaderboardEntry_t();
        for (int i = 0; i < localTotalNumbersOfLeaderboardEntries; i++)
        {
            // No detail values are requested: an empty array and a maximum of 0 mean only rank,
            // score and Steam ID are read for each entry.
            tempList1 = new int[0];
            SteamUserStats.GetDownloadedLeaderboardEntry(callbackIN.m_hSteamLeaderboardEntries, i, out myCachedLeaderBoardEntry, tempList1, 0);
            myLocalLeaderBoardEntryList.Add(myCachedLeaderBoardEntry);

            // The name is looked up through Steam's friends interface for every entry, including
            // players who are not friends.
            string username = SteamFriends.GetFriendPersonaName(myCachedLeaderBoardEntry.m_steamIDUser);

            // When this entry is the signed-in player, as given by SteamManager, its rank, score
            // and name become the player's stats. UserName from here is what every Show method
            // compares names against for highlighting.
            if (myCachedLeaderBoardEntry.m_steamIDUser.m_SteamID == SteamManager.Instance.mySteamID.m_SteamID)
            {
                CurrentGlobalRank = myCachedLeaderBoardEntry.m_nGlobalRank;
                Highscore = myCachedLeaderBoardEntry.m_nScore;
                UserName = username;
            }

            localPlayerNameList.Add(username);
            localRankList.Add(myCachedLeaderBoardEntry.m_nGlobalRank);
            localScoreList.Add(myCachedLeaderBoardEntry.m_nScore);
        }

        // The lists are always refreshed, but the labels and stats display only update when this
        // view is on screen. Otherwise the data waits until the view is shown.
        if(activeLeaderboard == showLeaderboard.Local)
        {
            ShowLeaderboardStatsAroundPlayer();
            SteamManager.Instance.ShowStats();
        }
    }

    void HandleDownloadedLeaderboardScoresGlobal(LeaderboardScoresDownloaded_t callbackIN)
    {
        totalNumbersOfLeaderboardEntries = callbackIN.m_cEntryCount;
        myLeaderBoardEntryList.Clear();
        playerNameList.Clear();
        scoreList.Clear();
        rankList.Clear();
        
        LeaderboardEntry_t myCachedLeaderBoardEntry = new LeaderboardEntry_t();
        for (int i = 0; i < totalNumbersOfLeaderboardEntries; i++)
        {
            tempList1 = new int[0];
            SteamUserStats.GetDownloadedLeaderboardEntry(callbackIN.m_hSteamLeaderboardEntries, i, out myCachedLeaderBoardEntry, tempList1, 0);
            myLeaderBoardEntryList.Add(myCachedLeaderBoardEntry);

            // Unlike the around-the-player handler, this one does not look for the player's own
            // entry, so it does not change CurrentGlobalRank, Highscore or UserName.
            string username = SteamFriends.GetFriendPersonaName(myCachedLeaderBoardEntry.m_steamIDUser);
            playerNameList.Add(username);
            rankList.Add(myCachedLeaderBoardEntry.m_nGlobalRank);
            scoreList.Add(myCachedLeaderBoardEntry.m_nScore);
        }

          if (activeLeaderboard == showLeaderboard.Global)
          {
              ShowLeaderboardGlobal();
              SteamManager.Instance.ShowStats();
          }
    }

    void HandleFriendsDownloadedLeaderboardScores(LeaderboardScoresDownloaded_t callbackIN)
    {
        friendsTotalNumbersOfLeaderboardEntries = callbackIN.m_cEntryCount;
        myFriendsLeaderBoardEntryList.Clear();
        friendsPlayerNameList.Clear();
        friendsScoreList.Clear();
        friendsRankList.Clear();
       
        LeaderboardEntry_t myCachedLeaderBoardEntry = new LeaderboardEntry_t();
        for (int i = 0; i < friendsTotalNumbersOfLeaderboardEntries; i++)
        {
            friendsTempList1 = new int[0];
            SteamUserStats.GetDownloadedLeaderboardEntry(callbackIN.m_hSteamLeaderboardEntries, i, out myCachedLeaderBoardEntry, friendsTempList1, 0);
            myFriendsLeaderBoardEntryList.Add(myCachedLeaderBoardEntry);

            string username = SteamFriends.GetFriendPersonaName(myCachedLeaderBoardEntry.m_steamIDUser);
            friendsPlayerNameList.Add(username);
            // Steam's global rank is stored even for the friends board, which is why
            // ShowFriendsLeaderboardStats displays global ranks.
            friendsRankList.Add(myCachedLeaderBoardEntry.m_nGlobalRank);
            friendsScoreList.Add(myCachedLeaderBoardEntry.m_nScore);
        }

        if (activeLeaderboard == showLeaderboard.Friends)
        {
            ShowFriendsLeaderboardStats();
            SteamManager.Instance.ShowStats();
        }
    }
    #endregion


    #region UploadScore
    //Call this whenever the score is updated
    public void UploadScore()
    {
        // The same value, the score manager's Currency, goes to both boards. Each upload is
        // skipped on its own if that board was not found.
        UploadScoreToLeaderboard(ScoreManagerScript.Instance.Currency);
        UploadScoreToFriendsLeaderboard(ScoreManagerScript.Instance.Currency);
    }

    void UploadScoreToLeaderboard(int score)
    {
        if (!canUseLeaderboard)
        {
            return;
        }

        // KeepBest makes Steam keep the player's better score, so uploading a lower value does not
        // replace an earlier higher one. No detail values are attached.
        SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(
            steamLeaderboard,
            ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest,
            score,
            null,
            0);
        leaderboardScoreUploaded.Set(handle);
    }

    void UploadScoreToFriendsLeaderboard(int score)
    {
        if (!canUseFriendsLeaderboard)
        {
            return;
        }

        SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(
            steamFriendsLeaderboard,
            ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest,
            score,
            null,
            0);
        friendsLeaderboardScoreUploaded.Set(handle);
    }
    #endregion

    #region Achivements
    // Resets a single achievement the player has (NOT GLOBALLY!)
    void ResetAchivement()
    {
        // Returns false when Steam could not clear the achievement; the failure is only logged.
        bool ret = SteamUserStats.ClearAchievement("OffTheGround");
        if (!ret)
        {
            // Something went wrong...
            Debug.Log("Handle it!");
        }
    }

    void CheckAchivement()
    {
        bool hasIt;
        // The call's return value is ignored, so only the out value decides whether the message is
        // logged.
        SteamUserStats.GetAchievement("OffTheGround", out hasIt);
        if (!hasIt)
        {
            Debug.Log("Nope, hang in there soldier!");
        }
    }

    void SetAchivement()
    {
        // Sets a single achievement the player has (NOT GLOBALLY!)
        bool ret = SteamUserStats.SetAchievement("OffTheGround");
        if (!ret)
        {
            // Something went wrong...
            Debug.Log("Handle it!");
        }
    }
    #endregion
}
