/*
 * Wraps two ad SDKs behind static calls on one singleton: rewarded videos through
 * Supersonic.Agent, and AdMob interstitials and a bottom banner through GoogleMobileAd. Init must
 * run first, because it subscribes the instance's handlers to each SDK's events and starts both
 * SDKs. The static Show and Cache methods store the caller's callbacks in instance fields and then
 * ask the SDK to act. The SDK later raises events, and their handlers pass results to whichever
 * callbacks were stored last. Stored callbacks stay until the next call replaces them, so only one
 * caller per ad kind is served at a time.
 */
using UnityEngine;
using System;

public class AdsManager : MonoSingleton<AdsManager> {

    /// <summary>
    /// Runs the Supersonic setup before the AdMob setup; every other static member reads state or
    /// reacts to events that these setups wire up.
    /// </summary>
    public static void Init() {

        MonoSingleton<AdsManager>.Instance.SetupSupersonic();

        MonoSingleton<AdsManager>.Instance.SetupAdmob();
    }

	/// <summary>
	/// Unity calls this on pause and resume, and each change is forwarded to the rewarded-video SDK
	/// only; AdMob is not told here.
	/// </summary>
	private void OnApplicationPause(bool paused) {
		PauseSupersonic(paused);
	}

    #region Supersonic Rewards

    public static bool IsSupersonicRewardReady {
        get {
            return Supersonic.Agent.isRewardedVideoAvailable();
        }
    }

    /// <summary>
    /// rewardVideoOpened gets true when the video opens and false when it closes;
    /// rewardVideoCompleted gets the reward amount the SDK reports.
    /// </summary>
    private Action<bool> rewardVideoOpened;
    private Action<int> rewardVideoCompleted;

    private void SetupSupersonic() {

        SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
        SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
        SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
        // Handlers are attached before start, so events raised during start or init reach them.
        Supersonic.Agent.start();
        Supersonic.Agent.initRewardedVideo(supersonicRewardID, Supersonic.Agent.getAdvertiserId());
	}

	private void PauseSupersonic(bool pause) {
		if (pause) {
			Supersonic.Agent.onPause();
		} else {
			Supersonic.Agent.onResume();
		}
	}

    /// <summary>
    /// If no video is ready, the visibility callback gets false at once and nothing is stored.
    /// Otherwise both callbacks replace those from any earlier call before the video is requested.
    /// Either callback may be null.
    /// </summary>
    public static void ShowSupersonicReward(Action<bool> onRewardVisiblilityChangedCallback, Action<int> onRewardCompletedCallback) {
        if (!IsSupersonicRewardReady) {
            if (onRewardVisiblilityChangedCallback != null) {
                onRewardVisiblilityChangedCallback(false);
            }
            return;
        }
        MonoSingleton<AdsManager>.Instance.rewardVideoOpened = onRewardVisiblilityChangedCallback;
        MonoSingleton<AdsManager>.Instance.rewardVideoCompleted = onRewardCompletedCallback;
        Supersonic.Agent.showRewardedVideo();
    }

    void RewardedVideoInitSuccessEvent() {
    }

    void RewardedVideoInitFailEvent(SupersonicError error) {
    }

    void RewardedVideoAdOpenedEvent() {
        if (rewardVideoOpened != null) {
            rewardVideoOpened(true);
        }
    }

    void RewardedVideoAdClosedEvent() {
        if (rewardVideoOpened != null) {
            rewardVideoOpened(false);
        }
    }

    void VideoAvailabilityChangedEvent(bool available) {
    }

    void RewardedVideoAdRewardedEvent(SupersonicPlacement placement) {
        if (rewardVideoCompleted != null) {
            rewardVideoCompleted(placement.getRewardAmount());
        }
    }

    private string supersonicRewardID = "SUPERSONIC_APP_KEY";

    #endregion

    #region Admob Interstitials and Banners

    public static bool IsAdmobInited {
        get {
            return GoogleMobileAd.IsInited;
        }
    }

    public static bool IsAdmobInterstitialCached {
        get {
            return GoogleMobileAd.IsInterstitialReady;
        }
    }

    GoogleMobileAdBanner banner;
    /// <summary>
    /// When the last shown interstitial set this flag, closing that interstitial starts loading the
    /// next one.
    /// </summary>
    bool autoCacheInterstitial;

    Action<bool> interstitialCached;
    Action<bool> interstitialOpened;
    Action bannerClicked;
    Action interstitialClicked;

    /// <summary>
    /// Handlers are attached before GoogleMobileAd.Init; a click on an interstitial is detected as
    /// the user leaving the application.
    /// </summary>
    private void SetupAdmob() {
        GoogleMobileAd.OnInterstitialLoaded += OnInterstitialLoaded;
        GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedToLoad;
        GoogleMobileAd.OnInterstitialOpened += OnInterstitialOpened;
        GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
        GoogleMobileAd.OnInterstitialLeftApplication += OnInterstitialClickedCallback;

        GoogleMobileAd.Init();
        GoogleMobileAd.SetBannersUnitID(admobBannerID, string.Empty, string.Empty);
        GoogleMobileAd.SetInterstisialsUnitID(admobInterstitialID, string.Empty, string.Empty);

        GoogleMobileAd.AddKeyword("game");
        GoogleMobileAd.AddKeyword("arcade");
    }

    /// <summary>
    /// Creates the banner on first use, anchored bottom-centre at standard banner size, and routes
    /// its leave-application event to the click handler. Later calls show and refresh the existing
    /// banner. The stored click callback is replaced on every call.
    /// </summary>
    private static void CreateBanner(Action onBannerClicked) {
        MonoSingleton<AdsManager>.Instance.bannerClicked = onBannerClicked;
        if (MonoSingleton<AdsManager>.Instance.banner == null) {
            MonoSingleton<AdsManager>.Instance.banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
            MonoSingleton<AdsManager>.Instance.banner.OnLeftApplicationAction = MonoSingleton<AdsManager>.Instance.OnBannerClickedCallback;
            MonoSingleton<AdsManager>.Instance.banner.Refresh();
        } else {
            MonoSingleton<AdsManager>.Instance.banner.Show();
            MonoSingleton<AdsManager>.Instance.banner.Refresh();
        }
    }

    /// <summary>
    /// Showing reuses the single banner and only shows and refreshes it when it is off screen.
    /// Hiding keeps the banner object for later reuse. The first show passes on the currently
    /// stored click callback.
    /// </summary>
    public static void ShowBanner(bool show) {
        if (show) {
            if (MonoSingleton<AdsManager>.Instance.banner == null) {
                CreateBanner(MonoSingleton<AdsManager>.Instance.bannerClicked);
            } else {
                if (!MonoSingleton<AdsManager>.Instance.banner.IsOnScreen) {
                    MonoSingleton<AdsManager>.Instance.banner.Show();
                    MonoSingleton<AdsManager>.Instance.banner.Refresh();
                }
            }
        } else {
            if (MonoSingleton<AdsManager>.Instance.banner != null) {
                MonoSingleton<AdsManager>.Instance.banner.Hide();
            }
        }
    }

    public static void RefreshBanner() {
        if (MonoSingleton<AdsManager>.Instance.banner == null) return;
        MonoSingleton<AdsManager>.Instance.banner.Refresh();
    }

    void OnBannerClickedCallback(GoogleMobileAdBanner banner) {
        Debug.Log("User clicked on banner");
        if (bannerClicked != null) {
            bannerClicked();
        }
    }

    /// <summary>
    /// When an interstitial is already loaded, the callback gets true at once and is not stored.
    /// Otherwise it replaces the stored load callback and a load starts, reported later by
    /// OnInterstitialLoaded or OnInterstitialFailedToLoad. A null argument also clears the stored
    /// callback.
    /// </summary>
    public static void CacheInterestitialAd(Action<bool> onInterstitialCached) {
        if (IsAdmobInterstitialCached) {
            if (onInterstitialCached != null) {
                onInterstitialCached(true);
            }
        } else {
            MonoSingleton<AdsManager>.Instance.interstitialCached = onInterstitialCached;
            GoogleMobileAd.LoadInterstitialAd();
        }
    }

    /// <summary>
    /// Without a loaded interstitial, the visibility callback gets false and, if autoCacheAfter is
    /// set, a load starts at once. With one, the flag and both callbacks are stored for the open,
    /// close and click events.
    /// </summary>
    public static void ShowInterestitialAd(bool autoCacheAfter, Action<bool> onInterstitialVisibilityChanged, Action onInterstitialClicked) {
        if (IsAdmobInterstitialCached) {
            MonoSingleton<AdsManager>.Instance.autoCacheInterstitial = autoCacheAfter;
            MonoSingleton<AdsManager>.Instance.interstitialClicked = onInterstitialClicked;
            MonoSingleton<AdsManager>.Instance.interstitialOpened = onInterstitialVisibilityChanged;
            GoogleMobileAd.ShowInterstitialAd();
        } else {
            if (onInterstitialVisibilityChanged != null) {
                onInterstitialVisibilityChanged(false);
            }
            if (autoCacheAfter) {
                CacheInterestitialAd(null);
            }
        }
    }

    void OnInterstitialLoaded() {
        if (interstitialCached != null) {
            interstitialCached(true);
        }
    }

    void OnInterstitialFailedToLoad() {
        if (interstitialCached != null) {
            interstitialCached(false);
        }
    }

    void OnInterstitialOpened() {
        if (interstitialOpened != null) {
            interstitialOpened(true);
        }
    }

    /// <summary>
    /// After reporting the close, a new load starts if the last show asked for auto-caching, so the
    /// next ShowInterestitialAd can succeed. It passes null, which drops any earlier load callback.
    /// </summary>
    void OnInterstitialClosed() {
        if (interstitialOpened != null) {
            interstitialOpened(false);
        }
        if (autoCacheInterstitial) {
            CacheInterestitialAd(null);
        }
    }

    void OnInterstitialClickedCallback() {
        if (interstitialClicked != null) {
            interstitialClicked();
        }
    }

    private string admobBannerID = "ADMOB_BANNER_UNIT_ID";
    private string admobInterstitialID = "ADMOB_INTERSTITIAL_UNIT_ID";

    #endregion
}
