// Stand-in for Steamworks.NET (the Steam client API): the Steam servers' side. It keeps the user's
// stats and achievements and the named leaderboards in one text file in the working directory,
// and holds each asynchronous call's result until SteamAPI.RunCallbacks() delivers it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Steamworks
{
    /// <summary>
    /// File lines, tab separated:
    ///   stat USERID NAME VALUE
    ///   ach USERID NAME
    ///   board NAME
    ///   row BOARD USERID SCORE PERSONANAME
    /// Rows of a board are kept in upload order; ties in score rank the earlier upload first.
    /// </summary>
    public static class SteamStore
    {
        public const string FileName = "steam_stub.txt";

        class Row
        {
            public ulong Id;
            public string Name;
            public int Score;
        }

        class Board
        {
            public string Name;
            public List<Row> Rows = new List<Row>();
        }

        static bool loaded;
        static string userName;
        static ulong userId;
        static Dictionary<ulong, Dictionary<string, int>> stats;
        static Dictionary<ulong, HashSet<string>> achievements;
        static List<Board> boards;
        static Dictionary<ulong, LeaderboardEntry_t[]> downloads;
        static Queue<KeyValuePair<ulong, object>> pending = new Queue<KeyValuePair<ulong, object>>();
        static Dictionary<ulong, ICallResultTarget> bound = new Dictionary<ulong, ICallResultTarget>();
        // Never reset, so a handle held from before a Reload never matches a new call.
        static ulong nextHandle = 1;

        internal static SteamAPIWarningMessageHook_t WarningHook;

        /// <summary>
        /// Drops everything held in memory (stats, boards, pending calls, the user) so the next use
        /// reads the file and the environment again. For tests that start from a clean state.
        /// </summary>
        public static void Reload()
        {
            loaded = false;
            stats = null;
            achievements = null;
            boards = null;
            downloads = null;
            pending.Clear();
            bound.Clear();
            WarningHook = null;
        }

        internal static ulong UserId
        {
            get { EnsureLoaded(); return userId; }
        }

        internal static void EnsureLoaded()
        {
            if (loaded)
            {
                return;
            }
            userName = Clean(Environment.UserName);
            if (userName.Length == 0)
            {
                userName = Clean(Environment.GetEnvironmentVariable("USER"));
            }
            if (userName.Length == 0)
            {
                userName = "Player";
            }
            userId = IdForName(userName);
            stats = new Dictionary<ulong, Dictionary<string, int>>();
            achievements = new Dictionary<ulong, HashSet<string>>();
            boards = new List<Board>();
            downloads = new Dictionary<ulong, LeaderboardEntry_t[]>();
            loaded = true;
            if (File.Exists(FileName))
            {
                foreach (string line in File.ReadAllLines(FileName))
                {
                    ReadLine(line);
                }
            }
        }

        /// <summary>An individual account's id (76561197960265728 + account number), the account number a FNV-1a hash of the name.</summary>
        static ulong IdForName(string name)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                hash = (hash ^ b) * 16777619;
            }
            if (hash == 0)
            {
                hash = 1;
            }
            return 76561197960265728UL + hash;
        }

        static string Clean(string s)
        {
            if (s == null)
            {
                return string.Empty;
            }
            return s.Replace("\t", " ").Replace("\r", " ").Replace("\n", " ").Trim();
        }

        static void ReadLine(string line)
        {
            string[] f = line.Split('\t');
            ulong id;
            int n;
            switch (f[0])
            {
                case "stat":
                    if (f.Length == 4 && ulong.TryParse(f[1], NumberStyles.None, CultureInfo.InvariantCulture, out id)
                        && int.TryParse(f[3], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n))
                    {
                        StatsOf(id)[f[2]] = n;
                    }
                    break;
                case "ach":
                    if (f.Length == 3 && ulong.TryParse(f[1], NumberStyles.None, CultureInfo.InvariantCulture, out id))
                    {
                        AchievementsOf(id).Add(f[2]);
                    }
                    break;
                case "board":
                    if (f.Length == 2)
                    {
                        BoardNamed(f[1], true);
                    }
                    break;
                case "row":
                    if (f.Length == 5 && ulong.TryParse(f[2], NumberStyles.None, CultureInfo.InvariantCulture, out id)
                        && int.TryParse(f[3], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n))
                    {
                        Board board = BoardNamed(f[1], true);
                        Row row = new Row();
                        row.Id = id;
                        row.Score = n;
                        row.Name = f[4];
                        board.Rows.RemoveAll(r => r.Id == id);
                        board.Rows.Add(row);
                    }
                    break;
            }
        }

        static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<ulong, Dictionary<string, int>> user in stats)
            {
                foreach (KeyValuePair<string, int> stat in user.Value)
                {
                    sb.Append("stat\t").Append(user.Key.ToString(CultureInfo.InvariantCulture)).Append('\t')
                      .Append(stat.Key).Append('\t').Append(stat.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
                }
            }
            foreach (KeyValuePair<ulong, HashSet<string>> user in achievements)
            {
                foreach (string name in user.Value)
                {
                    sb.Append("ach\t").Append(user.Key.ToString(CultureInfo.InvariantCulture)).Append('\t').Append(name).Append('\n');
                }
            }
            foreach (Board board in boards)
            {
                sb.Append("board\t").Append(board.Name).Append('\n');
                foreach (Row row in board.Rows)
                {
                    sb.Append("row\t").Append(board.Name).Append('\t').Append(row.Id.ToString(CultureInfo.InvariantCulture)).Append('\t')
                      .Append(row.Score.ToString(CultureInfo.InvariantCulture)).Append('\t').Append(row.Name).Append('\n');
                }
            }
            File.WriteAllText(FileName, sb.ToString());
        }

        static Dictionary<string, int> StatsOf(ulong id)
        {
            Dictionary<string, int> d;
            if (!stats.TryGetValue(id, out d))
            {
                d = new Dictionary<string, int>();
                stats[id] = d;
            }
            return d;
        }

        static HashSet<string> AchievementsOf(ulong id)
        {
            HashSet<string> set;
            if (!achievements.TryGetValue(id, out set))
            {
                set = new HashSet<string>();
                achievements[id] = set;
            }
            return set;
        }

        static Board BoardNamed(string name, bool create)
        {
            foreach (Board b in boards)
            {
                if (b.Name == name)
                {
                    return b;
                }
            }
            if (!create)
            {
                return null;
            }
            Board board = new Board();
            board.Name = name;
            boards.Add(board);
            return board;
        }

        // ---- stats and achievements (the signed-in user's) ----

        internal static bool GetStat(string name, out int value)
        {
            EnsureLoaded();
            Dictionary<string, int> d;
            // Any non-null name gives true, with 0 when unset; Steam returns false for a stat the
            // app does not define or before stats are received.
            if (name != null && stats.TryGetValue(userId, out d) && d.TryGetValue(Clean(name), out value))
            {
                return true;
            }
            value = 0;
            return name != null;
        }

        internal static bool SetStat(string name, int value)
        {
            EnsureLoaded();
            if (name == null)
            {
                return false;
            }
            // Written to the file at once; in Steam a set stat is only kept after StoreStats, and
            // an undefined name fails.
            StatsOf(userId)[Clean(name)] = value;
            Save();
            return true;
        }

        internal static bool ResetAllStats(bool achievementsToo)
        {
            EnsureLoaded();
            stats.Remove(userId);
            if (achievementsToo)
            {
                achievements.Remove(userId);
            }
            Save();
            return true;
        }

        internal static bool GetAchievement(string name, out bool achieved)
        {
            EnsureLoaded();
            HashSet<string> set;
            achieved = name != null && achievements.TryGetValue(userId, out set) && set.Contains(Clean(name));
            return name != null;
        }

        internal static bool SetAchievement(string name, bool achieved)
        {
            EnsureLoaded();
            if (name == null)
            {
                return false;
            }
            if (achieved)
            {
                AchievementsOf(userId).Add(Clean(name));
            }
            else
            {
                AchievementsOf(userId).Remove(Clean(name));
            }
            Save();
            return true;
        }

        internal static string PersonaName(ulong id)
        {
            EnsureLoaded();
            if (id == userId)
            {
                return userName;
            }
            foreach (Board board in boards)
            {
                foreach (Row row in board.Rows)
                {
                    if (row.Id == id)
                    {
                        return row.Name;
                    }
                }
            }
            return "[unknown]";
        }

        // ---- leaderboards; a board's handle is its place in the list, from 1 ----

        internal static ulong FindOrCreateBoard(string name)
        {
            EnsureLoaded();
            name = Clean(name);
            Board board = BoardNamed(name, false);
            if (board == null)
            {
                board = BoardNamed(name, true);
                Save();
            }
            return (ulong)(boards.IndexOf(board) + 1);
        }

        static Board BoardAt(ulong handle)
        {
            if (handle == 0 || handle > (ulong)boards.Count)
            {
                return null;
            }
            return boards[(int)(handle - 1)];
        }

        internal static void Upload(ulong boardHandle, int score, bool keepBest)
        {
            EnsureLoaded();
            Board board = BoardAt(boardHandle);
            if (board == null)
            {
                return;
            }
            Row row = board.Rows.Find(r => r.Id == userId);
            // Best means higher here, even where Steam would rank a board ascending.
            if (row != null && keepBest && score <= row.Score)
            {
                return;
            }
            if (row == null)
            {
                row = new Row();
                row.Id = userId;
            }
            // A changed row moves to the end: among equal scores it is now the latest.
            board.Rows.Remove(row);
            row.Name = userName;
            row.Score = score;
            board.Rows.Add(row);
            Save();
        }

        /// <summary>Takes the rows now and keeps them under a new entries handle.</summary>
        internal static ulong Download(ulong boardHandle, ELeaderboardDataRequest request, int start, int end, out int count)
        {
            EnsureLoaded();
            List<LeaderboardEntry_t> ranked = new List<LeaderboardEntry_t>();
            Board board = BoardAt(boardHandle);
            if (board != null)
            {
                // List.Sort is not stable, so the upload order breaks ties explicitly.
                List<Row> rows = new List<Row>(board.Rows);
                List<int> order = new List<int>();
                for (int i = 0; i < rows.Count; i++)
                {
                    order.Add(i);
                }
                // Always highest score first: no sort method is kept, unlike Steam, where a board
                // may rank ascending.
                order.Sort((a, b) => rows[a].Score != rows[b].Score ? rows[b].Score.CompareTo(rows[a].Score) : a.CompareTo(b));
                for (int i = 0; i < order.Count; i++)
                {
                    LeaderboardEntry_t e = new LeaderboardEntry_t();
                    e.m_steamIDUser = new CSteamID(rows[order[i]].Id);
                    e.m_nGlobalRank = i + 1;
                    e.m_nScore = rows[order[i]].Score;
                    ranked.Add(e);
                }
            }

            int userIndex = ranked.FindIndex(e => e.m_steamIDUser.m_SteamID == userId);
            List<LeaderboardEntry_t> chosen = new List<LeaderboardEntry_t>();
            switch (request)
            {
                case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal:
                    for (int rank = Math.Max(1, start); rank <= Math.Min(ranked.Count, end); rank++)
                    {
                        chosen.Add(ranked[rank - 1]);
                    }
                    break;
                case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser:
                    if (userIndex >= 0)
                    {
                        int first = Math.Max(0, userIndex + start);
                        int last = Math.Min(ranked.Count - 1, userIndex + end);
                        for (int i = first; i <= last; i++)
                        {
                            chosen.Add(ranked[i]);
                        }
                    }
                    break;
                // Only the user's own row; Steam's friends request also returns the entries of the
                // user's friends.
                case ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends:
                    if (userIndex >= 0)
                    {
                        chosen.Add(ranked[userIndex]);
                    }
                    break;
            }

            ulong handle = nextHandle++;
            downloads[handle] = chosen.ToArray();
            count = chosen.Count;
            return handle;
        }

        internal static bool GetDownloadedEntry(ulong entriesHandle, int index, out LeaderboardEntry_t entry)
        {
            EnsureLoaded();
            LeaderboardEntry_t[] rows;
            if (downloads.TryGetValue(entriesHandle, out rows) && index >= 0 && index < rows.Length)
            {
                entry = rows[index];
                return true;
            }
            entry = new LeaderboardEntry_t();
            return false;
        }

        // ---- asynchronous calls ----

        internal static SteamAPICall_t Queue(object result)
        {
            ulong handle = nextHandle++;
            pending.Enqueue(new KeyValuePair<ulong, object>(handle, result));
            return new SteamAPICall_t(handle);
        }

        internal static void Bind(ulong handle, ICallResultTarget target)
        {
            if (handle != 0)
            {
                bound[handle] = target;
            }
        }

        internal static void Unbind(ulong handle, ICallResultTarget target)
        {
            ICallResultTarget current;
            if (handle != 0 && bound.TryGetValue(handle, out current) && current == target)
            {
                bound.Remove(handle);
            }
        }

        /// <summary>
        /// Delivers the calls queued before this run; calls made by the handlers wait for the next
        /// run. A result with no CallResult bound to it is dropped.
        /// </summary>
        internal static void RunPending()
        {
            int n = pending.Count;
            for (int i = 0; i < n && pending.Count > 0; i++)
            {
                KeyValuePair<ulong, object> call = pending.Dequeue();
                ICallResultTarget target;
                if (bound.TryGetValue(call.Key, out target))
                {
                    bound.Remove(call.Key);
                    target.Deliver(call.Key, call.Value);
                }
            }
        }

        internal static void DropPending()
        {
            pending.Clear();
            bound.Clear();
        }
    }
}
