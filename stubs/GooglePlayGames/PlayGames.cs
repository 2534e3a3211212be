// Stand-in for Google Play Games for Unity (namespaces GooglePlayGames and GooglePlayGames.BasicApi),
// sign-in and leaderboard: Activate makes the platform active; ReportScore answers success once
// activated.
using System;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        // The options ask for sign-in features the stand-in does not have; the configuration keeps none.
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public Builder RequireGooglePlus() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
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
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        bool activated;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Instance.activated = true;
            if (DebugLogEnabled) UnityEngine.Debug.Log("PlayGamesPlatform activated");
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null) callback(activated);
        }
    }
}
