/*
 * Builds the achievement list UI from the inspector array and keeps the coin label and the
 * unclaimed-reward badge in step with shared GlobalConstant values. Start resets the unclaimed
 * count. InitaiteAchivement then creates one row per achievement and counts the completed ones not
 * yet claimed. Rows are added to achivementList in array order, so both share indices, and
 * AchievementUpdater relies on that. Update polls the shared counters each frame and rewrites
 * labels only when they change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
public class AchievementManager : MonoBehaviour {

    public Achievement[] Achievements;
    public List<AchievementItem> achivementList = new List<AchievementItem>();

    public GameObject achivementPrefeb;
    public GameObject achivementContainer;
    public Text money;

    public GameObject notificationCircle;
    public GameObject achivementPannel;
    private int tempMony;
    public Text notificationCircleText;
    private AchievementItem itemInfo;
    private int UpdatedItemIndex;
    private int tempNotificationCount;

    void Start()
    {
        if (money != null)
        {
            tempMony = Data.Instance.GetCoins();
            money.text = tempMony + "";
        }
        // Zeroed before the loop so the count reflects only this load's unclaimed completions.
        GlobalConstant.notificationCount = 0;
        tempNotificationCount = GlobalConstant.notificationCount;
        InitaiteAchivement();
        if (GlobalConstant.notificationCount == 0)
        {
            notificationCircle.SetActive(false);
        }
        else
        {
            notificationCircle.SetActive(true);
        }
    }

    void InitaiteAchivement()
    {
        for (int i = 0; i < Achievements.Length; i++)
        {
            GameObject item = Instantiate(achivementPrefeb);
            itemInfo = item.GetComponent<AchievementItem>();
            achivementList.Add(itemInfo);
            itemInfo.name.text = Achievements[i].Name;
            itemInfo.Description.text = Achievements[i].Description;
            // An achievement is complete when stored progress reaches or passes TargetProgress, so
            // progress 5 with a target of 5 counts.
            if (Data.Instance.GetAchievementProgressData(Achievements[i].Name) >= Achievements[i].TargetProgress)
            {
                itemInfo.image.sprite = Achievements[i].IconComplete;
                
                if (Data.Instance.GetAchievemenClaim("is" + Achievements[i].Name) == true)
                {
                }
                else
                {
                    // Adds one unclaimed reward, writes the count to Data and reads it back, so
                    // the shared count and the stored value match.
                    GlobalConstant.notificationCount=GlobalConstant.notificationCount+1;
                    Data.Instance.SetCalimAchivement(GlobalConstant.notificationCount);
                    GlobalConstant.notificationCount = Data.Instance.GetCalimAchivement();
                    itemInfo.claimBtn.SetActive(true);
                }
                
            }
            else
            {
                itemInfo.image.sprite = Achievements[i].IconIncomplete;
            }
            // The reward is written as a plain integer so ClaimBtn can parse it back.
            itemInfo.rewardText.text = Achievements[i].RewardPoints + "";
            itemInfo.targetP = Achievements[i].TargetProgress;
            if (achivementContainer != null)
            {
                // Passing false for worldPositionStays keeps the prefab's local layout under the
                // container instead of keeping its world position.
                item.transform.SetParent(achivementContainer.transform, false);
            }
        }
    }

    void LevelUp(string achivementname)
    {
        AchievementUpdater.Instance.Add(achivementname, 1.0f);
    }

    void Update()
    {
        // Compares against a cached value so the label is only rewritten when the shared money
        // changes.
        if (tempMony != GlobalConstant.money)
        {
            tempMony = GlobalConstant.money;
            if (money != null)
            {
                money.text = GlobalConstant.money + "";
            }
        }
        if (GlobalConstant.notificationCount == 0)
        {
            notificationCircle.SetActive(false);
        }
        else
        {
            if(notificationCircle.activeSelf==false)
            {
                print("kkjk");
                notificationCircle.SetActive(true);
            }
        }
        // tempNotificationCount is captured as 0 before the rows are counted, so a non-zero count
        // updates the badge text on the first frame.
        if(tempNotificationCount != GlobalConstant.notificationCount)
        {
            tempNotificationCount = GlobalConstant.notificationCount;
            notificationCircleText.text = GlobalConstant.notificationCount + "";
        }
        
    }

    public void Close()
    {
        achivementPannel.SetActive(false);
    }
    public void AchivemetBtn()
    {
        achivementPannel.SetActive(true);
    }
}

/// <summary>
/// Inspector-editable data for one achievement; Name is also the storage key for its progress and
/// claim state.
/// </summary>
[System.Serializable]
public class Achievement
{

    public string Name;
    public string Description;
    public Sprite IconIncomplete;
    public Sprite IconComplete;
    public int RewardPoints;
    [HideInInspector]
    public bool Earned;
    public float TargetProgress;
    public bool Secret;
    private float currentProgress;


}
