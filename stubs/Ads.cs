// Stand-ins for the ad services Chartboost, AdColony and Vungle (not rebuilt): an interstitial is
// printed, and a rewarded video at hand plays at once, raising the events that a real one raises.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBLocation
    {
        HomeScreen,
        GameOver,
    }

    public enum CBImpressionError
    {
        NoAdFound,
    }

    // A rewarded video is at hand only where one was cached.
    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cachedVideos = new HashSet<CBLocation>();
        static bool autoCache;

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static event Action<CBLocation> willDisplayVideo, didDismissRewardedVideo, didCloseRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void setAutoCacheAds(bool autoCacheAds) => autoCache = autoCacheAds;

        public static void cacheInterstitial(CBLocation location) => Console.WriteLine("[Chartboost] interstitial cached at " + location);

        public static void cacheRewardedVideo(CBLocation location) => cachedVideos.Add(location);

        public static bool hasRewardedVideo(CBLocation location) => cachedVideos.Contains(location);

        public static void showInterstitial(CBLocation location) => Console.WriteLine("[Chartboost] interstitial shown at " + location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (!hasRewardedVideo(location))
            {
                didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            if (!autoCache)
                cachedVideos.Remove(location);
            willDisplayVideo?.Invoke(location);
            Console.WriteLine("[Chartboost] rewarded video plays at " + location);
            // The reward passed is always 0 in this stub, whereas Chartboost passes the amount
            // configured for the location.
            didCompleteRewardedVideo?.Invoke(location, 0);
            didCloseRewardedVideo?.Invoke(location);
        }
    }
}

// A video is at hand only in a zone that Configure named.
public static class AdColony
{
    static string[] zones = new string[0];

    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;

    /// <summary>
    /// appVersion and appId are ignored in this stub, so only the zone list decides availability.
    /// </summary>
    public static void Configure(string appVersion, string appId, params string[] zoneIds) => zones = zoneIds;

    public static bool IsV4VCAvailable(string zoneId) => Array.IndexOf(zones, zoneId) >= 0;

    public static bool ShowV4VC(bool popup, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId))
            return false;
        OnVideoStarted?.Invoke();
        Console.WriteLine("[AdColony] video plays in zone " + zoneId);
        OnVideoFinished?.Invoke(true);
        return true;
    }
}

// A video is at hand only after init with an app id.
public static class Vungle
{
    const double VideoSeconds = 15;
    static string appId;

    public static event Action onAdStartedEvent, onAdEndedEvent, onCachedAdAvailableEvent;
    public static event Action<double, double> onAdViewedEvent;

    public static void init(string androidAppId, string iosAppId)
    {
        // Only the Android id is kept and the iOS id is ignored, whereas Vungle uses the id for
        // the platform it runs on.
        appId = androidAppId;
        if (isAdvertAvailable())
            onCachedAdAvailableEvent?.Invoke();
    }

    public static bool isAdvertAvailable() => !string.IsNullOrEmpty(appId);

    public static void playAd(bool incentivized, string user, int orientation)
    {
        if (!isAdvertAvailable())
            return;
        onAdStartedEvent?.Invoke();
        Console.WriteLine("[Vungle] video plays");
        onAdViewedEvent?.Invoke(VideoSeconds, VideoSeconds);
        onAdEndedEvent?.Invoke();
    }
}
