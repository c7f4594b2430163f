/*
 * Wraps two ad services behind static calls: an Android AdMob client for a bottom banner,
 * interstitials and rewarded videos, and Unity Ads for video shows. One persistent instance,
 * created lazily by inter, owns the banner and the interstitial-ready flag. Init must run on that
 * instance before the banner or any AdMob ad exists, and it does nothing before showDate or
 * without a network connection. The close handlers request a new interstitial or rewarded video,
 * so the next one loads in advance, and ADHeight lets UI move above the visible banner.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Set true by the AdMob loaded event and cleared when the ad opens; OnInterstitialClosed
    /// requests the next load, and that load sets it true again.
    /// </summary>
    private bool isInterstitialAdReady = false;
    public bool InterstitialADIsReady
    {
        get { return isInterstitialAdReady; }
    }

    /// <summary>
    /// Converts the banner height to a 1920-tall reference with integer math. For example, a height
    /// of 100 on a 960-pixel screen gives 100 * 1920 / 960 = 200. Returns 0 when there is no banner
    /// (before Init or when Init returned early) or while it is hidden.
    /// </summary>
    public static int ADHeight
    {
        get
        {
            if (inter.banner1 == null)
                return 0;

            if (!inter.banner1.IsOnScreen)
                return 0;

            return inter.banner1.height * 1920 / Screen.height;
        }
    }

    static string androidBanner = "YOUR_ADMOB_ANDROID_BANNER_UNIT_ID";
    static string androidInterstitial = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
    static string androidReward = "YOUR_ADMOB_ANDROID_REWARDED_UNIT_ID";

    static string iosBanner = "YOUR_ADMOB_IOS_BANNER_UNIT_ID";
    static string iosInterstitial = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";

    static string unityAdsAndroidID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    static string unityAdsIosID = "YOUR_UNITY_ADS_IOS_GAME_ID";

    /// <summary>
    /// Compared with the local clock in isShowDate; Init does not start ads before this moment.
    /// </summary>
    static System.DateTime showDate = new System.DateTime(2014, 08, 18);

    public static string getAdmobBannerId
    {
        get
        {
            return androidBanner;
        }
    }

    static ADManager _inter;
    GoogleMobileAdBanner banner1;

    /// <summary>
    /// Created on first access and kept across scene loads. Hide, Show and ADHeight all go through
    /// this, so calling them creates the object too.
    /// </summary>
    public static ADManager inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.name = "ADManager";
                gameObject.AddComponent<ADManager>();
                GameObject.DontDestroyOnLoad(gameObject);
                _inter = gameObject.GetComponent<ADManager>();
            }
            return _inter;
        }
    }

    public void Init()
    {

        // Both guards return before any handler is attached or the banner is created, so later
        // Hide, Show and ADHeight find a null banner and do nothing.
        if (!isShowDate)
            return;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Not Reachable");
            return;
        }

        Debug.Log("InitAD");
        AndroidAdMob.Client.Init(androidBanner);
        AndroidAdMob.Client.SetInterstisialsUnitID(androidInterstitial);
        AndroidAdMob.Client.SetRewardedVideoAdUnitID(androidReward);
        AndroidAdMob.Client.AddTestDevice("YOUR_TEST_DEVICE_ID");

        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstitialLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstitialOpened;
        AndroidAdMob.Client.OnInterstitialClosed += OnInterstitialClosed;
        AndroidAdMob.Client.OnRewardedVideoAdClosed += OnRewardedVideoAdClosed;

        AndroidAdMob.Client.LoadRewardedVideo();
        AndroidAdMob.Client.LoadInterstitialAd();

        // Anchored at the bottom centre; ADHeight reads this banner's height and visibility.
        banner1 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);

        // Every platform other than Android, including the editor, uses the iOS Unity Ads id; the
        // false argument leaves Unity Ads test mode off.
        string id = unityAdsIosID;
        if (Application.platform == RuntimePlatform.Android)
            id = unityAdsAndroidID;

        Advertisement.Initialize(id, false);
    }

    public static void ShowRewardVideo(System.Action action)
    {
        AndroidAdMob.Client.ShowRewardedVideo();
        AndroidAdMob.Client.OnRewardedVideoAdClosed += action;
    }

    public static void ShowInterstitial()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Not Reachable");
            return;
        }
        AndroidAdMob.Client.ShowInterstitialAd();
    }

    public static bool ShowUnityAds()
    {
        return ShowUnityAds(null);
    }

    public static bool ShowUnityAds(ShowOptions options)
    {
        // Null options show the default placement, and non-null options show the rewardedVideo
        // placement with those options. Returns false, showing nothing, when the chosen placement
        // is not ready.
        if (options == null)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                return true;
            }
        }
        else
        {
            string adType = "rewardedVideo";
            if (Advertisement.IsReady(adType))
            {
                Advertisement.Show(adType, options);
                return true;
            }
        }
        return false;
    }

    public static void Hide()
    {
        if (inter.banner1 != null)
        {
            inter.banner1.Hide();
        }
    }

    public static void Show()
    {
        if (inter.banner1 != null)
        {
            inter.banner1.Show();
        }
    }

    private void OnInterstitialLoaded()
    {
        isInterstitialAdReady = true;
    }

    private void OnInterstitialOpened()
    {
        isInterstitialAdReady = false;
    }

    private void OnInterstitialClosed()
    {
        AndroidAdMob.Client.LoadInterstitialAd();
    }

    private void OnRewardedVideoAdClosed()
    {
        AndroidAdMob.Client.LoadRewardedVideo();
    }

    public static bool isShowDate
    {
        get
        {
            System.DateTime nowDate = System.DateTime.Now;

            // Compare gives a value <= 0 when showDate is at or before now, so the check passes
            // from that moment on.
            if (System.DateTime.Compare(showDate, nowDate) <= 0)
            {
                Debug.Log("Is Show AD Date.");
                return true;
            }
            return false;
        }
    }
}
