/*
 * Stand-in for the Google Mobile Ads plug-in: test ads always fill, so a banner or an interstitial
 * loads at once and raises AdLoaded; an interstitial's Show raises AdOpened then AdClosed. The host's
 * `adclick` taps the banner (Click), which raises AdOpened and AdLeftApplication as a real tap does.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(50);

        AdSize(int height)
        {
            Height = height;
        }

        public int Height { get; }
    }

    public enum AdPosition
    {
        Top,
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder TagForChildDirectedTreatment(bool tag)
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
        public string Message { get; set; }
    }

    public class BannerView
    {
        /// <summary>The banner on the screen, the one the host's `adclick` taps.</summary>
        public static BannerView Current { get; private set; }

        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public void LoadAd(AdRequest request)
        {
            Current = this;
            Debug.Log("banner ad loaded: " + adUnitId);
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
            if (Current == this)
            {
                Current = null;
            }
        }

        public void Click()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdLeftApplication?.Invoke(this, EventArgs.Empty);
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

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("interstitial ad loaded: " + adUnitId);
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Debug.Log("interstitial ad shown: " + adUnitId);
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
