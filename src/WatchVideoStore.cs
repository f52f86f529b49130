using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's watch-a-video offers; each one adds its coins once the video is watched.
/// </summary>
public class WatchVideoStore : MonoBehaviour
{
    public static WatchVideoStore Instance;
    public Text money;

    public int watch1Coins;
    public int watch2Coins;
    public int watch3Coins;
    public int watch4Coins;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// An offer's button: plays a rewarded video that pays that offer (1 to 4) once watched.
    /// </summary>
    public void WatchVideo(int offer)
    {
        GlobalConstant.watchVideo = offer;
        MainMenu.ShowRewardedAd();
    }

    public void Watch1Success()
    {
        AddCoins(watch1Coins);
    }

    public void Watch2Success()
    {
        AddCoins(watch2Coins);
    }

    public void Watch3Success()
    {
        AddCoins(watch3Coins);
    }

    public void Watch4Success()
    {
        AddCoins(watch4Coins);
    }

    void AddCoins(int coins)
    {
        Data.Instance.SetCoins(coins + Data.Instance.GetCoins());
        money.text = Data.Instance.GetCoins() + "";
    }
}
