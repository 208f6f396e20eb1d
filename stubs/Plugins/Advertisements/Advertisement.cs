// Stand-in for Unity Ads: every ad is "watched" to its end (ShowResult.Finished on the next frame)
// unless a test asks for another result; ads are ready once initialized while the internet is reachable.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        /// <summary>Told how the ad ended, on the frame after Show.</summary>
        public Action<ShowResult> resultCallback { get; set; }
    }

    // Runs answers on the next engine frame unless Drop (a test's Reset) comes first; the store uses it too.
    internal sealed class NextFrame
    {
        private int m_Generation;

        internal void Post(Action answer)
        {
            int generation = m_Generation;
            Host.Post(() =>
            {
                if (generation == m_Generation)
                {
                    answer();
                }
            });
        }

        internal void Drop() => m_Generation++;
    }

    public static class Advertisement
    {
        private static readonly NextFrame s_Results = new NextFrame();
        private static bool s_Initialized;

        // Stand-in's own: a test may ask for another result.
        /// <summary>How the next ad shown ends; set back to Finished once an ad has used it.</summary>
        public static ShowResult NextResult { get; set; } = ShowResult.Finished;

        public static void Initialize(string gameId) => s_Initialized = true;

        /// <summary>True once initialized while the internet is reachable, whatever the placement.</summary>
        public static bool IsReady(string placementId) =>
            s_Initialized && Application.internetReachability != NetworkReachability.NotReachable;

        public static void Show(string placementId) => Show(placementId, null);

        /// <summary>When ready, "watches" the ad and prints one line saying so; the callback hears the result
        /// (NextResult, Finished unless a test asked otherwise) on the next frame. When not ready, the
        /// callback hears Failed on the next frame.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            string placement = string.IsNullOrEmpty(placementId) ? "default placement" : "'" + placementId + "'";
            ShowResult result;
            if (IsReady(placementId))
            {
                result = NextResult;
                NextResult = ShowResult.Finished;
                Debug.Log("[UnityAds] Ad shown (" + placement + "): " + result);
            }
            else
            {
                result = ShowResult.Failed;
                Debug.Log("[UnityAds] Ad not shown (" + placement + "): not ready");
            }
            Action<ShowResult> callback = options?.resultCallback;
            if (callback != null)
            {
                s_Results.Post(() => callback(result));
            }
        }

        // Stand-in's own: only a test calls this, to start fresh.
        /// <summary>Not initialized, NextResult back to Finished, and results still on their way dropped.</summary>
        public static void Reset()
        {
            s_Initialized = false;
            NextResult = ShowResult.Finished;
            s_Results.Drop();
        }
    }
}
