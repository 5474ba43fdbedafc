// Stand-in for the AdColony ad network's SDK (the classes beside the enums in
// src/AdColony/AdColony.cs). No ad is fetched or played: each answer comes on a later frame,
// as the real SDK's do, and a shown video counts as watched to the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType
    {
        AdColonyOrientationPortrait, AdColonyOrientationLandscape, AdColonyOrientationAll
    }

    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard, AdColonyIAPEngagementAutomatic
    }

    public class AppOptions
    {
        public string UserId;
        public AdOrientationType AdOrientation;
    }

    public class AdOptions
    {
        public bool ShowPrePopup, ShowPostPopup;
    }

    public class Zone
    {
        public string Identifier;
    }

    public class InterstitialAd
    {
        public string ZoneId;
        public bool Expired;
    }

    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial, OnOpened, OnClosed, OnExpiring;
        public static event Action<string> OnRequestInterstitialFailed;
        /// <summary>
        /// This event, OnExpiring and OnCustomMessageReceived are never raised by this stub, while
        /// the real SDK can raise them.
        /// </summary>
        public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        public static event Action<string, string> OnCustomMessageReceived;
        public static event Action<string, bool, string, int> OnRewardGranted;

        internal static void Clear()
        {
            OnConfigurationCompleted = null;
            OnRequestInterstitial = OnOpened = OnClosed = OnExpiring = null;
            OnRequestInterstitialFailed = null;
            OnIAPOpportunity = null;
            OnCustomMessageReceived = null;
            OnRewardGranted = null;
        }

        public static void Configure(string appId, AppOptions options, params string[] zoneIds)
        {
            Debug.Log("AdColony: configure app " + appId);
            Engine.Later(() => OnConfigurationCompleted?.Invoke(zoneIds.Select(id => new Zone { Identifier = id }).ToList()));
        }

        /// <summary>
        /// Ignores the options and always answers with an ad; the real SDK can answer with
        /// OnRequestInterstitialFailed instead.
        /// </summary>
        public static void RequestInterstitialAd(string zoneId, AdOptions options)
        {
            Engine.Later(() => OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId }));
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Engine.Later(() =>
            {
                Debug.Log("AdColony: video of zone " + ad.ZoneId + " shown to the end");
                OnOpened?.Invoke(ad);
                ad.Expired = true;
                OnRewardGranted?.Invoke(ad.ZoneId, true, "Reward", 1);
                OnClosed?.Invoke(ad);
            });
        }
    }
}
