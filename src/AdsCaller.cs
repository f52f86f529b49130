/*
 * Shows an interstitial each time its object is enabled. The placement chosen in the inspector
 * decides whether an ad may show and which provider order is tried. Gating uses PlayerPrefs flags
 * plus the static AdsIds.adsCount shared by all instances. Each Show method walks a fallback chain
 * across the ad SDKs and catches and logs any exception, so a failing SDK ends only that ad
 * attempt.
 */
using UnityEngine;
using ChartboostSDK;
public class AdsCaller : MonoBehaviour
{

    public enum AdLocation
    {
        MainMenu,
        Selection,
        Pause,
        GameEnd,
        Static
    }

    public AdLocation adLocation;

    void OnEnable()
    {
        switch (adLocation)
        {
            case AdLocation.MainMenu:
                // RemoveAds 0 means ads are allowed. The main menu also needs adsCount above 0,
                // and adsCount starts at 0 each run, so the first main-menu enable of a run shows
                // nothing unless another placement counted first.
                if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 && PlayerPrefs.GetInt("AdsShow", 0) > 0 && AdsIds.adsCount > 0)
                {
                    ShowMainMenuAd();
                }
                break;
            case AdLocation.Selection:
                if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 && PlayerPrefs.GetInt("AdsShow", 0) > 0)
                {
                    // Counted before showing, so a later main-menu enable in the same run passes
                    // its adsCount check.
                    AdsIds.adsCount++;
                    ShowSelectionAd();
                }
                break;
            case AdLocation.Pause:
                if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 && PlayerPrefs.GetInt("AdsShow", 0) > 0)
                {
                    ShowPauseAd();
                }
                break;
            case AdLocation.GameEnd:
                if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
                {
                    // On a fresh install (AdsShow 0, adsCount 0), the first game end shows nothing
                    // and only raises adsCount to 1. The next one sets AdsShow to 1 and shows an
                    // ad, and from then on the AdsShow checks in the other placements pass.
                    if (AdsIds.adsCount >= 1 || PlayerPrefs.GetInt("AdsShow", 0) > 0)
                    {
                        PlayerPrefs.SetInt("AdsShow", 1);
                        ShowGameEndAd();
                    }
                    // Incremented whether or not an ad showed, and this is what lets the next call
                    // pass.
                    AdsIds.adsCount++;
                }
                break;
            case AdLocation.Static:
                // Uses the same warm-up as game end and shares adsCount with it, so either
                // placement can open the gate for the other.
                if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
                {
                    if (AdsIds.adsCount >= 1 || PlayerPrefs.GetInt("AdsShow", 0) > 0)
                    {
                        PlayerPrefs.SetInt("AdsShow", 1);
                        ShowStaticAd();
                    }
                    AdsIds.adsCount++;
                }
                break;
        }
    }
    public void ShowStaticAd()
    {
        try
        {
            // Chartboost is tried only when the remote promotion flag is on and an ad is cached
            // for this location.
            if (AdsIds.CB_Promotion == true && Chartboost.hasInterstitial(CBLocation.Static))
            {
                Chartboost.showInterstitial(CBLocation.Static);
            }
            else
            {
                if (AdsIds.CB_Promotion == true)
                {
                    // Requests a Chartboost ad for a later call, then falls back to AdMob in this
                    // one.
                    Chartboost.cacheInterstitial(CBLocation.Static);
                }
                if (AdMob.IsInterstitialReady())
                {
                    AdMob.ShowInterstitial();
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void ShowMainMenuAd()
    {
        try
        {
            // The chain is Chartboost, AdMob, AppLovin, then Unity Ads or Vungle; the first ready
            // provider shows and the rest are skipped.
            if (AdsIds.CB_Promotion == true && Chartboost.hasInterstitial(CBLocation.MainMenuEnd))
            {
                Chartboost.showInterstitial(CBLocation.MainMenuEnd);
            }
            else
            {
                if (AdsIds.CB_Promotion == true)
                {
                    Chartboost.cacheInterstitial(CBLocation.MainMenuEnd);
                }
                if (AdMob.IsInterstitialReady())
                {
                    AdMob.ShowInterstitial();
                }
                else if (AppLovin.HasPreloadedInterstitial())
                {
                    AppLovin.ShowInterstitial();
                }
                else
                {
                    // Preloads AppLovin only when it had nothing ready, so a later call can use
                    // it.
                    AppLovin.PreloadInterstitial();
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                    {
                        UnityEngine.Advertisements.Advertisement.Show();
                    }
                    else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
                    {
                        Vungle.playAd(VungleScript.vunglePlacementID);
                        // Sets the global audio volume to 0 when a Vungle ad starts; this class
                        // does not raise it again.
                        AudioListener.volume = 0;
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void ShowSelectionAd()
    {
        try
        {
            // Same chain as the main-menu ad, but Chartboost is checked at the Static location.
            if (AdsIds.CB_Promotion == true && Chartboost.hasInterstitial(CBLocation.Static))
            {
                Chartboost.showInterstitial(CBLocation.Static);
            }
            else
            {
                if (AdsIds.CB_Promotion == true)
                {
                    Chartboost.cacheInterstitial(CBLocation.MainMenuEnd);
                }
                if (AdMob.IsInterstitialReady())
                {
                    AdMob.ShowInterstitial();
                }
                else if (AppLovin.HasPreloadedInterstitial())
                {
                    AppLovin.ShowInterstitial();
                }
                else
                {
                    AppLovin.PreloadInterstitial();
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                    {
                        UnityEngine.Advertisements.Advertisement.Show();
                    }
                    else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
                    {
                        Vungle.playAd(VungleScript.vunglePlacementID);
                        AudioListener.volume = 0;
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void ShowPauseAd()
    {
        try
        {
            // The pause ad skips Chartboost; the order is AppLovin, Unity Ads, Vungle, then AdMob.
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
            else
            {
                AppLovin.PreloadInterstitial();
                if (UnityEngine.Advertisements.Advertisement.IsReady())
                {
                    UnityEngine.Advertisements.Advertisement.Show();
                }
                else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
                {
                    Vungle.playAd(VungleScript.vunglePlacementID);
                    AudioListener.volume = 0;
                }
                else if (AdMob.IsInterstitialReady())
                {
                    AdMob.ShowInterstitial();
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void ShowGameEndAd()
    {
        try
        {
            // The game-end ad tries Chartboost at GameLoopEnd, then Unity Ads, AppLovin, Vungle
            // and AdMob.
            if (AdsIds.CB_Promotion == true && Chartboost.hasInterstitial(CBLocation.GameLoopEnd))
            {
                Chartboost.showInterstitial(CBLocation.GameLoopEnd);
            }
            else
            {
                if (AdsIds.CB_Promotion == true)
                {
                    Chartboost.cacheInterstitial(CBLocation.GameLoopEnd);
                }
                if (UnityEngine.Advertisements.Advertisement.IsReady())
                {
                    UnityEngine.Advertisements.Advertisement.Show();
                }
                else if (AppLovin.HasPreloadedInterstitial())
                {
                    AppLovin.ShowInterstitial();
                }
                else
                {
                    AppLovin.PreloadInterstitial();
                    if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
                    {
                        Vungle.playAd(VungleScript.vunglePlacementID);
                        AudioListener.volume = 0;
                    }
                    else if (AdMob.IsInterstitialReady())
                    {
                        AdMob.ShowInterstitial();
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
}
