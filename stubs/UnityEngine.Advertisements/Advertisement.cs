// Stand-in for UnityEngine.Advertisements (Unity Ads): after Initialize every ad is ready, and Show
// reports it as watched to the end at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId = null)
        {
            return isInitialized;
        }

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            if (isInitialized)
                Console.WriteLine("Ad shown: " + (placementId ?? "video"));
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(result);
        }
    }
}
