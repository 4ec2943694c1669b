// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banner, interstitial and rewarded
// video load at once and show at once; the events fire synchronously. Each show uses up the
// loaded ad until the next LoadAd.
using System;
using UnityEngine;

// Loads never fail and the player never taps an ad: OnAdFailedToLoad and OnAdLeavingApplication
// are subscribed but never raised.
#pragma warning disable 67

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public double Amount { get; set; }
    }

    public class BannerView
    {
        readonly string m_AdUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_AdUnitId = adUnitId; }

        /// <summary>Whether the banner is on screen.</summary>
        public bool Visible { get; private set; }

        /// <summary>As the SDK, a loaded banner shows.</summary>
        public void LoadAd(AdRequest request) { Show(); }

        public void Show()
        {
            Visible = true;
            Debug.Log("Ads: banner " + m_AdUnitId + " shown");
        }

        public void Hide() { Visible = false; }
    }

    public class InterstitialAd
    {
        readonly string m_AdUnitId;
        bool m_Loaded;

        public InterstitialAd(string adUnitId) { m_AdUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return m_Loaded; }

        public void Show()
        {
            if (!m_Loaded) { Debug.Log("Ads: interstitial " + m_AdUnitId + " is not loaded"); return; }
            m_Loaded = false;
            Debug.Log("Ads: interstitial " + m_AdUnitId + " shown");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        /// <summary>Releases the ad: it shows no more.</summary>
        public void Destroy() { m_Loaded = false; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd s_Instance;

        /// <summary>The next shown video is closed by the user before its reward. For tests.</summary>
        public static bool CloseBeforeReward;

        string m_AdUnitId;
        bool m_Loaded;

        RewardBasedVideoAd() { }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (s_Instance == null) s_Instance = new RewardBasedVideoAd();
                return s_Instance;
            }
        }

        /// <summary>A fresh singleton with no handlers, and CloseBeforeReward off. For tests.</summary>
        public static void Reset()
        {
            s_Instance = null;
            CloseBeforeReward = false;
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
            m_AdUnitId = adUnitId;
            m_Loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return m_Loaded; }

        /// <summary>Opening, started, rewarded (amount 1) and closed; closed early: no reward.</summary>
        public void Show()
        {
            if (!m_Loaded) { Debug.Log("Ads: rewarded video is not loaded"); return; }
            m_Loaded = false;
            bool rewarded = !CloseBeforeReward;
            CloseBeforeReward = false;
            Debug.Log("Ads: rewarded video " + m_AdUnitId + " shown" + (rewarded ? "" : ", closed before its reward"));
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            if (rewarded && OnAdRewarded != null) OnAdRewarded(this, new Reward { Amount = 1 });
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
