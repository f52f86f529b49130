/*
 * Static fields that any script reads and writes directly, with nothing saved, so each starts at
 * 0, 0f or false on every launch, unlike the PlayerPrefs values in Data.
 */
using UnityEngine;

/// <summary>
/// Game state shared between scripts and scenes.
/// </summary>
public static class GlobalConstant
{
    public static int money;
    public static int notificationCount;
    public static int Mode;
    public static int currentLevel;
    public static int vehicleType;
    /// <summary>
    /// WatchVideoStore.WatchVideo sets this to the number of the chosen offer (1 to 4) just before
    /// it asks MainMenu for a rewarded ad.
    /// </summary>
    public static int watchVideo;
    public static int ammoCount;
    public static float playerHealth;
    public static bool isGameSuccess;
    public static bool isGameOver;
    public static bool InAPP;
    public static bool isAmmoOut;
    public static bool isPause;
    public static bool oncetime;
    public static bool mainscene;
    public static bool isWorngWay;
    public static int totalKill;
    public static int targetKill;
    public static int totalBulletSM;
    public static float totalTime;
    public static bool isTagChanged;
    public static int playerRank;
    public static bool isguide;
    public static bool isEnemyFight;
    public static bool isFastRunnig;
    public static bool isOnGunShopingPoint;
    public static bool isShootControlOn;
    public static bool passengerInCar;
    public static bool isBicepEquipment;
    public static bool isWeightEquipment;
}
