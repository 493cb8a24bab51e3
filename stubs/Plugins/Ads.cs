// Stand-ins for the Supersonic rewarded-video SDK and the GoogleMobileAd (AdMob) interstitial and banner SDK.
// No ad is shown here: each show call raises the SDK's own events in order, as a watched-to-the-end ad would.
// A video is available and an interstitial loads while the device is online.
using System;
using UnityEngine;

public class SupersonicError
{
}

public class SupersonicPlacement
{
    readonly int amount;
    public SupersonicPlacement(int amount) { this.amount = amount; }
    public int getRewardAmount() => amount;
}

public static class SupersonicEvents
{
    public static event Action onRewardedVideoInitSuccessEvent = delegate { };
    public static event Action<SupersonicError> onRewardedVideoInitFailEvent = delegate { };
    public static event Action onRewardedVideoAdOpenedEvent = delegate { };
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent = delegate { };
    public static event Action onRewardedVideoAdClosedEvent = delegate { };
    public static event Action<bool> onVideoAvailabilityChangedEvent = delegate { };

    internal static void InitDone(bool ok)
    {
        if (ok) onRewardedVideoInitSuccessEvent(); else onRewardedVideoInitFailEvent(new SupersonicError());
        onVideoAvailabilityChangedEvent(ok);
    }

    /// <summary>
    /// All three events fire before showRewardedVideo returns, whereas the SDK raises them later,
    /// as the ad opens, pays out and closes.
    /// </summary>
    internal static void Watched()
    {
        onRewardedVideoAdOpenedEvent();
        // The reward is always 1 here; the SDK reports the amount set up for the placement.
        onRewardedVideoAdRewardedEvent(new SupersonicPlacement(1));
        onRewardedVideoAdClosedEvent();
    }
}

public class Supersonic
{
    public static Supersonic Agent { get; } = new Supersonic();
    bool initialised, paused;

    public void start() { }
    /// <summary>
    /// A fixed text here; the SDK gives the device's advertising identifier.
    /// </summary>
    public string getAdvertiserId() => "advertiser-id";
    public void initRewardedVideo(string appKey, string userId)
    {
        initialised = true;
        SupersonicEvents.InitDone(Application.internetReachability != NetworkReachability.NotReachable);
    }
    public bool isRewardedVideoAvailable() => initialised && !paused && Application.internetReachability != NetworkReachability.NotReachable;
    public void showRewardedVideo()
    {
        Debug.Log("[Ads] rewarded video watched");
        SupersonicEvents.Watched();
    }
    public void onPause() { paused = true; }
    public void onResume() { paused = false; }
}

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
    public Action<GoogleMobileAdBanner> OnLeftApplicationAction = delegate { };
    public bool IsOnScreen { get; private set; } = true;
    public void Show() { IsOnScreen = true; }
    public void Hide() { IsOnScreen = false; }
    public void Refresh() { }
}

public static class GoogleMobileAd
{
    public static event Action OnInterstitialLoaded = delegate { };
    public static event Action OnInterstitialFailedLoading = delegate { };
    public static event Action OnInterstitialOpened = delegate { };
    public static event Action OnInterstitialClosed = delegate { };
    public static event Action OnInterstitialLeftApplication = delegate { };

    public static bool IsInited { get; private set; }
    public static bool IsInterstitialReady { get; private set; }

    public static void Init() { IsInited = true; }
    public static void SetBannersUnitID(string android, string ios, string wp8) { }
    public static void SetInterstisialsUnitID(string android, string ios, string wp8) { }
    public static void AddKeyword(string keyword) { }
    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) => new GoogleMobileAdBanner();

    public static void LoadInterstitialAd()
    {
        IsInterstitialReady = IsInited && Application.internetReachability != NetworkReachability.NotReachable;
        if (IsInterstitialReady) OnInterstitialLoaded(); else OnInterstitialFailedLoading();
    }

    public static void ShowInterstitialAd()
    {
        if (!IsInterstitialReady) return;
        IsInterstitialReady = false;
        Debug.Log("[Ads] interstitial shown");
        OnInterstitialOpened();
        OnInterstitialClosed();
    }
}
