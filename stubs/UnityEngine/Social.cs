// Stand-in for the platform's leaderboard and achievement service (UnityEngine.Social): local and
// in memory. Signing in succeeds; while signed in, reported scores and achievements are kept, and
// the Show calls print them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class LocalUser
    {
        public string id = "local_player";
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("[Social] signed in");
            callback?.Invoke(true);
        }

        public void SignOut()
        {
            authenticated = false;
            Debug.Log("[Social] signed out");
        }
    }

    public class Score
    {
        public string userID;
        public long value;
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        /// <summary>The local user's best score on each leaderboard.</summary>
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        /// <summary>Each achievement's progress, 100 when unlocked.</summary>
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Refused(callback)) return;
            if (!scores.ContainsKey(board) || scores[board] < score) scores[board] = score;
            Debug.Log("[Social] score " + score.ToString("N0") + " reported to " + board);
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            if (Refused(callback)) return;
            if (!achievements.ContainsKey(achievement) || achievements[achievement] < progress)
            {
                achievements[achievement] = progress;
                Debug.Log("[Social] achievement " + achievement + " at " + progress + "%");
            }
            callback?.Invoke(true);
        }

        public static void LoadScores(string board, Action<Score[]> callback)
        {
            // Only the local user's score comes back here, while the platform service also returns
            // other players' scores.
            callback(scores.TryGetValue(board, out long value) && localUser.authenticated
                ? new[] { new Score { userID = localUser.id, value = value } }
                : new Score[0]);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("[Social] leaderboards: " + (scores.Count == 0 ? "none" : string.Join(", ", scores.Select(s => s.Key + " " + s.Value.ToString("N0")))));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("[Social] achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Keys)));
        }

        static bool Refused(Action<bool> callback)
        {
            if (localUser.authenticated) return false;
            Debug.Log("[Social] not signed in");
            callback?.Invoke(false);
            return true;
        }
    }
}
