// Stand-in for the ad service (UnityEngine.Advertisements): no ad is fetched or played. How the
// service answers is a setting that the start and the tests choose: ready and finished unless
// they say otherwise.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Whether an ad is ready to show.</summary>
        public static bool ready = true;

        /// <summary>How an ad that is shown ends.</summary>
        public static ShowResult result = ShowResult.Finished;

        /// <summary>An ad plays to its end inside Show, so none is still showing afterwards.</summary>
        public static bool isShowing
        {
            get { return false; }
        }

        /// <summary>There is no service to reach: nothing to set up.</summary>
        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string placementId)
        {
            return ready;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        /// <summary>Plays the ad and tells its result; with none ready the result is Failed.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult shown = ShowResult.Failed;
            if (ready)
            {
                shown = result;
                Console.WriteLine("Ad " + placementId + " shown: " + shown);
            }
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(shown);
            }
        }

        public static class Banner
        {
            public static void Show(string placementId)
            {
                Console.WriteLine("Banner " + placementId + " shown");
            }

            public static void Hide()
            {
                Console.WriteLine("Banner hidden");
            }
        }
    }
}
