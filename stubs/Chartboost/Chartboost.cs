// Stand-in for the Chartboost SDK: interstitials and rewarded videos that are cached per location, shown once, and report each step; offline none is available.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        // The coins a completed rewarded video gives.
        public const int RewardedVideoReward = 10;

        // Without a connection no cached ad can be shown.
        private static bool Online
        {
            get { return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable; }
        }

        private static HashSet<CBLocation> s_interstitials = new HashSet<CBLocation>();
        private static HashSet<CBLocation> s_rewardedVideos = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;

        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;

#pragma warning disable CS0067 // raised only by a click on an ad, More Apps pages and InPlay ads, which never happen here
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToRecordClick;
        public static event Action didPauseClickForConfirmation;
        public static event Action<CBLocation> didCacheMoreApps;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
        public static event Func<CBLocation, bool> shouldDisplayMoreApps;
        public static event Action<CBLocation> didDisplayMoreApps;
        public static event Action<CBLocation> didClickMoreApps;
        public static event Action<CBLocation> didDismissMoreApps;
        public static event Action<CBLocation> didCloseMoreApps;
        public static event Action<CBLocation> didCacheInPlay;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;
#pragma warning restore CS0067

        /// <summary>
        /// Caching succeeds at once, even offline, and never raises didFailToLoadInterstitial; the
        /// SDK fetches the ad and reports success or failure later.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            s_interstitials.Add(location);
            if (didCacheInterstitial != null)
            {
                didCacheInterstitial(location);
            }
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return Online && s_interstitials.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!s_interstitials.Contains(location))
            {
                if (didFailToLoadInterstitial != null)
                {
                    didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
                }
                return;
            }
            if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location))
            {
                return;
            }

            // Display, dismiss and close are all raised within this call; the SDK raises them as
            // the ad appears and as the user closes it.
            s_interstitials.Remove(location);
            Console.WriteLine("Chartboost: interstitial shown at " + location);
            if (didDisplayInterstitial != null)
            {
                didDisplayInterstitial(location);
            }
            if (didDismissInterstitial != null)
            {
                didDismissInterstitial(location);
            }
            if (didCloseInterstitial != null)
            {
                didCloseInterstitial(location);
            }
        }

        /// <summary>
        /// As with interstitials, caching succeeds at once, even offline.
        /// </summary>
        public static void cacheRewardedVideo(CBLocation location)
        {
            s_rewardedVideos.Add(location);
            if (didCacheRewardedVideo != null)
            {
                didCacheRewardedVideo(location);
            }
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return Online && s_rewardedVideos.Contains(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!s_rewardedVideos.Contains(location))
            {
                if (didFailToLoadRewardedVideo != null)
                {
                    didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
                }
                return;
            }
            if (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location))
            {
                return;
            }

            // The full reward is paid with no video watched, before dismiss and close, all within
            // this call.
            s_rewardedVideos.Remove(location);
            Console.WriteLine("Chartboost: rewarded video shown at " + location + ", reward " + RewardedVideoReward);
            if (didDisplayRewardedVideo != null)
            {
                didDisplayRewardedVideo(location);
            }
            if (didCompleteRewardedVideo != null)
            {
                didCompleteRewardedVideo(location, RewardedVideoReward);
            }
            if (didDismissRewardedVideo != null)
            {
                didDismissRewardedVideo(location);
            }
            if (didCloseRewardedVideo != null)
            {
                didCloseRewardedVideo(location);
            }
        }
    }
}
