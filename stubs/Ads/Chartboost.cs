// Stand-in for the Chartboost SDK: no ad network here; an interstitial is loaded only when
// cacheInterstitial asks for one for its location, and showing it logs it and unloads it.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Static = new CBLocation("Static");
        public static readonly CBLocation MainMenuEnd = new CBLocation("MainMenuEnd");
        public static readonly CBLocation GameLoopEnd = new CBLocation("GameLoopEnd");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> loaded = new HashSet<CBLocation>();

        /// <summary>
        /// Here the location counts as loaded at once; the real SDK caches over the network, and
        /// hasInterstitial turns true only after that succeeds.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            loaded.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return loaded.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (loaded.Remove(location))
            {
                Debug.Log("Chartboost interstitial shown at " + location);
            }
        }

        internal static void Reset()
        {
            loaded.Clear();
        }
    }

    public static class CBSettings
    {
        public static string AppId { get; private set; }
        public static string AppSignature { get; private set; }

        public static void setAppId(string appId, string signature)
        {
            AppId = appId;
            AppSignature = signature;
        }

        internal static void Reset()
        {
            AppId = null;
            AppSignature = null;
        }
    }
}
