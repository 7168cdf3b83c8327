// Stand-in for the AdColony SDK: video zones that are available once configured and online, and videos that report start, finish and reward.
using System;
using System.Collections.Generic;

public static class AdColony
{
    // The reward a V4VC (virtual currency) video gives.
    public const string V4VCRewardName = "coins";
    public const int V4VCRewardAmount = 10;

    private static List<string> s_zones = new List<string>();

    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    public static Action<bool, string> OnAdAvailabilityChange;

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        foreach (string zone in zoneIds)
        {
            if (!s_zones.Contains(zone))
            {
                s_zones.Add(zone);
                if (OnAdAvailabilityChange != null)
                {
                    OnAdAvailabilityChange(true, zone);
                }
            }
        }
    }

    // Without a connection no zone has a video.
    public static bool IsVideoAvailable(string zoneId)
    {
        return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable && s_zones.Contains(zoneId);
    }

    public static bool IsV4VCAvailable(string zoneId)
    {
        return IsVideoAvailable(zoneId);
    }

    /// <summary>
    /// Start and finish are reported at once, before this returns, with no video running in
    /// between; the SDK reports them as a real video starts and ends.
    /// </summary>
    public static bool ShowVideoAd(string zoneId)
    {
        if (!IsVideoAvailable(zoneId))
        {
            return false;
        }
        Console.WriteLine("AdColony: video shown in zone " + zoneId);
        if (OnVideoStarted != null)
        {
            OnVideoStarted();
        }
        if (OnVideoFinished != null)
        {
            OnVideoFinished(true);
        }
        return true;
    }

    public static bool ShowV4VC(bool popupResult, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId))
        {
            return false;
        }
        Console.WriteLine("AdColony: V4VC video shown in zone " + zoneId + ", reward " + V4VCRewardAmount + " " + V4VCRewardName);
        if (OnVideoStarted != null)
        {
            OnVideoStarted();
        }
        if (OnVideoFinished != null)
        {
            OnVideoFinished(true);
        }
        if (OnV4VCResult != null)
        {
            OnV4VCResult(true, V4VCRewardName, V4VCRewardAmount);
        }
        return true;
    }
}
