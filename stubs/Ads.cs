// Stand-ins for Google Mobile Ads and Unity Ads, which can't be had here: they serve a blank
// placeholder ad. A load is answered at the end of the next frame, never inside LoadAd; a shown
// interstitial opens and the viewer closes it on the next frame. Only a test's own call makes a
// load fail (FailWith) or Unity Ads not ready (Ready).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner"), Banner = new AdSize("Banner");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        /// <summary>When set, every load answered from then on fails with this message.</summary>
        public static string FailWith;
        public readonly AdSize Size;
        public bool Shown { get; private set; }
        public bool Destroyed { get; private set; }
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { Size = size; }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (Destroyed) return;
                if (FailWith == null) AdLoaded?.Invoke(this, EventArgs.Empty);
                else AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = FailWith });
            });
        }

        public void Show()
        {
            Shown = true;
            Console.WriteLine("[ads] banner shown (" + Size + ")");
        }

        public void Hide()
        {
            Shown = false;
            Console.WriteLine("[ads] banner hidden");
        }

        public void Destroy() => Destroyed = true;
    }

    public class InterstitialAd
    {
        /// <summary>When set, every load answered from then on fails with this message.</summary>
        public static string FailWith;
        bool loaded;
        public bool Destroyed { get; private set; }
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (Destroyed) return;
                loaded = FailWith == null;
                if (loaded) AdLoaded?.Invoke(this, EventArgs.Empty);
                else AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = FailWith });
            });
        }

        public bool IsLoaded() => loaded && !Destroyed;

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Console.WriteLine("[ads] interstitial shown");
            AdOpened?.Invoke(this, EventArgs.Empty);
            Engine.Later(() =>
            {
                Console.WriteLine("[ads] interstitial closed");
                AdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy() => Destroyed = true;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Ready unless a test's own call says otherwise.</summary>
        public static bool Ready = true;
        public static bool IsReady() => Ready;
        public static void Show() => Console.WriteLine("[ads] Unity Ads video shown");
    }
}
