// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the active social platform
// (a sign-in plug-in may set Social.Active); the default one accepts a local user at once.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    /// <summary>The default platform: a local user that signs in successfully; scores are kept.</summary>
    public class Local : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public string userName { get { return "Local user"; } }
            public string id { get { return "0"; } }
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
        }
        readonly LocalUser user = new LocalUser();
        public long lastScore { get; private set; }
        public ILocalUser localUser { get { return user; } }
        public void ReportScore(long score, string board, Action<bool> callback) { lastScore = score; callback?.Invoke(true); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}
