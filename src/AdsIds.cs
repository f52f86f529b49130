/*
 * Startup configuration for ads. Awake copies inspector IDs into static fields of the ad wrappers
 * and the IAP manager, builds store links from the app identifier, and starts a download that sets
 * the shared CB_Promotion flag. Until that download succeeds CB_Promotion stays false, so every
 * Chartboost branch is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsIds : MonoBehaviour
{

    public static bool startAd = false;
    public static int adsCount = 0;
    public static bool CB_Promotion = false;
    public BannerPosition bannerPosition;
    public BannerSize bannerSize;
    public string CB_permissionUrl = "https://config.example/CBPermission.json";
    public JsonData itemData;

    public string chartboostId;
    public string chartboostSignature;

    public string adMobBanner;
    public string adMobInterstitial;

    public string vungleId;
    public string vunglePlacementId;

    public string applovinSdkKey;

    public string unityAdsId;

    public string mainPlistUrl;

    public static string appId;
    public static string reviewUrl;
    public string moreGamesPlayStore;

    //extra
    public static string moreGames;
    public PurchaseID_Controller[] purchaseIDController;

    void OnValidate()
    {
        // OnValidate runs in the editor when inspector values change and pushes the Chartboost app
        // id and signature into its settings.
        ChartboostSDK.CBSettings.setAppId(chartboostId, chartboostSignature);
    }

    IEnumerator CheckCB_Permission()
    {
        WWW www = new WWW(CB_permissionUrl);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("CB_Permission: WWW error: " + www.error);
        }
        else
        {
            itemData = JsonMapper.ToObject(www.text);
            // Expects a CB_Permission array whose first entry has a Permission value of true or
            // false. Any other value throws in bool.Parse, which stops the coroutine and leaves
            // the flag unchanged.
            CB_Promotion = bool.Parse(itemData["CB_Permission"][0]["Permission"].ToString());
        }
        www.Dispose();
    }

    void Awake()
    {
        StartCoroutine(CheckCB_Permission());
        AdMob.bannerPosition = bannerPosition;
        AdMob.bannerSize = bannerSize;
        Advertisement.Initialize(unityAdsId);
        MyIAPManager.purchaseIDController = purchaseIDController;
        //AdMob
        AdMob.bannerID = adMobBanner;
        AdMob.interstitialID = adMobInterstitial;

        //Vungle
        VungleScript.key = vungleId;
        VungleScript.vunglePlacementID = vunglePlacementId;

        //AppLovin
        Lovin.sdkKey = applovinSdkKey;

        //Splash
        GetSplashLink.mainServerUrl = mainPlistUrl;

        //Extra
        appId = "https://play.google.com/store/apps/details?id=" + Application.identifier;
        // The review link uses the market scheme with this app's package identifier.
        reviewUrl = "market://details?id=" + Application.identifier;
        moreGames = moreGamesPlayStore;
    }
    void Update()
    {
    }
}
