// Stand-in for UnityEngine.SocialPlatforms' Local platform: signs in at once and keeps the reported
// achievements (shared by every platform instance), printing them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform, ILocalUser
    {
        public static bool signed_in;
        public static Dictionary<string, double> achievements = new Dictionary<string, double>();

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signed_in; } }

        public void Authenticate(Action<bool> callback)
        {
            signed_in = true;
            Console.WriteLine("Signed in");
            if (callback != null)
                callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            // Any ID is stored and reported as a success, signed in or not; Unity's Local first
            // requires an authenticated user.
            achievements[achievementID] = progress;
            Console.WriteLine("Achievement " + achievementID + " " + progress);
            if (callback != null)
                callback(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements: " + achievements.Count);
            foreach (KeyValuePair<string, double> a in achievements)
                Console.WriteLine("Achievement " + a.Key + " " + a.Value);
        }
    }
}
