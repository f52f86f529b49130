/*
 * Wraps PlayerPrefs behind Data.Instance, a singleton created on first use that holds no fields,
 * so every call goes straight to PlayerPrefs. Keys that were never written read as 0, false or an
 * empty list. Booleans are stored as the ints 1 and 0. Keyed entries add a name or index to a
 * fixed prefix, so each achievement, point and item gets its own saved value.
 */
using UnityEngine;

/// <summary>
/// Saved game data. Every value lives in PlayerPrefs; each Set and its Get use the same key.
/// </summary>
public class Data
{
    private static Data instance;

    public static Data Instance
    {
        get
        {
            // Created on the first read of Instance and never replaced afterwards.
            if (instance == null)
            {
                instance = new Data();
            }
            return instance;
        }
    }

    public int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins", 0);
    }

    public void SetCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    public float GetAchievementProgressData(string name)
    {
        // The name is appended as it stands: "GO TO FITNESS" reads the key "AchievementProgress_GO
        // TO FITNESS".
        return PlayerPrefs.GetFloat("AchievementProgress_" + name, 0f);
    }

    public void SetAchievementProgressData(string name, float progress)
    {
        PlayerPrefs.SetFloat("AchievementProgress_" + name, progress);
    }

    public bool GetAchievemenClaim(string key)
    {
        // Only a stored 1 reads as true; 0, a missing key or any other number gives false.
        return PlayerPrefs.GetInt("AchievementClaim_" + key, 0) == 1;
    }

    public void SetAchievemenClaim(string key, bool claimed)
    {
        PlayerPrefs.SetInt("AchievementClaim_" + key, claimed ? 1 : 0);
    }

    public int GetCalimAchivement()
    {
        // A single counter under its own key, separate from the per-achievement
        // "AchievementClaim_" flags above.
        return PlayerPrefs.GetInt("ClaimAchievement", 0);
    }

    public void SetCalimAchivement(int count)
    {
        PlayerPrefs.SetInt("ClaimAchievement", count);
    }

    public int GetSelectedVehicle()
    {
        return PlayerPrefs.GetInt("SelectedVehicle", 0);
    }

    public int GetSelectedCharacter()
    {
        return PlayerPrefs.GetInt("SelectedCharacter", 0);
    }

    public bool GetMoneyReceivedOneTime()
    {
        return PlayerPrefs.GetInt("MoneyReceivedOneTime", 0) == 1;
    }

    public void SetMoneyReceivedOneTime(bool received)
    {
        PlayerPrefs.SetInt("MoneyReceivedOneTime", received ? 1 : 0);
    }

    public bool GetAchivementPoint(int id)
    {
        return PlayerPrefs.GetInt("AchievementPoint_" + id, 0) == 1;
    }

    public void SetAchivementPoint(int id, bool reached)
    {
        PlayerPrefs.SetInt("AchievementPoint_" + id, reached ? 1 : 0);
    }

    /// <summary>
    /// The bought guns, saved as comma-separated indices; empty when nothing is saved.
    /// </summary>
    public int[] GetPurchaseGunsList()
    {
        // Saved "2,5" gives [2, 5] and a missing key gives an empty array; int.Parse throws a
        // FormatException on any part that is not a number, such as the empty middle part of
        // "2,,5".
        string saved = PlayerPrefs.GetString("PurchaseGunsList", "");
        if (saved == "")
        {
            return new int[0];
        }
        string[] parts = saved.Split(',');
        int[] guns = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            guns[i] = int.Parse(parts[i]);
        }
        return guns;
    }

    // Highest unlocked level index of each mode; 0 opens the first level.
    public int GetUnlockLevelModeChase()
    {
        return PlayerPrefs.GetInt("UnlockLevelModeChase", 0);
    }

    public int GetUnlockLevelModeShoot()
    {
        return PlayerPrefs.GetInt("UnlockLevelModeShoot", 0);
    }

    public int GetUnlockLevelModeRace()
    {
        return PlayerPrefs.GetInt("UnlockLevelModeRace", 0);
    }

    public int GetUnlockLevelModeFight()
    {
        return PlayerPrefs.GetInt("UnlockLevelModeFight", 0);
    }

    public int GetUnlockLevelModeStunt()
    {
        return PlayerPrefs.GetInt("UnlockLevelModeStunt", 0);
    }

    public int GetQuailty()
    {
        return PlayerPrefs.GetInt("Quality", 0);
    }

    public void SetQuailty(int quality)
    {
        PlayerPrefs.SetInt("Quality", quality);
    }

    public void SetFirstTimeRun(int value)
    {
        PlayerPrefs.SetInt("FirstTimeRun", value);
    }

    public bool GetItemUnlocked(int index)
    {
        // ObjectSelection passes the indices of its locks array here, so the scene's three locks
        // use ItemUnlocked_0 to ItemUnlocked_2.
        return PlayerPrefs.GetInt("ItemUnlocked_" + index, 0) == 1;
    }

    public void SetItemUnlocked(int index, bool unlocked)
    {
        PlayerPrefs.SetInt("ItemUnlocked_" + index, unlocked ? 1 : 0);
    }

    /// <summary>
    /// Clears everything that is saved.
    /// </summary>
    public void DeleteData()
    {
        // DeleteAll removes every PlayerPrefs key, including keys this class never writes;
        // afterwards each Get returns its default, so GetCoins gives 0.
        PlayerPrefs.DeleteAll();
    }
}
