using UnityEngine;

/// <summary>
/// Vungle settings: AdsIds fills in the key and placement ID.
/// </summary>
public class VungleScript : MonoBehaviour
{
    public static string key;
    public static string vunglePlacementID;
    public static bool rewardedAd;
}
