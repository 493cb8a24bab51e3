/*
 * Owns the registered screens and runs one screen change at a time. SwitchScreen records the
 * target, starts the outgoing screen's Closing state and sets transitionTimer. Update then counts
 * the timer from 2 to 1 while fading the old screen out, swaps the current menu and opens the new
 * one. It then counts from 1 to 0 while fading the new screen in, and finally marks it Open.
 * Escape triggers the current screen's back navigation whenever no transition runs and input is
 * not locked.
 */
using UnityEngine;
using System.Collections.Generic;	

public class UIScreenManager : MonoSingleton<UIScreenManager>
{
    [SerializeField]
    CanvasGroup footerBar;
    //Whether button input is locked
    public bool IsInputLocked { get; private set; }

    //The time remaining before transition has ended
    float transitionTimer = 0;

    //The menu currently on display (transitioning from)
    UIMenus currentMenu = UIMenus.None;

    //The menu about to be visible (transitioning to)
    UIMenus nextMenu = UIMenus.None;

    //The last menu open
    UIMenus lastMenu = UIMenus.None;

    [SerializeField]
    float fadeSpeed = 2f;

    [SerializeField]
    float fadeDelay = 1f;

    //Stores references for the different screens
    Dictionary<UIMenus, UIScreenBase> menuContainers = new Dictionary<UIMenus, UIScreenBase>();

    /// <summary>
    /// Returns false before the singleton exists, so callers can query it during start-up.
    /// </summary>
    public static bool Transitioning
    {
        get
        {
            if (!IsInstantiated)
            {
                return false;
            }
            return Instance.transitionTimer > 0;
        }
    }

    public static UIMenus CurrentMenu
    {
        get
        {
            return Instance.currentMenu;
        }
    }

    public static string CurrentMenuName
    {
        get
        {
            return System.Enum.GetName(typeof(UIMenus), CurrentMenu);
        }
    }

    public static UIMenus NextMenu
    {
        get
        {
            return Instance.nextMenu;
        }
    }

    public static string NextMenuName
    {
        get
        {
            return System.Enum.GetName(typeof(UIMenus), NextMenu);
        }
    }

    public static UIMenus LastMenu
    {
        get
        {
            return Instance.lastMenu;
        }
    }

    public static string LastMenuName
    {
        get
        {
            return System.Enum.GetName(typeof(UIMenus), LastMenu);
        }
    }

    public static UIScreenBase CurrentScreen
    {
        get
        {
            // Indexes the dictionary directly, so the current menu must be registered. For None or
            // an unregistered menu this throws KeyNotFoundException.
            return Instance.menuContainers[Instance.currentMenu];
        }
    }

    #region CONTAINER MANAGEMENT
    public static void RegisterMenu(UIMenus menuType, UIScreenBase menuObj)
    {
        // A duplicate keeps the first screen and logs both names.
        if (Instance.menuContainers.ContainsKey(menuType))
        {
            Debug.LogError("Failed registering menu of type " + System.Enum.GetName(typeof(UIMenus), menuType) + " in " + menuObj.name + ". Already defined in " + Instance.menuContainers[menuType].name);
            return;
        }
        Instance.menuContainers.Add(menuType, menuObj);
    }

    public static UIScreenBase GetMenu(UIMenus menu)
    {
        if (Instance.menuContainers.ContainsKey(menu))
        {
            return Instance.menuContainers[menu];
        }
        return null;
    }

    public static T GetMenu<T>(UIMenus menu) where T : UIScreenBase
    {
        if (Instance.menuContainers.ContainsKey(menu))
        {
            // Returns null both when nothing is registered for the menu and when the screen is not
            // of type T.
            return Instance.menuContainers[menu] as T;
        }
        return null;
    }
    #endregion

    protected void Start()
    {
        // Start runs after the Awake of screens active at scene load, so those are registered and
        // can be hidden before Home opens.
        ForceCloseAllScreens();
        currentMenu = UIMenus.None;
        nextMenu = UIMenus.None;
        lastMenu = UIMenus.None;

        SwitchScreen(UIMenus.Home);
    }

    void Update()
    {
        #region KEYBOARD INPUT
        //ESC BUTTON - BACK
        if (!Transitioning && !IsInputLocked)
        {
            //Back
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GetMenu(currentMenu).SwitchBackScreen();
            }
        }
        #endregion

        if (nextMenu != UIMenus.None)
        {
            // Phase one counts the timer from 2 down to 1, and alpha = timer - 1 fades the current
            // screen from 1 to 0. With fadeSpeed 2 this takes half a second of UI time.
            if (transitionTimer > 1)
            {
                transitionTimer -= Timers.UIDT * fadeSpeed;

                UIScreenBase current = GetMenu(currentMenu);
                if (current != null)
                {
                    current.SetCanvasGroupAlpha(transitionTimer - 1);
                }
                // With no current screen, as at start-up from None, the swap happens on the first
                // frame and only the fade-in is seen.
                if (current == null || transitionTimer <= 1)
                {
                    transitionTimer = 1;
                    // finished the outro of the current menu
                    if (current != null)
                    {
                        current.SetScreenState(ScreenState.Closed);
                    }

                    // lastMenu keeps the screen just left before currentMenu moves to the new one.
                    lastMenu = currentMenu;
                    currentMenu = nextMenu;

                    current = GetMenu(currentMenu);
                    if (current != null)
                    {
                        current.SetScreenState(ScreenState.Opening);
                    }
                }
            }
            else if (transitionTimer > 0)
            {
                transitionTimer -= Timers.UIDT * fadeSpeed;

                // By now currentMenu already names the incoming screen, so this fades it in with
                // alpha = 1 - timer.
                UIScreenBase next = GetMenu(currentMenu);
                if (next != null)
                {
                    next.SetCanvasGroupAlpha(1 - transitionTimer);
                }

                if (next == null || transitionTimer <= 0)
                {
                    transitionTimer = 0;
                    // Clearing nextMenu ends the transition, and Update does nothing more until
                    // the next SwitchScreen.
                    nextMenu = UIMenus.None;

                    // finished the intro of the next menu
                    if (next != null)
                    {
                        next.SetScreenState(ScreenState.Open);
                    }
                }
            }
        }
    }

    public static void LockUIInput(bool locked)
    {
        Instance.IsInputLocked = locked;
        // Only the current screen's interactability changes; Escape is blocked separately through
        // IsInputLocked.
        GetMenu(Instance.currentMenu).canvasGroup.interactable = !locked;
    }

    public static void ForceCloseAllScreens()
    {
        foreach(var item in Instance.menuContainers)
        {
            // The state call runs the normal close. The direct assignments after it force the
            // hidden state even for screens that already counted as Closed.
            item.Value.SetScreenState(ScreenState.Closed);
            item.Value.SetCanvasGroupAlpha(0);
            item.Value.enabled = false;
            item.Value.gameObject.SetActive(false);
            item.Value.State = ScreenState.Closed;
        }
    }

    public static void SwitchScreen(UIMenus newState, float transitionTimer = 2)
    {
        // A request for the screen already shown or already pending is ignored. Any other request
        // during a transition retargets it and restarts the timer.
        if (Instance.currentMenu == newState || Instance.nextMenu == newState)
        {
            return;
        }

        Instance.nextMenu = newState;
        Instance.transitionTimer = transitionTimer;

        // begin the close phase of the active menu
        UIScreenBase current = GetMenu(Instance.currentMenu);
        if (current != null)
        {
            // Marks the direction as forward; SwitchBackScreen overrides this after the call.
            current.SetScreenDirection(true);
            current.SetScreenState(ScreenState.Closing);
        }
    }

    //Notes: Clears the history, avoids screen-direction problems
    public static void ReloadCurrentScreen()
    {
        // Setting nextMenu to the current menu lets SwitchScreen(None) pass its guard; that call
        // closes the screen and clears nextMenu. Restoring nextMenu then makes Update fade the
        // same screen out and back in, leaving lastMenu equal to it.
        UIMenus currentMenu = Instance.currentMenu;

        Instance.nextMenu = currentMenu;
        SwitchScreen(UIMenus.None);
        Instance.nextMenu = currentMenu;
    }

    #region EXTERNAL TOGGLE
    public static void ToggleFooterBar(bool value)
    {
        // Toggles the GameObject of the serialised footer CanvasGroup.
        Instance.footerBar.gameObject.SetActive(value);
    }
    #endregion

    #region DEBUGGING 
    public void Debug_RemoveDebugButtons()
    {
        // Hides the debug elements of every registered screen.
        foreach (var item in Instance.menuContainers)
        {
            item.Value.ClearDebugElements();
        }
    }
    #endregion
}
