/*
 * Shows the end-of-run rewarded-video offer, either a revive or doubled coins, chosen on opening
 * by static flags that other code sets. For a revive, the watch button only flags
 * NeedToShowReviveVideo, revives the level and switches to the game screen. The video is played
 * the next time this screen opens with that flag set. For coins, the video plays at once. Both
 * paths lock input and pause music, and both start a coroutine that forces the close handler if
 * input stays locked. The callbacks restore the UI, then reload this screen if a reward flag is
 * still set, or else go to GameEnd.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GameEndAdsScreen : UIScreenBase
{
    /// <summary>
    /// Static, so the request outlives this screen; the next opening consumes and clears it.
    /// </summary>
    public static bool NeedToShowReviveVideo { get; set; }

    [SerializeField] private GameObject uiContainer;
    [SerializeField] private TextMeshProUGUI rewardText;
    [SerializeField] private TimerButton rewardVideoButton;

    [SerializeField] private TextMeshProUGUI coinsCollectedText;
    [SerializeField] private GameObject coinsCollectedContainer;

    /// <summary>
    /// Static mode flags set by other code; opening clears the one whose mode it sets up.
    /// </summary>
    public static bool ShowReviveReward;
    public static bool ShowDoubleCoinsReward;

    /// <summary>
    /// Decides whether the watch button plays a coin video or starts the revive flow, and whether
    /// completion credits coins.
    /// </summary>
    private bool rewardVideoGivesCoins;

    protected override void Init()
    {
        base.Init();

        // When the timer button runs out, the screen goes to GameEnd.
        rewardVideoButton.timeoutCallback = EarnDoubleTimeout;
        logAnalytics = false;
    }

    protected override UIMenus GetBackScreen()
    {
        return UIMenus.GameEnd;
    }

    protected override void ScreenOpening()
    {
        base.ScreenOpening();

        // "#,##0" adds group separators, e.g. 12345 becomes "12,345".
        coinsCollectedText.text = ScoreManager.CurrentCoins.ToString("#,##0");
        uiContainer.SetActive(true);

        // Cleared first so a later reopening does not replay the video.
        if (NeedToShowReviveVideo)
        {
            NeedToShowReviveVideo = false;

            uiContainer.SetActive(false);
            rewardVideoGivesCoins = false;
            ShowReviveReward = false;

            UIScreenManager.LockUIInput(true);
            AudioManager.Instance.PauseMusic(true);
            // Main.OnRewardVideoOpen is passed directly, so on this path input is unlocked by the
            // completion callback or by the watchdog.
            AdsManager.ShowSupersonicReward(Main.OnRewardVideoOpen, OnRewardVideoCompleted);
            StartCoroutine(RewardCallbackBrokenCheck());
            LevelCommon.CurrentLevel.revived = false;
        }
        else
        {
            // If neither flag is set, the reward text and rewardVideoGivesCoins keep their values
            // from the previous opening.
            if (ShowReviveReward)
            {
                Debug.Log("Show Revive screen");
                coinsCollectedContainer.SetActive(false);

                rewardText.text = Data.Copy.common_revive.GetCopy(DTranslation.Language).ToUpper();
                rewardVideoGivesCoins = false;
                ShowReviveReward = false;
            }
            else if (ShowDoubleCoinsReward)
            {
                Debug.Log("Show Doulbe Coins screen");
                uiContainer.SetActive(true);
                coinsCollectedContainer.SetActive(true);
                rewardText.text = Data.Copy.common_earnDouble.GetCopy(DTranslation.Language).ToUpper();
                rewardVideoGivesCoins = true;
                ShowDoubleCoinsReward = false;
            }
        }
    }

    public void OnClickIgnore()
    {
        // Daily modes record the current date as the level count, and other modes record the level
        // number.
        Dictionary<int, string> paramList = new Dictionary<int, string>();
        paramList.Add((int) Params.GameType,
            System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
        paramList.Add((int) Params.Level, LevelCommon.CurrentLevel.LevelName);
        if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless ||
            LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
        {
            paramList.Add((int) Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
        }
        else
        {
            paramList.Add((int) Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
        }

        paramList.Add((int) Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());

        // The event is picked by ShowDoubleCoinsReward. Set levels pass the number as three digits
        // (7 becomes "007"), Marathon passes an empty level, and daily modes pass the date. Other
        // game types log nothing here.
        switch (LevelCommon.CurrentLevel.GameType)
        {
            case GameType.SetLevel:
            case GameType.CommunitySetLevel:
                if (ShowDoubleCoinsReward)
                {
                    Data.Analytics.IgnoreRevive.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), "",
                        LevelCommon.CurrentLevel.LevelNum.ToString("000"), paramList);
                }
                else
                {
                    Data.Analytics.IgnoreDoubleCoins.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), "",
                        LevelCommon.CurrentLevel.LevelNum.ToString("000"), paramList);
                }

                break;
            case GameType.Marathon:
                if (ShowDoubleCoinsReward)
                {
                    Data.Analytics.IgnoreRevive.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), "", "",
                        paramList);
                }
                else
                {
                    Data.Analytics.IgnoreDoubleCoins.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), "", "",
                        paramList);
                }

                break;
            case GameType.DailySetLevel:
                if (ShowDoubleCoinsReward)
                {
                    Data.Analytics.IgnoreRevive.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType),
                        "",
                        StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()),
                        paramList);
                }
                else
                {
                    Data.Analytics.IgnoreDoubleCoins.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType),
                        "",
                        StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()),
                        paramList);
                }

                break;
            case GameType.DailyEndless:
                if (ShowDoubleCoinsReward)
                {
                    Data.Analytics.IgnoreRevive.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType),
                        "",
                        StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()),
                        paramList);
                }
                else
                {
                    Data.Analytics.IgnoreDoubleCoins.LogEvent(1,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType),
                        "",
                        StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()),
                        paramList);
                }

                break;
        }

        // Reloads this screen while a reward flag is set, otherwise goes to GameEnd.
        if (ShowDoubleCoinsReward)
        {
            UIScreenManager.ReloadCurrentScreen();
        }
        else
        {
            UIScreenManager.SwitchScreen(UIMenus.GameEnd, 2);
        }
    }

    public void OnClickWatchAds()
    {
        // No video plays here for a revive; the level is revived and the video is deferred to the
        // next opening through NeedToShowReviveVideo.
        if (!rewardVideoGivesCoins)
        {
            NeedToShowReviveVideo = true;
            LevelCommon.CurrentLevel.Revive();
            // Marks on the GameEnd screen that a reward video was just watched.
            UIScreenManager.GetMenu<GameEndScreen>(UIMenus.GameEnd).justWatchedRewardVideo = true;
            UIScreenManager.SwitchScreen(UIMenus.Game, 2.0f);

            return;
        }

        // Input stays locked and music paused until a callback or the watchdog releases them.
        UIScreenManager.LockUIInput(true);
        AudioManager.Instance.PauseMusic(true);
        AdsManager.ShowSupersonicReward(OnRewardVideoOpen, OnRewardVideoCompleted);
        StartCoroutine(RewardCallbackBrokenCheck());
    }

    public void EarnDoubleTimeout()
    {
        UIScreenManager.SwitchScreen(UIMenus.GameEnd, 2);
    }

    private void OnRewardVideoOpen(bool open)
    {
        Main.OnRewardVideoOpen(open);

        if (!open)
        {
            uiContainer.SetActive(true);

            AudioManager.Instance.PauseMusic(false);

            // Input is unlocked and navigation runs only if this screen is still current and not
            // transitioning, so a late close does not redirect another screen.
            if (UIScreenManager.CurrentMenu == UIMenus.GameEndAds && !UIScreenManager.Transitioning)
            {
                UIScreenManager.LockUIInput(false);

                if (ShowDoubleCoinsReward || ShowReviveReward)
                {
                    UIScreenManager.ReloadCurrentScreen();
                }
                else
                {
                    UIScreenManager.SwitchScreen(UIMenus.GameEnd, 2);
                }
            } 
        }
    }

    public TweenableElement flashDiamond;

    private void OnRewardVideoCompleted(int rewardAmount)
    {
        // Completion restores input, music and UI itself, without waiting for the close callback.
        UIScreenManager.LockUIInput(false);

        AudioManager.Instance.PauseMusic(false);
        
        uiContainer.SetActive(true);

        if (rewardVideoGivesCoins)
        {
            Dictionary<int, string> paramList = new Dictionary<int, string>();
            paramList.Add((int) Params.GameType,
                System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
            paramList.Add((int) Params.Level, LevelCommon.CurrentLevel.LevelName);
            if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless ||
                LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
            {
                paramList.Add((int) Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
            }
            else
            {
                paramList.Add((int) Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
            }

            paramList.Add((int) Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());

            switch (LevelCommon.CurrentLevel.GameType)
            {
                case GameType.SetLevel:
                case GameType.CommunitySetLevel:
                    Data.Analytics.DoubleCoins.LogEvent(ScoreManager.CurrentCoins,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType),
                        "", LevelCommon.CurrentLevel.LevelNum.ToString("000"), paramList);
                    break;
                case GameType.Marathon:
                case GameType.Switching:
                    // Marathon and Switching log the game type name in the level field.
                    Data.Analytics.DoubleCoins.LogEvent(ScoreManager.CurrentCoins,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), "",
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), paramList);
                    break;
                case GameType.DailySetLevel:
                    Data.Analytics.DoubleCoins.LogEvent(ScoreManager.CurrentCoins,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType),
                        "", StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), paramList);
                    break;
                case GameType.DailyEndless:
                    Data.Analytics.DoubleCoins.LogEvent(ScoreManager.CurrentCoins,
                        System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType),
                        "", StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), paramList);
                    break;
            }

            // Adds the run's coins to the saved total, then doubles the run count: a 40-coin run
            // adds 40 and shows 80.
            GameSettings.CoinsCollected += ScoreManager.CurrentCoins;
            ScoreManager.CurrentCoins *= 2;
            coinsCollectedText.text = ScoreManager.CurrentCoins.ToString();
            
            flashDiamond.BeginTween(false);
        }

        // Same navigation rule as the close handler.
        if (ShowDoubleCoinsReward || ShowReviveReward)
        {
            UIScreenManager.ReloadCurrentScreen();
        }
        else
        {
            UIScreenManager.SwitchScreen(UIMenus.GameEnd, 2);
        }
    }

    /// <summary>
    /// Waits one second, two frames, then one more second. If this screen is still current with
    /// input locked, it logs an error and runs the close handler to restore the UI and navigate on.
    /// </summary>
    private IEnumerator RewardCallbackBrokenCheck()
    {
        yield return new WaitForSeconds(1.0f);

        yield return 0;
        yield return 0;

        yield return new WaitForSeconds(1.0f);

        if (UIScreenManager.CurrentMenu == UIMenus.GameEndAds && MonoSingleton<UIScreenManager>.Instance.IsInputLocked)
        {
            Debug.LogError("Input still locked. Reward video callbacks must be broken.");
            OnRewardVideoOpen(false);
        }
    }
}
