// Stand-in for Prime31's Play Game Services plug-in (a sign-in service: not rebuilt; never signed in).
using UnityEngine;

namespace Prime31
{
    /// <summary>Play Games calls: each prints one line; the player is never signed in.</summary>
    public static class PlayGameServices
    {
        public static bool isSignedIn()
        {
            EngineHost.Print("[PlayGames] isSignedIn() -> False");
            return false;
        }

        public static void authenticate()
        {
            EngineHost.Print("[PlayGames] authenticate() -> not signed in");
        }

        public static void showLeaderboards()
        {
            EngineHost.Print("[PlayGames] showLeaderboards()");
        }

        public static void showAchievements()
        {
            EngineHost.Print("[PlayGames] showAchievements()");
        }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            EngineHost.Print("[PlayGames] unlockAchievement(" + achievementId + ")");
        }

        public static void submitScore(string leaderboardId, long score, string scoreTag)
        {
            EngineHost.Print("[PlayGames] submitScore(" + leaderboardId + ", " + score + ")");
        }
    }
}
