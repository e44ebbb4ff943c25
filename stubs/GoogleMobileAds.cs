// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api), an ad service that is not rebuilt:
// no ad is fetched or shown to anyone. A load succeeds and raises OnAdLoaded, or, while a test has set
// failingLoads, fails and raises OnAdFailedToLoad as the service does offline; Show on a loaded ad
// raises OnAdOpening (a rewarded video then OnAdStarted and OnAdRewarded) and OnAdClosed, as though the ad
// were dismissed at once, and leaves it unloaded. Each step goes to the player log.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    /// <summary>What every ad format has: its unit, its loaded state and its events.</summary>
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning disable CS0067 // raised on a click, which does not happen here
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067
        /// <summary>Set by a test: how many of the next loads, of any ad, fail (no network or no fill).</summary>
        public static int failingLoads;
        protected string adUnitId;
        private bool loaded;

        public void LoadAd(AdRequest request)
        {
            if (failingLoads > 0)
            {
                failingLoads--;
                Log("failed to load");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            loaded = true;
            Log("loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Present(Action watched)
        {
            if (!loaded)
            {
                Log("is not loaded: nothing shown");
                return;
            }
            loaded = false;
            Log("shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            watched?.Invoke();
            Log("closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected void Log(string what)
        {
            UnityEngine.Debug.Log(GetType().Name + " " + adUnitId + " " + what);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void Show()
        {
            Log("shown");
        }

        public void Hide()
        {
            Log("hidden");
        }

        public void Destroy()
        {
            Log("destroyed");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void Show()
        {
            Present(null);
        }
    }

    /// <summary>One shared instance; the unit goes with each load.</summary>
    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            LoadAd(request);
        }

        /// <summary>The reward is what the ad unit is set up with in the ad service; here it is one "reward".</summary>
        public void Show()
        {
            Present(() =>
            {
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            });
        }
    }
}
