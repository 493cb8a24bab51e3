/*
 * Builds the results screen shown when a level run ends, whether the player won or died. When the
 * screen opens, the game type picks either the set-level HUD (time or bounces, pickups, crown,
 * deaths) or the endless HUD (score and coins), along with the matching button set. The same step
 * decides between a rate-us popup and an interstitial ad, sends run totals to the tracker server
 * and logs a complete or fail analytics event. The button handlers then route to the next level, a
 * replay, a leaderboard or the mode's back screen. Ad pacing state (death counter and last ad
 * time) lives on this instance, so it carries across repeated openings.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameEndScreen : UIScreenBase
{
    /// <summary>
    /// Starts at DateTime's default minimum value, so before the first ad the elapsed-time check in
    /// CheckShouldShowInterstitial always passes.
    /// </summary>
    private DateTime adsLastTime;

    [Header("Single Level HUD")]
    [SerializeField]
    protected GameObject singleLevelHUD;
    public GameObject[] unobtainedPickups;
    public GameObject[] obtainedPickups;
    public GameObject crownImage;
    public GameObject bounceTrophyImage;
    public TextMeshProUGUI deathCounter;

    public GameObject nextLevelSprite;
    public GameObject returnToLevelsSprite;

    [Header("Endless / Daily Level HUD")]
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI millisecondText;
    public GameObject endlessHUD;
    public TextMeshProUGUI totalCoinsText;
    public TextMeshProUGUI collectedCoinsText;
    public GameObject newBestObject;
    public GameObject coinsCollectedObject;
    public TextMeshProUGUI levelNameText;

    [Header("Button Container Root Objects")]
    public GameObject standardButtons;
    public GameObject setLevelButtons;
    public Image standardReturnToMenuButton;
    public GameObject standardLeaderboardButton;
    public GameObject setLevelLeaderboardButton;
    public GameObject removeAdsButton;

    [Header("Sprites")]
    public Sprite menuSprite;
    public Sprite levelsSprite;
    private GifPreview gifPreview;

    private int adDeathsCounter = -1; // -1 so it doesnt count the first death

    public DiamondToCrownAnim crownAnim;
    public CanvasGroup containerCG;
    public TweenableElement containerTweener;

    private bool wasPerfectLevel = false;
    private bool canGoToNextLevel = true;

    /// <summary>
    /// Set from outside this class; ScreenOpening clears it right after the ad check, so it
    /// suppresses the interstitial for one opening only.
    /// </summary>
    public bool justWatchedRewardVideo = false;

    protected override void Init()
    {
        base.Init();

        // ScreenOpening logs its own Screen_LevelComplete or Screen_LevelFail event with level
        // details.
        logAnalytics = false;
    }

    protected override UIMenus GetBackScreen()
    {
        // Set and community levels go back to level select, minimum-bounce levels to their own
        // select screen, and every other mode to mode select.
        if (LevelCommon.CurrentLevel.GameType == GameType.SetLevel || 
            LevelCommon.CurrentLevel.GameType == GameType.CommunitySetLevel)
        {
            return UIMenus.LevelSelect;
        }
        else if (LevelCommon.CurrentLevel.GameType == GameType.MinimumBounces)
        {
            return UIMenus.MinimumBounceLevelSelect;
        }
        else
        {
            return UIMenus.ModeSelect;
        }
    }

    public void OnClickHome()
    {
        UIScreenManager.SwitchScreen(UIMenus.Home, 2f);
    }

    public void OnClickReplay()
    {
        UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
    }

    public void OnClickCustomise()
    {
        UIScreenManager.SwitchScreen(UIMenus.Customise, 2f);
    }

    public void OnClickBackToLevels()
    {
        SwitchBackScreen();
    }

    public void OnClickLeaderboards()
    {
        // Game types with no case here, such as MinimumBounces, leave lb null, so the click does
        // nothing.
        DLeaderboard lb = null;
        bool isWeekly = false;

        switch (LevelCommon.CurrentLevel.GameType)
        {
            case GameType.SetLevel:
                lb = Data.Leaderboards.Crowns;
                break;
            case GameType.CommunitySetLevel:
                if (ScoreManager.IsSetLevelComplete(LevelCommon.CurrentLevel.name))
                {
                    // Completed community levels use the distance board and others the time board,
                    // with a one-based two-digit suffix: LevelNum 4 gives "Community_Distance_05".
                    lb = Data.Leaderboards["Community_Distance_" + (LevelCommon.CurrentLevel.LevelNum + 1).ToString("00")];
                }
                else
                {
                    lb = Data.Leaderboards["Community_Time_" + (LevelCommon.CurrentLevel.LevelNum + 1).ToString("00")];
                }
                break;
            case GameType.Marathon:
                lb = Data.Leaderboards.Marathon;
                break;
            case GameType.DailySetLevel:
                // Daily boards are keyed by the current day of week and shown in weekly mode.
                lb = Data.Leaderboards["DailyChallenge" + DLeaderboard.GetDayOfWeekForLeaderboard()];

                isWeekly = true;
                break;
            case GameType.DailyEndless:
                lb = Data.Leaderboards["DailyEndless" + DLeaderboard.GetDayOfWeekForLeaderboard()];

                isWeekly = true;
                break;
            case GameType.Switching:
                lb = Data.Leaderboards.Survival;
                break;
        }

        if (lb != null)
        {
            lb.ShowLeaderboard(isWeekly);
        }
    }

    public void OnClickNextLevel()
    {
        // canGoToNextLevel is true by default and only recalculated by SetupSetLevelButtons, which
        // runs when a set or minimum-bounce level is won.
        if (canGoToNextLevel)
        {
            // The screen switch comes before the load; ScreenClosing skips unloading when the next
            // menu is Game, so the new level replaces the current one.
            UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
            if(LevelCommon.CurrentGameType == GameType.MinimumBounces)
            {
                LevelCommon.LoadMinBounceSetLevel(LevelCommon.CurrentLevel.LevelNum + 1);
            }
            else
            {
                // Only normal set levels advance the level-select screen's last-played index;
                // minimum-bounce levels load from their own list.
                UIScreenManager.GetMenu<LevelSelectScreen>(UIMenus.LevelSelect).lastLevelPlayed++;
                LevelCommon.LoadSetLevel(LevelCommon.CurrentLevel.LevelNum + 1);
            }
        }
        else
        {
            SwitchBackScreen();
        }
    }

    public void UnHideScreen()
    {
        containerTweener.BeginTween(false);
    }

    protected override void ScreenOpening()
    {
        base.ScreenOpening();

        bool isSetLevel = (LevelCommon.CurrentLevel.GameType == GameType.SetLevel ||
            LevelCommon.CurrentLevel.GameType == GameType.CommunitySetLevel);

        // The crown animation needs a set level with all three pickups recorded, a win, and at
        // least one coin collected this run.
        bool showedCrownAnim = isSetLevel &&
            ScoreManager.GetCollectedCountForSetLevel(LevelCommon.CurrentLevel.LevelName) == 3 &&
            LevelCommon.CurrentLevel.didWinLevel &&
            ScoreManager.CurrentCoins > 0;

        if (showedCrownAnim)
        {
            // The container stays invisible until UnHideScreen starts its tween.
            containerCG.alpha = 0;
            crownAnim.PlayAnim();
        }
        else
        {
            crownAnim.gameObject.SetActive(false);
        }

        // The rate popup takes priority; when it is shown, the interstitial check is skipped and
        // the ad death counter does not advance.
        if (!CheckShouldShowRatePopup())
        {
            CheckShouldShowInterstitial();
        }

        justWatchedRewardVideo = false;

        removeAdsButton.SetActive(!Data.Iap.RemoveAds.IsPurchased);

        // Endless-style modes (marathon, daily, switching) always get the standard buttons and the
        // endless HUD.
        if(!isSetLevel && LevelCommon.CurrentGameType != GameType.MinimumBounces)
        {
            standardReturnToMenuButton.sprite = menuSprite;

            standardButtons.SetActive(true);
            setLevelButtons.SetActive(false);
            standardLeaderboardButton.SetActive(true);
            SetEndlessHUD();
        }
        else
        {
            // Set and minimum-bounce levels use the levels sprite on the return button, since
            // going back leads to a level list.
            standardReturnToMenuButton.sprite = levelsSprite;

            // A death shows the standard buttons; only a win gets the set-level buttons with
            // next-level logic. Minimum-bounce runs hide the leaderboard button in both cases.
            if (LevelCommon.CurrentLevel.didBallDie)
            {
                standardButtons.SetActive(true);
                setLevelButtons.SetActive(false);
                standardLeaderboardButton.SetActive(LevelCommon.CurrentGameType != GameType.MinimumBounces);
            }
            else
            {
                SetupSetLevelButtons();

                standardButtons.SetActive(false);
                setLevelButtons.SetActive(true);
                setLevelLeaderboardButton.SetActive(LevelCommon.CurrentGameType != GameType.MinimumBounces);
            }

            SetSingleHUD();
        }

        SendGlobalStatsToServer();

        // Runs after the tracker data is sent, which reads the current run's bounces, distance and
        // coins.
        ScoreManager.UpdateToTotalStats();
        levelNameText.text = string.Empty;

        MomentsRecorder.PauseRecording();

        if (gifPreview == null)
        {
            // The child lookup happens once, and the result is cached for later openings and for
            // ScreenClosed.
            gifPreview = GetComponentInChildren<GifPreview>();
        }
        gifPreview.PlayGif();

        Dictionary<int, string> analyticsDic = new Dictionary<int, string>();
        analyticsDic.Add((int)DAnalytics.Events.GameType, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
        analyticsDic.Add((int)DAnalytics.Events.LevelName, LevelCommon.CurrentLevel.LevelName);

        // Daily modes record the date in the level-number slot, since their level number does not
        // identify the day's content.
        if(LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
        {
            analyticsDic.Add((int)DAnalytics.Events.DayOfWeekOrLevelNum, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
        }
        else
        {
            analyticsDic.Add((int)DAnalytics.Events.DayOfWeekOrLevelNum, LevelCommon.CurrentLevel.LevelNum.ToString());
        }
        analyticsDic.Add((int)DAnalytics.Events.DistanceCompleted, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());

        if (LevelCommon.CurrentLevel.didWinLevel)
        {
            Data.Analytics.Screen_LevelComplete.LogScreen(analyticsDic);
        }
        else
        {
            Data.Analytics.Screen_LevelFail.LogScreen(analyticsDic);
        }
    }
    
    private void SetupSetLevelButtons()
    {
        if(LevelCommon.CurrentLevel.GameType == GameType.SetLevel)
        {
            // Normal set levels defer to ScoreManager's unlock rule. Minimum-bounce levels may
            // advance unless this is the last index: with 10 levels, LevelNum 9 gives false.
            canGoToNextLevel = ScoreManager.CanGoToNextSetLevel(LevelCommon.CurrentLevel.LevelNum);
        }
        else if (LevelCommon.CurrentGameType == GameType.MinimumBounces)
        {
            UnityEngine.Debug.Log(LevelCommon.CurrentLevel.LevelNum + " " + Data.MinimumBounceLevels.Length);
            canGoToNextLevel = (LevelCommon.CurrentLevel.LevelNum < Data.MinimumBounceLevels.Length - 1);
        }
        else
        {
            canGoToNextLevel = false;
        }
        // Exactly one of the next-level and return-to-levels sprites is shown, matching what
        // OnClickNextLevel will do.
        nextLevelSprite.SetActive(canGoToNextLevel);
        returnToLevelsSprite.SetActive(!canGoToNextLevel);
    }

    private void SetSingleHUD()
    {
        singleLevelHUD.SetActive(true);
        endlessHUD.SetActive(false);
        
        if(LevelCommon.CurrentGameType == GameType.MinimumBounces)
        {
            // Minimum-bounce levels show the bounce count as the score and replace the pickup row
            // with the trophy.
            scoreText.text = ScoreManager.CurrentBounces.ToString();
            millisecondText.text = string.Empty;
            newBestObject.SetActive(false);
            SetMinBounceCrown();
        }
        else
        {
            // Time is split across two text fields, minutes and seconds in one and milliseconds in
            // the other.
            scoreText.text = StringHelpers.FormatTimeMMSS(ScoreManager.CurrentTime);
            millisecondText.text = StringHelpers.FormatTimeMS(ScoreManager.CurrentTime);
            newBestObject.SetActive(LevelCommon.CurrentLevel.isNewBestTime);
            SetSingleLevelPickups(
                ScoreManager.IsCollectedForSetLevel(LevelCommon.CurrentLevel.LevelName, PickupType.Juice),
                ScoreManager.IsCollectedForSetLevel(LevelCommon.CurrentLevel.LevelName, PickupType.Star),
                ScoreManager.IsCollectedForSetLevel(LevelCommon.CurrentLevel.LevelName, PickupType.WaterDroplet));
        }
        deathCounter.text = LevelCommon.CurrentLevel.GetDeaths().ToString();
    }

    private void SetEndlessHUD()
    {
        singleLevelHUD.SetActive(false);
        endlessHUD.SetActive(true);

        totalCoinsText.text = GameSettings.CoinsCollected.ToString();

        // The "+ n" coin line appears only when coins were collected this run; the total comes
        // from GameSettings.
        coinsCollectedObject.SetActive((ScoreManager.CurrentCoins > 0));

        collectedCoinsText.text = "+ " + ScoreManager.CurrentCoins.ToString();
        newBestObject.SetActive(LevelCommon.CurrentLevel.isNewBestTime);

        switch (LevelCommon.CurrentLevel.GameType)
        {
            case GameType.Marathon:
            case GameType.DailyEndless:
                // Distance is scaled by 10 and rounded to a whole number: 12.34 becomes "123".
                // Game types without a case keep whatever score text was set before.
                scoreText.text = (ScoreManager.CurrentDistance * 10).ToString("0");
                millisecondText.text = string.Empty;
                break;
            case GameType.DailySetLevel:
                scoreText.text = StringHelpers.FormatTimeMMSS(ScoreManager.CurrentTime);
                millisecondText.text = StringHelpers.FormatTimeMS(ScoreManager.CurrentTime);
                break;
            case GameType.Switching:
                scoreText.text = SwitchingLevel.bounces.ToString();
                millisecondText.text = string.Empty;
                break;
        }
    }

    protected override void ScreenClosing()
    {
        // Levels stay loaded when the next menu is Game, for a replay or next level; any other
        // destination unloads the level.
        if (UIScreenManager.NextMenu != UIMenus.Game)
        {
            LevelCommon.UnloadLevel();
        }
        base.ScreenClosing();
    }

    protected override void ScreenClosed()
    {
        // gifPreview is only assigned in ScreenOpening, so a close before any opening finds it
        // null.
        if(gifPreview != null)
        {
            gifPreview.StopGif();
        }

        base.ScreenClosed();
    }

    private void CheckShouldShowInterstitial()
    {
        if (Data.Iap.RemoveAds.IsPurchased)
        {
            return;
        }

        if (justWatchedRewardVideo)
        {
            return;
        }

        // The counter starts at -1, so the first death after a reset only brings it to 0. If the
        // minimum were 3, the ad could first show on the fourth death.
        adDeathsCounter++;

        bool showInterstitial = true;

        if (adDeathsCounter < GameSettings.MinDeathsBetweenInterstitials)
        {
            showInterstitial = false; // Not enough deaths since last ad
        }
        else if ((UnbiasedTime.Instance.Now() - adsLastTime).TotalSeconds < GameSettings.MinSecondsBetweenInterstitials)
        {
            showInterstitial = false; // Not enough time since last ad
        }
        else if (LevelCommon.CurrentGameType != GameType.Switching && ScoreManager.DistanceSinceRestart < GameSettings.MinDistanceforInterstitials)
        {
            showInterstitial = false; // Not enough distance since last ad
        }
        else if (LevelCommon.CurrentGameType == GameType.Switching && SwitchingLevel.bounces < GameSettings.MinSurvivalPointsForInterstitials)
        {
            showInterstitial = false; // Not enough distance since last ad
        }

        int completedSetLevelCount = ScoreManager.GetTotalCompletedSetLevels();

        // Ads stay off until the completed set-level count reaches at least one of the three
        // unlock thresholds. This check runs after the counter increment and does not undo it.
        if(completedSetLevelCount < GameSettings.LevelsToUnlockMarathon && 
            completedSetLevelCount < GameSettings.LevelsToUnlockDaily && 
            completedSetLevelCount < GameSettings.LevelsToUnlockDailyEndless)
        {
            showInterstitial = false;
        }

        if (showInterstitial)
        {
            // Counters reset as soon as an ad is attempted, even if caching later fails.
            adDeathsCounter = -1;
            adsLastTime = UnbiasedTime.Instance.Now();

            // Input and music stay locked until OnInterstitialCached fails or OnInterstitialShown
            // reports the ad closed.
            UIScreenManager.LockUIInput(true);
            AudioManager.Instance.PauseMusic(true);

            AdsManager.CacheInterestitialAd(OnInterstitialCached);
        }
        else if (!AdsManager.IsAdmobInterstitialCached)
        {
            // This will ensure we have one cached way before we play one
            AdsManager.CacheInterestitialAd(null);
        }
    }

    private void OnInterstitialCached(bool sucess) // Caching Finished
    {
        // Remove-ads is checked again because it may have been bought while the ad was caching.
        if (sucess && !Data.Iap.RemoveAds.IsPurchased)
        {
            AdsManager.ShowInterestitialAd(true, OnInterstitialShown, null); // Dont want to cache an ad after each close
        }
        else
        {
            // Cacheing failed, just carry on
            AudioManager.Instance.PauseMusic(false);
            UIScreenManager.LockUIInput(false);
        }
    }

    private void OnInterstitialShown(bool open)
    {
        // Only a closed state (open false) restores music and input; an open report leaves the
        // lock in place.
        if (!open)
        {
            AudioManager.Instance.PauseMusic(false);
            UIScreenManager.LockUIInput(false);
        }
    }

    public void OnClickRemoveAds()
    {
        Data.Analytics.IAP_Clicked.LogEvent(1, string.Empty, string.Empty, Data.Iap.RemoveAds.id, null);
        Data.Iap.RemoveAds.AttemptPurchase(OnPurchaseComplete);
    }

    void OnPurchaseComplete(DIap.PurchaseState state, int error)
    {
        // The remove-ads button hides only on a successful purchase; any other state keeps it
        // available.
        removeAdsButton.SetActive(state != DIap.PurchaseState.Success);
        if (state == DIap.PurchaseState.Success)
        {
            // The error code is appended to the product id in brackets, for both success and
            // failure logs.
            Data.Analytics.IAP_Success.LogEvent(error, string.Empty, string.Empty, Data.Iap.RemoveAds.id + " [" + error + "]", null);
        }
        else
        {
            Data.Analytics.IAP_Error.LogEvent(error, string.Empty, string.Empty, Data.Iap.RemoveAds.id + " [" + error + "]", null);
        }

        RefreshBannerState();
    }
    
    private bool CheckShouldShowRatePopup()
    {
        // Set levels ask for a rating once the perfect-level count is at least 5. The popup
        // helper's result decides whether the interstitial is skipped.
        if (LevelCommon.CurrentLevel.GameType == GameType.SetLevel &&
            ScoreManager.GetPerfectLevelCount() >= 5)
        {
            UnityEngine.Debug.Log("Earned 5 crowns, show popup");
            return RateUsPopup.TryShowRateUsPopup();
        }
        else if (LevelCommon.CurrentLevel.GameType == GameType.Marathon && LevelCommon.CurrentLevel.isNewBestTime)
        {
            // On Endless BEST DISTANCE
            UnityEngine.Debug.Log("BEAT BEST DISTANCE ON ENDLESS");
            return RateUsPopup.TryShowRateUsPopup();
        }
        else
        {
            return false;
        }
    }

    private void SendGlobalStatsToServer()
    {
        // Each opening counts as one death in the totals, whether the level was won or lost; other
        // stats are sent only when positive.
        CALVAVEXAdServer.SendTrackerData("TotalDeaths", 1);

        if (ScoreManager.CurrentBounces > 0)
        {
            CALVAVEXAdServer.SendTrackerData("TotalBounces", ScoreManager.CurrentBounces);
        }

        // Distances of 1 or less are not sent, and larger ones are floored: 3.9 sends 3.
        if (ScoreManager.DistanceSinceRestart > 1f) // Any less than 1 is just floored to zero
        {
            CALVAVEXAdServer.SendTrackerData("TotalDistance", Mathf.FloorToInt(ScoreManager.DistanceSinceRestart));
        }

        if (ScoreManager.CurrentCoins > 0)
        {
            CALVAVEXAdServer.SendTrackerData("TotalPickups", ScoreManager.CurrentCoins);
        }
    }

    /// <summary>
    /// The caller passes Juice, Star and WaterDroplet in that order. Collecting all three swaps
    /// every pickup icon for the crown; otherwise each slot shows exactly one of its obtained or
    /// unobtained icons.
    /// </summary>
    private void SetSingleLevelPickups(bool got1, bool got2, bool got3)
    {
        bounceTrophyImage.SetActive(false);
        
        if(got1 && got2 && got3)
        {
            crownImage.SetActive(true);

            unobtainedPickups[0].SetActive(false);
            obtainedPickups[0].SetActive(false);
            unobtainedPickups[1].SetActive(false);
            obtainedPickups[1].SetActive(false);
            unobtainedPickups[2].SetActive(false);
            obtainedPickups[2].SetActive(false);
        }
        else
        {
            crownImage.SetActive(false);

            unobtainedPickups[0].SetActive(!got1);
            obtainedPickups[0].SetActive(got1);
            unobtainedPickups[1].SetActive(!got2);
            obtainedPickups[1].SetActive(got2);
            unobtainedPickups[2].SetActive(!got3);
            obtainedPickups[2].SetActive(got3);
        }
    }

    private void SetMinBounceCrown()
    {
        // The trophy shows only for a completed minimum-bounce level, and all six pickup icons are
        // hidden.
        bool complete = ScoreManager.IsMinBounceLevelComplete(LevelCommon.CurrentLevel.LevelName);

        bounceTrophyImage.SetActive(complete);
        crownImage.SetActive(false);

        unobtainedPickups[0].SetActive(false);
        obtainedPickups[0].SetActive(false);
        unobtainedPickups[1].SetActive(false);
        obtainedPickups[1].SetActive(false);
        unobtainedPickups[2].SetActive(false);
        obtainedPickups[2].SetActive(false);
    }
}
