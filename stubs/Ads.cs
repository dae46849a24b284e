// Stand-in for the Unity Ads service (UnityEngine.Monetization, UnityEngine.Advertisements): no
// network; an ad is "shown" at once and reports ShowAdPlacementContent.result (Finished unless a
// test sets another).
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Failed, Skipped, Finished }

    public delegate void ShowAdFinishCallback(ShowResult result);

    public class ShowAdCallbacks
    {
        public ShowAdFinishCallback finishCallback;
    }

    public class PlacementContent
    {
        internal string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public static ShowResult result = ShowResult.Finished;
        public static readonly List<string> shown = new List<string>();

        /// <summary>
        /// Nothing is displayed and nothing is awaited: the finish callback runs at once with the
        /// static result, unlike the real service, which calls it after the ad closes.
        /// </summary>
        public void Show(ShowAdCallbacks callbacks = null)
        {
            shown.Add(placementId);
            Debug.Log("Ad shown: " + placementId + ", " + result);
            callbacks?.finishCallback?.Invoke(result);
        }
    }

    public static class Monetization
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;

        /// <summary>
        /// Every placement counts as ready once initialized, with no ad download to wait for.
        /// </summary>
        public static bool IsReady(string placementId) => isInitialized;

        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent { placementId = placementId };
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static class Banner
        {
            public static string shownPlacement;

            public static void Show(string placementId)
            {
                shownPlacement = placementId;
                Debug.Log("Banner shown: " + placementId);
            }
        }
    }
}
