// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api, no AdMob here): every requested ad loads; a load completes
// after the call, so OnAdLoaded goes to the handlers attached then or, when none are, to the first one attached afterwards.
// A shown interstitial closes at once; a shown rewarded video rewards, then closes. What is shown or hidden is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    // The loaded event as a late-joining handler would see it (shared by the banner and the rewarded video).
    internal class LoadedEvent
    {
        private EventHandler<EventArgs> handlers;
        private bool pending;

        public void Add(object sender, EventHandler<EventArgs> handler)
        {
            handlers += handler;
            if (pending)
            {
                pending = false;
                handler(sender, EventArgs.Empty);
            }
        }

        public void Remove(EventHandler<EventArgs> handler)
        {
            handlers -= handler;
        }

        public void Raise(object sender)
        {
            pending = handlers == null;
            if (handlers != null)
            {
                handlers(sender, EventArgs.Empty);
            }
        }
    }

    public class BannerView
    {
        private readonly LoadedEvent loaded = new LoadedEvent();
        private bool hidden;

        public event EventHandler<EventArgs> OnAdLoaded
        {
            add { loaded.Add(this, value); }
            remove { loaded.Remove(value); }
        }

        /// <summary>
        /// The ad unit id, size and position are not used and nothing is drawn, whereas the plugin
        /// places a banner of that size at that position.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log(hidden ? "[ads] banner loaded (hidden)" : "[ads] banner loaded and shown");
            loaded.Raise(this);
        }

        public void Show()
        {
            hidden = false;
            Debug.Log("[ads] banner shown");
        }

        public void Hide()
        {
            hidden = true;
            Debug.Log("[ads] banner hidden");
        }

        public void Destroy()
        {
            hidden = true;
            Debug.Log("[ads] banner destroyed");
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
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
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("[ads] interstitial shown");
            Debug.Log("[ads] interstitial closed");
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
        private readonly LoadedEvent loaded = new LoadedEvent();
        private bool isLoaded;

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded
        {
            add { loaded.Add(this, value); }
            remove { loaded.Remove(value); }
        }

        // Ads always load here, so this never fires.
        public event EventHandler<EventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            isLoaded = true;
            loaded.Raise(this);
        }

        public bool IsLoaded()
        {
            return isLoaded;
        }

        public void Show()
        {
            if (!isLoaded)
            {
                return;
            }
            isLoaded = false;
            Debug.Log("[ads] rewarded video shown");
            if (OnAdRewarded != null)
            {
                // The reward is always coins, 1 here, whereas the plugin passes the type and
                // amount set for the ad unit in AdMob.
                OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
            }
            Debug.Log("[ads] rewarded video closed");
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
