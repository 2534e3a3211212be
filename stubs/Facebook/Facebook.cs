// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity): Init and login succeed with
// a local user; the app request dialog is answered as if its user sent it to the ids in `to` or,
// when `to` is null, to the local user's friends (FB.Friends: the ids in the environment variable
// FB_FRIENDS, separated by commas; none when unset); no recipients answers Cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }
    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IAppRequestResult, IAppInviteResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
    }

    public static class FB
    {
        // The local user that logs in, and the friends the dialogs and graph answer with (named in
        // FB_FRIENDS, which the player's environment or a test sets).
        const string LocalUserId = "local-user";
        public static List<string> Friends
        {
            get
            {
                string ids = Environment.GetEnvironmentVariable("FB_FRIENDS");
                return string.IsNullOrEmpty(ids) ? new List<string>() : ids.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = LocalUserId };
            if (callback != null) callback(new Result());
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            List<string> sent = (to ?? Friends).Take(maxRecipients ?? int.MaxValue).ToList();
            Result r = sent.Count == 0
                ? new Result { Cancelled = true, RawResult = JsonSerializer.Serialize(new { cancelled = true }) }
                : new Result { RawResult = JsonSerializer.Serialize(new { to = string.Join(",", sent) }) };
            if (callback != null) callback(r);
        }

        // The graph API: only the friend list of the logged-in user is served.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result r = !query.StartsWith("/me/friends")
                ? new Result { Error = "unknown graph query " + query, RawResult = "{}" }
                : IsLoggedIn
                ? new Result { RawResult = JsonSerializer.Serialize(new { data = Friends.Select(id => new { id }) }) }
                : new Result { Error = "not logged in", RawResult = "{}" };
            if (callback != null) callback(r);
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                // The invite dialog: its user sends the app link to the friend list; none answers Cancelled.
                Result r = Friends.Count == 0
                    ? new Result { Cancelled = true, RawResult = JsonSerializer.Serialize(new { cancelled = true }) }
                    : new Result { RawResult = JsonSerializer.Serialize(new { didComplete = true }) };
                if (callback != null) callback(r);
            }
        }
    }
}
