// Stand-in for the Chartboost ad service plug-in, written from the scripts' calls: caching a rewarded video
// raises didCacheRewardedVideo; showing a cached one raises didCompleteRewardedVideo.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation GameScreen = new CBLocation("Game Screen");
        public static readonly CBLocation ItemStore = new CBLocation("Item Store");
        private readonly string name;

        private CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public enum CBImpressionError { Internal, NoAdFound }

    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;

        public static void cacheRewardedVideo(CBLocation location)
        {
            cached.Add(location);
            // Caching succeeds at once here; the real SDK raises this event later, once the video
            // has loaded.
            if (didCacheRewardedVideo != null) didCacheRewardedVideo(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!cached.Remove(location)) return;
            Engine.Print("Chartboost: video " + location + " shown");
            // The reward here is always 1, not the amount set up for the ad.
            if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
        }
    }
}
