// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): sign-in
// succeeds as one local player; scores and achievements are kept in memory and logged; the
// leaderboard and achievement screens are logged; saved games are files (SavedGame.cs).
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            bool m_SavedGames;

            public Builder EnableSavedGames() { m_SavedGames = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { EnableSavedGames = m_SavedGames }; }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform s_Instance;

        /// <summary>Every score reported, in order (leaderboard id, score). For tests.</summary>
        public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();

        /// <summary>Each achievement's highest reported progress (100 = unlocked). For tests.</summary>
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public static bool DebugLogEnabled { get; set; }

        readonly PlayGamesClientConfiguration m_Config;
        readonly LocalUser m_User = new LocalUser();
        readonly ISavedGameClient m_SavedGames;

        PlayGamesPlatform(PlayGamesClientConfiguration config)
        {
            m_Config = config;
            m_SavedGames = new SavedGameClient(m_User);
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null) s_Instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration);
                return s_Instance;
            }
        }

        /// <summary>As the plugin: only the first call sets the configuration.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (s_Instance != null) Debug.Log("PlayGamesPlatform already initialized. Ignoring this call.");
            else s_Instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            if (DebugLogEnabled) Debug.Log("PlayGamesPlatform activated");
            return Instance;
        }

        /// <summary>Forgets the platform, the sign-in and what was reported. For tests.</summary>
        public static void Reset()
        {
            if (Social.Active == s_Instance) Social.Active = null;
            s_Instance = null;
            DebugLogEnabled = false;
            ReportedScores.Clear();
            Achievements.Clear();
        }

        public ILocalUser localUser { get { return m_User; } }

        /// <summary>Only when the configuration enables saved games, as the plugin.</summary>
        public ISavedGameClient SavedGame { get { return m_Config.EnableSavedGames ? m_SavedGames : null; } }

        public void Authenticate(Action<bool> callback)
        {
            m_User.userName = "Player";
            m_User.id = "local-player";
            m_User.authenticated = true;
            Debug.Log("PlayGamesPlatform: signed in as " + m_User.userName);
            callback(true);
        }

        public void Authenticate(ILocalUser user, Action<bool> callback) { Authenticate(callback); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!m_User.authenticated)
            {
                Debug.Log("PlayGamesPlatform: ReportScore can only be called after authentication.");
                callback(false);
                return;
            }
            ReportedScores.Add(new KeyValuePair<string, long>(board, score));
            Debug.Log("PlayGamesPlatform: score " + score + " reported to leaderboard " + board);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!m_User.authenticated)
            {
                Debug.Log("PlayGamesPlatform: ReportProgress can only be called after authentication.");
                callback(false);
                return;
            }
            double before;
            Achievements[achievementID] = Achievements.TryGetValue(achievementID, out before) ? Math.Max(before, progress) : progress;
            Debug.Log("PlayGamesPlatform: achievement " + achievementID + " progress " + progress);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log(m_User.authenticated ? "PlayGamesPlatform: achievements screen shown"
                : "PlayGamesPlatform: ShowAchievementsUI can only be called after authentication.");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log(m_User.authenticated ? "PlayGamesPlatform: leaderboard screen shown: " + leaderboardId
                : "PlayGamesPlatform: ShowLeaderboardUI can only be called after authentication.");
        }
    }
}
