// Stand-in for Steamworks.NET (the Steam client API): SteamAPI, SteamClient, SteamUser,
// SteamFriends and SteamUserStats, answering as a running Steam client with one signed-in user.
// The data they read and write lives in SteamStore.
using System;

namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>Steam launched this app, so no restart is needed.</summary>
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
        {
            return false;
        }

        public static bool Init()
        {
            SteamStore.EnsureLoaded();
            return true;
        }

        /// <summary>Delivers the results of the calls made before this call to their CallResults.</summary>
        public static void RunCallbacks()
        {
            SteamStore.RunPending();
        }

        /// <summary>May be called more than once. Calls still pending are dropped.</summary>
        public static void Shutdown()
        {
            SteamStore.DropPending();
        }
    }

    public static class SteamClient
    {
        /// <summary>Steam sends warnings only when started with -debug_steamapi, so the hook is kept and never called.</summary>
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
            SteamStore.WarningHook = pFunction;
        }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            SteamStore.EnsureLoaded();
            return new CSteamID(SteamStore.UserId);
        }
    }

    public static class SteamFriends
    {
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            return SteamStore.PersonaName(steamIDFriend.m_SteamID);
        }
    }

    public static class SteamUserStats
    {
        public static bool GetStat(string pchName, out int pData)
        {
            return SteamStore.GetStat(pchName, out pData);
        }

        public static bool SetStat(string pchName, int nData)
        {
            return SteamStore.SetStat(pchName, nData);
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            return SteamStore.ResetAllStats(bAchievementsToo);
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            return SteamStore.GetAchievement(pchName, out pbAchieved);
        }

        public static bool SetAchievement(string pchName)
        {
            return SteamStore.SetAchievement(pchName, true);
        }

        public static bool ClearAchievement(string pchName)
        {
            return SteamStore.SetAchievement(pchName, false);
        }

        /// <summary>Finds the board by name, creating it if there is none. Result: LeaderboardFindResult_t.</summary>
        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            LeaderboardFindResult_t result = new LeaderboardFindResult_t();
            result.m_hSteamLeaderboard = new SteamLeaderboard_t(SteamStore.FindOrCreateBoard(pchLeaderboardName));
            result.m_bLeaderboardFound = 1;
            return SteamStore.Queue(result);
        }

        /// <summary>KeepBest replaces the user's row only with a higher score. Result: LeaderboardScoreUploaded_t.</summary>
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            SteamStore.Upload(hSteamLeaderboard.m_SteamLeaderboard, nScore, eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest);
            return SteamStore.Queue(new LeaderboardScoreUploaded_t());
        }

        /// <summary>
        /// Global: ranks nRangeStart..nRangeEnd (from 1). GlobalAroundUser: offsets around the
        /// user's row. Friends: the user's row alone (no friends). Result: LeaderboardScoresDownloaded_t.
        /// </summary>
        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
        {
            int count;
            ulong entries = SteamStore.Download(hSteamLeaderboard.m_SteamLeaderboard, eLeaderboardDataRequest, nRangeStart, nRangeEnd, out count);
            LeaderboardScoresDownloaded_t result = new LeaderboardScoresDownloaded_t();
            result.m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t(entries);
            result.m_cEntryCount = count;
            return SteamStore.Queue(result);
        }

        /// <summary>Reads row index of a download. No details are kept, so pDetails is left as it is.</summary>
        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            return SteamStore.GetDownloadedEntry(hSteamLeaderboardEntries.m_SteamLeaderboardEntries, index, out pLeaderboardEntry);
        }
    }
}
