/*
 * Runs the main menu screen. On opening it resets the camera's orthographic size, raises the outer
 * wall material's render queue to 10 and plays the logo animation. On closing it resets the game
 * time scale to 1 and sets the wall queue back to -1. Back quits the application. The buttons
 * either switch screens with a 2-second argument or open external links.
 */
using UnityEngine;

public class HomeScreen : UIScreenBase
{
    /// <summary>
    /// Found lazily as the first child of the game camera the first time the screen opens.
    /// </summary>
    MeshRenderer outerWall;

    protected override void ScreenOpening()
    {
        Camera.main.orthographicSize = GameCamera.Instance.initialSize;

        base.ScreenOpening();

        if (outerWall == null)
        {
            outerWall = GameCamera.Instance.transform.GetChild(0).GetComponent<MeshRenderer>();
        }

        // This edits the shared material, so every renderer using it is affected; ScreenClosed
        // sets it to -1, the shader's own queue.
        outerWall.sharedMaterial.renderQueue = 10;

        logoAnim.PlayAnim();
    }

    public MainMenuLogoAnim logoAnim;

    protected override void ScreenClosed()
    {
        base.ScreenClosed();

        Timers.GameTimeScale = 1f;

        if (outerWall != null)
        {
            outerWall.sharedMaterial.renderQueue = -1;
        }
    }

    /// <summary>
    /// Back on the home screen quits the application and switches to no menu.
    /// </summary>
    protected override UIMenus GetBackScreen()
    {
        Application.Quit();
        return UIMenus.None;
    }

    public void OnClickPlay()
    {
        UIScreenManager.SwitchScreen(UIMenus.ModeSelect, 2f);
    }

    public void OnClickCustomise()
    {
        UIScreenManager.SwitchScreen(UIMenus.Customise, 2f);
    }

    public void OnClickStats()
    {
        UIScreenManager.SwitchScreen(UIMenus.Stats, 2f);
    }

    public void OnClickSettings()
    {
        UIScreenManager.SwitchScreen(UIMenus.Settings, 2f);
    }

    public void OnClickTwitter()
    {
        Main.OpenExternalURL(Data.Links.SocialTwitter);
    }

    public void OnClickFacebook()
    {
        Main.OpenExternalURL(Data.Links.SocialFacebook);
    }

    public void OnClickYoutube()
    {
        Main.OpenExternalURL(Data.Links.SocialYoutube);
    }

    public void OnClickMoreGames()
    {
        Main.OpenExternalURL(Data.Links.MoreGames);
    }

    public void OnClickHowToPlay()
    {
        Main.OpenExternalURL(Data.Links.HowToPlay);
    }


}
