/*
 * Level picker for one game mode. On each enable it reads the stored unlock record for that mode
 * and reveals the buttons up to it. Start publishes the highest button index for chase, shooting
 * and stunt modes through static totals. Button handlers record the chosen level globally or
 * return to mode selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public enum Mode
    {
        Chasing,
        Driving,
        Shooting,
        Racing,
        Fighting,
        OpenWorld,
        Stunt
    }

    public Mode mode;
    public GameObject[] levelButtons;
    public GameObject[] locksImg;

    public GameObject modeSelection;
	public SoundManger soundmanager;

    int currentlevel;
    int unlocklevel;
    /// <summary>
    /// Static totals hold the highest button index, not the count: 10 buttons give 9.
    /// </summary>
    public static int totalChaseLevel;
    public static int totalShootingLevel;
    public static int totalStuntLevel;


    private void Start()
    {

        if (mode == Mode.Chasing)
            totalChaseLevel = levelButtons.Length - 1;
        if (mode == Mode.Shooting)
            totalShootingLevel = levelButtons.Length - 1;
        if(mode == Mode.Stunt)
            totalStuntLevel = levelButtons.Length - 1;
    }
    /// <summary>
    /// Runs each time the panel is shown, so newly stored unlocks appear without a reload.
    /// </summary>
    private void OnEnable()
    {
        UnlockLevel();
		soundmanager = FindObjectOfType<SoundManger> ();
        
    }
    void UnlockLevel()
    {
        switch (mode)
        {
            case Mode.Chasing:
                int chasingmoderecord = Data.Instance.GetUnlockLevelModeChase();
                print(chasingmoderecord + "unlockLevelChaseMode");
                // The loop is inclusive: a record of 2 reveals buttons 0, 1 and 2, so the record
                // must stay below the length of both arrays.
                for (int i = 0; i <= chasingmoderecord; i++)
                {
                    levelButtons[i].SetActive(true);
                    locksImg[i].SetActive(false);
                }
                break;
            // Driving does nothing, and OpenWorld has no case, so for either the buttons keep
            // their scene state.
            case Mode.Driving:
                break;
            case Mode.Shooting:

                int shootingmoderecord = Data.Instance.GetUnlockLevelModeShoot();
                print(shootingmoderecord + "unlockLevelShootMode");
                for (int i = 0; i <= shootingmoderecord; i++)
                {
                    levelButtons[i].SetActive(true);
                    locksImg[i].SetActive(false);
                }
                break;
            case Mode.Racing:
                int racingmoderecord = Data.Instance.GetUnlockLevelModeRace();
                for (int i = 0; i <= racingmoderecord; i++)
                {
                    levelButtons[i].SetActive(true);
                    locksImg[i].SetActive(false);
                }
                break;
            case Mode.Fighting:
                int fightingmoderecord = Data.Instance.GetUnlockLevelModeFight();
                for (int i = 0; i <= fightingmoderecord; i++)
                {
                    levelButtons[i].SetActive(true);
                    locksImg[i].SetActive(false);
                }
                break;
            case Mode.Stunt:
                int stuntmoderecord = Data.Instance.GetUnlockLevelModeStunt();
                for (int i = 0; i <= stuntmoderecord; i++)
                {
                    levelButtons[i].SetActive(true);
                    locksImg[i].SetActive(false);
                }
                break;



        }

    }
    /// <summary>
    /// Only stores the level number and plays the click sound.
    /// </summary>
    public void levelBtnClick(int levelnum)
    {
        GlobalConstant.currentLevel = levelnum;
		soundmanager.BtnClickSound ();
    }
    public void BtnBack()
    {
        modeSelection.SetActive(true);
        gameObject.SetActive(false);
		soundmanager.BtnClickSound ();
    }
}
