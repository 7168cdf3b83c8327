/*
 * Persistent ad helper that survives scene loads, configures AdColony with the Android app ID and
 * its two zones, and hooks the SDK callbacks. Static wrappers pass zone IDs straight to the SDK
 * for availability checks and playback. Game audio is muted while a video plays, and a successful
 * rewarded view passes its amount to the scene's GameController.
 */
using UnityEngine;

public class CustomAdColonyManager : MonoBehaviour {
	
	public const string App_ID_IOS = "YOUR_IOS_APP_ID";
	public const string ZONE_IOS_REWARD_VIDEO = "YOUR_IOS_REWARD_ZONE_ID";
	public const string ZONE_IOS_NORMAL_VIDEO = "YOUR_IOS_NORMAL_ZONE_ID";

	public const string App_ID_ANDROID = "YOUR_ANDROID_APP_ID";
	public const string ZONE_ANDROID_REWARD_VIDEO = "YOUR_ANDROID_REWARD_ZONE_ID";
	public const string ZONE_ANDROID_NORMAL_VIDEO = "YOUR_ANDROID_NORMAL_ZONE_ID";

	GameController m_gameController;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		InitializeAdColony();

		// Callbacks are assigned with =, so each assignment replaces any handler set earlier.
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
	}

	public void InitializeAdColony() {
		AdColony.Configure("version:1.0,store:google", App_ID_ANDROID, 
		                   new string[] { ZONE_ANDROID_REWARD_VIDEO, 
			ZONE_ANDROID_NORMAL_VIDEO});
	}

	public static bool IsVideoAvailable(string zone_id) {
		return AdColony.IsVideoAvailable(zone_id);
	}
	
	public static void ShowVideoAd(string zone_id) {
		AdColony.ShowVideoAd(zone_id);
	}
	
	public static bool IsV4VCAvailable(string zone_id) {
		return AdColony.IsV4VCAvailable(zone_id);
	}
	
	public static void ShowV4VC(bool popup_result, string zone_id) {
		AdColony.ShowV4VC(popup_result, zone_id);
	}
				
	private void OnVideoStarted() {
		AudioListener.volume = 0;
	}
	
	private void OnVideoFinished(bool adWasShown) {
		// Volume returns to 1 whether or not the ad was shown, not to whatever level was set
		// before muting.
		AudioListener.volume = 1;
	}

	private void OnV4VCResult (bool success, string name, int amount) {
		if(success){
			// The controller is looked up on the first reward and cached, which needs an active
			// object named "UI" carrying a GameController.
			if(m_gameController == null) {
				m_gameController = GameObject.Find("UI").GetComponent<GameController>();
			}
			m_gameController.ReplayscreenObj.GiveRewardStatus(amount);
		}
	}

	private void OnAdAvailabilityChange(bool avail, string zoneId) {
	}
}
