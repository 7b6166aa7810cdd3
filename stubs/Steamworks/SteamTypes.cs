// Stand-in for Steamworks.NET (the Steam client API): the handle structs, enums, result structs,
// the warning hook delegate and CallResult<T> that the game's Steam scripts use.
using System;
using System.Text;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }

        public static explicit operator AppId_t(uint value)
        {
            return new AppId_t(value);
        }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }
    }

    /// <summary>Handle of an asynchronous call; its result comes with SteamAPI.RunCallbacks().</summary>
    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong value)
        {
            m_SteamAPICall = value;
        }
    }

    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;

        public SteamLeaderboard_t(ulong value)
        {
            m_SteamLeaderboard = value;
        }
    }

    /// <summary>Handle of one downloaded set of rows, read with GetDownloadedLeaderboardEntry.</summary>
    public struct SteamLeaderboardEntries_t
    {
        public ulong m_SteamLeaderboardEntries;

        public SteamLeaderboardEntries_t(ulong value)
        {
            m_SteamLeaderboardEntries = value;
        }
    }

    public enum ELeaderboardDataRequest
    {
        k_ELeaderboardDataRequestGlobal = 0,
        k_ELeaderboardDataRequestGlobalAroundUser = 1,
        k_ELeaderboardDataRequestFriends = 2,
    }

    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodKeepBest = 1,
    }

    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }

    public struct LeaderboardScoreUploaded_t
    {
    }

    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

    /// <summary>What SteamStore needs to hand a finished call to the CallResult bound to it.</summary>
    internal interface ICallResultTarget
    {
        void Deliver(ulong handle, object result);
    }

    /// <summary>
    /// Binds one pending call at a time: Set with a new handle drops the earlier one. The result
    /// reaches the delegate inside SteamAPI.RunCallbacks().
    /// </summary>
    public sealed class CallResult<T> : ICallResultTarget where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        APIDispatchDelegate m_Func;
        ulong m_hAPICall;

        CallResult(APIDispatchDelegate func)
        {
            m_Func = func;
        }

        public static CallResult<T> Create(APIDispatchDelegate func = null)
        {
            return new CallResult<T>(func);
        }

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null)
            {
                m_Func = func;
            }
            SteamStore.Unbind(m_hAPICall, this);
            m_hAPICall = hAPICall.m_SteamAPICall;
            SteamStore.Bind(m_hAPICall, this);
        }

        void ICallResultTarget.Deliver(ulong handle, object result)
        {
            if (handle != m_hAPICall || !(result is T))
            {
                return;
            }
            m_hAPICall = 0;
            if (m_Func != null)
            {
                m_Func((T)result, false);
            }
        }
    }
}
