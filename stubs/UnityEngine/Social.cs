// Stand-in for Unity's Social (engine, not served by any registry): a local user; achievements and scores kept in memory (Host.socialAchievements, Host.socialScores).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    public static class Social {
        internal static LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (user.authenticated) {
                double old;
                Host.socialAchievements.TryGetValue(achievementID, out old);
                Host.socialAchievements[achievementID] = Math.Max(old, progress);
            }
            if (callback != null) callback(user.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            if (user.authenticated) Host.socialScores.Add(new KeyValuePair<string, long>(board, score));
            if (callback != null) callback(user.authenticated);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) {
            var achievements = user.authenticated
                ? Host.socialAchievements.Select(a => (IAchievement)new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray()
                : new IAchievement[0];
            callback(achievements);
        }

        public static void ShowAchievementsUI() {
            Debug.Log("Social: achievements UI");
            Host.socialUIShown = "achievements";
        }

        public static void ShowLeaderboardUI() {
            Debug.Log("Social: leaderboard UI");
            Host.socialUIShown = "leaderboard";
        }
    }
}
