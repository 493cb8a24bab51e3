/*
 * Runs the in-game HUD screen for every game type. ScreenOpening logs a start or restart event,
 * restarts the level unless it arrives from GameEndAds, restarts moment recording, shows the
 * pre-game banner at once and picks which HUD parts are visible for the current GameType. Each
 * frame, Update writes the score, timer or progress text and eases the banner and HUD opacity
 * toward their targets. OnGameStart fades the banner out and the HUD in. The pause button, resume,
 * restart and unpause-countdown handlers open and close the pause overlay, and pause or resume the
 * recorder around the gif preview. A leaderboard top score is requested on opening and written
 * into the best-score box by a callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine.UI;

public class GameScreen : UIScreenBase
{
    /// <summary>
    /// Assigned in Awake, so Instance is null until this component has awoken, and a later awakened
    /// GameScreen replaces it.
    /// </summary>
    static GameScreen _instance = null;
    public static GameScreen Instance { get { return _instance; } }

    [SerializeField]
    CanvasGroup hudCanvasGroup;
    /// <summary>
    /// Set true by OnGameStart and false when the banner is shown or the screen opens; while true,
    /// Update eases hudCanvasGroup.alpha toward 1.
    /// </summary>
    bool fadingInHUD = false;

    [Header("Endless HUD")]
    public GameObject endlessHUDRoot;

    float distance = 0;
    float bestDistance = 0;
    public TweenableElement pickupFlash;
    public GameObject deathCountContainer;
    public TextMeshProUGUI deathCounterEndless;

    /// <summary>
    /// ScreenOpening sets this to -99, meaning "not fetched yet"; the first endless-mode Update
    /// then stores GetTotalDistance here. A stored -1 makes the score show raw distance, and any
    /// other value makes it show a percentage.
    /// </summary>
    float totalDistance = 0;
    [SerializeField]
    TextMeshProUGUI scoreText, millisecondsText;
    [SerializeField]
    CanvasGroup newRecordCG;
    [SerializeField]
    TextMeshProUGUI pickupCountText;
    [Header("Single Level HUD")]
    public GameObject singleHUDRoot;
    public GameObject[] unobtainedPickups;
    public GameObject[] obtainedPickups;
    public TweenableElement[] singlePickupFlashes;
    public TextMeshProUGUI deathCounterSingle;
    public GameObject progressBar;
    public UnityEngine.UI.Image progressBarFill;

    [Header("Min Bounce HUD")]
    public GameObject minBounceHUDROot;
    public GameObject bounceCountContainer;
    public TextMeshProUGUI bounceCountDownText;

    [Header("Pause Overlay")]
    public GameObject pauseButton;
    public PauseScreen pauseScreen;
    public RectTransform[] pauseButtons;
    public Image returnToMenuImage;
    public Sprite modeSprite;
    public Sprite levelsSprite;



    [Header("Pre-game banner")]
    public CanvasGroup preGameCanvasGroup;
    public GameObject normalContentRoot;
    public GameObject reviveContentRoot;
    public TextMeshProUGUI yourBestScoreText;
    public TextMeshProUGUI yourBestTimeText, yourBestTimeMSText;
    public GameObject dailyTimeRemainingObject;
    public TextMeshProUGUI dailyTimeRemainingTitle;
    public TextMeshProUGUI dailyTimeRemainingText;

    public GameObject bestScoreContainer;
    public TextMeshProUGUI bestScoreTitle;
    public TextMeshProUGUI bestScoreText;
    public TextMeshProUGUI bestScorePlayerText;

    public GameObject howToPlayButton;

    /// <summary>
    /// Stays -1 until ScreenOpening sets it for set-level, daily set-level and minimum-bounce
    /// modes, as the total distance minus distanceSubtraction; Update divides by it to fill the
    /// progress bar.
    /// </summary>
    float levelDistance = -1;
    /// <summary>
    /// Shortens the progress bar's divisor so the bar fills before the full distance. For example,
    /// a total of 10 gives a levelDistance of 9.65.
    /// </summary>
    float distanceSubtraction = 0.35f;
    /// <summary>
    /// The alpha that Update eases preGameCanvasGroup toward. Only TogglePreGameBanner changes it.
    /// </summary>
    protected float preGameBannerTargetAlpha = 1f;



    /// <summary>
    /// Looked up among this object's children the first time ShowPauseScreen runs, then cached.
    /// </summary>
    GifPreview gifPreview;


    public bool isShowingPauseScreen { get { return pauseScreen.isActive; } }


    /// <summary>
    /// Remember the collected state already shown for the three pickup slots. PickupCollected
    /// flashes a slot only when its flag goes from false to true, and then keeps the flag true.
    /// </summary>
    public bool gotPickup1 = false, gotPickup2 = false, gotPickup3 = false;



    [Header("Unpause Timer")]
    [SerializeField]
    UnpauseTimer unpauseTimer;

    protected override void Awake()
    {
        base.Awake();

        // Registers this component as the static Instance after the base setup has run.
        _instance = this;
    }

    protected override void Init()
    {
        base.Init();

        // Clears the inherited logAnalytics flag. ScreenOpening logs its own Screen_LevelStart or
        // Screen_LevelRestart event with level details.
        logAnalytics = false;
    }

    /// <summary>
    /// Sets the banner's target alpha; with instant it also sets the current alpha, otherwise
    /// Update fades it. Showing the banner also hides the HUD, stops its fade-in and fills the
    /// banner texts for the current mode. Hiding the banner leaves the texts unchanged.
    /// </summary>
    protected void TogglePreGameBanner(bool visible, bool instant = false)
    {
        if (instant)
        {
            preGameCanvasGroup.alpha = visible ? 1 : 0;
            preGameBannerTargetAlpha = visible ? 1 : 0;
        }
        else
        {
            preGameBannerTargetAlpha = visible ? 1 : 0;
        }

        if (visible)
        {
            // Hidden by default. It is shown again only by the MinimumBounces branch below or by
            // the leaderboard callback through UpdateTopScoreDistance or UpdateTopScoreTime.
            bestScoreContainer.SetActive(false);

            hudCanvasGroup.alpha = 0;
            fadingInHUD = false;
        }

        if (visible)
        {
            // A revived run shows the revive content and skips all per-mode best-score text.
            if (LevelCommon.CurrentLevel.revived)
            {
                normalContentRoot.SetActive(false);
                reviveContentRoot.SetActive(true);
            }
            else
            {
                normalContentRoot.SetActive(true);
                reviveContentRoot.SetActive(false);

                GameType gt = LevelCommon.CurrentLevel.GameType;

                switch (gt)
                {
                    case GameType.SetLevel:
                        {
                            float t = ScoreManager.GetTimeForSetLevel(LevelCommon.CurrentLevel.LevelName);
                            // A stored time of 0 is treated as "no time recorded yet" and shown as
                            // "---".
                            if (t == 0)
                            {
                                yourBestScoreText.text = "---";
                                yourBestTimeText.text = string.Empty;
                                yourBestTimeMSText.text = string.Empty;
                            }
                            else
                            {
                                yourBestScoreText.text = string.Empty;
                                yourBestTimeText.text = StringHelpers.FormatTimeMMSS(t);
                                yourBestTimeMSText.text = StringHelpers.FormatTimeMS(t);
                            }

                            bestScoreTitle.text = Data.Copy.game_bestTime.GetCopy(DTranslation.Language).ToUpper();
                        }
                        break;

                    case GameType.CommunitySetLevel:
                        {
                            yourBestTimeText.text = string.Empty;
                            yourBestTimeMSText.text = string.Empty;
                            // The distance is multiplied by 10, floored and grouped in thousands.
                            // For example, 123.47 becomes 1234 and is shown as "1,234".
                            yourBestScoreText.text = Mathf.Floor(ScoreManager.GetDistanceForSetLevel(LevelCommon.CurrentLevel.LevelName) * 10).ToString("#,##0");

                            bestScoreTitle.text = Data.Copy.game_bestDistance.GetCopy(DTranslation.Language).ToUpper();
                        }
                        break;

                    case GameType.Marathon:
                        {
                            yourBestTimeText.text = string.Empty;
                            yourBestTimeMSText.text = string.Empty;
                            yourBestScoreText.text = Mathf.Floor(ScoreManager.GetDistanceForMarathon() * 10).ToString("#,##0");

                            bestScoreTitle.text = Data.Copy.game_bestDistance.GetCopy(DTranslation.Language).ToUpper();
                        }
                        break;

                    case GameType.DailySetLevel:
                        {
                            float t = ScoreManager.GetTimeForDaily();
                            if (t == 0)
                            {
                                yourBestScoreText.text = "---";
                                yourBestTimeText.text = string.Empty;
                                yourBestTimeMSText.text = string.Empty;
                            }
                            else
                            {
                                yourBestScoreText.text = string.Empty;
                                yourBestTimeText.text = StringHelpers.FormatTimeMMSS(t);
                                yourBestTimeMSText.text = StringHelpers.FormatTimeMS(t);
                            }

                            bestScoreTitle.text = Data.Copy.game_todaysBest.GetCopy(DTranslation.Language).ToUpper();
                        }
                        break;

                    case GameType.DailyEndless:
                        {
                            yourBestTimeText.text = string.Empty;
                            yourBestTimeMSText.text = string.Empty;
                            yourBestScoreText.text = Mathf.Floor(ScoreManager.GetDistanceForDailyEndless() * 10).ToString("#,##0");

                            bestScoreTitle.text = Data.Copy.game_todaysBest.GetCopy(DTranslation.Language).ToUpper();
                        }
                        break;
                    case GameType.MinimumBounces:
                        {
                            bestScoreContainer.SetActive(true);
                            bestScoreTitle.text = Data.Copy.game_completeLevelWithin.GetCopy(DTranslation.Language).ToUpper();
                            // The banner shows the level's bounce target from
                            // Data.MinimumBounceLevels, keyed by level name, followed by the
                            // localized word for bounces.
                            bestScoreText.text = (Data.MinimumBounceLevels[LevelCommon.CurrentLevel.LevelName].bounceTarget).ToString();
                            bestScorePlayerText.text = Data.Copy.common_bounces.GetCopy(DTranslation.Language).ToUpper();

                            yourBestTimeText.text = string.Empty;
                            yourBestTimeMSText.text = string.Empty;

                            int bestScore = ScoreManager.GetMinBouncesBest(LevelCommon.CurrentLevel.LevelName);
                            // A best of -1 means the level has no recorded result, so "---" is
                            // shown.
                            if (bestScore == -1)
                            {
                                yourBestScoreText.text = "---";
                            }
                            else
                            {
                                yourBestScoreText.text = bestScore.ToString();
                            }

                        }


                        break;

                    case GameType.Switching:
                        {
                            yourBestTimeText.text = string.Empty;
                            yourBestTimeMSText.text = string.Empty;
                            // Switching shows only the survival best; it does not change
                            // bestScoreTitle.
                            yourBestScoreText.text = ScoreManager.GetBestSurvivalScore().ToString();
                        }
                        break;
                }

                // The daily-time-remaining slot is reused. Daily modes show a live countdown,
                // SetLevel and CommunitySetLevel show a 1-based level number, and MinimumBounces
                // shows it with a "B-" prefix. Marathon and Switching hide the slot.
                if (gt == GameType.DailyEndless || gt == GameType.DailySetLevel)
                {
                    dailyTimeRemainingObject.SetActive(true);
                    dailyTimeRemainingTitle.text = Data.Copy.game_nextChallengeIn.GetCopy(DTranslation.Language).ToUpper();
                    dailyTimeRemainingText.text = StringHelpers.FormatTimeHHMMSS(GameSettings.DailyTimeRemaining);
                }
                else if (gt == GameType.SetLevel)
                {
                    dailyTimeRemainingObject.SetActive(true);
                    dailyTimeRemainingTitle.text = Data.Copy.game_level.GetCopy(DTranslation.Language).ToUpper();
                    // LevelNum is zero-based, so a LevelNum of 0 is shown as "1".
                    dailyTimeRemainingText.text = (LevelCommon.CurrentLevel.LevelNum + 1).ToString().ToUpper();
                }
                else if (gt == GameType.MinimumBounces)
                {
                    dailyTimeRemainingObject.SetActive(true);
                    dailyTimeRemainingTitle.text = Data.Copy.game_level.GetCopy(DTranslation.Language).ToUpper();
                    // For example, a LevelNum of 2 is shown as "B-3".
                    dailyTimeRemainingText.text = "B-" + (LevelCommon.CurrentLevel.LevelNum + 1).ToString().ToUpper();
                }
                else if (gt == GameType.CommunitySetLevel)
                {
                    dailyTimeRemainingObject.SetActive(true);
                    dailyTimeRemainingTitle.text = Data.Copy.game_communityLevel.GetCopy(DTranslation.Language).ToUpper();
                    dailyTimeRemainingText.text = (LevelCommon.CurrentLevel.LevelNum + 1).ToString().ToUpper();
                }
                else
                {
                    dailyTimeRemainingObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Called when play begins. The banner fades out through Update, the HUD fades in, and the
    /// how-to-play button is removed.
    /// </summary>
    public void OnGameStart()
    {
        TogglePreGameBanner(false);
        fadingInHUD = true;
        howToPlayButton.SetActive(false);
    }

    /// <summary>
    /// Handles back. While the HUD is visible after the ball has died, back does nothing. While
    /// playing or during the unpause countdown, back pauses the game. Only when the game is already
    /// paused does it update stats, play a pending revive video and return the menu for the current
    /// mode.
    /// </summary>
    protected override UIMenus GetBackScreen()
    {
        if (hudCanvasGroup.alpha > 0 && LevelCommon.CurrentLevel.didBallDie)
        {
            return UIMenus.None;
        }
        else if (LevelCommon.CurrentLevel.unpauseTimer > 0 || LevelCommon.CurrentLevel.IsPaused == false)
        {
            // pause button                
            PauseButtonClicked();
            return UIMenus.None;
        }

        // Reached only when the game is paused and no unpause countdown is running.
        ScoreManager.UpdateToTotalStats();        

        if (GameEndAdsScreen.NeedToShowReviveVideo)
        {
            // The flag is cleared before the video is shown, so one pending request plays only
            // once.
            GameEndAdsScreen.NeedToShowReviveVideo = false;
            AdsManager.ShowSupersonicReward(Main.OnRewardVideoOpen, null);
        }

        if (LevelCommon.CurrentLevel.GameType == GameType.SetLevel || LevelCommon.CurrentLevel.GameType == GameType.CommunitySetLevel)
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

    protected override void Update()
    {

        if (LevelCommon.CurrentLevel != null)
        {
            if (LevelCommon.CurrentLevel.GameType == GameType.Marathon || LevelCommon.CurrentLevel.GameType == GameType.DailyEndless)
            {
                // Runs on the first endless frame after ScreenOpening set the -99 sentinel.
                if (totalDistance == -99)
                {
                    totalDistance = LevelCommon.CurrentLevel.GetTotalDistance();
                }

                distance = LevelCommon.CurrentLevel.GetCurrentDistance();

                if (totalDistance == -1)
                {
                    // With no fixed total, the distance is shown times 10 with no decimals. For
                    // example, 12.34 is shown as "123".
                    scoreText.text = (distance * 10).ToString("0");
                }
                else
                {
                    // For example, 30 out of 120 is shown as "25.0%".
                    scoreText.text = (distance / totalDistance).ToString("0.0%");
                }
            }
            else if (LevelCommon.CurrentLevel.GameType == GameType.Switching)
            {
                scoreText.text = SwitchingLevel.bounces.ToString();
            }
            else
            {
                // Timer text is written only when ScreenOpening chose the timer over the progress
                // bar.
                if (displaySetLevelTimer)
                {
                    scoreText.text = StringHelpers.FormatTimeMMSS(ScoreManager.CurrentTime);
                    millisecondsText.text = StringHelpers.FormatTimeMS(ScoreManager.CurrentTime);
                }

                if (progressBar.activeSelf)
                {
                    // Fill is the distance divided by levelDistance, plus 0.01, so a sliver shows
                    // at zero distance. For example, 4.5 / 9.65 ≈ 0.466, which gives a fill of
                    // about 0.476. Image.fillAmount clamps values above 1.
                    progressBarFill.fillAmount = ((ScoreManager.CurrentDistance / levelDistance) + 0.01f);
                }
            }
        }



        // Keeps the daily countdown in the banner live every frame while a daily mode is loaded.
        if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
        {
            dailyTimeRemainingText.text = StringHelpers.FormatTimeHHMMSS(GameSettings.DailyTimeRemaining);
        }


        // Update opacity
        preGameCanvasGroup.alpha = Mathf.Lerp(preGameCanvasGroup.alpha, preGameBannerTargetAlpha, Timers.UIDT * 10);

        // The HUD eases toward 1 using Time.deltaTime at rate 5, while the banner above eases
        // using Timers.UIDT at rate 10, so the two fades run on different clocks and speeds.
        if (fadingInHUD)
        {

            hudCanvasGroup.alpha = Mathf.Lerp(hudCanvasGroup.alpha, 1, Time.deltaTime * 5);
        }



    }


    /// <summary>
    /// The analytics event is built and logged before base.ScreenOpening. After that, the HUD,
    /// unpause timer and pause overlay are reset, the level is restarted if needed, recording is
    /// restarted, and the banner is shown instantly. Finally the timer, progress bar and button
    /// visibility are chosen for the mode.
    /// </summary>
    protected override void ScreenOpening()
    {
        LoadLeaderboardBestScore();

        Dictionary<int, string> data = new Dictionary<int, string>();
        data.Add((int)Params.GameType, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
        data.Add((int)Params.Level, LevelCommon.CurrentLevel.LevelName);
        if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
        {
            // Daily modes log the current date as the level count, because they are identified by
            // day rather than by level number.
            data.Add((int)Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
        }
        else
        {
            data.Add((int)Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
        }
        data.Add((int)Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());
        // Reopening straight after GameEnd is logged as a restart; any other previous menu is
        // logged as a start.
        if (UIScreenManager.LastMenu == UIMenus.GameEnd)
        {
            Data.Analytics.Screen_LevelRestart.LogScreen(data);
        }
        else
        {
            Data.Analytics.Screen_LevelStart.LogScreen(data);
        }

        base.ScreenOpening();

        newRecordCG.alpha = 0;

        hudCanvasGroup.alpha = 0;
        fadingInHUD = false;
        unpauseTimer.gameObject.SetActive(false);

        pauseScreen.ShowPauseScreen(false, true);

        // Sentinel that makes the first endless Update fetch the total distance again for this
        // run.
        totalDistance = -99;

        // When arriving from GameEndAds, the level is not restarted and keeps its state. From
        // GameEnd the first RestartLevel argument is false; from other menus it is true.
        if (UIScreenManager.LastMenu != UIMenus.GameEndAds)
        {
            LevelCommon.CurrentLevel.RestartLevel(UIScreenManager.LastMenu != UIMenus.GameEnd, false);
        }

        // The recorder's memory is cleared and recording starts fresh each time the screen opens.
        MomentsRecorder.FlushMemory();
        MomentsRecorder.StartRecording();

        TogglePreGameBanner(true, true);

        

        // displaySetLevelTimer chooses timer text (true) or the progress bar (false). SetLevel
        // shows the timer only once the level is complete, DailySetLevel only once today's daily
        // is complete, and CommunitySetLevel never.
        if (LevelCommon.CurrentLevel.GameType == GameType.SetLevel)
        {
            displaySetLevelTimer = ScoreManager.IsSetLevelComplete(LevelCommon.CurrentLevel.LevelName);
            levelDistance = (LevelCommon.CurrentLevel.GetTotalDistance() - distanceSubtraction);
            RefreshPickups();
            returnToMenuImage.sprite = levelsSprite;
        }
        else if (LevelCommon.CurrentLevel.GameType == GameType.CommunitySetLevel)
        {
            displaySetLevelTimer = false;
            levelDistance = (LevelCommon.CurrentLevel.GetTotalDistance() - distanceSubtraction);
            RefreshPickups();
            returnToMenuImage.sprite = levelsSprite;
        }
        else if (LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
        {
            displaySetLevelTimer = ScoreManager.IsDailyComplete();
            levelDistance = (LevelCommon.CurrentLevel.GetTotalDistance() - distanceSubtraction);
            returnToMenuImage.sprite = modeSprite;
        }
        else if (LevelCommon.CurrentLevel.GameType == GameType.MinimumBounces)
        {
            levelDistance = (LevelCommon.CurrentLevel.GetTotalDistance() - distanceSubtraction);
            displaySetLevelTimer = true;
            returnToMenuImage.sprite = levelsSprite;
        }        
        else
        {
            displaySetLevelTimer = true;
            returnToMenuImage.sprite = modeSprite;

        }

        // MinimumBounces hides both the score text and the progress bar; its bounce countdown
        // lives in its own HUD root.
        if (LevelCommon.CurrentGameType == GameType.MinimumBounces)
        {
            scoreText.gameObject.SetActive(false);
            progressBar.SetActive(false);
        }
        else
        {
            scoreText.gameObject.SetActive(displaySetLevelTimer);
            progressBar.SetActive(!displaySetLevelTimer);
        }

        // Milliseconds are shown only in timed modes, and only when the timer is shown. Endless,
        // Switching and MinimumBounces never show them.
        if (LevelCommon.CurrentLevel.GameType == GameType.Marathon || LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.Switching || LevelCommon.CurrentGameType == GameType.MinimumBounces)
        {
            millisecondsText.gameObject.SetActive(false);
        }
        else
        {
            millisecondsText.gameObject.SetActive(displaySetLevelTimer);
        }

        // The how-to-play button appears only for SetLevel levels with LevelNum 0 to 5.
        if (LevelCommon.CurrentGameType == GameType.SetLevel && LevelCommon.CurrentLevel.LevelNum < 6)
        {
            howToPlayButton.SetActive(true);
        }
        else
        {
            howToPlayButton.SetActive(false);
        }

        ReplayRefresh();
    }

    /// <summary>
    /// Chosen per mode in ScreenOpening; Update reads it to decide whether to write the timer text.
    /// </summary>
    bool displaySetLevelTimer = false;

    /// <summary>
    /// Pauses recording. The level stays loaded when the next menu is GameEnd or GameEndAds, so a
    /// restart or revive can reuse it; any other destination unloads it.
    /// </summary>
    protected override void ScreenClosed()
    {
        MomentsRecorder.PauseRecording();

        if (UIScreenManager.NextMenu != UIMenus.GameEndAds && UIScreenManager.NextMenu != UIMenus.GameEnd)
        {
            LevelCommon.UnloadLevel();
        }

        base.ScreenClosed();
    }

    /// <summary>
    /// Turns on the one HUD root that matches the mode and refreshes its counters. RestartClicked
    /// calls this too, so restarts reset the counters.
    /// </summary>
    public void ReplayRefresh()
    {
        if (LevelCommon.CurrentLevel.GameType == GameType.SetLevel || LevelCommon.CurrentLevel.GameType == GameType.CommunitySetLevel)
        {
            endlessHUDRoot.SetActive(false);
            singleHUDRoot.SetActive(true);
            minBounceHUDROot.SetActive(false);
            deathCounterSingle.text = LevelCommon.CurrentLevel.GetDeaths().ToString();
        }
        else if (LevelCommon.CurrentLevel.GameType == GameType.MinimumBounces)
        {
            endlessHUDRoot.SetActive(false);
            singleHUDRoot.SetActive(false);
            minBounceHUDROot.SetActive(true);
            deathCountContainer.SetActive(true);
            // Resets the bounce countdown to the full target. OnLineBounce lowers it after that.
            bounceCountDownText.text = Data.MinimumBounceLevels[LevelCommon.CurrentLevel.LevelName].bounceTarget.ToString();
        }
        else
        {
            endlessHUDRoot.SetActive(true);
            singleHUDRoot.SetActive(false);
            minBounceHUDROot.SetActive(false);

            // Switching hides the death counter; the other endless modes show the current death
            // count.
            if (LevelCommon.CurrentGameType == GameType.Switching)
            {
                deathCountContainer.SetActive(false);
            }
            else
            {
                deathCountContainer.SetActive(true);
                deathCounterEndless.text = LevelCommon.CurrentLevel.GetDeaths().ToString();
            }
        }
    }

    /// <summary>
    /// Reads the saved collected state of the Juice, Star and WaterDroplet pickups into the flags,
    /// then redraws the icons. The flags are set before the call, so the three-argument
    /// PickupCollected sees no false-to-true change and plays no flash from this path.
    /// </summary>
    void RefreshPickups()
    {
        gotPickup1 = ScoreManager.IsCollectedForSetLevel(LevelCommon.CurrentLevel.LevelName, PickupType.Juice);
        gotPickup2 = ScoreManager.IsCollectedForSetLevel(LevelCommon.CurrentLevel.LevelName, PickupType.Star);
        gotPickup3 = ScoreManager.IsCollectedForSetLevel(LevelCommon.CurrentLevel.LevelName, PickupType.WaterDroplet);
        PickupCollected(gotPickup1, gotPickup2, gotPickup3);
    }

    /// <summary>
    /// Set-level modes redraw the three pickup icons from saved state. Other modes show the current
    /// coin count and play the single pickup flash.
    /// </summary>
    public void PickupCollected()
    {
        if (LevelCommon.CurrentLevel.GameType == GameType.SetLevel || LevelCommon.CurrentLevel.GameType == GameType.CommunitySetLevel)
        {
            RefreshPickups();
        }
        else
        {
            pickupCountText.text = ScoreManager.CurrentCoins.ToString();
            pickupFlash.BeginTween(false);
        }
    }

    /// <summary>
    /// For each of the three slots, the unobtained icon shows when the pickup is not collected and
    /// the obtained icon shows when it is. The flash plays only the first time a slot turns true.
    /// The three arrays need at least three entries each.
    /// </summary>
    public void PickupCollected(bool got1, bool got2, bool got3)
    {
        unobtainedPickups[0].SetActive(!got1);

        if (got1 && !gotPickup1)
        {
            gotPickup1 = true;
            singlePickupFlashes[0].BeginTween(false);
        }
        obtainedPickups[0].SetActive(got1);

        unobtainedPickups[1].SetActive(!got2);

        if (got2 && !gotPickup2)
        {
            gotPickup2 = true;
            singlePickupFlashes[1].BeginTween(false);
        }
        obtainedPickups[1].SetActive(got2);

        unobtainedPickups[2].SetActive(!got3);

        if (got3 && !gotPickup3)
        {
            gotPickup3 = true;
            singlePickupFlashes[2].BeginTween(false);
        }
        obtainedPickups[2].SetActive(got3);
    }

    public void SetUnpauseTimer(float timeRemaining)
    {
        // The timer object is turned on only on the first call of a countdown; later calls just
        // pass the new remaining time.
        if (!unpauseTimer.gameObject.activeSelf)
        {
            unpauseTimer.gameObject.SetActive(true);
        }

        unpauseTimer.UpdatePauseTimer(timeRemaining);
    }

    /// <summary>
    /// Ends the countdown. It hides the timer and closes the pause overlay instantly; recording
    /// resumes only if the level's unpauseTimer has reached 0.
    /// </summary>
    public void HideUnpauseTimer()
    {
        unpauseTimer.gameObject.SetActive(false);

        ShowPauseScreen(false, true);
    }

    public void OnClickHowToPlay()
    {
        // Restarts the level and closes the overlay before opening the external how-to-play page.
        RestartClicked();
        Main.OpenExternalURL(Data.Links.HowToPlay);
    }

    /// <summary>
    /// Passes paused and instant to the pause overlay and drives the gif preview. Pausing stops
    /// recording and plays the preview. Unpausing restarts recording and stops the preview only
    /// once the level's unpause countdown is over; otherwise HideUnpauseTimer does it later.
    /// Without a GifPreview child, recording is left as it is.
    /// </summary>
    private void ShowPauseScreen(bool paused, bool instant = false)
    {
        pauseScreen.ShowPauseScreen(paused, instant);

        // If no GifPreview child exists, the field stays null and the lookup is repeated on every
        // call.
        if (gifPreview == null)
        {
            gifPreview = GetComponentInChildren<GifPreview>();
        }

        if (gifPreview != null)
        {
            if (paused)
            {
                MomentsRecorder.PauseRecording();

					gifPreview.PlayGif();
            }
            else
            {
                if (LevelCommon.CurrentLevel.unpauseTimer <= 0)
                {
                    MomentsRecorder.StartRecording();
                    gifPreview.StopGif();
                }
            }
        }
    }

    public void OnPauseButtonDown()
    {
        // Tells the level a UI element was touched, so the press on the pause button can be told
        // apart from gameplay input.
        LevelCommon.CurrentLevel.UITouched();
    }

    public void PauseButtonClicked()
    {
        // Pausing is ignored once the ball has died.
        if (LevelCommon.CurrentLevel.didBallDie)
        {
            return;
        }

        LevelCommon.CurrentLevel.PauseGame(true);
        ShowPauseScreen(true, false);

        Dictionary<int, string> data = new Dictionary<int, string>();
        data.Add((int)Params.GameType, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
        data.Add((int)Params.Level, LevelCommon.CurrentLevel.LevelName);
        if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
        {
            data.Add((int)Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
        }
        else
        {
            data.Add((int)Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
        }
        data.Add((int)Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());
        // The level number is zero-padded to three digits for the event. For example, 7 becomes
        // "007".
        Data.Analytics.Pause.LogEvent(0, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, LevelCommon.CurrentLevel.LevelNum.ToString("000"), data);
    }

    /// <summary>
    /// Logs a Leave event for the set-level, Marathon and daily modes, then goes back and restores
    /// the time scale. The value is cast to long before it is multiplied by 100, so a percent of
    /// 3.7 logs 300 and 0.42 logs 0. MinimumBounces and Switching log nothing.
    /// </summary>
    public void ReturnToLevelSelectClicked()
    {
        switch (LevelCommon.CurrentLevel.GameType)
        {
            case GameType.SetLevel:
            case GameType.CommunitySetLevel:
                Data.Analytics.Leave.LogEvent(((long)LevelCommon.CurrentLevel.GetCurrentDistancePercent()) * 100, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, LevelCommon.CurrentLevel.LevelNum.ToString("000"), null);
                break;
            case GameType.Marathon:
                Data.Analytics.Leave.LogEvent(((long)LevelCommon.CurrentLevel.GetCurrentDistancePercent()) * 100, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, string.Empty, null);
                break;
            case GameType.DailySetLevel:
                Data.Analytics.Leave.LogEvent(((long)LevelCommon.CurrentLevel.GetCurrentDistancePercent()) * 100, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), null);
                break;
            case GameType.DailyEndless:
                Data.Analytics.Leave.LogEvent(((long)LevelCommon.CurrentLevel.GetCurrentDistancePercent()) * 100, Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), null);
                break;
        }

        SwitchBackScreen();

		// Time.timeScale is set back to 1 after switching away.
		Time.timeScale = 1;
    }

    public void ResumeClicked()
    {
        // A level frozen until input is unpaused directly; otherwise it resumes through the
        // level's pause-timer countdown.
        if (LevelCommon.CurrentLevel.FrozenUntilInput)
        {
            LevelCommon.CurrentLevel.PauseGame(false);
        }
        else
        {
            LevelCommon.CurrentLevel.UnpauseWithPauseTimer();
        }

        ShowPauseScreen(false, false);
    }

    public void RestartClicked()
    {
        // Restarts the level with both RestartLevel arguments true. Then it redraws the pickup
        // icons and the HUD roots and counters, and closes the overlay.
        LevelCommon.CurrentLevel.RestartLevel(true, true);
        RefreshPickups();

        ReplayRefresh();

        ShowPauseScreen(false, false);
    }

    public void OnLineBounce()
    {
        // Remaining bounces are the target minus the current bounces. With a target of 5, 3
        // bounces show "2" and 5 show "0". At 6 the result is -1, so the countdown box is hidden.
        if (LevelCommon.CurrentLevel.GameType == GameType.MinimumBounces)
        {
            int target = Data.MinimumBounceLevels[LevelCommon.CurrentLevel.LevelName].bounceTarget;

            int rem = target - ScoreManager.CurrentBounces;

            if (rem < 0)
            {
                bounceCountContainer.SetActive(false);
            }
            else
            {
                bounceCountContainer.SetActive(true);
                bounceCountDownText.text = rem.ToString();
            }
        }
    }
    /// <summary>
    /// Requests the leaderboard top score for the mode. SetLevel calls the callback directly with
    /// -1, which makes it return without showing anything. MinimumBounces and Switching request
    /// nothing.
    /// </summary>
    void LoadLeaderboardBestScore()
    {
        switch (LevelCommon.CurrentLevel.GameType)
        {
            case GameType.SetLevel:
                {
                    OnGotLeaderboardBestScore(null, -1);

                }
                break;
            case GameType.CommunitySetLevel:
                {
                    if (ScoreManager.IsSetLevelComplete(LevelCommon.CurrentLevel.LevelName))
                    {
                        // Community boards are keyed by the 1-based level number padded to two
                        // digits. For example, LevelNum 4 becomes "Community_Time_05", and
                        // completed levels use the time board.
                        Data.Leaderboards["Community_Time_" + (LevelCommon.CurrentLevel.LevelNum + 1).ToString("00")].GetTopScore(OnGotLeaderboardBestScore, false, GameSettings.TopScoreIsFriends);
                    }
                    else
                    {
                        Data.Leaderboards["Community_Distance_" + (LevelCommon.CurrentLevel.LevelNum + 1).ToString("00")].GetTopScore(OnGotLeaderboardBestScore, false, GameSettings.TopScoreIsFriends);
                    }
                }
                break;
            case GameType.Marathon:
                {
                    Data.Leaderboards.Marathon.GetTopScore(OnGotLeaderboardBestScore, false, GameSettings.TopScoreIsFriends);

                }
                break;
            case GameType.DailySetLevel:
                {
                    // Daily boards are keyed by a day-of-week suffix from DLeaderboard, and the
                    // second argument here is true, unlike the other modes.
                    Data.Leaderboards["DailyChallenge" + DLeaderboard.GetDayOfWeekForLeaderboard()].GetTopScore(OnGotLeaderboardBestScore, true, GameSettings.TopScoreIsFriends);

                }
                break;
            case GameType.DailyEndless:
                {
                    Data.Leaderboards["DailyEndless" + DLeaderboard.GetDayOfWeekForLeaderboard()].GetTopScore(OnGotLeaderboardBestScore, true, GameSettings.TopScoreIsFriends);

                }
                break;
        }
    }

    void OnGotLeaderboardBestScore(string name, long score)
    {
        // A score of -1 means no score is available, so the best-score box stays hidden.
        if (score == -1)
        {
            return;
        }

        switch (LevelCommon.CurrentLevel.GameType)
        {
            case GameType.SetLevel:
            case GameType.DailySetLevel:
                {
                    // The long score is converted to float and shown as a time value in seconds.
                    UpdateTopScoreTime(name, (float)score / 1f);
                }
                break;
            case GameType.Marathon:
            case GameType.DailyEndless:
                {
                    UpdateTopScoreDistance(name, score);
                }
                break;
            case GameType.CommunitySetLevel:
                {
                    // The same completion test as in LoadLeaderboardBestScore decides whether this
                    // community result is a time or a distance.
                    if (ScoreManager.IsSetLevelComplete(LevelCommon.CurrentLevel.LevelName))
                    {
                        UpdateTopScoreTime(name, (float)score / 1f);
                    }
                    else
                    {
                        UpdateTopScoreDistance(name, score);
                    }
                }
                break;
        }
    }

    void UpdateTopScoreDistance(string name, long score)
    {
        bestScoreContainer.SetActive(true);
        bestScorePlayerText.text = name.ToUpper();
        // The distance score is shown as the raw long value, without the floor-times-10 and
        // thousands format used in the banner.
        bestScoreText.text = score.ToString();
    }

    void UpdateTopScoreTime(string name, float seconds)
    {
        // Writes the player name and formatted time to the Unity console before showing them.
        Debug.Log("UPDATE TOP SCORE TIME " + name + " " + StringHelpers.FormatTimeMMSSms(seconds));

        bestScoreContainer.SetActive(true);
        bestScorePlayerText.text = name.ToUpper();
        bestScoreText.text = StringHelpers.FormatTimeMMSSms(seconds);
    }
}
