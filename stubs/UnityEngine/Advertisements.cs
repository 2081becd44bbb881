// Stand-in for the Unity Ads network (UnityEngine.Advertisements): a plain stand-in. Show "plays" the
// ad by writing it to the log and reports what the host set in Player.AdResult (finished by default).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public bool pause { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool isSupported { get { return Application.platform == RuntimePlatform.Android; } }
        public static bool isShowing { get; private set; }

        internal static void Reset() { isInitialized = false; isShowing = false; }

        public static void Initialize(string appId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Ads: initialized " + appId);
        }

        public static bool isReady(string zoneId) { return isInitialized; }

        public static void Show(string zoneId, ShowOptions options)
        {
            isShowing = true;
            Debug.Log("Ads: video played in zone " + (zoneId ?? "default"));
            isShowing = false;
            if (options != null && options.resultCallback != null) options.resultCallback(Player.AdResult);
        }
    }
}
