/*
 * Shows the mode picker with progress counts and gates modes behind numbers of completed set
 * levels. On each opening it reads completion stats from ScoreManager and switches locked and
 * unlocked panels against the GameSettings thresholds. It also asks CALVAVEXAdServer for the daily
 * data with UpdateDailyDetails as the callback, and calls that method at once so already-fetched
 * data shows immediately. Update shows the daily countdown once data has arrived and otherwise
 * retries the request on a timer. Gated button handlers recheck the thresholds, and the daily
 * modes also need server data, before loading a mode through LevelCommon and switching to the game
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectScreen : UIScreenBase {
	
	[Header("Set Levels")]
	[SerializeField] protected TMPro.TextMeshProUGUI levelPerfectText;
	[SerializeField] protected TMPro.TextMeshProUGUI levelsCompleteText;

	[Header("Endless")]
	[SerializeField] protected TMPro.TextMeshProUGUI marathonDistanceText;

	[Header("Daily Challenge")]
	[SerializeField] protected TMPro.TextMeshProUGUI dailyTimeText;
	[SerializeField] protected TMPro.TextMeshProUGUI dailyDifficultyText;
    [SerializeField] protected GameObject newChallengeContainer;
    [SerializeField] protected GameObject bestChallengeTimeContainer;

    [Header("Daily Endless")]
    [SerializeField] protected TMPro.TextMeshProUGUI dailyEndlessDistanceText;
    [SerializeField] protected TMPro.TextMeshProUGUI dailyEndlessDifficultyText;
    [SerializeField] protected GameObject newEndlessContainer;
    [SerializeField] protected GameObject bestEndlessScoreContainer;

    [Header("Locked Modes")]
    [SerializeField] GameObject marathonUnocked;
    [SerializeField] GameObject marathonLocked;
    [SerializeField] TMPro.TextMeshProUGUI marathonLockedText;

    [SerializeField] GameObject dailyUnocked;
    [SerializeField] GameObject dailyLocked;
    [SerializeField] TMPro.TextMeshProUGUI dailyLockedText;

    [SerializeField] GameObject dailyEndlessUnocked;
    [SerializeField] GameObject dailyEndlessLocked;
    [SerializeField] TMPro.TextMeshProUGUI dailyEndlessLockedText;

    [SerializeField] GameObject minimalUnlocked;
    [SerializeField] GameObject minimalLocked;
    [SerializeField] TMPro.TextMeshProUGUI minimalLockedText;

    [Header("Min Bounce")]
    [SerializeField] TMPro.TextMeshProUGUI minBounceLevelsText;

    [Header("Survival")]
    [SerializeField] TMPro.TextMeshProUGUI survivalBestText;

    [Header("Other")]
    [SerializeField] protected TMPro.TextMeshProUGUI dailyTimeRemainingText;
    [SerializeField] protected Button dailyChallengeButton;
    [SerializeField] protected Button dailyEndlessButton;
    /// <summary>
    /// Countdown to the next server retry while daily data is missing. At 0, the first Update
    /// without data requests immediately. UpdateDailyDetails resets it to 0 on success.
    /// </summary>
    private float dailyTimerRefresh = 0f;

    [Header("DEBUG Daily info")]
    [SerializeField] private GameObject dailyInfoContainer;
    [SerializeField] private TMPro.TextMeshProUGUI dailyInfoText;

    //reference
    private int levelsComplete;
    private int perfectLevels;

    protected override void Awake()
    {
        base.Awake();

        //disable the in game only parts
        Destroy(dailyInfoContainer);

    }

    protected override UIMenus GetBackScreen()
    {
        return UIMenus.Home;
    }

    protected override void ScreenOpening()
    {
        base.ScreenOpening();

        //track level progress
        levelsComplete = ScoreManager.GetTotalCompletedSetLevels();
        perfectLevels = ScoreManager.GetPerfectLevelCount();

        //get the daily data (if not already got it) - all UI features outside of this call are enabled/disabled based on the response
        CALVAVEXAdServer.GetDataFromServer(UpdateDailyDetails);

        // Shows completed over total, with thousands separators in the total; for example, 37 of
        // 1200 reads "37/1,200".
        levelsCompleteText.text = levelsComplete + "/" + Data.SetLevels.Length.ToString("#,##0");
        levelPerfectText.text = perfectLevels.ToString();

        // Each mode's locked and unlocked objects are switched as a pair using the same threshold,
        // so exactly one is active. A progress label such as "5/10" is also set.
        marathonUnocked.SetActive(levelsComplete >= GameSettings.LevelsToUnlockMarathon);
        marathonLocked.SetActive(levelsComplete < GameSettings.LevelsToUnlockMarathon);
        marathonLockedText.text = levelsComplete + "/" + GameSettings.LevelsToUnlockMarathon;

        dailyUnocked.SetActive(levelsComplete >= GameSettings.LevelsToUnlockDaily);
        dailyLocked.SetActive(levelsComplete < GameSettings.LevelsToUnlockDaily);
        dailyLockedText.text = levelsComplete + "/" + GameSettings.LevelsToUnlockDaily;

        dailyEndlessUnocked.SetActive(levelsComplete >= GameSettings.LevelsToUnlockDailyEndless);
        dailyEndlessLocked.SetActive(levelsComplete < GameSettings.LevelsToUnlockDailyEndless);
        dailyEndlessLockedText.text = levelsComplete + "/" + GameSettings.LevelsToUnlockDailyEndless;

        minimalUnlocked.SetActive(levelsComplete >= GameSettings.LevelsToUnlockMinimal);
        minimalLocked.SetActive(levelsComplete < GameSettings.LevelsToUnlockMinimal);
        minimalLockedText.text = levelsComplete + "/" + GameSettings.LevelsToUnlockMinimal;

        minBounceLevelsText.text = ScoreManager.GetTotalCompletedMinBounceLevels().ToString() + "/" + Data.MinimumBounceLevels.Length.ToString();

        survivalBestText.text = ScoreManager.GetBestSurvivalScore().ToString();        
        // Distance is clamped to at least 0, multiplied by 10 and floored; for example, 123.45
        // shows as "1,234".
        marathonDistanceText.text = Mathf.Floor(Mathf.Max(0f, ScoreManager.GetDistanceForMarathon()) * 10f).ToString("#,##0");

        // Called directly with true so that daily data already held fills the UI without waiting
        // for the server callback.
        UpdateDailyDetails(true);
    }
    
    /// <summary>
    /// Called by the daily server data callback
    /// </summary>
    private void UpdateDailyDetails(bool success)
    {
        // Without server data, the daily fields show placeholders and the new-challenge badges are
        // hidden.
        if (!CALVAVEXAdServer.DataGotFromServer)
        {
            dailyDifficultyText.text = string.Empty;
            dailyTimeText.text = "---";
            newChallengeContainer.SetActive(false);

            dailyEndlessDifficultyText.text = string.Empty;
            dailyEndlessDistanceText.text = "---";
            newEndlessContainer.SetActive(false);

            dailyTimeRemainingText.text = string.Empty;

            dailyChallengeButton.interactable = levelsComplete < GameSettings.LevelsToUnlockDaily;
            dailyEndlessButton.interactable = levelsComplete < GameSettings.LevelsToUnlockDailyEndless;
        }
        else if (success)
        {
            //refresh the daily challenge and endless individually as we might have one without the other
            dailyDifficultyText.text = Data.Copy[ProceduralLevel.GetDailyChallengeDifficulty().displayCopy].GetCopy(DTranslation.Language).ToUpper();

            //have we played it already?
            if (ScoreManager.IsDailyPlayed() == false)
            {
                // Not yet played, so the new badge is shown instead of the best-time panel.
                newChallengeContainer.SetActive(true);
                bestChallengeTimeContainer.SetActive(false);
            }
            else
            {
                newChallengeContainer.SetActive(false);
                bestChallengeTimeContainer.SetActive(true);

                float time = ScoreManager.GetTimeForDaily();

                // A stored time of 0 is shown as "---" rather than as a formatted zero time.
                if (time != 0f)
                {
                    dailyTimeText.text = StringHelpers.FormatTimeMMSSms(ScoreManager.GetTimeForDaily());
                }
                else
                {
                    dailyTimeText.text = "---";
                }
            }

            dailyEndlessDifficultyText.text = Data.Copy[ProceduralLevel.GetDailyEndlessDifficulty().displayCopy].GetCopy(DTranslation.Language).ToUpper();

            if (ScoreManager.IsDailyEndlessPlayed() == false)
            {
                newEndlessContainer.SetActive(true);
                bestEndlessScoreContainer.SetActive(false);
            }
            else
            {
                newEndlessContainer.SetActive(false);
                bestEndlessScoreContainer.SetActive(true);

                // Endless distance uses the same ×10 floor and thousands format as marathon, but
                // without the clamp at 0.
                dailyEndlessDistanceText.text = Mathf.Floor(ScoreManager.GetDistanceForDailyEndless() * 10f).ToString("#,##0");
            }

            // Success resets the retry countdown and enables both daily buttons. The click
            // handlers still check the level thresholds.
            dailyTimerRefresh = 0;
            dailyChallengeButton.interactable = true;
            dailyEndlessButton.interactable = true;
        }
    }

    protected override void Update()
    {
        base.Update();

        // Once data exists, the countdown to the next daily is redrawn every frame from
        // GameSettings.DailyTimeRemaining.
        if (CALVAVEXAdServer.DataGotFromServer)
        {
            dailyTimeRemainingText.text = StringHelpers.FormatTimeHHMMSS(GameSettings.DailyTimeRemaining);
        }
        else
        {
            dailyTimeRemainingText.text = "---";

            // Counts down by Timers.UIDT each frame. Once below 0, it re-requests the data and
            // sets the wait to 15 before the next try.
            dailyTimerRefresh -= Timers.UIDT;
            if (dailyTimerRefresh < 0)
            {
                dailyTimerRefresh = 15;
                CALVAVEXAdServer.GetDataFromServer(UpdateDailyDetails);
            }
        }
    }

#region buttonEvents
    public void OnClickSetLevels()
    {
        UIScreenManager.SwitchScreen(UIMenus.LevelSelect, 2f);
    }

    public void OnClickMarathon()
    {
        // The click handlers repeat the unlock check, so a tap is ignored while the mode is
        // locked.
        if (levelsComplete < GameSettings.LevelsToUnlockMarathon) return;

        LevelCommon.LoadMarathonMode();
        UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
    }

    public void OnClickDailyChallenge()
    {
        if (levelsComplete < GameSettings.LevelsToUnlockDaily) return;

        // The daily modes also need server data; without it the tap does nothing.
        if (CALVAVEXAdServer.DataGotFromServer)
        {
            LevelCommon.LoadDailyChallenge();
            UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
        }
    }

    public void OnClickDailyEndless()
    {
        if (levelsComplete < GameSettings.LevelsToUnlockDailyEndless) return;

        if (CALVAVEXAdServer.DataGotFromServer)
        {
            LevelCommon.LoadDailyEndless();
            UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
        }
    }

    public void OnClickMinimumBounces()
    {
        if (levelsComplete < GameSettings.LevelsToUnlockMinimal) return;

        UIScreenManager.SwitchScreen(UIMenus.MinimumBounceLevelSelect, 2f);
    }

    public void OnClickSurvival()
    {
        LevelCommon.LoadSurvivalMode();
        UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
    }

    public void OnClickSwitching()
    {
        LevelCommon.LoadSwitchingMode();
        UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
    }

    public void OnClickColorMatch()
    {
        LevelCommon.LoadColorMatchMode();
        UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
    }

    public void OnClickMarathonLeaderboard()
    {
        Data.Leaderboards.Marathon.ShowLeaderboard(false);
    }

    public void OnClickDailyLeaderboard()
    {
        // Daily leaderboards are looked up by name, suffixed with the value from
        // DLeaderboard.GetDayOfWeekForLeaderboard.
        Data.Leaderboards["DailyChallenge" + DLeaderboard.GetDayOfWeekForLeaderboard()].ShowLeaderboard(true);
    }

    public void OnClickDailyEndlessLeaderboard()
    {
        Data.Leaderboards["DailyEndless" + DLeaderboard.GetDayOfWeekForLeaderboard()].ShowLeaderboard(true);
    }

    public void OnClickSurvivalLeaderboards()
    {
        Data.Leaderboards.Survival.ShowLeaderboard(false);
    }

    private void ShowMustBeOnlineMessage()
    {
    }

    private void AndroidMessageClosed(AndroidDialogResult result)
    {
        // Closing the dialog retries the server request with the same callback used on opening.
        CALVAVEXAdServer.GetDataFromServer(UpdateDailyDetails);
    }
#endregion
}
