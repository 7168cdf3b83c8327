// Stand-in for the engine's (UnityEngine) service front-ends: Social with the Game Center leaderboard, and Unity Ads.
// Plain stand-ins: sign-in always succeeds, the board keeps what is reported to it, an initialized ad network has a
// video while the device is online; nothing reaches a server.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public enum TimeScope
    {
        Today,
        Week,
        AllTime,
    }

    public static class GameCenterPlatform
    {
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            Console.WriteLine("Leaderboard " + leaderboardID + ":");
            // The time scope is ignored and the board is printed to the console, whereas Game
            // Center shows its own screen with the scores filtered to that period.
            foreach (IScore s in Social.s_scores.Where(s => s.board == leaderboardID).OrderByDescending(s => s.value))
                Console.WriteLine("  " + s.userID + " " + s.value);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal class Profile : IUserProfile
        {
            public string userName { get; set; }
            public string id { get; set; }
        }

        internal class Score : IScore
        {
            public string board;
            public string userID { get; set; }
            public long value { get; set; }
        }

        class LocalUser : Profile, ILocalUser
        {
            public bool authenticated { get; private set; }
            public IUserProfile[] friends { get; private set; } = new IUserProfile[0];

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }

            public void LoadFriends(Action<bool> callback)
            {
                friends = s_friends.ToArray();
                callback(authenticated);
            }
        }

        internal static List<Score> s_scores = new List<Score>();
        static List<IUserProfile> s_friends = new List<IUserProfile>();
        static LocalUser s_localUser = new LocalUser { userName = "Player", id = "local-player" };

        public static ILocalUser localUser => s_localUser;

        /// <summary>For tests: a friend of the local player with a score on a board.</summary>
        public static void AddFriend(string id, string userName, string board, long score)
        {
            s_friends.Add(new Profile { id = id, userName = userName });
            s_scores.Add(new Score { board = board, userID = id, value = score });
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            s_scores.RemoveAll(s => s.board == board && s.userID == s_localUser.id && s.value <= score);
            if (!s_scores.Any(s => s.board == board && s.userID == s_localUser.id))
                s_scores.Add(new Score { board = board, userID = s_localUser.id, value = score });
            callback(s_localUser.authenticated);
        }

        public static void LoadScores(string board, Action<IScore[]> callback) =>
            callback(s_scores.Where(s => s.board == board).ToArray<IScore>());
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool s_initialized;

        /// <summary>
        /// Fixed at true here, whereas the engine reports true only on the platforms that Unity Ads
        /// supports.
        /// </summary>
        public static bool isSupported => true;
        public static bool allowPrecache;

        /// <summary>
        /// Both the app id and the test-mode flag are ignored; only the initialized flag that
        /// isReady reads is set.
        /// </summary>
        public static void Initialize(string appId, bool testMode) => s_initialized = true;
        public static bool isReady() => s_initialized && Application.internetReachability != NetworkReachability.NotReachable;

        public static void Show(string zoneId, ShowOptions options)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                options?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Console.WriteLine("Unity Ads video shown");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
