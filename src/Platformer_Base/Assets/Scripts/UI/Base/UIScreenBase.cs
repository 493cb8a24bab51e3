/*
 * Base class for a full-screen menu that registers itself with UIScreenManager and moves through
 * four states. The manager drives the order: Closing plays the outgoing screen's exit tweens, and
 * Closed hides it. Opening shows the incoming screen at alpha 0 while the manager fades it in, and
 * Open makes it interactable and updates banner ads. Each state handler returns early when already
 * in that state, so repeated calls do nothing. Subclasses supply the back target and may extend
 * Init and the state handlers, calling the base versions.
 */
using UnityEngine;
using System.Collections;

public delegate void ScreenChangedCallback();

public enum ScreenState
{
    Opening,
    Open,
    Closing,
    Closed
}

[RequireComponent(typeof(CanvasGroup))]
public abstract class UIScreenBase : MonoBehaviour
{
    //Stores whether the footer screen size has been set or not
    static bool hasSetFooterSize = false;

    public ScreenState State { get; set; }

    public CanvasGroup canvasGroup { get; private set; }

    public Transform[] debugElements;

    /// <summary>
    /// Returning UIMenus.None disables back navigation from this screen, including by the Escape
    /// key.
    /// </summary>
    protected abstract UIMenus GetBackScreen();

    [SerializeField]
    protected UIMenus menuType = UIMenus.None;

    [HideInInspector]
    protected bool logAnalytics = true;

    protected virtual void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        RectTransform rt = GetComponent<RectTransform>();
        // Zeroing both offsets stretches the screen to fill its anchors exactly.
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;

        // State is set to Open first because ScreenClosed returns when the screen is already
        // Closed. This forces the full hide to run at start-up.
        State = ScreenState.Open;
        SetScreenState(ScreenState.Closed);

        // Registration happens in Awake, so the manager knows a screen only after its object has
        // woken. Each screen needs its own menuType.
        UIScreenManager.RegisterMenu(menuType, this);

        Init();
    }

    protected virtual void Init()
    {
        ClearDebugElements();
    }

    public void ClearDebugElements()
    {
        foreach (Transform t in debugElements)
        {
            t.gameObject.SetActive(false);
        }
    }

    protected virtual void OnDestroy()
    {

    }

    protected virtual void Update()
    {
    
    }

    public void SwitchBackScreen()
    {
        UIMenus backMenu = GetBackScreen();
        if (backMenu != UIMenus.None)
        {
            UIScreenManager.SwitchScreen(backMenu);
            // Runs after SwitchScreen, which set the direction to forward, so the flag ends up as
            // back. The exit tweens read it a frame later in BeginExitTweens.
            SetScreenDirection(false);
        }
    }

    public void RefreshBannerState()
    {
        if (! hasSetFooterSize)
        {
            hasSetFooterSize = true;
            // Unity reports a dpi of 0 when it cannot determine it; the footer then keeps its
            // default height.
            if (Screen.dpi > 0)
            {
                // 50 * dpi / 160 converts 50 density-independent units to pixels. Dividing by
                // screen height and multiplying by canvas height expresses that in canvas units.
                // At 320 dpi on a 1920-pixel screen with a 1920-unit canvas, this gives 100.
                float heightActual = canvasGroup.GetComponent<RectTransform>().rect.height * (50 * Screen.dpi/160 / Screen.height);
                Debug.Log("Height: " + heightActual);
                // Values outside 75 to 125 are ignored, and the measurement runs once for the
                // whole app.
                if (heightActual >= 75 && heightActual <= 125)
                {
                    Debug.Log("Footer bar height adjusted: " + heightActual);
                    FooterBar.SetHeight(heightActual);
                }
            }
        }

        if (menuType != UIMenus.Game && menuType != UIMenus.None)
        {
            // Game and None never show the banner. Other screens show it unless ad removal was
            // bought.
            AdsManager.ShowBanner(!Data.Iap.RemoveAds.IsPurchased);
        }
    }

    #region STATE HANDLERS

    #region SCREEN OPENING
    protected virtual void ScreenOpening()
    {
        if (State == ScreenState.Open || State == ScreenState.Opening)
        {
            return;
        }
        if (logAnalytics)
        {
            DAnalytics.LogScreen(name);
        }

        SetCanvasGroupAlpha(0);

        enabled = true;
        gameObject.SetActive(true);

        canvasGroup.interactable = false;
        // Raycasts stay blocked while the screen is not interactable, so clicks during the fade do
        // not reach screens beneath.
        canvasGroup.blocksRaycasts = true;

        State = ScreenState.Opening;

        // Home, game and game-end screens hide the footer bar, level select passes a second true,
        // and every other screen shows it.
        switch (menuType)
        {
            case UIMenus.Home:
            case UIMenus.Game:
            case UIMenus.GameEnd:
            case UIMenus.GameEndAds:
                FooterBar.Instance.ToggleFooterBar(false);
                break;
            case UIMenus.LevelSelect:
                FooterBar.Instance.ToggleFooterBar(true, true);
                break;
            default:
                FooterBar.Instance.ToggleFooterBar(true);
                break;
        }
    }

    protected virtual void ScreenOpened()
    {
        if (State == ScreenState.Open)
        {
            return;
        }

        SetCanvasGroupAlpha(1);

        enabled = true;
        gameObject.SetActive(true);

        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        State = ScreenState.Open;

        RefreshBannerState();
    }
    #endregion

    #region CLOSING SCREEN
    protected virtual void ScreenClosing()
    {
        if (State == ScreenState.Closed || State == ScreenState.Closing)
        {
            return;
        }

        SetCanvasGroupAlpha(1);

        enabled = true;
        gameObject.SetActive(true);

        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = true;

        State = ScreenState.Closing;

        StartCoroutine(BeginExitTweens());
    }

    IEnumerator BeginExitTweens()
    {
        // Waiting one frame lets SwitchBackScreen set the back direction after Closing began, so
        // reverse tweens pick the right side.
        yield return 0;

        TweenableElement[] globalTweeners = GetComponentsInChildren<TweenableElement>();
        foreach (TweenableElement te in globalTweeners)
        {
            // Elements with playOnScreenTransition off keep their look while the manager fades the
            // screen out.
            if (te.playOnScreenTransition)
            {
                te.BeginTween(true);
            }
        }
    }

    protected virtual void ScreenClosed()
    {
        if (State == ScreenState.Closed)
        {
            return;
        }

        SetCanvasGroupAlpha(0);

        // Disabling the component stops Update on subclasses, such as StatsScreen's per-frame
        // label refresh, while the screen is hidden.
        enabled = false;
        gameObject.SetActive(false);

        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        State = ScreenState.Closed;
    }
    #endregion
    #endregion

    public void SetScreenState(ScreenState newState)
    {
        switch (newState)
        {
            case ScreenState.Opening:
                ScreenOpening();
                break;
            case ScreenState.Open:
                ScreenOpened();
                break;
            case ScreenState.Closing:
                ScreenClosing();
                break;
            case ScreenState.Closed:
                ScreenClosed();
                break;
        }
    }

    public void SetCanvasGroupAlpha(float alpha)
    {
        canvasGroup.alpha = alpha;
    }

    public void SetScreenDirection(bool forward)
    {
        TweenableElement.screenBackDirection = !forward;
    }
}

public enum UIMenus
{
    None,
    Home,
    LevelSelect,
    ClassicSelect,
    DailySelect,
    Daily,
    DailyEndless,
    InGamePause,
    ConfirmAbandonRun,
    ConfirmAbandonDaily,
    ConfirmAbandonDailyEndless,
    Game,
    GameEnd,
    GameEndAds,
    Settings,
    SettingsLanguage,
    SettingsGeneral,
    SettingsGame,
    MainShop,
    Stats,
    Info,
    ModeSelect,
    MinimumBounceLevelSelect,
    Customise,
    Languages
}
