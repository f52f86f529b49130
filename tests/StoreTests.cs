/*
 * Runs the same six purchases through MyIAPManager twice: first with no store set up, where each
 * request is only logged, then after UnityPurchasing is initialized through Spy, where each
 * purchase reaches ProcessPurchase and is refused for an invalid receipt. Both passes must leave
 * coins, the ad flag and the locks unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    // Stands between the store and MyIAPManager to see what ProcessPurchase returns.
    class Spy : IStoreListener
    {
        public MyIAPManager iap;
        public int processed;
        /// <summary>
        /// Null until a purchase is processed, then the value of the latest one.
        /// </summary>
        public PurchaseProcessingResult? result;

        public void OnInitialized(IStoreController c, IExtensionProvider e) => iap.OnInitialized(c, e);
        public void OnInitializeFailed(InitializationFailureReason r) => iap.OnInitializeFailed(r);
        public void OnPurchaseFailed(Product p, PurchaseFailureReason r) => iap.OnPurchaseFailed(p, r);

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            processed++;
            return (result = iap.ProcessPurchase(e)).Value;
        }
    }

    [Fact]
    public void PurchasesReachTheStoreAndGrantNothingWithoutAValidReceipt()
    {
        Fx.Reset();
        Data.Instance.SetCoins(100);
        MenuScene s = Fx.Menu();
        MyIAPManager iap = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
        InAppPurchased coins = Fx.Add<InAppPurchased>("BuyCoins", b => b.inappNumber = 0);
        // goldList is still empty 4.8 seconds in; the extra 0.2 seconds brings the run to 5 before
        // buying.
        Engine.Run(4.8f);
        Assert.Empty(iap.goldList);
        Engine.Run(0.2f);
        // Three menu actions and three direct manager calls, matched by the log check to six
        // product ids.
        Action buy = () =>
        {
            s.menu.BtnClick("RemoveAds");
            s.menu.BtnClick("BtnUnlockAll");
            coins.Clicked();
            iap.GoldInApp(0, 10);
            iap.CashInApp(1, 20);
            iap.InAppPack(1, 0);
            Engine.Frame();
        };
        Action nothingGranted = () =>
        {
            // Coins stay at the 100 set above and RemoveAds at 0.
            Assert.Equal((100, 0), (Data.Instance.GetCoins(), PlayerPrefs.GetInt("RemoveAds")));
            Assert.True(s.menu.removeadsbtn.activeSelf);
            Assert.Equal(new[] { true, true, true }, Fx.Active(s.selection.locks));
        };
        string log = Fx.Log(buy);
        foreach (string id in new[] { "remove_ads", "unlock_all", "coins_small", "gold_small", "coins_big", "pack_2" })
            Assert.Contains("Purchasing product asychronously: '" + id + "'", log);
        // With no store initialized, no receipt check is logged.
        Assert.DoesNotContain("receipt", log);
        nothingGranted();

        var spy = new Spy { iap = iap };
        // Registers every product the manager lists so the store knows each id.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (PurchaseID_Controller p in MyIAPManager.purchaseIDController)
            builder.AddProduct(p.purchaseID, p.purchaseableType);
        UnityPurchasing.Initialize(spy, builder);
        UnityPurchasing.payForTests = true;
        log = Fx.Log(buy);
        Assert.Equal(6, spy.processed);
        // Split gives one more piece than there are matches, hence the minus one: six rejections
        // make seven pieces.
        Assert.Equal(6, log.Split("Invalid receipt, not unlocking content").Length - 1);
        // Refused purchases still return Complete, checked here on the last one.
        Assert.Equal(PurchaseProcessingResult.Complete, spy.result);
        nothingGranted();

        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", Fx.Log(iap.RestorePurchases));
    }
}
