// A plain stand-in for Google Play Games: only the members the scripts call; what is posted is kept by Social.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        /// <summary>
        /// The configuration is ignored here, while the real plugin sets up its client with it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static void Activate() => Social.Active = new PlayGamesPlatform();

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) =>
            Social.ReportProgress(achievementID, Social.achievements.GetValueOrDefault(achievementID) + steps, callback);

        public void LoadScores(string leaderboardID, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) =>
            callback(new() { PlayerScore = Social.scores.TryGetValue(leaderboardID, out long value) ? new() { value = value } : null });
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public class LeaderboardScoreData { public Score PlayerScore; }
    public enum LeaderboardStart { PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }

    public class Score { public long value; }
}
