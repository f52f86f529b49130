/*
 * Adds progress to a named achievement and refreshes its row. When the stored total reaches the
 * target exactly, it swaps in the complete icon, adds one to the unclaimed count and shows the
 * claim button.
 */
using UnityEngine;
using UnityEngine.UI;


public class AchievementUpdater : MonoBehaviour
{
    public static AchievementUpdater instance;
    AchievementManager achievementManager;
    Text currentProgressTextUpdate;
    private int UpdatedItemIndex;

    public static AchievementUpdater Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AchievementUpdater();
            }

            return instance;
        }
    }

    public void Add(string name, float progress)
    {
        // The manager is looked up on every call, so one must exist in the loaded scene.
        achievementManager = FindObjectOfType<AchievementManager>();
        float currentAchievementProgress = Data.Instance.GetAchievementProgressData(name);
        Data.Instance.SetAchievementProgressData(name, currentAchievementProgress + progress);
        // Finds the row index by name; with no match, the index from an earlier call is reused.
        for (int i = 0; i < achievementManager.Achievements.Length; i++)
        {
            if (achievementManager.Achievements[i].Name == name)
            {
                UpdatedItemIndex = i;
            }
        }
        achievementManager.achivementList[UpdatedItemIndex].BarProgress();
        // Uses exact float equality: with a target of 3 and steps of 1, only the call that lands
        // on 3 fires.
        if (Data.Instance.GetAchievementProgressData(name) == achievementManager.achivementList[UpdatedItemIndex].targetP)
        {
            achievementManager.achivementList[UpdatedItemIndex].image.sprite = achievementManager.Achievements[UpdatedItemIndex].IconComplete;
            GlobalConstant.notificationCount=GlobalConstant.notificationCount+1;
            achievementManager.achivementList[UpdatedItemIndex].claimBtn.SetActive(true);
        }
    }
}
