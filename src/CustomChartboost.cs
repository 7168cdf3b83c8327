using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Bridges Chartboost ad events to the game: mutes all audio while a full-screen or rewarded ad is
/// about to show, restores it on dismiss or close, and forwards rewards to the replay screen.
/// </summary>
public class CustomChartboost : MonoBehaviour
{
	/// <summary>
	/// Location names are passed to CBLocation.locationFromName, so caching and showing must use
	/// the same string for an ad to be found.
	/// </summary>
	public const string	GAMEOVER_SCREEN_NORMAL_VIDEO    = "gameover_normal_vid";
	public const string	GAMEOVER_SCREEN_REWARD_VIDEO    = "gameover_reward_vid";
	public const string GAMEOVER_SCREEN_STATIC_INTERSTITIAL = "gameover_static_interstial";

	private GameController		m_gameController;
	/// <summary>
	/// Static so other scripts can check for a visible interstitial without a reference to this
	/// component; it is set on display and cleared on dismiss.
	/// </summary>
	public static bool isInterstitialVisible = false;

	/// <summary>
	/// Handlers are added here and removed in OnDisable in matching order, so a disabled or
	/// destroyed component never receives SDK callbacks.
	/// </summary>
	private void OnEnable()
	{
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didClickMoreApps += didClickMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		Chartboost.didFailToRecordClick += didFailToRecordClick;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		Chartboost.didCacheInPlay += didCacheInPlay;
		Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
	}

	private void OnDisable()
	{
		// Remove event handlers
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
		Chartboost.didCloseMoreApps -= didCloseMoreApps;
		Chartboost.didClickMoreApps -= didClickMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
		Chartboost.didFailToRecordClick -= didFailToRecordClick;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Chartboost.didCacheInPlay -= didCacheInPlay;
		Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
	}

	// Use this for initialization
	void Start ()
	{
		// Caches every location once at startup so the first game-over screen already has ads
		// ready.
		CacheAll ();
	}

	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
	}

	// Called when the full screen view has been closed
	void didDismissInterstitial(CBLocation location)
	{
		// Volume is restored both here and in didCloseInterstitial, so sound returns whichever of
		// the two events arrives.
		isInterstitialVisible = false;
		AudioListener.volume = 1;
	}

	// Called when the full screen view is cosed
	void didCloseInterstitial(CBLocation location)
	{
		AudioListener.volume = 1;
	}

	// Called when the interstitial has been clicked
	void didClickInterstitial(CBLocation location)
	{
	}

	// Called when an interstitial has been received, before it is presented on screen
	void didCacheInterstitial(CBLocation location)
	{
	}

	/// <summary>
	/// Muting happens here, before the ad appears, rather than in didDisplayInterstitial; returning
	/// true always lets the ad show.
	/// </summary>
	bool shouldDisplayInterstitial(CBLocation location)
	{
		AudioListener.volume = 0;
		return true;
	}

	// Called when the interstitial has been displayed successfully
	void didDisplayInterstitial(CBLocation location)
	{
		isInterstitialVisible = true;
	}

	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
	{
	}

	// Called when the more apps page has been dismissed
	void didDismissMoreApps(CBLocation location)
	{
	}

	// Called when the full screen view has been closed
	void didCloseMoreApps(CBLocation location)
	{
	}

	// Called when the more apps page has been clicked
	void didClickMoreApps(CBLocation location)
	{
	}

	// Called when the more apps page has been cached
	void didCacheMoreApps(CBLocation location)
	{
	}

	bool shouldDisplayMoreApps(CBLocation location)
	{
		return true;
	}

	void didDisplayMoreApps(CBLocation location)
	{
	}

	void didFailToRecordClick(CBLocation location, CBImpressionError error)
	{
	}

	//////////////////////////
	///// Video delegate /////
	//////////////////////////

	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
	}

	// Called when the video has been closed
	void didDismissRewardedVideo(CBLocation location)
	{
		// Rewarded video restores volume only on dismiss; didCloseRewardedVideo leaves it
		// unchanged.
		AudioListener.volume = 1;
	}

	// Called when the full screen view has been closed
	void didCloseRewardedVideo(CBLocation location)
	{
	}

	// Called when the video has been tapped
	void didClickRewardedVideo(CBLocation location)
	{
	}

	// Called when a video has been cached successfully
	void didCacheRewardedVideo(CBLocation location)
	{
	}

	/// <summary>
	/// Mutes before the video starts and always allows it to show.
	/// </summary>
	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		AudioListener.volume = 0;
		return true;
	}

	// Called after a video has completed and the user should be rewarded
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		// A reward of zero or less is ignored, so nothing is granted for an unfinished or empty
		// reward.
		if (reward > 0) 
		{
			// The controller is looked up lazily on the first reward and cached; an object named
			// "UI" with a GameController must exist at that point.
			if (m_gameController == null) 
				m_gameController = GameObject.Find("UI").GetComponent<GameController>();
			m_gameController.ReplayscreenObj.GiveRewardStatus(reward);
		}
	}

	// When a video has been displayed
	void didDisplayRewardedVideo(CBLocation location)
	{
	}

	// Called when an InPlay object has successfully loaded
	void didCacheInPlay(CBLocation location)
	{
	}

	// Called when an InPlay object has failed to load
	void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
	{
	}

	void didPauseClickForConfirmation()
	{

	}

	// Cache methods.
	public static void CacheAll()
	{
		CacheInterstitial(GAMEOVER_SCREEN_STATIC_INTERSTITIAL);
		CacheVideoInterstitial(GAMEOVER_SCREEN_NORMAL_VIDEO);
		CacheVideoReward(GAMEOVER_SCREEN_REWARD_VIDEO);
	}
	/// <summary>
	/// The static and the normal video locations both use the interstitial API; only the reward
	/// location uses the rewarded video API.
	/// </summary>
	public static void CacheInterstitial(string location)
	{
		Chartboost.cacheInterstitial(CBLocation.locationFromName(location));
	}
	public static void CacheVideoInterstitial(string location)
	{
		Chartboost.cacheInterstitial(CBLocation.locationFromName(location));
	}
	public static void CacheVideoReward(string location)
	{
		Chartboost.cacheRewardedVideo(CBLocation.locationFromName(location));
	}

	// Show methods.
	public static void ShowInterstitial(string location)
	{
		Chartboost.showInterstitial(CBLocation.locationFromName(location));
	}
	public static void ShowVideoInterstitial(string location)
	{
		Chartboost.showInterstitial(CBLocation.locationFromName(location));
	}
	/// <summary>
	/// Returns true only when a video was already cached and is now shown; otherwise it starts a
	/// new cache request and returns false, so a later call can succeed.
	/// </summary>
	public static bool ShowVideoReward(string location)
	{
		if(Chartboost.hasRewardedVideo(CBLocation.locationFromName(location)))
		{
			Chartboost.showRewardedVideo(CBLocation.locationFromName(location));
			return true;
		}
		CacheVideoReward(location);
		return false;
	}

	/// <summary>
	/// Checking also has a side effect: a miss immediately requests caching for that location.
	/// </summary>
	public static bool HasVideoReward (string location)
	{
		if(Chartboost.hasRewardedVideo(CBLocation.locationFromName(location)))
		{
			return true;
		}
		CacheVideoReward(location);
		return false;
	}

	/// <summary>
	/// Like HasVideoReward, a miss triggers a cache request so the ad becomes available later.
	/// </summary>
	public static bool HasInterstitial(string location)
	{
		if(Chartboost.hasInterstitial(CBLocation.locationFromName(location)))
		{
			return true;
		}
		CacheInterstitial(location);
		return false;
	}
	public static bool HasVideoInterstitial(string location)
	{
		if(Chartboost.hasInterstitial(CBLocation.locationFromName(location)))
		{
			return true;
		}
		CacheVideoInterstitial(location);
		return false;	
	}
}
