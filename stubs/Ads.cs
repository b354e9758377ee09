// Stand-ins for the ad networks' SDKs (Chartboost, StartApp, AdMob), so the game's scripts run on
// .NET here. Not the SDKs' code: no ad is fetched or shown; each call keeps the plain state
// (cached, loaded) and logs what would be shown.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        readonly string name;

        CBLocation(string name) { this.name = name; }

        public static readonly CBLocation Default = new CBLocation("Default");

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        static readonly HashSet<CBLocation> moreApps = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) { interstitials.Add(location); }

        public static void cacheMoreApps(CBLocation location) { moreApps.Add(location); }

        public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial at " + location);
            interstitials.Remove(location);
        }

        public static void showMoreApps(CBLocation location)
        {
            Debug.Log("Chartboost: more apps at " + location);
            moreApps.Remove(location);
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool loaded;

        /// <summary>Loads one exit ad.</summary>
        public static void loadAd() { loaded = true; }

        /// <summary>Shows a loaded ad and answers true; with none loaded answers false.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!loaded) return false;
            loaded = false;
            Debug.Log("StartApp: exit ad for " + gameObjectName);
            return true;
        }
    }
}

namespace GoogleMobileAds.Api
{
    public sealed class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd() { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Debug.Log("AdMob: interstitial " + adUnitId);
            loaded = false;
        }
    }
}
