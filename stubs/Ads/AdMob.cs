// Stand-in for the AdMob plugin: no ad network here; its object loads one interstitial when it
// starts with an interstitial id set, and showing it logs it and unloads it.
using UnityEngine;
using UnityEngine.Advertisements;

public class AdMob : MonoBehaviour
{
    public static BannerPosition bannerPosition;
    public static BannerSize bannerSize;
    public static string bannerID;
    public static string interstitialID;

    private static bool interstitialLoaded;

    void Start()
    {
        if (!string.IsNullOrEmpty(interstitialID))
        {
            interstitialLoaded = true;
        }
    }

    public static bool IsInterstitialReady()
    {
        return interstitialLoaded;
    }

    public static void ShowInterstitial()
    {
        if (interstitialLoaded)
        {
            interstitialLoaded = false;
            Debug.Log("AdMob interstitial shown: " + interstitialID);
        }
    }

    public static void DestroyBanner()
    {
        Debug.Log("AdMob banner destroyed");
    }

    internal static void Reset()
    {
        bannerPosition = default(BannerPosition);
        bannerSize = default(BannerSize);
        bannerID = null;
        interstitialID = null;
        interstitialLoaded = false;
    }
}
