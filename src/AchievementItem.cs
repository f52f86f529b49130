/*
 * One row of the achievement list: it shows an achievement and pays out its reward when claimed.
 * Stored progress and the claimed flag are both keyed by the name label's text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class AchievementItem : MonoBehaviour {

    //which showing On the UI
    public Image image;
    public Text name;
    public Text Description;
    public Text rewardText;
    public Image progressSlider;
    public GameObject claimBtn;

    //Target Reach
    public float currentp;
    public float targetP;

    private GameUI gameUi;

    void Start()
    {
        progressSlider.fillAmount += 1 / targetP * Data.Instance.GetAchievementProgressData(name.text);
    }

    //calculated the Progress bar 
    public void BarProgress()
    {
        // Fill is stored progress divided by targetP, so progress 4 with a target of 10 gives 0.4.
        progressSlider.fillAmount = 1 / targetP * Data.Instance.GetAchievementProgressData(name.text);
    }
    //the claiming for the Achievement Rewords
    public void ClaimBtn()
    {
        Data.Instance.SetCoins(int.Parse(rewardText.text) + Data.Instance.GetCoins());
        if (GameUI.Instance != null)
        {
            GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";
        }
        claimBtn.SetActive(false);
        GlobalConstant.money = Data.Instance.GetCoins();
        GlobalConstant.notificationCount--;
        // The "is" + name key is what the manager checks on load to keep this button hidden.
        Data.Instance.SetAchievemenClaim("is" + name.text, true);
    }
	
}
