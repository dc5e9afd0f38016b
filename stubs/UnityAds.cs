// Stand-in for Unity Ads (UnityEngine.Monetization), an ad service: no video is shown. A video ends
// with ShowAdPlacementContent.result, Finished unless a test sets it.
using System;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowAdCallbacks
    {
        public Action<ShowResult> finishCallback;
    }

    public class PlacementContent { }

    public class ShowAdPlacementContent : PlacementContent
    {
        public static ShowResult result = ShowResult.Finished;
        public void Show(ShowAdCallbacks callbacks) { callbacks.finishCallback(result); }
    }

    public static class Monetization
    {
        static bool initialized;
        public static bool isSupported { get { return true; } }
        public static void Initialize(string gameId, bool testMode) { initialized = true; }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            return initialized ? new ShowAdPlacementContent() : null;
        }
    }
}
