/*
 * Drives the game-over screen: revive in multiplayer; in single player, ads, free-gift timing,
 * rate-us, character purchase and sharing. Awake finds the child widgets, binds each button to its
 * handler, computes the gift cooldown and starts Unity Ads. ShowScreen runs each time the game
 * ends, and in single player calls GetTime before DisplayResultScreen so the gift timer is ready.
 * It then picks one promotion panel to show. The reward-video path depends on IsVideoAdAvailable
 * having set m_adType before WatchVideoDelegate reads it. PlayerPrefs keeps the play count, gifts
 * collected, gift start time and notification ID across sessions.
 */
using UnityEngine;
using System;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class ReplayScreen : MonoBehaviour, IMenuScreen {

	/// <summary>
	/// Ad network chosen by IsVideoAdAvailable and used later by WatchVideoDelegate to show the
	/// rewarded video.
	/// </summary>
	private eVideoAdType m_adType;

	private string adcolonyZoneID_RewardedVideo;
	private string adcolonyZoneID_NormalVideo;
	/// <summary>
	/// Coins a revive costs; it doubles after each paid revive and is capped at 100.
	/// </summary>
	private int m_iReviveCost = 5;
	private bool gameReset;
	private GameController m_gameController;
	private GameObject m_reviveObject, m_rateusObject, m_imageObject, m_freeGiftObject, m_characterselectionObject;
	private UIButton m_screenshotImage;
	private UIButton	m_reviveButton,
						m_replayButton,
						m_leaderboardButton,
						m_settingsButton,
						m_freeVideoButton,
						m_rateUsButton,
						m_shareButton,
						m_freeGiftButton,
						m_characterButton,
						m_bgButton;
	/// <summary>
	/// Cooldown between free gifts; GiftBoxTimer replaces this default from the stored gift count.
	/// </summary>
	private TimeSpan 	m_timeForFreeGift = new TimeSpan(4, 0, 0);
	private GameObject m_rewardVideoObj;
	private GameObject m_rewardMsg;

	private SpriteText m_reviveCost;
	private SpriteText m_reviveText;
	private SpriteText m_freeGiftText;

	private bool m_bIsScreenShotShown;

	private SocialNativeIOS m_iosNativeSocialObj;
	private SocialNativeAndroid m_androidNativeSocialObj;
	/// <summary>
	/// Seconds left to accept a revive in multiplayer; Update counts it down from 5.
	/// </summary>
	private float m_fReviveWithInTime = 5f;
	private TimeSpan timeLeft;
	private TimeSpan timeDiff;
	/// <summary>
	/// Static, so it is shared by every instance and keeps counting across result screens; starts
	/// at 1 and rises by one per DisplayResultScreen.
	/// </summary>
	private static int m_iRateUsCount = 1;
	/// <summary>
	/// Static counter like m_iRateUsCount; the character offer is checked when it is a multiple of
	/// 5.
	/// </summary>
	private static int m_characterCount = 1;
	private bool m_bIsReviveTimeStart = false;

	/// <summary>
	/// ID of the scheduled Android gift notification, kept so it can be cancelled before a new one
	/// is scheduled.
	/// </summary>
	private int m_iAndroidFreeGiftLocalNotificationID = 0;


	/// <summary>
	/// Runs once, when the screen object is created; the revive cost and revive countdown reset
	/// only here.
	/// </summary>
	private void Awake() {
		m_iReviveCost = 5;
		m_bIsReviveTimeStart = false;

		// The cooldown must be known before GetTime or ResetGiftTimer, both of which schedule a
		// notification with it.
		this.GiftBoxTimer ();
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
		m_iosNativeSocialObj 		= GameObject.Find ("IOS_Social_Native").GetComponent<SocialNativeIOS>();
		m_androidNativeSocialObj    = GameObject.Find ("Android_Social_Native").GetComponent<SocialNativeAndroid>();

		m_reviveObject 				= transform.Find("revive").gameObject;
		m_rateusObject 				= transform.Find("rateus").gameObject;
		m_imageObject 				= transform.Find("CC/bg_image").gameObject;
		m_reviveButton 				= transform.Find("revive/revive_button").GetComponent<UIButton>();
		m_replayButton 				= transform.Find("BC/bottom_panel/replay_button").GetComponent<UIButton>();
		m_leaderboardButton 		= transform.Find("BC/bottom_panel/leaderboard_button").GetComponent<UIButton>();
		m_settingsButton 			= transform.Find("BC/bottom_panel/settings_button").GetComponent<UIButton>();
		m_rateUsButton 				= transform.Find("rateus/rateus_button").GetComponent<UIButton>();
		m_shareButton 				= transform.Find("BC/bottom_panel/share_button").GetComponent<UIButton>();
		m_screenshotImage 			= transform.Find("CC/bg_image/image").GetComponent<UIButton>();
		m_freeGiftButton			= transform.Find("freegift/freegift_button").GetComponent<UIButton>();
		m_characterButton			= transform.Find("buy_new_characters/character_button").GetComponent<UIButton>();
		m_bgButton					= transform.Find("CC/bg_image/bg").GetComponent<UIButton>();
		m_rewardVideoObj			= transform.Find("reward_video_ad").gameObject;
		m_rewardMsg					= transform.Find("coin_earned_msg").gameObject;
		m_freeGiftObject			= transform.Find("freegift").gameObject;
		m_characterselectionObject	= transform.Find("buy_new_characters").gameObject;
		m_freeVideoButton			= transform.Find("reward_video_ad/video_button").GetComponent<UIButton>();
		m_reviveCost				= transform.Find("revive/revive_button/revive_cost").GetComponent <SpriteText>();
		m_freeGiftText				= transform.Find("freegift/freegift_text").GetComponent<SpriteText>();
		m_reviveText				= transform.Find("revive/revive_txt").GetComponent <SpriteText>();

		m_reviveButton.SetValueChangedDelegate (ReviveButtonDelegate);
		m_replayButton.SetValueChangedDelegate (ReplayButtonDelegate);
		m_leaderboardButton.SetValueChangedDelegate (LeaderboardButtonDelegate);
		m_settingsButton.SetValueChangedDelegate (SettingsButtonDelegate);
		m_rateUsButton.SetValueChangedDelegate (RateUsDelegate);
		m_shareButton.SetValueChangedDelegate (ShareButtonDelegate);
		m_freeGiftButton.SetValueChangedDelegate (FreeGiftButtonDelegate);
		m_bgButton.SetValueChangedDelegate (CloseButtonDelegate);
		m_characterButton.SetValueChangedDelegate (CharacterButtonDelegate);
		m_freeVideoButton.SetValueChangedDelegate (WatchVideoDelegate);

		m_imageObject.SetActive (false);
		m_bIsScreenShotShown = false;

		// Reloads the last notification ID so a notification scheduled in an earlier session can
		// still be cancelled.
		m_iAndroidFreeGiftLocalNotificationID = PlayerPrefs.GetInt ("FreeGiftLocalNotificationID", m_iAndroidFreeGiftLocalNotificationID);

		string appId = "YOUR_UNITY_ADS_GAME_ID";
		adcolonyZoneID_NormalVideo = CustomAdColonyManager.ZONE_ANDROID_NORMAL_VIDEO;
		adcolonyZoneID_RewardedVideo = CustomAdColonyManager.ZONE_ANDROID_REWARD_VIDEO;

		// Precaching and initialization are requested only on platforms where Unity Ads reports
		// support.
		if (Advertisement.isSupported) 
		{               // If the platform is supported...
			Advertisement.allowPrecache = true;     // Enable precaching
			Advertisement.Initialize(appId, false); // Initialize
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Maps the stored count of collected gifts to the next cooldown: 0 gives none (the first gift
	/// is ready at once), then 3 min, 6 min, 15 min, 30 min, 1 h, 2 h. Seven or more, or any count
	/// not listed, gives 4 h. TimeSpan takes hours, minutes, seconds.
	/// </summary>
	private void GiftBoxTimer() {
		switch (PlayerPrefs.GetInt ("noOfgiftscollected")) {
			case 0:
				m_timeForFreeGift = new TimeSpan(0, 0, 0);
				break;

			case 1:
				m_timeForFreeGift = new TimeSpan(0, 3, 0);
				break;

			case 2:
				m_timeForFreeGift = new TimeSpan(0, 6, 0);
				break;
			
			case 3:
				m_timeForFreeGift = new TimeSpan(0, 15, 0);
				break;
			
			case 4:
				m_timeForFreeGift = new TimeSpan(0, 30, 0);
				break;

			case 5:
				m_timeForFreeGift = new TimeSpan(1, 0, 0);
				break;

			case 6:
				m_timeForFreeGift = new TimeSpan(2, 0, 0);
				break;

			default:
				m_timeForFreeGift = new TimeSpan(4, 0, 0);
				break;
		}
	}

	private void UpdateTimeLeftForNextGift() {
	}

	/// <summary>
	/// Counts every single-player game over in PlayerPrefs and shows an interstitial on some of
	/// them.
	/// </summary>
	private void ShowForcedAD()
	{
		PlayerPrefs.SetInt("noOftimesPlayed", PlayerPrefs.GetInt("noOftimesPlayed") + 1);

		// Multiples of 3 take the first branch, so the video branch runs only for multiples of 7
		// that are not multiples of 3. Counts 3, 6, 9 show the static interstitial; 7 and 14 try
		// the video, falling back to AdColony; 21 shows the static one.
		if (PlayerPrefs.GetInt("noOftimesPlayed") % 3 == 0) {
			if (CustomChartboost.HasInterstitial(CustomChartboost.GAMEOVER_SCREEN_STATIC_INTERSTITIAL)) {
				CustomChartboost.ShowInterstitial(CustomChartboost.GAMEOVER_SCREEN_STATIC_INTERSTITIAL);
			}
		}
		else if (PlayerPrefs.GetInt("noOftimesPlayed") % 7 == 0) {
			if (CustomChartboost.HasVideoInterstitial(CustomChartboost.GAMEOVER_SCREEN_NORMAL_VIDEO)) {
				CustomChartboost.ShowVideoInterstitial(CustomChartboost.GAMEOVER_SCREEN_NORMAL_VIDEO);
			}
			else { 
				if (CustomAdColonyManager.IsVideoAvailable(adcolonyZoneID_NormalVideo)){
					CustomAdColonyManager.ShowVideoAd(adcolonyZoneID_NormalVideo);
				}
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Runs only while a multiplayer revive offer is open.
		if (Globals.IsGameInMultiplayerMode && m_bIsReviveTimeStart) {
			m_fReviveWithInTime -= Time.deltaTime;
			// CeilToInt rounds the label up, so 4.2 s left reads "5 sec". When the time reaches
			// zero the button is disabled and the countdown stops.
			m_reviveText.Text = "Revive - " + Mathf.CeilToInt(m_fReviveWithInTime) + " sec";

			if (m_fReviveWithInTime <= 0f) {
				m_reviveButton.controlIsEnabled = false;
				m_bIsReviveTimeStart = false;
			}
		}
	}

	/// <summary>
	/// The back key first closes an open screenshot preview; otherwise it asks whether to quit.
	/// </summary>
	public void GoToBackScreen() {
		if (m_imageObject.activeSelf) {
			CloseButtonDelegate(m_bgButton);

		}
		else {
			AndroidDialog _dialog = AndroidDialog.Create ("Mad Hop", "Are you sure you want to exit?");
			_dialog.OnComplete += OnDialogClose;
		}
	}

	/// <summary>
	/// Only YES quits the application; NO and other results leave the screen as it is.
	/// </summary>
	private void OnDialogClose(AndroidDialogResult result)
	{
		switch (result)
		{
			case AndroidDialogResult.YES:
				Application.Quit ();
				break;

			case AndroidDialogResult.NO:
				break;
		}
	}

	public void EnableReviveButton(bool enable)
	{
		m_reviveObject.SetActive (enable);
	}

	/// <summary>
	/// In multiplayer the score display is hidden and the other options are turned off. The revive
	/// panel appears only if the player can pay, in which case its 5-second countdown restarts.
	/// </summary>
	public void CheckConditionForMultiPlayer()
	{
		if (Globals.IsGameInMultiplayerMode) {
			
			m_gameController.EnableScore(false);
			m_gameController.ScoreManagerObj.EnableCurrentList(false);

			// With too few coins the revive panel stays hidden and no countdown starts.
			if (m_gameController.CoinBalance < m_iReviveCost) {
				m_reviveObject.SetActive(false);
			}
			else {
				m_reviveObject.SetActive(true);
				m_reviveButton.controlIsEnabled = true;
				m_bIsReviveTimeStart = true;
				m_fReviveWithInTime = 5f;
			}

			DisableAllOptions(false);

		}

	}

	/// <summary>
	/// Sets every option widget, including the buy-gold object, to the given state;
	/// CheckConditionForMultiPlayer passes false to hide them all.
	/// </summary>
	public void DisableAllOptions(bool enable) {
		m_replayButton.gameObject.SetActive (enable);	
		m_shareButton.gameObject.SetActive (enable);	
		m_leaderboardButton.gameObject.SetActive (enable);	
		m_settingsButton.gameObject.SetActive (enable);	
		m_rateusObject.SetActive (enable);	
		m_freeGiftObject.SetActive (enable);	
		m_characterselectionObject.SetActive (enable);	
		m_rewardVideoObj.SetActive (enable);
		m_gameController.BuyGoldObj.SetActive (enable);
	}

	/// <summary>
	/// Sets the main buttons to the given state. The reward-video panel changes only when an ad is
	/// ready, and this check also picks m_adType again.
	/// </summary>
	public void EnableAllOptions(bool enable) {
		m_replayButton.gameObject.SetActive (enable);	
		m_shareButton.gameObject.SetActive (enable);	
		m_leaderboardButton.gameObject.SetActive (enable);	
		m_settingsButton.gameObject.SetActive (enable);	
		// Hides or shows the rate-us, gift and character panels here; DisplayResultScreen decides
		// them.
		if (IsVideoAdAvailable()) {
			m_rewardVideoObj.SetActive (enable);	
		}
		m_gameController.BuyGoldObj.SetActive (enable);
	}

	public void ApplyScreenShot() {
		m_screenshotImage.SetTexture (Globals.ScreenShotTexture);
	}

	/// <summary>
	/// Resets the rate-us panel and revive labels, then in single player counts the game for forced
	/// ads and builds the result panel.
	/// </summary>
	public void ShowScreen() {
		ApplyScreenShot ();
		m_rateusObject.SetActive (false);

		m_reviveCost.Text = Globals.GoldSymbol + " " + m_iReviveCost.ToString ();
		m_reviveText.Text = "Revive ?  ";

		if (Globals.IsGameInMultiplayerMode) {
		}
		else {
			ShowForcedAD ();
			// In single Player
			if (gameReset == false) {
				gameReset = true;
				GetTime ();
				DisplayResultScreen ();
			}
		}
	}

	/// <summary>
	/// Picks a network at random, then falls back in a fixed order: Unity Ads, AdColony,
	/// Chartboost. Returns false only when none has a rewarded video. It always overwrites
	/// m_adType, so it must run before WatchVideoDelegate.
	/// </summary>
	private bool IsVideoAdAvailable() {
		bool bIsVideoAvailable = false;
		// The integer overload of Random.Range excludes the upper bound, so the cast value is 1, 2
		// or 3.
		m_adType = (eVideoAdType) UnityEngine.Random.Range (1, 4);
		
		switch (m_adType) {
			case eVideoAdType.ChartboostRewardVideoAd:
				bIsVideoAvailable  = CustomChartboost.HasVideoReward(CustomChartboost.GAMEOVER_SCREEN_REWARD_VIDEO);
				break;
			
			case eVideoAdType.Unity:
				bIsVideoAvailable  = Advertisement.isReady();
				break;
			
			case eVideoAdType.Adcolony:
				bIsVideoAvailable  = CustomAdColonyManager.IsV4VCAvailable (adcolonyZoneID_RewardedVideo);
				break;
		} 
		// The randomly chosen network is kept if it has a video ready.
		if (bIsVideoAvailable) {
			return bIsVideoAvailable;
		}


		// Fallback order when the random pick has nothing ready.
		if (Advertisement.isReady()) {
			m_adType = eVideoAdType.Unity;
			bIsVideoAvailable = true;
		}
		else if (CustomAdColonyManager.IsV4VCAvailable (adcolonyZoneID_RewardedVideo)) {
			m_adType = eVideoAdType.Adcolony;
			bIsVideoAvailable = true;
		}
		else if (CustomChartboost.HasVideoReward(CustomChartboost.GAMEOVER_SCREEN_REWARD_VIDEO)) {
			m_adType = eVideoAdType.ChartboostRewardVideoAd;
			bIsVideoAvailable = true;
		}
		return bIsVideoAvailable;
	}

	/// <summary>
	/// Loads the gift timer start from PlayerPrefs, or starts it now on first run with a
	/// notification due after the cooldown. Then it stores the elapsed and remaining time for
	/// DisplayResultScreen.
	/// </summary>
	private void GetTime () {
		string strTime = PlayerPrefs.GetString ("FreeGiftTime", string.Empty);
		DateTime giftTime;
		if (!string.IsNullOrEmpty (strTime)) {
			// If parsing fails, giftTime keeps DateTime's default value, so the elapsed time is
			// huge and the gift counts as ready.
			DateTime.TryParse (strTime, out giftTime);
		}
		else {
			giftTime = DateTime.Now;
			PlayerPrefs.SetString ("FreeGiftTime", giftTime.ToString ());
			AndroidLocalNotification.Instance.CancelLocalNotification (m_iAndroidFreeGiftLocalNotificationID);
			m_iAndroidFreeGiftLocalNotificationID = AndroidLocalNotification.Instance.ScheduleLocalNotification ("MadHop", "Hop in for a Free Gift now!", (int) m_timeForFreeGift.TotalSeconds);
			PlayerPrefs.SetInt ("FreeGiftLocalNotificationID", m_iAndroidFreeGiftLocalNotificationID);
		}

		// Example: a 15-minute cooldown started 10 minutes ago gives timeDiff 10 min and timeLeft
		// 5 min. Once the time has passed, timeLeft is negative.
		timeDiff = DateTime.Now - giftTime;
		timeLeft = m_timeForFreeGift - timeDiff;
	}

	/// <summary>
	/// Shows exactly one of four panels, in this priority: ready free gift, character offer,
	/// rate-us, reward video. If none applies, the gift panel shows a countdown with its button
	/// hidden.
	/// </summary>
	private void DisplayResultScreen() {
			
		CharacterShopManager.Instance.HaveEnoughCoinToBuyCharacter (m_gameController.CoinBalance);
		bool bCanPlayerBuyCharacter = CharacterShopManager.Instance.CanPlayerBuyCharacter;

		// The character offer needs enough coins and a fifth screen (counter 5, 10, …). Rate-us
		// needs a tenth (10, 20, …). The reward video is checked last, so its random network pick
		// happens only when the others are skipped.
		if (timeDiff >= m_timeForFreeGift) {
			m_freeGiftText.Text = "   Free Gift";
			m_freeGiftButton.gameObject.SetActive(true);
			m_freeGiftObject.SetActive (true);
			m_rateusObject.SetActive (false);
			m_rewardVideoObj.SetActive (false);
			m_characterselectionObject.SetActive (false);
		}
		else if (bCanPlayerBuyCharacter && (m_characterCount % 5 == 0)) {
			m_characterselectionObject.SetActive (true);
			m_freeGiftObject.SetActive (false);
			m_rateusObject.SetActive (false);
			m_rewardVideoObj.SetActive (false);
		}
		else if (m_iRateUsCount % 10 == 0) {
			m_rateusObject.SetActive (true);
			m_freeGiftObject.SetActive (false);
			m_rewardVideoObj.SetActive (false);
			m_characterselectionObject.SetActive (false);
		}
		else if (IsVideoAdAvailable()) {
			m_rewardVideoObj.SetActive (true);
			m_rateusObject.SetActive (false);
			m_freeGiftObject.SetActive (false);
			m_characterselectionObject.SetActive (false);
		}
		else {
			// Formats as hh:mm:ss from the Hours, Minutes and Seconds parts of timeLeft.
			m_freeGiftText.Text = string.Format("Free Gift in {0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
			m_freeGiftButton.gameObject.SetActive(false);
			m_freeGiftObject.SetActive (true);
			m_rateusObject.SetActive (false);
			m_rewardVideoObj.SetActive (false);
			m_characterselectionObject.SetActive (false);
		}

		// Counters rise after the checks, so the first call sees 1 and the fifth sees 5.
		m_iRateUsCount++;
		m_characterCount++;
	}

	/// <summary>
	/// Restarts the gift timer from now and replaces the pending notification. It uses the cooldown
	/// last computed by GiftBoxTimer.
	/// </summary>
	public void ResetGiftTimer() {
		PlayerPrefs.SetString("FreeGiftTime", System.DateTime.Now.ToString());
		AndroidLocalNotification.Instance.CancelLocalNotification (m_iAndroidFreeGiftLocalNotificationID);
		m_iAndroidFreeGiftLocalNotificationID = AndroidLocalNotification.Instance.ScheduleLocalNotification ("MadHop", "Hop in for a Free Gift now!", (int) m_timeForFreeGift.TotalSeconds);
		PlayerPrefs.SetInt ("FreeGiftLocalNotificationID", m_iAndroidFreeGiftLocalNotificationID);
	}

	/// <summary>
	/// Hides the reward message and video panel so they are not left showing on the next visit.
	/// </summary>
	private void OnDisable() {
		m_rewardMsg.SetActive(false);
		m_rewardVideoObj.SetActive(false);
	}

	/// <summary>
	/// Shows a rewarded video on the network stored in m_adType. Only Unity Ads gets a result
	/// callback here.
	/// </summary>
	private void WatchVideoDelegate(IUIObject obj) {
		AudioManager.Play ("buttonclick");

		switch (m_adType) {
			case eVideoAdType.Unity:
				var options = new ShowOptions();
				options.resultCallback = AdCallback;
				Advertisement.Show(null, options);
				break;

			case eVideoAdType.ChartboostRewardVideoAd:
				CustomChartboost.ShowVideoReward(CustomChartboost.GAMEOVER_SCREEN_REWARD_VIDEO);
				break;

			case eVideoAdType.Adcolony:
				CustomAdColonyManager.ShowV4VC (false, adcolonyZoneID_RewardedVideo);
				break; 
		}
	}

	/// <summary>
	/// The ShowResult value is not inspected; every callback leads to GiveRewardStatus with the
	/// default 10 coins.
	/// </summary>
	void AdCallback(ShowResult sr) {
		GiveRewardStatus ();
	}

	/// <summary>
	/// Swaps the video panel for the earned message and adds reward_amount coins, 10 unless given.
	/// </summary>
	public void GiveRewardStatus(int reward_amount = 10) {
		m_rewardVideoObj.SetActive(false);
		m_rewardMsg.SetActive(true);

		m_gameController.ChangeCoinBalance(reward_amount);
	}

	/// <summary>
	/// Pays for a revive when coins allow, else opens the gold shop. Either way the countdown stops
	/// and gameReset is cleared.
	/// </summary>
	private void ReviveButtonDelegate(IUIObject obj) {
		gameReset = false;
		m_bIsReviveTimeStart = false;

		AudioManager.Play("buttonclick");

		if (m_gameController.CoinBalance >= m_iReviveCost) {
			// The game-over screenshot texture is destroyed before play resumes; a new one is
			// needed for the next share.
			UnityEngine.Object.Destroy(Globals.ScreenShotTexture);
			GC.Collect();

			GAHelper.PostCustomEvent_ST1_ST2_N_V("replay_screen", "buttons_clicked", "revive_button", 0f);
			m_gameController.ChangeCoinBalance(m_iReviveCost * -1);
			
			m_gameController.Revive();
			// Cost sequence: 5, 10, 20, 40, 80, then 160 clamped to 100.
			m_iReviveCost *= 2;
			if (m_iReviveCost >= 100) {
				m_iReviveCost = 100;
			}
		}
		else {
			// Setting the last state to Replay makes the shop's back path return to this screen.
			Globals.eLastGameState = eGameState.Replay;
			Globals.eGameState = eGameState.GoldShop;
			m_gameController.EnableGameState();
		}
	}

	public bool IsGiftReceived { get; set; }

	/// <summary>
	/// Recomputes the cooldown from the stored gift count and returns the whole interval.
	/// </summary>
	public TimeSpan GetTimeLeftForGift() {
		this.GiftBoxTimer ();
		return m_timeForFreeGift;
	}

	/// <summary>
	/// Shows a popup when offline. Otherwise it opens the leaderboard, signing in to Google Play
	/// first if needed and opening the leaderboard in the sign-in callback.
	/// </summary>
	private void LeaderboardButtonDelegate(IUIObject obj) {
		AudioManager.Play("buttonclick");

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			GenericPopup.ShowPopup("No Internet", "Please connect To Internet", string.Empty, "OK", GenericPopup.PopupType.Confirm, (string status1) =>
				{
					AudioManager.Play("buttonclick");

				}, false);	
		}
		else {
			GAHelper.PostCustomEvent_ST1_ST2_N_V("replay_screen", "buttons_clicked", "leaderboards_button", 0f);
			if (MyGooglePlayManager.Instance.IsConnectedToGooglePlay) {
				GooglePlayManager.instance.ShowLeaderBoardById(Globals.LeaderboardID);
			}
			else {
				MyGooglePlayManager.Instance.ConnectToGooglePlay(delegate() { 
					GooglePlayManager.instance.ShowLeaderBoardById(Globals.LeaderboardID); 
				});
			}
		}
	}

	/// <summary>
	/// Saves the current state so the settings back button returns here.
	/// </summary>
	private void SettingsButtonDelegate(IUIObject obj) {
		AudioManager.Play ("buttonclick");
		Globals.eLastGameState = Globals.eGameState;
		Globals.eGameState = eGameState.Settings;
		m_gameController.EnableGameState();
	}

	private void ReplayButtonDelegate(IUIObject obj) {
		AudioManager.Play ("buttonclick");
		m_gameController.Replay();
		GAHelper.PostCustomEvent_ST1_ST2_N_V("replay_screen", "buttons_clicked", "play_again_button", 0f);
	}

	private void RateUsDelegate(IUIObject Obj) {
		AudioManager.Play ("buttonclick");
		
		// Opens the store page only on Wi-Fi/LAN or carrier data; it then hides the rate-us panel.
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || 
		    Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
			GAHelper.PostCustomEvent_ST1_ST2_N_V("replay_screen", "buttons_clicked", "rateus_button", 0f);
			Application.OpenURL ("market://details?id=" + Globals.GooglePlayPackageName);
			m_rateusObject.SetActive (false);
		}
		else {
			GenericPopup.ShowPopup("No Internet", "Please connect To Internet", string.Empty, "OK", GenericPopup.PopupType.Confirm, (string status1) =>
				{
					AudioManager.Play("buttonclick");
				},false);
		}
	}

	public void CallShareButton() {
		ShareButtonDelegate (m_shareButton);
	}

	/// <summary>
	/// Toggles the screenshot preview. Opening it also posts the screenshot through the Android
	/// social object, found again if the stored reference is null.
	/// </summary>
	private void ShareButtonDelegate(IUIObject obj) {
		AudioManager.Play ("buttonclick");
		GAHelper.PostCustomEvent_ST1_ST2_N_V("replay_screen", "buttons_clicked", "share_feature_button", 0f);
		if (m_bIsScreenShotShown == false) {
			m_imageObject.SetActive (true);
			if (m_androidNativeSocialObj == null) {
				m_androidNativeSocialObj = GameObject.Find ("Android_Social_Native").GetComponent<SocialNativeAndroid>();
			}
			m_androidNativeSocialObj.PostScreenShot (Globals.ScreenShotTexture);
		}
		else {
			m_imageObject.SetActive (false);
		}
		m_bIsScreenShotShown = !m_bIsScreenShotShown;
	}

	private void CloseButtonDelegate(IUIObject obj) {
		m_imageObject.SetActive (false);
		m_bIsScreenShotShown = false;
	}

	/// <summary>
	/// Hides the gift panel and switches to the gift screen. eLastGameState is left unchanged.
	/// </summary>
	private void FreeGiftButtonDelegate(IUIObject obj) {
		m_freeGiftObject.SetActive (false);
		AudioManager.Play ("buttonclick");
		Globals.eGameState = eGameState.GiftScreen;
		m_gameController.EnableGameState ();
		GAHelper.PostCustomEvent_ST1_ST2_N_V("replay_screen", "buttons_clicked", "watch_videoad_for_coins_button", 0f);
	}

	/// <summary>
	/// Scrolls the character list to the affordable character before the state changes to character
	/// selection.
	/// </summary>
	private void CharacterButtonDelegate (IUIObject obj) {
		AudioManager.Play ("buttonclick");

		// CanBuyCharacterName is filled by CharacterShopManager, for example by the coin check in
		// DisplayResultScreen.
		m_gameController.CharacterSelectionScreenObj.ListScrollerObj.SetInitialPosition (CharacterShopManager.Instance.CanBuyCharacterName);
		
		Globals.eLastGameState = eGameState.Replay;
		Globals.eGameState = eGameState.CharacterSelection;
		m_gameController.EnableGameState ();
		GAHelper.PostCustomEvent_ST1_ST2_N_V("replay_screen", "buttons_clicked", "character_screen_button", 0f);
	}
}
