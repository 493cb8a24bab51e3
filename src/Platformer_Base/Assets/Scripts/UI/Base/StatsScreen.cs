/*
 * Fills a stats screen with community totals, the player's own totals and per-mode death counts,
 * and drives a Play Services login toggle. Community figures are shown at Init from values already
 * held in GameSettings. They are refreshed each time the screen opens by a server request whose
 * callback rewrites them only on success. Personal and mode figures are read from ScoreManager at
 * every opening. The login label is rebuilt every frame so it follows connection changes.
 */
using UnityEngine;
using TMPro;

public class StatsScreen : UIScreenBase
{
    [SerializeField]
    [Header("Community Stats")]
    TextMeshProUGUI globalDeaths;

    [SerializeField]
    TextMeshProUGUI globalBounces;

    [SerializeField]
    TextMeshProUGUI globalDistance;

    [SerializeField]
    TextMeshProUGUI globalPickups;

    [SerializeField]
    [Header("Personal Stats")]
    TextMeshProUGUI personalDeaths;

    [SerializeField]
    TextMeshProUGUI personalBounces;

    [SerializeField]
    TextMeshProUGUI personalDistance;

    [SerializeField]
    [Header("Game Mode Stats")]
    TextMeshProUGUI levelsCompleted;

    [SerializeField]
    TextMeshProUGUI setLevelDeaths;

    [SerializeField]
    TextMeshProUGUI endlessDeaths;

    [SerializeField]
    TextMeshProUGUI dailyDeaths;

    #region BUTTONS
    [Header("Buttons")]
    [SerializeField]
    RectTransform achievementButton;

    [SerializeField]
    RectTransform leaderboardButton;

    [SerializeField]
    RectTransform loginButton;

    [SerializeField]
    TextMeshProUGUI logInText;
    #endregion

    /// <summary>
    /// Back navigation from this screen always returns to Home.
    /// </summary>
    protected override UIMenus GetBackScreen()
    {
        return UIMenus.Home;
    }

    protected override void Init()
    {
        base.Init();

        // Passing true shows the global values already stored, before any server reply arrives.
        UpdateGlobalStats(true);
    }

    #region BUTTON CLICK FUNCTIONS
    public void OnClickAchievements()
    {
        PlayServicesManager.ShowAchievments();
        Data.Analytics.Achievements_Open.Log();
    }

    public void OnClickLeaderboards()
    {
        PlayServicesManager.ShowLeaderboards();
        Data.Analytics.Leaderboards_Open.Log();
    }

    public void OnClickLogin()
    {
        // A click while a connection attempt is in progress is ignored, so a second attempt cannot
        // start on top of it.
        if (PlayServicesManager.Connecting)
        {
            return;
        }

        // The button toggles. When connected it logs out and clears the default account; otherwise
        // it starts a connect whose callback refreshes the label.
        if (PlayServicesManager.IsConnected)
        {
            PlayServicesManager.Disconnect();
            GooglePlusAPI.Instance.ClearDefaultAccount();
        }
        else
        {
            PlayServicesManager.Connect(OnPlayServicesLogin);
        }
        Data.Analytics.Login_Google.Log();
        // The label is refreshed here and again when the connect callback fires, so it shows the
        // outcome of the attempt.
        RefreshLoginText();
    }

    void OnPlayServicesLogin(bool success)
    {
        RefreshLoginText();
    }
    #endregion

    protected override void ScreenOpening()
    {
        base.ScreenOpening();

        RefreshLoginText();

        // Refresh the global stats
        CALVAVEXAdServer.GetDataFromServer(UpdateGlobalStats);

        personalDeaths.text = ScoreManager.TotalDeaths.ToString();
        // Stored distance is multiplied by 10 for display, and "#,##0" adds group separators, so
        // 1234 becomes "12,340".
        personalDistance.text = (ScoreManager.TotalDistance * 10).ToString("#,##0");
        personalBounces.text = ScoreManager.TotalBounces.ToString();

        // Shows completed set levels over the total, such as "12/60".
        levelsCompleted.text = ScoreManager.GetTotalCompletedSetLevels() + "/" + Data.SetLevels.Length.ToString("#,##0");
        setLevelDeaths.text = ScoreManager.GetTotalDeathsForSetLevels().ToString("#,##0");
        endlessDeaths.text = ScoreManager.GetDeathsForMarathon().ToString("#,##0");
        // Deaths from daily and from daily endless are summed into one figure.
        dailyDeaths.text = (ScoreManager.GetDeathsForDaily() + ScoreManager.GetDeathsForDailyEndless()).ToString("#,##0");
    }

    #region COMMUNITY STATS
    /// <summary>
    /// Callback for the server request. On failure the values already shown stay as they are.
    /// </summary>
    void UpdateGlobalStats(bool success)
    {
        if (!success)
        {
            return;
        }
        globalDeaths.text = GameSettings.GlobalDeaths.ToString("###,##0");
        globalBounces.text = GameSettings.GlobalBounces.ToString("###,##0");
        globalDistance.text = (GameSettings.GlobalDistance * 10).ToString("###,##0");
        globalPickups.text = GameSettings.GlobalPickups.ToString("###,##0");
    }
    #endregion

    /// <summary>
    /// Replaces the empty base Update. The label is rebuilt every frame so it tracks connection
    /// changes made outside this screen.
    /// </summary>
    protected override void Update()
    {
        RefreshLoginText();
    }

    void RefreshLoginText()
    {
        if (PlayServicesManager.IsConnected)
        {
            logInText.text = Data.Copy.stats_logOut.GetCopy(DTranslation.Language).ToUpper();
        }
        else
        {
            logInText.text = Data.Copy.stats_logIn.GetCopy(DTranslation.Language).ToUpper();
        }
    }
}
