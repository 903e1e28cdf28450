// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service: answers without a network.
// A load prints the request with its extras ("ad request npa=1"), succeeds at once and raises OnAdLoaded;
// Show of a loaded ad raises (rewarded: OnAdRewarded, then) OnAdClosed and leaves it unloaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; private set; }

        public class Builder
        {
            private readonly Dictionary<string, string> extras = new Dictionary<string, string>();
            public Builder AddExtra(string key, string value) { extras[key] = value; return this; }
            public AdRequest Build() { return new AdRequest { Extras = new Dictionary<string, string>(extras) }; }
        }

        internal void Print() { UnityEngine.Debug.Log(string.Join(" ", Extras.Select(e => e.Key + "=" + e.Value).Prepend("ad request"))); }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        internal AdRequest request;
        internal bool loaded;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.request = request;
            request.Print();
            loaded = true;
            // This stub raises OnAdLoaded at once, inside LoadAd. The SDK raises it later, when
            // the network load finishes.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            // This stub grants a reward of 1 "coins" on every Show, unlike the SDK, which gives
            // the ad unit's reward only after the video is watched.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        internal AdRequest request;
        internal int shown;
        private bool loaded;

        /// <summary>
        /// This stub ignores the ad unit id.
        /// </summary>
        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            this.request = request;
            request.Print();
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shown++;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }
}
