// A plain stand-in for Google Play Games: only the members the scripts call; what is posted is kept by Social.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { }
        public static void Activate() => Social.Active = new PlayGamesPlatform();

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) =>
            Social.ReportProgress(achievementID, Social.achievements.GetValueOrDefault(achievementID) + steps, callback);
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

    public class LeaderboardScoreData
    {
        public Score PlayerScore;
        public LeaderboardScoreData(string leaderboardID) =>
            PlayerScore = new Score { value = Social.scores.GetValueOrDefault(leaderboardID) };
    }

    public class Score { public long value; }
}

namespace GooglePlayGames.BasicApi.SavedGame { }
