// Stand-in for Google Play Games for Unity (namespaces GooglePlayGames and GooglePlayGames.BasicApi),
// sign-in and leaderboard: Activate makes the platform active; ReportScore keeps the score per
// leaderboard and answers success once activated.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }
        public bool RequireGooglePlus { get; private set; }

        public class Builder
        {
            bool savedGames, googlePlus;
            public Builder EnableSavedGames() { savedGames = true; return this; }
            public Builder RequireGooglePlus() { googlePlus = true; return this; }
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { EnableSavedGames = savedGames, RequireGooglePlus = googlePlus };
            }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform(new PlayGamesClientConfiguration())); } }

        public PlayGamesClientConfiguration Configuration { get; private set; }
        public bool Activated { get; private set; }
        // The last score reported to each leaderboard.
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        PlayGamesPlatform(PlayGamesClientConfiguration configuration) { Configuration = configuration; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Instance.Activated = true;
            if (DebugLogEnabled) UnityEngine.Debug.Log("PlayGamesPlatform activated");
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Activated) Scores[board] = score;
            if (callback != null) callback(Activated);
        }
    }
}
