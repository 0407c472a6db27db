// Stand-in for the Google Play Games plugin: there is no sign-in service here. Signing in answers
// on the next frame as a stand-in player; what is unlocked, shown or submitted is printed, and the
// achievements and each board's best score are kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GPGManager
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;

        // The service's answers come in through these.
        public static void authenticationSucceeded(string playerId)
        {
            if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
        }

        public static void authenticationFailed(string error)
        {
            if (authenticationFailedEvent != null) authenticationFailedEvent(error);
        }
    }

    public static class PlayGameServices
    {
        static bool signedIn;
        public static readonly HashSet<string> unlockedAchievements = new HashSet<string>();
        public static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static void Reset()
        {
            signedIn = false;
            unlockedAchievements.Clear();
            bestScores.Clear();
        }

        public static bool isSignedIn() { return signedIn; }

        public static void authenticate()
        {
            Debug.Log("Play Games: signing in");
            EngineLoop.NextFrame(() =>
            {
                signedIn = true;
                GPGManager.authenticationSucceeded("stand-in player");
            });
        }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            unlockedAchievements.Add(achievementId);
            Debug.Log("Play Games: achievement unlocked " + achievementId);
        }

        public static void showAchievements() { Debug.Log("Play Games: showing achievements"); }

        public static void showLeaderboard(string leaderboardId) { Debug.Log("Play Games: showing leaderboard " + leaderboardId); }

        public static void submitScore(string leaderboardId, long score, string metadata)
        {
            bestScores.TryGetValue(leaderboardId, out long best);
            bestScores[leaderboardId] = Math.Max(best, score);
            Debug.Log("Play Games: score " + score + " submitted to " + leaderboardId);
        }
    }
}
