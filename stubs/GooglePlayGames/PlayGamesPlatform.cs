// Stand-in for GooglePlayGames' PlayGamesPlatform: the Local platform's sign-in and achievement store,
// plus step achievements.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get { if (instance == null) instance = new PlayGamesPlatform(); return instance; }
        }

        // Makes it Social.Active.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Adds steps to an incremental achievement.
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            double done;
            achievements.TryGetValue(achievementID, out done);
            ReportProgress(achievementID, done + steps, callback);
        }
    }
}
