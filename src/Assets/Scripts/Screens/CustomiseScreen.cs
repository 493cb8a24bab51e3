/*
 * Runs the customisation screen. Init creates one button per character and one per theme, in Data
 * order. Opening the screen resets the camera size and raises the outer wall's render queue. It
 * also resets the unlock progress bar and spawns two preview-ball controllers under the game
 * camera. Picking a character or theme writes DCharacter.Current or DTheme.Current and then calls
 * RefreshButtons. That call redraws both button lists, the coin progress, the unlock points and
 * the all-unlocked check. Character previews alternate between the two controllers, so the
 * outgoing ball can animate out while the new one animates in.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CustomiseScreen : UIScreenBase
{
    [SerializeField] private Button earnCoins;
    [SerializeField] private TextMeshProUGUI coinsAmount;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    private static CustomiseScreen _instance;
    public static CustomiseScreen Instance
    {
        get { return _instance; }
    }

    private MeshRenderer outerWall;

    /// <summary>
    /// Seconds until Update next checks whether to show the earn-coins button. Opening sets it to 0
    /// so the first Update checks at once.
    /// </summary>
    private float canWatchCoinsRefresh;
    
    [Header("Prefabs")]
    public Transform customiseButtonPrefab;
    public GameObject previewBallControllerPrefab;

    [Header("Characters")] 
    public Transform characterButtonContainer;
    public ScrollRect characterScroller;
    public List<CustomiseButton> characterButtons;
    
    public Ball selectedBall;
    
    [Header("Themes")]
    public Transform themeButtonContainer;
    public ScrollRect themeScroller;
    public List<CustomiseButton> themeButtons;

    [Header("Unlock Progress")] 
    public GameObject unlockProgressContainer;
    public Image nextUnlockFillBar;
    public TextMeshProUGUI nextUnlockCounter;
    public GameObject lockImage;
    public GameObject unlockPointsRoot;
    public TextMeshProUGUI unlockPointsCount;

    [Header("Ball Preview")]
    protected int currentBall = -1;
    protected CustomisePreviewBall[] previewBalls;
    /// <summary>
    /// Advanced together with currentBall, so it trails it by one: -2/-1, then -1/0, then 0/1, then
    /// 1/0.
    /// </summary>
    protected int prevBall = -2;

    /// <summary>
    /// True when the last refresh came from a theme change; RefreshCharacterDisplay then keeps the
    /// existing preview ball instead of spawning a new one.
    /// </summary>
    private bool selectedTheme;
    /// <summary>
    /// Set by the completion callback and read when the video closes, to decide whether the coin
    /// display must refresh.
    /// </summary>
    private bool rewardVideoWatched;

    [SerializeField] private bool isUpdatingCoinCounter;
    [SerializeField] private float unlockProgress;

    protected override UIMenus GetBackScreen()
    {
        return UIMenus.Home;
    }

    protected override void Awake()
    {
        base.Awake();
        _instance = this;
    }

    protected override void Init()
    {
        base.Init();

        // Each button is parented and then has localScale reset to one, because SetParent keeps
        // world scale by default.
        characterButtons = new List<CustomiseButton>();
        for (int i = 0; i < Data.Characters.Length; i++)
        {
            Transform b = Instantiate(customiseButtonPrefab);
            b.SetParent(characterButtonContainer);
            b.localScale = Vector3.one;

            CustomiseButton buttonScript = b.GetComponent<CustomiseButton>();
            buttonScript.InitCharacter(Data.Characters[i]);
            characterButtons.Add(buttonScript);
        }

        themeButtons = new List<CustomiseButton>();
        for (int i = 0; i < Data.Themes.Length; i++)
        {
            Transform b = Instantiate(customiseButtonPrefab);
            b.SetParent(themeButtonContainer);
            b.localScale = Vector3.one;

            CustomiseButton buttonScript = b.GetComponent<CustomiseButton>();
            buttonScript.InitTheme(Data.Themes[i]);
            themeButtons.Add(buttonScript);
        }
    }

    protected override void ScreenOpening()
    {
        base.ScreenOpening();

        CheckAllUnlocked();

        Camera.main.orthographicSize = GameCamera.Instance.initialSize;
        // Cleared so the RefreshButtons call at the end of opening spawns a preview ball for the
        // current character.
        selectedTheme = false;

        // Hidden on opening; with the countdown at 0, the next Update decides whether to show it.
        canWatchCoinsRefresh = 0;
        earnCoins.gameObject.SetActive(false);

        if (outerWall == null)
        {
            // The game camera's first child is taken as the outer wall and cached for later
            // openings.
            outerWall = GameCamera.Instance.transform.GetChild(0).GetComponent<MeshRenderer>();
        }
        // This changes the shared material, so every renderer using it is affected; ScreenClosed
        // sets it back to -1, which makes Unity use the shader's own queue.
        outerWall.sharedMaterial.renderQueue = 10;

        //	Update coin counter
        isUpdatingCoinCounter = true;
        // Starting from 0 makes Update animate the bar up to the current progress.
        nextUnlockFillBar.fillAmount = 0f;
        UpdateCoinCounter();
        UpdateUnlockPoints();

        // Two controllers are created so that a character change can play out on one while the
        // other plays in.
        previewBalls = new CustomisePreviewBall[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject g = Instantiate(previewBallControllerPrefab);
            g.name = "PREVIEW BALL " + i;
            g.transform.SetParent(GameCamera.Instance.transform);
            g.transform.localPosition = Vector3.zero;
            previewBalls[i] = g.GetComponent<CustomisePreviewBall>();
        }

        RefreshButtons();
    }

    public IEnumerator RecheckInstalledApps()
    {
        yield return new WaitForSeconds(0.5f);
        yield return 0;
    }

    protected override void ScreenClosed()
    {
        base.ScreenClosed();

        if (outerWall != null)
        {
            outerWall.sharedMaterial.renderQueue = -1;
        }
        // Restores normal game speed, which RefreshCharacterDisplay also forces to 1.
        Timers.GameTimeScale = 1f;

        if (previewBalls != null)
        {
            foreach (CustomisePreviewBall c in previewBalls)
            {
                Destroy(c.gameObject);
            }
        }
    }

    protected override void ScreenClosing()
    {
        base.ScreenClosing();
        // Depends on ScreenOpening having filled previewBalls and on RefreshButtons having set
        // currentBall to 0 or 1.
        previewBalls[currentBall].TransitionOut();
    }

    /// <summary>
    /// World update
    /// </summary>
    protected override void Update()
    {
        base.Update();

        // The countdown uses UI delta time and restarts at 15 seconds, so ad readiness is polled
        // every 15 seconds. Only this code turns the button on.
        canWatchCoinsRefresh -= Timers.UIDT;
        if (canWatchCoinsRefresh <= 0)
        {
            canWatchCoinsRefresh = 15;

            if (!earnCoins.gameObject.activeSelf && AdsManager.IsSupersonicRewardReady && GameSettings.CanWatchCoins)
            {
                earnCoins.gameObject.SetActive(true);
                coinsAmount.text = GameSettings.WatchVideoCoinReward.ToString();
            }
        }

        if (isUpdatingCoinCounter)
        {
            if (nextUnlockFillBar.fillAmount != unlockProgress)
            {
                // Each frame closes a fraction UIDT*2 of the remaining gap; at UIDT 0.016 that is
                // about 3%. The flag clears only once fillAmount equals unlockProgress exactly.
                nextUnlockFillBar.fillAmount = Mathf.Lerp(nextUnlockFillBar.fillAmount, unlockProgress, Timers.UIDT * 2.0f);
            }
            else
            {
                isUpdatingCoinCounter = false;
            }
        }
    }

    private void UpdateCoinCounter()
    {
        float coinCount = GameSettings.CoinsCollected;
        float nextUnlockNoOfCoins = GameSettings.NextUnlockAmount;
        float prevUnlockNoOfCoins = GameSettings.PreviousUnlockAmount;
        // Progress between the previous and next unlock thresholds: 150 coins with thresholds 100
        // and 200 gives (150-100)/(200-100) = 0.5. Equal thresholds would divide by zero in
        // floats.
        unlockProgress = (coinCount - prevUnlockNoOfCoins)/(nextUnlockNoOfCoins - prevUnlockNoOfCoins);
        // Shows raw coins against the next threshold, e.g. "150/200".
        nextUnlockCounter.text = string.Format("{0}/{1}", coinCount, nextUnlockNoOfCoins);
        isUpdatingCoinCounter = true;
    }

    private void UpdateUnlockPoints()
    {
        int unlockPoints = GameSettings.UnlockPoints;

        // With points, the count is shown and the lock hidden; with zero or fewer, only the lock
        // is shown.
        if (unlockPoints > 0)
        {
            unlockPointsRoot.SetActive(true);
            unlockPointsCount.text = unlockPoints.ToString();
            lockImage.SetActive(false);
        }
        else
        {
            unlockPointsRoot.SetActive(false);
            lockImage.SetActive(true);
        }
    }

    public void OnClickEarnCoins()
    {
        rewardVideoWatched = false;

        if (AdsManager.IsSupersonicRewardReady)
        {
            // Takes a callback for the video opening or closing and one for a completed reward.
            AdsManager.ShowSupersonicReward(OnRewardVideoOpen, OnRewardVideoCompleted);
        }
    }

    
    private void OnRewardVideoOpen(bool open)
    {
        Main.OnRewardVideoOpen(open);

        // On close, the footer coins and the screen refresh only if the completion callback fired
        // first.
        if (!open)
        {
            if (rewardVideoWatched)
            {
                MonoSingleton<FooterBar>.Instance.RefreshCoinCount(false);
                MonoSingleton<FooterBar>.Instance.FlashCoinIcon();

                RefreshButtons();
            }
        }
    }

    private void OnRewardVideoCompleted(int reward)
    {
        rewardVideoWatched = true;

        // Credits the configured reward to the saved coin total and stores the current unbiased
        // time in ticks.
        GameSettings.CoinsCollected += GameSettings.WatchVideoCoinReward;
        GameSettings.WatchVideoCoinRewardLastWatched = UnbiasedTime.Instance.Now().Ticks;

        // Hidden after a reward; only Update's periodic check can show it again.
        earnCoins.gameObject.SetActive(false);

        Data.Analytics.Customise_Reward.Log(GameSettings.WatchVideoCoinReward);
    }

    public void RefreshButtons()
    {
        // The displays refresh first, then coin progress, points and the locked check, which all
        // read GameSettings.
        RefreshCharacterDisplay();
        RefreshThemeDisplay();

        UpdateCoinCounter();
        UpdateUnlockPoints();
        CheckAllUnlocked();
    }

    protected void CheckAllUnlocked()
    {
        // Characters unlocked through a special unlock are skipped. The progress container stays
        // visible while any other character or any theme is still locked.
        bool anyLocked = false;

        foreach (DCharacter c in Data.Characters)
        {
            if (c.isUnlockedViaSpecialUnlock)
            {
                continue;
            }

            if (!GameSettings.CheckCharacterUnlocked(c))
            {
                anyLocked = true;
                break;
            }
        }

        if (!anyLocked)
        {
            foreach (DTheme t in Data.Themes)
            {
                if (!GameSettings.CheckThemeUnlocked(t))
                {
                    anyLocked = true;
                    break;
                }
            }
        }

        unlockProgressContainer.SetActive(anyLocked);
    }

    public void RefreshCharacterDisplay()
    {
        foreach (CustomiseButton c in characterButtons)
        {
            c.RefreshButton();
            // Only the button whose character equals DCharacter.Current is marked selected.
            c.SetSelected(c.character == DCharacter.Current);
        }

        if (!selectedTheme)
        {
            Timers.GameTimeScale = 1f;

            if (currentBall >= 0)
            {
                previewBalls[currentBall].AnimateOut();
            }
            
            // Wraps between 0 and 1, so -1 becomes 0 on the first selection.
            currentBall++;
            if (currentBall >= 2)
            {
                currentBall = 0;
            }

            prevBall++;
            if (prevBall >= 2)
            {
                prevBall = 0;
            }

            // A fresh Ball is instantiated from the current character's prefab each time and
            // handed to the incoming controller.
            selectedBall = Instantiate(Assets.Instance.GetBallPrefab(DCharacter.Current));
            
            previewBalls[currentBall].SetBall(selectedBall);
            previewBalls[currentBall].AnimateIn();
        }
    }

    public void RefreshThemeDisplay()
    {
        foreach (CustomiseButton c in themeButtons)
        {
            c.RefreshButton();
            c.SetSelected(c.theme == DTheme.Current);
        }
    }

    public void SetCharacter(DCharacter character)
    {
        // Clearing the flag makes RefreshButtons swap in the new character's preview ball.
        selectedTheme = false;

        DCharacter.Current = character;
        
        RefreshButtons();
        
        Data.Analytics.Customise_Character.LogEvent(1, "", "", DCharacter.Current.id);
    }

    public bool CanChangeCharacter()
    {
        // Callers check this so the character is not changed while the current preview ball is
        // still animating.
        return !previewBalls[currentBall].isAnimating;
    }

    public void SetTheme(DTheme theme)
    {
        // Setting the flag keeps the current preview ball when RefreshButtons runs.
        selectedTheme = true;

        DTheme.Current = theme;
        // Theme items refresh before the buttons redraw.
        DTheme.RefreshThemeItems();
        
        RefreshButtons();
        
        Data.Analytics.Customise_Theme.LogEvent(1, "", "", DTheme.Current.id);
    }

    public void OnPressCharactersArrow(int direction)
    {
        // Nudges the content 5 units and gives the scroller 500 units of velocity, both opposite
        // to direction; +1 scrolls left.
        characterButtonContainer.localPosition += Vector3.left * (5f * direction);
        characterScroller.velocity = (Vector2.left * (500 * direction));
    }

    public void OnPressThemesArrow(int direction)
    {
        themeButtonContainer.localPosition += Vector3.left * (5f * direction);
        themeScroller.velocity = (Vector2.left * (500 * direction));
    }

    public void Debug_GiveCoin()
    {
        GameSettings.CoinsCollected += 10;
        MonoSingleton<FooterBar>.Instance.RefreshCoinCount(false);
        // Setting selectedTheme keeps the current preview ball while the buttons refresh with the
        // extra 10 coins.
        selectedTheme = true;
        RefreshButtons();
    }
}
