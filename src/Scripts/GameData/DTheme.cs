/*
 * Colour theme record with a static Current selection persisted as an index into Data.Themes under
 * the "theme" pref, and a helper that pushes the current theme to every ThemedElement under three
 * named root objects.
 */
using UnityEngine;

public class DTheme
{
    public string id;

    public static DTheme Current
    {
        get
        {
            return Data.Themes[GameSettings.GetPrefs<int>("theme", 0)];
        }

        set
        {
            for (int i = 0; i < Data.Themes.Length; ++i)
            {
                // Matching is by reference; a theme not found in Data.Themes leaves the saved
                // index unchanged.
                if (Data.Themes[i] == value)
                {
                    GameSettings.SetPrefs("theme", i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Each member's integer position indexes allColors, so adding or reordering members requires
    /// the same change to every theme's colour array.
    /// </summary>
    public enum ThemeElement
    {
        ui_panelText,
        ui_panelText2,
        ui_grid,
        ui_button,
        ui_icon,
        ui_panel,
        ui_panel2,
        ui_superButton,
        ui_crown,
        ui_mode1,
        ui_mode1B,
        ui_mode2,
        ui_mode2B,
        ui_mode3,
        ui_mode3B,
        ui_mode4,
        ui_mode4B,
        ui_hud,
        ui_hud2,
        ui_accent,
        ui_accent2,

        g_player,
        g_playerEye,
        g_playerTrail,
        g_band,
        g_node,
        g_wall,
        g_bouncyWall,
        g_smashyWall,
        g_fog,
        g_fog2,
        g_pickup,
        g_finish,
        g_pickupCollected,
        ui_timerBackground,
        ui_levelComplete1,
        ui_levelComplete2,
        ui_hardLevelComplete1,
        ui_hardLevelComplete2,
        ui_levelCompleteText,

        ui_communityText,
        ui_communityLevelComplete1,
        ui_communityLevelComplete2,
        ui_communityMode,
        ui_communityModeB,
    }

    public Color[] allColors;

    public Color GetColorForTheme(DTheme.ThemeElement element)
    {
        // Example: ui_panelText is 0 and reads allColors[0]; g_player is 21 and reads
        // allColors[21].
        return allColors[(int)element];
    }

    static GameObject[] parentObjects;
    public static void RefreshThemeItems()
    {
        // The three roots are looked up by name only on the first call and reused afterwards.
        if (parentObjects == null)
        {
            parentObjects = new GameObject[3];
            parentObjects[0] = GameObject.Find("GameCamera");
            parentObjects[1] = GameObject.Find("_Core");
            parentObjects[2] = GameObject.Find("UI");
        }
            
        for(int k = 0; k < parentObjects.Length; ++k)
        {
            // Passing true includes inactive children, so hidden elements are recoloured too.
            foreach (ThemedElement element in parentObjects[k].GetComponentsInChildren<ThemedElement>(true))
            {
                element.RefreshTheme();
            }
        }
    }
}
