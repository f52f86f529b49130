// Stand-in for Unity Ads: no ad network here; once initialised with a game id every placement is
// ready, and a shown video plays to its end at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public enum BannerPosition
    {
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT,
        CENTER
    }

    public enum BannerSize
    {
        Banner,
        SmartBanner,
        MediumRectangle
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool initialized;

        public static void Initialize(string gameId)
        {
            if (string.IsNullOrEmpty(gameId))
            {
                Debug.LogError("Unity Ads: no game id, not initialised");
                return;
            }
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show()
        {
            Show(null, null);
        }

        /// <summary>
        /// Here the callback runs at once and always gets Finished; in Unity Ads it runs after the
        /// ad closes and can get Skipped or Failed.
        /// </summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads video played to its end: " + (placementId ?? "default placement"));
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Finished);
            }
        }

        internal static void Reset()
        {
            initialized = false;
        }
    }
}
