// Plain stand-in for the AdMob plug-in (namespace AndroidAdMob, the banner types in the global
// namespace): loads succeed, a loaded ad shown prints a line, plays and closes on a later frame, the banner is on
// screen with a fixed height once created, and nothing touches a network.
using System;
using System.Collections;
using UnityEngine;

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
    public bool IsOnScreen { get; private set; } = true;

    /// <summary>A 50 dp banner on a 3x phone screen, in pixels.</summary>
    public int height { get { return 150; } }

    public void Show() { IsOnScreen = true; }

    public void Hide() { IsOnScreen = false; }
}

namespace AndroidAdMob
{
    public static class Client
    {
        public static event Action OnInterstitialLoaded;
        public static event Action OnInterstitialOpened;
        public static event Action OnInterstitialClosed;
        public static event Action OnRewardedVideoAdClosed;

        /// <summary>Runs the ads' events a frame later on a hidden object kept across scene loads.</summary>
        class Runner : MonoBehaviour { }

        static Runner runner;
        static bool rewardedLoaded, interstitialLoaded;

        static void Later(Action action)
        {
            if (runner == null)
            {
                var go = new GameObject("AdMobClient");
                runner = go.AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            runner.StartCoroutine(Wait(action));
        }

        static IEnumerator Wait(Action action)
        {
            yield return null;
            action();
        }

        public static void Init(string bannerUnitId) { }

        public static void SetInterstisialsUnitID(string unitId) { }

        public static void SetRewardedVideoAdUnitID(string unitId) { }

        public static void AddTestDevice(string deviceId) { }

        public static void LoadRewardedVideo()
        {
            rewardedLoaded = true;
        }

        public static void LoadInterstitialAd()
        {
            interstitialLoaded = true;
            Later(() => OnInterstitialLoaded?.Invoke());
        }

        /// <summary>Shows the loaded video, if any; it plays and closes a frame later.</summary>
        public static void ShowRewardedVideo()
        {
            if (!rewardedLoaded)
                return;
            rewardedLoaded = false;
            Debug.Log("AdMob: rewarded video shown");
            Later(() => OnRewardedVideoAdClosed?.Invoke());
        }

        public static void ShowInterstitialAd()
        {
            if (!interstitialLoaded)
                return;
            interstitialLoaded = false;
            Debug.Log("AdMob: interstitial shown");
            Later(() =>
            {
                OnInterstitialOpened?.Invoke();
                OnInterstitialClosed?.Invoke();
            });
        }

        /// <summary>A new start of the program: nothing loaded, no one listening.</summary>
        internal static void Reset()
        {
            OnInterstitialLoaded = OnInterstitialOpened = OnInterstitialClosed = OnRewardedVideoAdClosed = null;
            rewardedLoaded = interstitialLoaded = false;
            runner = null;
        }

        public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
        {
            return new GoogleMobileAdBanner();
        }
    }
}
