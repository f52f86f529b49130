/*
 * Starts the AppLovin SDK with the static sdkKey, preloads interstitial and rewarded ads, then
 * reacts to SDK event strings by granting rewards, muting audio during ads and reloading ads.
 */
using UnityEngine;

public class Lovin : MonoBehaviour 
{
	public static string sdkKey;
	public static bool rewardedAd;
	public static bool simpleAd;


	void Awake()
	{
	}
	void Start () 
	{
		
		DontDestroyOnLoad (this.gameObject);
		AppLovin.SetSdkKey (sdkKey);
		AppLovin.InitializeSdk ();
		AppLovin.LoadRewardedInterstitial ();
		// Events are delivered to this object by name, which is why it is kept across scene loads.
		AppLovin.SetUnityAdListener (this.gameObject.name);
		AppLovin.PreloadInterstitial ();

	}

    void onAppLovinEventReceived(string ev) 
	{
		// Reward events are '|'-separated, and fields 1 and 2 are read, so fewer than three fields
		// throws; a new rewarded ad is requested afterwards.
		if(ev.Contains ("REWARDAPPROVEDINFO"))
		{
            PlayerPrefs.SetString ("a", "rewarded ad is called");
			char[] delimitedChars = { '|' };
			string[] tokens = ev.Split (delimitedChars);
			double amount = double.Parse(tokens[1]);
            AudioListener.volume = 1;
            string hash = tokens[2];
			InAppsData.RewardedAdWatched ();

			AppLovin.LoadRewardedInterstitial ();
		}
		// Audio is muted while an ad shows and restored when it hides, with
		// AppController.adShowing set false on show and true on hide.
		if (string.Equals (ev, "DISPLAYEDINTER") || string.Equals (ev, "VIDEOBEGAN")) 
		{
			AppLovin.PreloadInterstitial ();
            AppController.adShowing = false;
            AudioListener.volume = 0;
            

        }
		if (string.Equals (ev, "HIDDENINTER") || string.Equals (ev, "VIDEOSTOPPED")) 
		{
            AppController.adShowing = true;
            AudioListener.volume = 1;
        }
		
		if (string.Equals (ev, "LOADEDINTER")) 
		{
		}
		
		// A failed load triggers another rewarded load request.
		if (string.Equals (ev, "LOADFAILED")) 
		{
			AppLovin.LoadRewardedInterstitial ();
		}

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
