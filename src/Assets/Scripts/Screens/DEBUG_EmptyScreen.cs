/// <summary>
/// Empty screen whose back navigation returns to the home menu.
/// </summary>
public class DEBUG_EmptyScreen : UIScreenBase
{
    protected override UIMenus GetBackScreen()
    {
        return UIMenus.Home;
    }
}
