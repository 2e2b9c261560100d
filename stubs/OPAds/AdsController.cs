// Stand-in for the ads controller (OPAds), not a real ad SDK. There is no ad network here: no network is
// ever initialized (OnInitialize is never called, AdPlacementConfigs is empty), every Load reports
// OnAdFailedToLoad (no fill), and every ShowAd reports OnAdCompleted with IsCompletedView = false: a shown
// ad is never counted as watched, so it grants nothing. Each call and answer is printed with Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OPAds
{
    public enum AdNetwork
    {
        None,
    }

    public enum AdPlacement
    {
        FinishLevel,
        X2Victory,
        Revive,
        FinishComboMode,
    }

    public class AdPlacementConfig
    {
        public bool isEnable;
    }

    public class AdEndedEventArgs : EventArgs
    {
        /// <summary>True only when the user watched the ad to its end; never true here.</summary>
        public bool IsCompletedView { get; set; }
    }

    /// <summary>The callbacks one caller wants for its loads and shows.</summary>
    public class AdListenerContainer
    {
        public Action<AdNetwork> OnInitialize;
        public Action<AdNetwork, AdPlacement> OnAdLoaded;
        public Action<AdNetwork, AdPlacement> OnAdStarted;
        public Action<AdNetwork, AdPlacement> OnAdFailedToLoad;
        public Action<AdNetwork, AdPlacement, AdEndedEventArgs> OnAdCompleted;
    }

    public class AdsController
    {
        static AdsController instance;

        public static AdsController Instance
        {
            get { return instance ?? (instance = new AdsController()); }
        }

        public Dictionary<AdNetwork, AdPlacementConfig> AdPlacementConfigs = new Dictionary<AdNetwork, AdPlacementConfig>();

        /// <summary>No network to ask: answers "failed to load" at once.</summary>
        public void Load(AdPlacement placement, AdListenerContainer listener)
        {
            Debug.Log("[Ads] Load " + placement + ": no ad network, no fill");
            listener?.OnAdFailedToLoad?.Invoke(AdNetwork.None, placement);
        }

        /// <summary>Nothing is shown; the ad ends at once, not watched.</summary>
        public void ShowAd(AdPlacement placement, AdListenerContainer listener)
        {
            Debug.Log("[Ads] ShowAd " + placement + ": no ad to show, not watched");
            listener?.OnAdCompleted?.Invoke(AdNetwork.None, placement, new AdEndedEventArgs { IsCompletedView = false });
        }

        public void HideAd(AdPlacement placement)
        {
            Debug.Log("[Ads] HideAd " + placement);
        }

        internal static void Clear()
        {
            instance = null;
        }
    }
}
