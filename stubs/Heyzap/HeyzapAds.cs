// Stand-in for the Heyzap ads SDK (ads, plain stand-in): fetched tags are available to both ad kinds; a show answers its listener on later frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 1;

        public static readonly List<string> Shown = new List<string>();
        internal static readonly HashSet<string> Fetched = new HashSet<string>();
        internal static HZIncentivizedAd.AdDisplayListener incentivizedListener;
        internal static HZInterstitialAd.AdDisplayListener interstitialListener;

        static HeyzapAds()
        {
            Engine.OnReset += Reset;
            Reset();
        }

        public static void Reset()
        {
            Shown.Clear();
            Fetched.Clear();
            incentivizedListener = null;
            interstitialListener = null;
        }

        /// <summary>
        /// Only logs in this stub, while the Heyzap SDK's Start initialises the SDK for that
        /// publisher id.
        /// </summary>
        public static void Start(string publisherId, int flags)
        {
            Debug.Log("[Heyzap] Start " + publisherId + " flags " + flags);
        }

        public static void ShowMediationTestSuite()
        {
            Shown.Add("mediation_test_suite");
            Debug.Log("[Heyzap] ShowMediationTestSuite");
        }

        internal static void Show(string kind, string tag, bool rewarded, Action<string, string> notify)
        {
            List<string> states = new List<string>();
            if (!Fetched.Contains(tag))
            {
                states.Add("failed");
            }
            else
            {
                Shown.Add(kind + ":" + tag);
                states.Add("show");
                if (rewarded)
                {
                    states.Add("incentivized_result_complete");
                }
                states.Add("hide");
            }
            Debug.Log("[Heyzap] show " + kind + " " + tag + ": " + string.Join(", ", states));
            Notify(states, 0, tag, notify);
        }

        static void Notify(List<string> states, int index, string tag, Action<string, string> notify)
        {
            if (index < states.Count)
            {
                Engine.Later(() =>
                {
                    notify(states[index], tag);
                    Notify(states, index + 1, tag, notify);
                });
            }
        }
    }

    public class HZShowOptions
    {
        public string Tag = "default";
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        public static void Fetch(string tag)
        {
            HeyzapAds.Fetched.Add(tag);
            Debug.Log("[Heyzap] fetched " + tag);
        }

        public static bool IsAvailable()
        {
            return HeyzapAds.Fetched.Count > 0;
        }

        public static void ShowWithOptions(HZIncentivizedShowOptions options)
        {
            HeyzapAds.Show("incentivized", options.Tag, true, (state, tag) =>
            {
                if (HeyzapAds.incentivizedListener != null)
                {
                    HeyzapAds.incentivizedListener(state, tag);
                }
            });
        }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            HeyzapAds.incentivizedListener = listener;
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        public static bool IsAvailable(string tag)
        {
            return HeyzapAds.Fetched.Contains(tag);
        }

        public static void ShowWithOptions(HZShowOptions options)
        {
            HeyzapAds.Show("interstitial", options.Tag, false, (state, tag) =>
            {
                if (HeyzapAds.interstitialListener != null)
                {
                    HeyzapAds.interstitialListener(state, tag);
                }
            });
        }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            HeyzapAds.interstitialListener = listener;
        }
    }
}
