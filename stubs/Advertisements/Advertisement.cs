// Stand-in for Unity Ads (namespace UnityEngine.Advertisements), an ad service: every placement is
// ready and Show plays the "video" to its end, calling back Finished.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady() { return true; }
        public static bool IsReady(string placementId) { return true; }
        public static void Show() { Show(null, null); }
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement: video " + (placementId ?? "(default)") + " played to its end");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
