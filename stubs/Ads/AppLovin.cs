// Stand-in for the AppLovin SDK: no ad network here; an ad is loaded only when the code asks for
// one after InitializeSdk ran with a key, showing it unloads it, and events go to the listener
// object by name as the SDK sends them.
using UnityEngine;

public static class AppLovin
{
    private static string sdkKey;
    private static bool initialized;
    private static string listenerName;
    private static bool interstitialLoaded;
    private static bool rewardedLoaded;
    private static bool reportingLoadFailure;

    public static void SetSdkKey(string key)
    {
        sdkKey = key;
    }

    public static void InitializeSdk()
    {
        if (!string.IsNullOrEmpty(sdkKey))
        {
            initialized = true;
        }
    }

    public static void SetUnityAdListener(string objectName)
    {
        listenerName = objectName;
    }

    public static void PreloadInterstitial()
    {
        if (initialized)
        {
            interstitialLoaded = true;
        }
        else
        {
            ReportLoadFailed();
        }
    }

    public static bool HasPreloadedInterstitial()
    {
        return interstitialLoaded;
    }

    public static void ShowInterstitial()
    {
        if (!interstitialLoaded)
        {
            return;
        }
        // Unloaded before the events, since the listener loads the next ad from inside them.
        interstitialLoaded = false;
        Debug.Log("AppLovin interstitial shown");
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial()
    {
        if (initialized)
        {
            rewardedLoaded = true;
        }
        else
        {
            ReportLoadFailed();
        }
    }

    public static bool IsIncentInterstitialReady()
    {
        return rewardedLoaded;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedLoaded)
        {
            return;
        }
        rewardedLoaded = false;
        Debug.Log("AppLovin rewarded video shown");
        Send("VIDEOBEGAN");
        Send("REWARDAPPROVEDINFO|1|standin");
        Send("VIDEOSTOPPED");
    }

    // The SDK reports a failed load later, on its own; here the report is at once, so a load
    // that the listener asks for while handling LOADFAILED is not reported again (it would loop).
    private static void ReportLoadFailed()
    {
        if (reportingLoadFailure)
        {
            return;
        }
        reportingLoadFailure = true;
        try
        {
            Send("LOADFAILED");
        }
        finally
        {
            reportingLoadFailure = false;
        }
    }

    private static void Send(string ev)
    {
        if (string.IsNullOrEmpty(listenerName))
        {
            return;
        }
        GameObject listener = GameObject.Find(listenerName);
        if (listener != null)
        {
            listener.SendMessage("onAppLovinEventReceived", ev);
        }
    }

    internal static void Reset()
    {
        sdkKey = null;
        initialized = false;
        listenerName = null;
        interstitialLoaded = false;
        rewardedLoaded = false;
        reportingLoadFailure = false;
    }
}
