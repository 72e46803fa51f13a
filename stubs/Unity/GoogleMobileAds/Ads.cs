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

    // The callbacks both kinds of ad raise.
    public abstract class AdEvents
    {
        protected readonly string adUnitId;

        protected AdEvents(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        protected void loaded()
        {
            Debug.Log(GetType().Name + " loaded: " + adUnitId);
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void opened(bool leftApplication)
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            (leftApplication ? AdLeftApplication : AdClosed)?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdEvents
    {
        /// <summary>The banner on the screen, the one the host's `adclick` taps.</summary>
        public static BannerView Current { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Current = this;
            loaded();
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
            opened(true);
        }
    }

    public class InterstitialAd : AdEvents
    {
        bool isLoaded;

        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            isLoaded = true;
            loaded();
        }

        public bool IsLoaded()
        {
            return isLoaded;
        }

        public void Show()
        {
            isLoaded = false;
            Debug.Log("InterstitialAd shown: " + adUnitId);
            opened(false);
        }

        public void Destroy()
        {
            isLoaded = false;
        }
    }
}
