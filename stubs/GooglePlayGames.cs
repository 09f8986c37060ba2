// A stand-in for the Google Play Games plug-in's PlayGamesPlatform; it is not Play Games, and signs
// in nobody anywhere. The local player signs in unless signInFails is set; while signed in, reported
// achievements and scores are kept, and the leaderboard and achievements screens write what they show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        public bool signInFails, authenticated;
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public readonly List<long> scores = new List<long>();

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !signInFails;
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated) achievements[achievementID] = progress;
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                scores.Add(score);
                Console.WriteLine($"[play games] score {score} posted to {board}");
            }
            callback(authenticated);
        }

        public void ShowAchievementsUI() => Console.WriteLine("[play games] achievements: " + string.Join(", ", achievements.Keys));

        public void ShowLeaderboardUI(string leaderboardId) => Console.WriteLine($"[play games] leaderboard {leaderboardId}: " + string.Join(", ", scores.OrderDescending()));
    }
}
