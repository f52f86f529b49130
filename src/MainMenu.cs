/*
 * Runs the main menu scene. Unity UI buttons call BtnClick with a name string, which shows and
 * hides panels, stores the chosen play mode in GlobalConstant.Mode and plays a click sound. Start
 * restores the saved quality level and coin count, and Update then keeps the coin label, the saved
 * coins and the ad image in step with shared static state every frame. A set of booleans records
 * which screen was open before the store, so the store's back button can return there. The level
 * and mode methods write GlobalConstant fields before loading the loading scene, and
 * ShowRewardedAd tries up to three ad providers in turn.
 */
using LitJson;
using UnityEngine;
using swaas.unity.googleanalytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using cn.sirius.nga;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {

	/// <summary>
	/// Panels that BtnClick shows and hides, usually one at a time in each case.
	/// </summary>
	public GameObject mainMenu,menuStart, modeSelection, chaseModePannel, driveModePannel, shootModePannel,raceModePannel,stuntModePannel,fightModePannel,settingPannel,storePannel;
	public Slider soundBar;
	public GameObject loadingScreen,selectionPannel,lostDataPannel;
	public SoundManger soundManager;
	private int qualityLevel;
	public Image loadingbar;
	public ObjectSelection selection;
	public GameObject removeadsbtn,adsimage;
	/// <summary>
	/// Set once the remove-ads button has been hidden, so Update does that work only once.
	/// </summary>
	private bool checkremoveads; 
	private MyIAPManager inAppScript;
	public Text systemMemory;
	public GameObject achivement;
	private bool ismainMenu=true;
	public Text moneyText;
	/// <summary>
	/// Last coin value Update saw in GlobalConstant.money; a difference means another script
	/// changed the coins.
	/// </summary>
	private int tempMoney;
    [Header("Settings")]
    public GameObject[] checkBoxImage; 
	/// <summary>
	/// Flags that remember the screen the store was opened from; BtnStoreback reads them to choose
	/// what to reopen.
	/// </summary>
	private bool isModeSelection;
	private bool isChaseMode;
	private bool isShootingMode;
	private bool isMegaRamp;
	private bool isRacing;
	/// <summary>
	/// When true, Update hides the ads image every frame; when false, it shows it.
	/// </summary>
	private bool isStunt, checkforadsimage;
	/// <summary>
	/// Runs each time the menu object becomes active, so time is unpaused and the coin label is
	/// refreshed on every return to the menu.
	/// </summary>
	void OnEnable()
	{
		GlobalConstant.mainscene = false;
		Time.timeScale = 1;
		moneyText.text = Data.Instance.GetCoins() + "";
	}

	void Start()
	{
		checkforadsimage = false;
		checkremoveads = false;
		ismainMenu = true;
		isModeSelection = false;
		isChaseMode = false;
		isShootingMode = false;
		isMegaRamp = false;
		isRacing = false;
		isStunt = false;
		moneyText.text = Data.Instance.GetCoins()+"";
		// Seeding both values from the saved coins makes them equal, so Update writes nothing back
		// on its first frame.
		GlobalConstant.money = Data.Instance.GetCoins();
		tempMoney = GlobalConstant.money;
		// The saved level is used directly as an index: a stored 1 applies quality level 1 and
		// leaves only checkBoxImage[1] ticked, so the array must be longer than any saved level.
		qualityLevel = Data.Instance.GetQuailty();
		QualitySettings.SetQualityLevel(qualityLevel,true);
        UnCheckAllBox();
		checkBoxImage[qualityLevel].SetActive(true);
		soundManager.MainMenuSound();
		// GameObject.Find returns null when no object has this name, so the scene must contain
		// MyIAPManager or this line throws.
		inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
		// Keeps the device screen from dimming while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        soundManager.MainMenuSound();
        

    }

    void UnCheckAllBox()
    {
        for (int i = 0; i < checkBoxImage.Length; i++)
        {
            checkBoxImage[i].SetActive(false);
        }
    }

    void Update()
	{
		// Example: if a purchase raises GlobalConstant.money from 100 to 150, this block runs
		// once, shows 150, saves 150, and stays idle until the value changes again.
		if (tempMoney != GlobalConstant.money) {
			tempMoney = GlobalConstant.money;
			moneyText.text = GlobalConstant.money+"";
			Data.Instance.SetCoins (GlobalConstant.money);
		}
		// GetInt returns 0 for a missing key, so the button stays visible until the RemoveAds
		// preference is stored as 1.
		if (PlayerPrefs.GetInt ("RemoveAds") == 1 && !checkremoveads) {
			removeadsbtn.SetActive (false);
			checkremoveads = true;
		}
		if (!checkforadsimage) {
			adsimage.GetComponent<Image> ().enabled = true;
		} else {
			adsimage.GetComponent<Image> ().enabled = false;
		}
		moneyText.text = Data.Instance.GetCoins()+"";
        // The slider drives the global volume every frame, except while a Vungle ad has stopped
        // time: its mute stands until the ad ends.
        if (Time.timeScale > 0)
            AudioListener.volume = soundBar.value;

	}

	public void remove()
	{
		removeadsbtn.SetActive (false);
	}

	/// <summary>
	/// Each case is reached by the exact string a button passes; a name with no matching case does
	/// nothing.
	/// </summary>
	public void BtnClick(string name)
	{
		switch (name) {
		// Play opens the store first; ismainMenu makes the store's back button return to the main
		// menu.
		case "btnPlay":
			achivement.SetActive (false);
			settingPannel.SetActive (false);
			storePannel.SetActive (true);
			mainMenu.SetActive (false);

			ismainMenu = true;
			isModeSelection = false;
			isChaseMode = false;
			isShootingMode = false;
			isMegaRamp = false;
			isRacing = false;
			isStunt = false;
			checkforadsimage = true;
			soundManager.BtnModeClickSound ();
			break;
		case "btnSetting":
			achivement.SetActive (false);
			menuStart.SetActive (false);
			settingPannel.SetActive (true);
			checkforadsimage = true;
			soundManager.BtnModeClickSound ();
			break;
        // Each quality case clears every tick, ticks its own box, applies the level with expensive
        // changes allowed, and saves it so Start restores it next time.
        case "LowQuality":
                UnCheckAllBox();
                checkBoxImage[0].SetActive(true);
                QualitySettings.SetQualityLevel(0, true);
            Data.Instance.SetQuailty(0);
            soundManager.BtnClickSound();
            break;
        case "MidQuality":
                UnCheckAllBox();
                checkBoxImage[1].SetActive(true);
                QualitySettings.SetQualityLevel(1, true);
            Data.Instance.SetQuailty(1);
            soundManager.BtnClickSound();
            break;
        case "HighQuality":
                UnCheckAllBox();
                checkBoxImage[2].SetActive(true);
                QualitySettings.SetQualityLevel(2, true);
            Data.Instance.SetQuailty(2);
            soundManager.BtnClickSound();
            break;
		case "PlayPrevious":
			SceneManager.LoadScene (2);
			soundManager.BtnClickSound();
			break;
		// Confirms the data wipe: saved data is deleted, then the selection panel opens with its
		// camera reset.
		case "btnYes":
			Data.Instance.DeleteData ();
			selectionPannel.SetActive (true);
			mainMenu.SetActive (false);
			selection.ResetCameraPos ();
			lostDataPannel.SetActive (false);
			soundManager.BtnClickSound();
			break;
		case "btnNo":
			lostDataPannel.SetActive (false);
			soundManager.BtnClickSound();
			break;
		case "btnBackSetting":
			achivement.SetActive (false);
			settingPannel.SetActive (false);
			mainMenu.SetActive (true);
			menuStart.SetActive (true);
			checkforadsimage = false;
			soundManager.BtnModeClickSound ();
			break;
		// The purchase is handed to MyIAPManager; the button itself is hidden later by Update once
		// the preference is set.
		case "RemoveAds":
			achivement.SetActive (false);
			settingPannel.SetActive (false);
			inAppScript.RemoveAds ();
			break;
		case "btnRateUs":
			achivement.SetActive (false);
			settingPannel.SetActive (false);
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
			break;
		case "btnMore":
			settingPannel.SetActive (false);
			soundManager.BtnClickSound();
			break;
		case "btnExit":
			achivement.SetActive (false);
			settingPannel.SetActive (false);
			Application.Quit ();
			soundManager.BtnClickSound();
			break;
		case "BtnUnlockAll":
			achivement.SetActive (false);
			settingPannel.SetActive (false);
			// Buys the product at position 6 of the purchase list; that list must hold at least
			// seven entries.
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController[6].purchaseID, 0);
			break;
		case "BtnAchivement":
			settingPannel.SetActive (false);
			achivement.SetActive (true);
			mainMenu.SetActive (false);
			soundManager.BtnClickSound();
			break;
		// Mode buttons set only their own flag and a mode number: chase 1, drive 2, shoot 3, race
		// 4, fight 5, open world 6, stunt 7.
		case "BtnChaseMode":
			ismainMenu = false;
			isModeSelection = false;
			isChaseMode = true;
			isShootingMode = false;
			isMegaRamp = false;
			isRacing = false;
			isStunt = false;
			GlobalConstant.Mode = 1;
			modeSelection.SetActive (false);
			chaseModePannel.SetActive (true);
			soundManager.BtnModeClickSound ();
			break;
		case "BtnDriveMode":
			ismainMenu = false;
			isModeSelection = false;
			isChaseMode = false;
			isShootingMode = false;
			isMegaRamp = true;
			isRacing = false;
			isStunt = false;
			GlobalConstant.Mode = 2;
			modeSelection.SetActive (false);
			driveModePannel.SetActive (true);
			soundManager.BtnModeClickSound ();
			break;
		case "BtnShootMode":
			ismainMenu = false;
			isModeSelection = false;
			isChaseMode = false;
			isShootingMode = true;
			isMegaRamp = false;
			isRacing = false;
			isStunt = false;
			GlobalConstant.Mode = 3;
			modeSelection.SetActive (false);
			shootModePannel.SetActive (true);
			soundManager.BtnModeClickSound ();
			break;
		case "BtnRaceMode":
			ismainMenu = false;
			isModeSelection = false;
			isChaseMode = false;
			isShootingMode = false;
			isMegaRamp = false;
			isRacing = true;
			isStunt = false;
			GlobalConstant.Mode = 4;
			modeSelection.SetActive (false);
			raceModePannel.SetActive (true);
			soundManager.BtnModeClickSound ();
			break;
		case "BtnStuntMode":
			ismainMenu = false;
			isModeSelection = false;
			isChaseMode = false;
			isShootingMode = false;
			isMegaRamp = false;
			isRacing = false;
			isStunt = true;
			GlobalConstant.Mode = 7;
			modeSelection.SetActive (false);
			stuntModePannel.SetActive (true);
			soundManager.BtnModeClickSound ();
			break;
		// Fight mode leaves the screen flags as they were, so the store's back button returns to
		// whichever screen they last named.
		case "BtFightMode":
			GlobalConstant.Mode = 5;
			modeSelection.SetActive (false);
			fightModePannel.SetActive (true);
			soundManager.BtnModeClickSound ();
			break;
		// Open world loads the scene at build index 2 directly, the same scene PlayPrevious loads,
		// instead of going through LoadingScene.
		case "BtOpenWorldMode":
			GlobalConstant.Mode = 6;
			modeSelection.SetActive (false);
			SceneManager.LoadScene (2);
			soundManager.BtnModeClickSound ();
			break;
		// Home closes every panel and opens the store; setting ismainMenu makes the store's back
		// button land on the main menu.
		case "BtnHome":
			mainMenu.SetActive (false);
			modeSelection.SetActive (false);
			chaseModePannel.SetActive (false);
			driveModePannel.SetActive (false);
			shootModePannel.SetActive (false);
			raceModePannel.SetActive (false);
			fightModePannel.SetActive (false);
			storePannel.SetActive (true);
			stuntModePannel.SetActive (false);
			ismainMenu = true;
			isModeSelection = false;
			isChaseMode = false;
			isShootingMode = false;
			isMegaRamp = false;
			isRacing = false;
			isStunt = false;
			soundManager.BtnClickSound ();
			break;
		case "BtnbackMode":
			mainMenu.SetActive (true);
			modeSelection.SetActive (false);
			storePannel.SetActive (false);
			ismainMenu = true;
			isModeSelection = false;
			isChaseMode = false;
			isShootingMode = false;
			isMegaRamp = false;
			isRacing = false;
			soundManager.BtnClickSound ();
			break;
		case "BtnStore":
			mainMenu.SetActive (false);
			modeSelection.SetActive (false);
			storePannel.SetActive (true);
			chaseModePannel.SetActive (false);
			driveModePannel.SetActive (false);
			shootModePannel.SetActive (false);
			raceModePannel.SetActive (false);
			fightModePannel.SetActive (false);
			stuntModePannel.SetActive (false);
			soundManager.BtnClickSound ();
			break;
		case "BtnStoreback":
			// The first flag that is set picks the screen to restore.
			if (ismainMenu) {
				checkforadsimage = false;
				mainMenu.SetActive (true);
				modeSelection.SetActive (false);
				storePannel.SetActive (false);
				chaseModePannel.SetActive (false);
				driveModePannel.SetActive (false);
				shootModePannel.SetActive (false);
				raceModePannel.SetActive (false);
				fightModePannel.SetActive (false);
			} else if (isModeSelection) {
				mainMenu.SetActive (false);
				modeSelection.SetActive (true);
				storePannel.SetActive (false);
				chaseModePannel.SetActive (false);
				driveModePannel.SetActive (false);
				shootModePannel.SetActive (false);
				raceModePannel.SetActive (false);
				fightModePannel.SetActive (false);
			} else if (isChaseMode) {
				mainMenu.SetActive (false);
				modeSelection.SetActive (false);
				storePannel.SetActive (false);
				chaseModePannel.SetActive (true);
				driveModePannel.SetActive (false);
				shootModePannel.SetActive (false);
				raceModePannel.SetActive (false);
				fightModePannel.SetActive (false);
			} else if (isMegaRamp) {
				mainMenu.SetActive (false);
				modeSelection.SetActive (false);
				storePannel.SetActive (false);
				chaseModePannel.SetActive (false);
				driveModePannel.SetActive (true);
				shootModePannel.SetActive (false);
				raceModePannel.SetActive (false);
				fightModePannel.SetActive (false);
			} else if (isShootingMode) {
				mainMenu.SetActive (false);
				modeSelection.SetActive (false);
				storePannel.SetActive (false);
				chaseModePannel.SetActive (false);
				driveModePannel.SetActive (false);
				shootModePannel.SetActive (true);
				raceModePannel.SetActive (false);
				fightModePannel.SetActive (false);
			} else if (isRacing) {
				mainMenu.SetActive (false);
				modeSelection.SetActive (false);
				storePannel.SetActive (false);
				chaseModePannel.SetActive (false);
				driveModePannel.SetActive (false);
				shootModePannel.SetActive (false);
				raceModePannel.SetActive (true);
				fightModePannel.SetActive (false);
			} else if (isStunt) {
				storePannel.SetActive (false);
				stuntModePannel.SetActive (true);
			}
			soundManager.BtnClickSound ();
			break;
		}
    }

    /// <summary>
    /// The chosen level goes into shared state before the scene change, so the loading scene can
    /// read it; LoadingScene must be in the build settings.
    /// </summary>
    public void LevelBtnClick(int level)
    {
        GlobalConstant.currentLevel = level;
        SceneManager.LoadScene("LoadingScene");
    }

    /// <summary>
    /// Stores the vehicle type for the next scene, then loads it the same way as LevelBtnClick.
    /// </summary>
    public void MegaRampBtnClick(int vehicleType)
    {
        GlobalConstant.vehicleType = vehicleType;
        SceneManager.LoadScene("LoadingScene");
    }

    public void RaceingMode()
    {
        GlobalConstant.Mode = 4;
        SceneManager.LoadScene("LoadingScene");
    }

    public void OpenWorldMode()
    {
        GlobalConstant.Mode = 6;
        SceneManager.LoadScene("LoadingScene");
    }

    /// <summary>
    /// Sets both the level and mode 7 before loading, so a stunt level can be started without the
    /// stunt button having set the mode.
    /// </summary>
    public void StuntMode(int level)
    {
        GlobalConstant.currentLevel = level;
        GlobalConstant.Mode = 7;
        SceneManager.LoadScene("LoadingScene");
    }

    /// <summary>
    /// Writes 5 into GlobalConstant.watchVideo first, so the value is already in place while the
    /// rewarded ad plays.
    /// </summary>
    public void GetCoins()
    {
		GlobalConstant.watchVideo = 5;
		ShowRewardedAd();
		}

	/// <summary>
	/// Providers are tried in a fixed order, Unity Ads, then AppLovin, then Vungle, and only the
	/// first one that is ready is shown; if none is ready, nothing happens.
	/// </summary>
	public static void ShowRewardedAd() {
		if (Advertisement.IsReady ("rewardedVideo")) {
			// Only the Unity Ads path reports its result through HandleShowResult.
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		} else if (AppLovin.IsIncentInterstitialReady ()) {
			AppLovin.ShowRewardedInterstitial ();
		} else if (Vungle.isAdvertAvailable (VungleScript.vunglePlacementID)) {
			Vungle.playAd (VungleScript.vunglePlacementID);
			VungleScript.rewardedAd = true;
			AppController.adShowing = true;
			// Pausing time and muting stay in effect until something sets them back; in this class
			// only OnEnable restores timeScale, and Update's volume line then resumes.
			Time.timeScale = 0;
			AudioListener.volume = 0;
		}
	}

	/// <summary>
	/// A Unity Ads reward is granted only when the ad is watched to the end; skipped and failed ads
	/// give nothing.
	/// </summary>
	private static void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			InAppsData.RewardedAdWatched ();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
}
