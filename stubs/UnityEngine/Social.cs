// Stand-in for Unity's Social API and its Game Center platform (a sign-in service: not rebuilt; never authenticated).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    /// <summary>Social calls: each prints one line; the user never signs in, reports fail, no achievements load.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            /// <summary>
            /// This is fixed at false, so no caller here ever sees a signed-in user, unlike the
            /// real platform after a successful sign-in.
            /// </summary>
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                EngineHost.Print("[Social] Authenticate() -> False");
                if (callback != null)
                {
                    callback(false);
                }
            }
        }

        static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ShowAchievementsUI()
        {
            EngineHost.Print("[Social] ShowAchievementsUI()");
        }

        public static void ShowLeaderboardUI()
        {
            EngineHost.Print("[Social] ShowLeaderboardUI()");
        }

        /// <summary>
        /// Sends nothing and always answers false, where the real call reports progress to the
        /// platform and can succeed.
        /// </summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            EngineHost.Print("[Social] ReportProgress(" + achievementID + ", " + progress + ") -> False");
            if (callback != null)
            {
                callback(false);
            }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            EngineHost.Print("[Social] ReportScore(" + score + ", " + board + ") -> False");
            if (callback != null)
            {
                callback(false);
            }
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            EngineHost.Print("[Social] LoadAchievements() -> 0");
            if (callback != null)
            {
                callback(new IAchievement[0]);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ResetAllAchievements(Action<bool> callback)
        {
            EngineHost.Print("[GameCenter] ResetAllAchievements() -> False");
            if (callback != null)
            {
                callback(false);
            }
        }

        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            EngineHost.Print("[GameCenter] ShowDefaultAchievementCompletionBanner(" + value + ")");
        }
    }
}
