using UnityEngine;

/// <summary>
/// Sets Vungle up with the key and placement ID that AdsIds fills in, and ends its ads: time and
/// sound come back, a rewarded ad pays, and the next ad is loaded.
/// </summary>
public class VungleScript : MonoBehaviour
{
    public static string key;
    public static string vunglePlacementID;
    public static bool rewardedAd;

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        Vungle.init(key);
        Vungle.onAdFinishedEvent += AdFinished;
        Vungle.loadAd(vunglePlacementID);
    }

    void AdFinished(string placementID, AdFinishedEventArgs args)
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AppController.adShowing = false;
        if (rewardedAd)
        {
            rewardedAd = false;
            InAppsData.RewardedAdWatched();
        }
        Vungle.loadAd(vunglePlacementID);
    }
}
