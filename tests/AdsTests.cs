/*
 * Drives the game's ad code through the test helpers and checks coins, pause state and which ad
 * network each ad spot shows. Every test begins with Fx.Reset, and Engine.Frame advances one
 * frame; the Vungle test shows a rewarded ad paying only on the frame after it starts. Enable
 * places one AdsCaller and reads its log to learn which networks it showed, Networks loads chosen
 * networks, and Visits joins them from a reset, so the location tests can state, visit by visit,
 * which network wins.
 */
using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Loc = AdsCaller.AdLocation;

public class AdsTests
{
    [Fact]
    public void RewardedVideoPaysWhatWatchVideoAsks()
    {
        Fx.Reset();
        Data.Instance.SetCoins(100);
        MenuScene s = Fx.Menu();
        // GetCoins pays nothing at once: one frame later 100 has become 150 and the menu's money
        // text shows it.
        s.menu.GetCoins();
        Engine.Frame();
        Assert.Equal((150, "150"), (Data.Instance.GetCoins(), s.menu.moneyText.text));
        s.menu.BtnClick("btnPlay");
        // Watch codes 1 to 4 pay pay[i - 1], so 100, 200, 300 and 500, and the store's money text
        // must match each new total.
        int[] pay = { 100, 200, 300, 500 };
        for (int i = 1; i <= 4; i++)
        {
            int before = Data.Instance.GetCoins();
            s.store.WatchVideo(i);
            Assert.Equal(before + pay[i - 1], Data.Instance.GetCoins());
            Assert.Equal(Data.Instance.GetCoins() + "", s.store.money.text);
        }
    }

    [Fact]
    public void VungleAdEndsOnALaterFrameAndOnlyARewardedOnePays()
    {
        Fx.Reset();
        Data.Instance.SetCoins(10);
        // The permission file does not exist, so the setup is wrapped in Fx.Log, where a missing
        // file's WWW error is logged, as the Chartboost test shows.
        Fx.Log(() => Fx.Add<AdsIds>("AdsIds", a => (a.CB_permissionUrl, a.vungleId, a.vunglePlacementId) = ("file:///nonexistent.json", "v", "p")));
        Fx.Add<VungleScript>("VungleScript");
        Engine.Frame();
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<MainMenu>().GetCoins();
        // While the rewarded ad runs, time scale and volume are 0 and no coins are paid; the next
        // frame ends it, restores both to 1, clears adShowing and pays 50 (10 becomes 60).
        Assert.Equal((0f, 0f, 10), (Time.timeScale, AudioListener.volume, Data.Instance.GetCoins()));
        Engine.Frame();
        Assert.Equal((1f, 1f, 60, false), (Time.timeScale, AudioListener.volume, Data.Instance.GetCoins(), AppController.adShowing));
        // With AdsShow set, the Pause spot plays a Vungle ad that mutes again; after it ends the
        // coins stay at 60, since only the rewarded ad pays, and placement p is available again.
        PlayerPrefs.SetInt("AdsShow", 1);
        Enable(Loc.Pause);
        Assert.Equal(0f, AudioListener.volume);
        Engine.Frame();
        Assert.Equal((1f, 60, true), (AudioListener.volume, Data.Instance.GetCoins(), Vungle.isAdvertAvailable("p")));
    }

    [Theory]
    [InlineData(3, 7)]
    [InlineData(1, 32)]
    public void AmmoVideoRefillsAndResumes(int mode, int ammo)
    {
        Fx.Reset();
        Fx.Menu();
        SceneManager.LoadScene("OpenShooting");
        // ammoCount starts at 2: mode 3 ends with 7 and isAmmoOut cleared, mode 1 ends with 32 and
        // isAmmoOut still set; in both the pause flag is cleared, the AmmoOut panel is hidden and
        // time scale goes from 0 back to 1.
        GameUI ui = Fx.Add<GameUI>("GameUI", x => x.panels.AmmoOutPannel = MenuScene.Child("AmmoOut", x.gameObject));
        (GlobalConstant.Mode, GlobalConstant.ammoCount, GlobalConstant.isAmmoOut, GlobalConstant.isPause) = (mode, 2, true, true);
        Time.timeScale = 0;
        GlobalConstant.watchVideo = 6;
        MainMenu.ShowRewardedAd();
        Assert.Equal((ammo, mode != 3, false, false), (GlobalConstant.ammoCount, GlobalConstant.isAmmoOut, GlobalConstant.isPause, ui.panels.AmmoOutPannel.activeSelf));
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("applovin-key", 60)]
    [InlineData("", 10)]
    public void LovinStartsAppLovinAndItsRewardPays(string key, int coins)
    {
        // With an SDK key, Lovin starts AppLovin, its rewarded ad is ready and GetCoins pays 50 at
        // once (10 becomes 60); with an empty key nothing is ready and coins stay at 10.
        Fx.Reset();
        Data.Instance.SetCoins(10);
        Fx.Log(() => Fx.Add<AdsIds>("AdsIds", a => (a.CB_permissionUrl, a.applovinSdkKey) = ("file:///nonexistent.json", key)));
        Fx.Add<Lovin>("AdsListener");
        Engine.Frame();
        SceneManager.LoadScene("MainMenu");
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<MainMenu>().GetCoins();
        Assert.Equal(coins, Data.Instance.GetCoins());
        Assert.Equal(key != "", AppLovin.IsIncentInterstitialReady());
    }

    [Fact]
    public void AdsIdsHandsIdsOnAndReadsTheChartboostSwitch()
    {
        Fx.Reset();
        string path = Path.GetTempFileName();
        // A local JSON file whose CB_Permission entry says true turns CB_Promotion on; the ids set
        // by Fx.Menu reach AdMob, VungleScript and Lovin, and every network reports a ready ad. A
        // missing file logs a WWW error and leaves CB_Promotion off.
        File.WriteAllText(path, "{ \"CB_Permission\": [ { \"Permission\": \"true\" } ] }");
        MenuScene s = Fx.Menu(new Uri(path).AbsoluteUri);
        Assert.True(AdsIds.CB_Promotion);
        Assert.Same(s.ads.purchaseIDController, MyIAPManager.purchaseIDController);
        Assert.Equal(("admob-interstitial", "vungle-placement", "applovin-sdk-key"), (AdMob.interstitialID, VungleScript.vunglePlacementID, Lovin.sdkKey));
        Assert.True(Advertisement.IsReady());
        Assert.True(AppLovin.IsIncentInterstitialReady() && AppLovin.HasPreloadedInterstitial() && AdMob.IsInterstitialReady());
        Assert.True(Vungle.isAdvertAvailable("vungle-placement"));
        Fx.Reset();
        Assert.Contains("Error: CB_Permission: WWW error", Fx.Log(() => Fx.Menu(new Uri(path + ".gone").AbsoluteUri)));
        Assert.False(AdsIds.CB_Promotion);
        File.Delete(path);
    }

    /// <summary>
    /// Places one AdsCaller at the location and returns a letter for each network named in what it
    /// logged. The letters come in the fixed order C, M, L, U, V, not the order of showing; an
    /// empty string means no ad was shown.
    /// </summary>
    static string Enable(Loc at)
    {
        string log = Fx.Log(() => Fx.Add<AdsCaller>("Ad" + at, c => c.adLocation = at));
        string shown = "";
        foreach (var (word, c) in new[] { ("Chartboost", "C"), ("AdMob", "M"), ("AppLovin", "L"), ("Unity Ads", "U"), ("Vungle", "V") })
            shown += log.Contains(word) ? c : "";
        return shown;
    }

    // C: Chartboost cached at every location, M: AdMob, L: AppLovin, U: Unity Ads, V: Vungle.
    static void Networks(string loaded, bool promoted)
    {
        // AdMob's interstitial id is set even when M is not loaded, while Vungle's placement id is
        // set only with V; one frame runs before any AdsCaller is placed.
        AdsIds.CB_Promotion = promoted;
        if (loaded.Contains('C'))
            foreach (CBLocation l in new[] { CBLocation.Static, CBLocation.MainMenuEnd, CBLocation.GameLoopEnd })
                Chartboost.cacheInterstitial(l);
        if (loaded.Contains('M'))
            new GameObject("AdMob").AddComponent<AdMob>();
        AdMob.interstitialID = "admob";
        if (loaded.Contains('L'))
        {
            AppLovin.SetSdkKey("applovin");
            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
        }
        if (loaded.Contains('U'))
            Advertisement.Initialize("unity");
        if (loaded.Contains('V'))
        {
            Vungle.init("vungle");
            Vungle.loadAd(VungleScript.vunglePlacementID = "vungle");
        }
        Engine.Frame();
    }

    /// <summary>
    /// Each run starts from a reset with AdsShow 1 and adsCount 1, so the fresh-install first
    /// visit, which only counts, is already behind; then the same location is visited the given
    /// number of times and the letters are joined.
    /// </summary>
    static string Visits(Loc at, string loaded, bool promoted, int visits)
    {
        Fx.Reset();
        PlayerPrefs.SetInt("AdsShow", 1);
        AdsIds.adsCount = 1;
        Networks(loaded, promoted);
        string shown = "";
        for (int i = 0; i < visits; i++)
            shown += Enable(at);
        return shown;
    }

    [Theory]
    [InlineData(Loc.MainMenu, "CMLUV", "MC")]
    [InlineData(Loc.Selection, "CMLUV", null)]
    [InlineData(Loc.Pause, "LUVM", "UU")]
    [InlineData(Loc.GameEnd, "CULVM", "UC")]
    [InlineData(Loc.Static, "CM", "MC")]
    public void EachLocationTriesItsNetworksInOrder(Loc at, string order, string cachedForNextVisit)
    {
        // Without promotion Chartboost is skipped and the first other network in order wins:
        // MainMenu shows M, Pause L, GameEnd U. With promotion each visit shows the next network
        // in order, which is then unloaded: at Static C then M, after which L, U and V remain and
        // nothing shows; at Pause C stays loaded but is never tried.
        Assert.Equal(order.TrimStart('C').Substring(0, 1), Visits(at, "CMLUV", false, 1));
        string loaded = "CMLUV";
        foreach (char next in order)
        {
            Assert.Equal(next + "", Visits(at, loaded, true, 1));
            loaded = loaded.Replace(next + "", "");
        }
        Assert.Equal("", Visits(at, loaded, true, 1));
        // With only M and U loaded the second visit can show C, which Networks never cached, so
        // the first visit cached it: MainMenu gives M then C, GameEnd U then C, and Pause, which
        // never uses Chartboost, U twice.
        if (cachedForNextVisit != null)
            Assert.Equal(cachedForNextVisit, Visits(at, "MU", true, 2));
    }

    [Theory]
    [InlineData(Loc.GameEnd, "UM")]
    [InlineData(Loc.Static, "MU")]
    public void FreshInstallCountsFirstThenShowsAndUnlocksTheOtherLocations(Loc at, string shown)
    {
        // After the reset Pause, Selection and MainMenu show nothing, and the first visit at
        // GameEnd or Static only raises adsCount to 1. The second shows U at GameEnd or M at
        // Static and sets AdsShow to 1. With adsCount put back to 0, MainMenu still shows nothing,
        // Selection shows the other one of M and U and counts 1, and after that MainMenu and Pause
        // each show U.
        Fx.Reset();
        Networks("MU", false);
        Assert.Equal("", Enable(Loc.Pause) + Enable(Loc.Selection) + Enable(Loc.MainMenu));
        Assert.Equal("", Enable(at));
        Assert.Equal((1, 0), (AdsIds.adsCount, PlayerPrefs.GetInt("AdsShow")));
        Assert.Equal(shown[0] + "", Enable(at));
        Assert.Equal((2, 1), (AdsIds.adsCount, PlayerPrefs.GetInt("AdsShow")));
        AdsIds.adsCount = 0;
        Assert.Equal("", Enable(Loc.MainMenu));
        Assert.Equal(shown[1] + "", Enable(Loc.Selection));
        Assert.Equal(1, AdsIds.adsCount);
        Assert.Equal("UU", Enable(Loc.MainMenu) + Enable(Loc.Pause));
    }
}
