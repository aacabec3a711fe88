// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad network that can't be reached here:
// once initialised every placement is ready, and Show prints the placement and reports the video
// as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Settable here only, so that a test can take the videos away.
        /// </summary>
        public static bool isInitialized;

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions options = null)
        {
            Debug.Log("Unity Ads video: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
