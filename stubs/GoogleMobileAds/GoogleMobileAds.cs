// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): there is no ad network here, so every ad loads at once and showing one writes a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom,
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(50);
        /// <summary>
        /// SmartBanner has a fixed height of 50 here, while the plugin's smart banner takes its
        /// height from the screen.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize(50);

        AdSize(int height)
        {
            Height = height;
        }

        public int Height { get; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public void LoadAd(AdRequest request)
        {
            // Raises OnAdLoaded at once, inside LoadAd, unlike the plugin, which loads over the
            // network and raises it later.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Debug.Log("banner shown: " + adUnitId);
        }

        public void Hide()
        {
            Debug.Log("banner hidden: " + adUnitId);
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("interstitial shown: " + adUnitId);
            loaded = false;
        }
    }

    // One video is loaded at a time; showing it plays it to its end and pays its reward.
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        string adUnitId;

        static RewardBasedVideoAd()
        {
            Engine.Resetting += () => instance = null;
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return adUnitId != null;
        }

        public void Show()
        {
            Debug.Log("reward video shown: " + adUnitId);
            adUnitId = null;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // Every showing pays its reward and closes at once, inside Show, whereas the plugin
            // rewards only once the video has been watched.
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
