// Stand-in for the sign-in and leaderboard service behind UnityEngine.Social (not rebuilt): sign-in
// succeeds, reported scores and achievements are kept for the run and printed, and the board and
// achievement screens print what was kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's ILocalUser also extends IUserProfile and has authenticated, friends and underage;
    /// this stub keeps only Authenticate.
    /// </summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static Dictionary<string, long> scores = new Dictionary<string, long>();
        static List<string> achievements = new List<string>();

        public static ILocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.ContainsKey(board) || scores[board] < score)
            {
                scores[board] = score;
            }
            Console.WriteLine("[social] score " + score + " to " + board);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!achievements.Contains(achievementID))
            {
                achievements.Add(achievementID);
            }
            Console.WriteLine("[social] achievement " + achievementID + " " + progress + "%");
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            List<string> kept = new List<string>();
            foreach (KeyValuePair<string, long> score in scores)
            {
                kept.Add(score.Key + " " + score.Value);
            }
            Console.WriteLine("[social] leaderboard: " + (kept.Count == 0 ? "no scores" : string.Join(", ", kept)));
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[social] achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
        }

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("[social] signed in");
                callback(true);
            }
        }
    }
}
