// Stand-in for the Chartboost SDK for Unity (an ad service; no ads are fetched or shown).
// showRewardedVideo "plays" the video: on a later frame didCompleteRewardedVideo and then
// didCloseRewardedVideo are raised; the game's handlers credit the reward themselves.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        InternetUnavailable,
        NoAdFound,
        SessionNotStarted,
        TooManyConnections
    }

    public static class Chartboost
    {
        // The reward a finished video reports (the game's handlers credit 3 diamonds).
        private const int VideoReward = 3;

        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

        private static RewardedVideoPlayer player;

        public static bool isInitialized()
        {
            return true;
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (player == null)
            {
                GameObject holder = new GameObject("ChartboostRewardedVideo");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                player = holder.AddComponent<RewardedVideoPlayer>();
            }
            player.Play(location);
        }

        internal static void VideoFinished(CBLocation location)
        {
            if (didCompleteRewardedVideo != null)
            {
                didCompleteRewardedVideo(location, VideoReward);
            }
            if (didCloseRewardedVideo != null)
            {
                didCloseRewardedVideo(location);
            }
        }
    }

    // Lives on a DontDestroyOnLoad object; a video ends once two of its Updates have passed, so
    // always on a later frame than the showRewardedVideo call.
    internal class RewardedVideoPlayer : MonoBehaviour
    {
        private readonly List<KeyValuePair<CBLocation, int>> playing = new List<KeyValuePair<CBLocation, int>>();
        private int updates;

        public void Play(CBLocation location)
        {
            playing.Add(new KeyValuePair<CBLocation, int>(location, updates));
        }

        private void Update()
        {
            updates++;
            List<KeyValuePair<CBLocation, int>> finished = playing.FindAll(video => updates - video.Value >= 2);
            playing.RemoveAll(video => updates - video.Value >= 2);
            foreach (KeyValuePair<CBLocation, int> video in finished)
            {
                Chartboost.VideoFinished(video.Key);
            }
        }
    }
}
