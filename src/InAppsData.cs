/*
 * Static reward handlers run after purchases and rewarded ads. They credit coins through
 * Data.Instance and refresh whichever coin labels exist, store the remove-ads flag in PlayerPrefs,
 * and dispatch ad rewards by GlobalConstant.watchVideo. The component itself only keeps its
 * GameObject alive across scene loads.
 */
using UnityEngine;

public class InAppsData : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	
	}
    public static bool isWatched=false;

    public static void CoinsAddition(int coins )
    {
		GlobalConstant.InAPP = true;

		// Adds to the stored balance: 100 bought while holding 250 stores 350, and each label
		// below is rewritten from that new total.
		Data.Instance.SetCoins(coins+Data.Instance.GetCoins());
		// Each label is updated only when its singleton is non-null, so crediting works with any
		// mix of these screens loaded.
		if (ObjectSelection.Instance != null)
		{
			ObjectSelection.Instance.moneyText.text = Data.Instance.GetCoins() + "";
		}
		if (GameUI.Instance != null)
		{

			GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";


		}
		if (WatchVideoStore.Instance != null)
		{
			WatchVideoStore.Instance.money.text = Data.Instance.GetCoins() + "";
		}
		Debug.Log(coins + " Coins Added");
	}


	/// <summary>
	/// Gold takes the same path as cash, so both draw on the one coin balance.
	/// </summary>
	public static void GoldAddition (int coinsAds)
	{
		CoinsAddition(coinsAds);
    }

    public static void UnlockAllPurchased()
    {
		// Unlock-all also grants remove-ads, and unlike CoinsAddition it needs
		// ObjectSelection.Instance to be non-null.
		ObjectSelection.Instance.unlockalldone ();
		InAppsData.RemoveAdsPurchased();
		Debug.Log("Unlock All Purchased");
    }

    public static void RemoveAdsPurchased()
    {
		// The banner is destroyed only when an AdMob component exists, but the "RemoveAds" = 1
		// flag is saved either way, and Save writes it out immediately.
		if(FindObjectOfType<AdMob>())
		{
			AdMob.DestroyBanner();
		}
		PlayerPrefs.SetInt ("RemoveAds", 1);
		PlayerPrefs.Save();
        
		Debug.Log("Remove Ads Purchased");
    }




    public static void RewardedAdWatched()
    {
        Debug.Log("Reward Received");


        // 1–4 hand off to the video store, 5 adds 50 coins without refreshing labels, and 6
        // refills ammo and unpauses; any other value grants nothing.
        switch (GlobalConstant.watchVideo)
        {
            case 1:
                WatchVideoStore.Instance.Watch1Success();
                break;
            case 2:
                WatchVideoStore.Instance.Watch2Success();
                break;
            case 3:
                WatchVideoStore.Instance.Watch3Success();
                break;
            case 4:
                WatchVideoStore.Instance.Watch4Success();
                break;
            case 5:
                Data.Instance.SetCoins(50 + Data.Instance.GetCoins());
                print("reward");
                break;
            case 6:
                // Mode 3 gives 5 rounds and clears isAmmoOut, while other modes give 30; both hide
                // the panel and restore timeScale 1.
                if (GlobalConstant.Mode == 3)
                {
                    GlobalConstant.ammoCount += 5;
                    GlobalConstant.isAmmoOut = false;
                    GameUI.Instance.panels.AmmoOutPannel.SetActive(false);
                    Time.timeScale = 1;
                    GlobalConstant.isPause = false;
					GlobalConstant.oncetime = true;

				}
                else
                {
					GlobalConstant.ammoCount += 30;
                    GameUI.Instance.panels.AmmoOutPannel.SetActive(false);
                    Time.timeScale = 1;
                    GlobalConstant.isPause = false;
                }
                break;

        }
    }


    public static void StoreRewardedAdWathced()
    {
        ObjectSelection.Instance.UnlockItem();
    }

    public static void Pack(int packNum)
    {
        ObjectSelection.Instance.Unlockpack(packNum);
    }

}
