using UnityEngine;
using System.Collections;

namespace DataTypes {
// One colour per DTheme.ThemeElement, in the enum's order.
public class SheetThemes: IEnumerable
{
	/// <summary>
	/// Before Init the three slots are null.
	/// </summary>
	private Themes[] _rows = new Themes[3];
	public void Init()
	{
		// Each row is a name and 45 colours. Channels run 0–1 and every alpha is 1 except
		// g_playerTrail, which is g_player at alpha 0.5. In all three themes many entries repeat
		// others. ui_icon, ui_hud and ui_communityText equal ui_panelText, and ui_hud2 equals
		// ui_panelText2. ui_button equals ui_mode1, and ui_accent and g_finish equal
		// ui_superButton. g_pickup equals ui_crown, and g_band equals g_node. g_fog and
		// ui_levelCompleteText equal ui_panel, g_fog2 and g_pickupCollected equal ui_grid, and
		// ui_timerBackground equals ui_panel2. g_bouncyWall equals ui_mode2. The ui_levelComplete
		// pair copies the ui_mode1 pair, ui_hardLevelComplete copies ui_mode3,
		// ui_communityLevelComplete copies ui_mode2, and ui_communityMode copies ui_mode4. Nothing
		// in code links these twins, so editing one leaves the other unchanged.
		_rows = new Themes[]{
			new Themes("Classic", new Color[]{
				new Color(0.2f, 0.2f, 0.25f, 1f), // ui_panelText
				new Color(0.47f, 0.47f, 0.53f, 1f), // ui_panelText2
				new Color(0.85f, 0.85f, 0.88f, 1f), // ui_grid
				new Color(0.29f, 0.56f, 0.85f, 1f), // ui_button
				new Color(0.2f, 0.2f, 0.25f, 1f), // ui_icon
				new Color(0.96f, 0.96f, 0.96f, 1f), // ui_panel
				new Color(0.89f, 0.89f, 0.92f, 1f), // ui_panel2
				new Color(0.96f, 0.65f, 0.14f, 1f), // ui_superButton
				new Color(0.97f, 0.78f, 0f, 1f), // ui_crown
				new Color(0.29f, 0.56f, 0.85f, 1f), // ui_mode1
				new Color(0.18f, 0.42f, 0.69f, 1f), // ui_mode1B
				new Color(0.31f, 0.78f, 0.47f, 1f), // ui_mode2
				new Color(0.2f, 0.6f, 0.34f, 1f), // ui_mode2B
				new Color(0.91f, 0.31f, 0.47f, 1f), // ui_mode3
				new Color(0.72f, 0.21f, 0.35f, 1f), // ui_mode3B
				new Color(0.61f, 0.35f, 0.71f, 1f), // ui_mode4
				new Color(0.45f, 0.25f, 0.54f, 1f), // ui_mode4B
				new Color(0.2f, 0.2f, 0.25f, 1f), // ui_hud
				new Color(0.47f, 0.47f, 0.53f, 1f), // ui_hud2
				new Color(0.96f, 0.65f, 0.14f, 1f), // ui_accent
				new Color(0.82f, 0.01f, 0.11f, 1f), // ui_accent2
				new Color(0.91f, 0.31f, 0.47f, 1f), // g_player
				new Color(1f, 1f, 1f, 1f), // g_playerEye
				new Color(0.91f, 0.31f, 0.47f, 0.5f), // g_playerTrail
				new Color(0.2f, 0.2f, 0.25f, 1f), // g_band
				new Color(0.2f, 0.2f, 0.25f, 1f), // g_node
				new Color(0.33f, 0.33f, 0.4f, 1f), // g_wall
				new Color(0.31f, 0.78f, 0.47f, 1f), // g_bouncyWall
				new Color(0.82f, 0.01f, 0.11f, 1f), // g_smashyWall
				new Color(0.96f, 0.96f, 0.96f, 1f), // g_fog
				new Color(0.85f, 0.85f, 0.88f, 1f), // g_fog2
				new Color(0.97f, 0.78f, 0f, 1f), // g_pickup
				new Color(0.96f, 0.65f, 0.14f, 1f), // g_finish
				new Color(0.85f, 0.85f, 0.88f, 1f), // g_pickupCollected
				new Color(0.89f, 0.89f, 0.92f, 1f), // ui_timerBackground
				new Color(0.29f, 0.56f, 0.85f, 1f), // ui_levelComplete1
				new Color(0.18f, 0.42f, 0.69f, 1f), // ui_levelComplete2
				new Color(0.91f, 0.31f, 0.47f, 1f), // ui_hardLevelComplete1
				new Color(0.72f, 0.21f, 0.35f, 1f), // ui_hardLevelComplete2
				new Color(0.96f, 0.96f, 0.96f, 1f), // ui_levelCompleteText
				new Color(0.2f, 0.2f, 0.25f, 1f), // ui_communityText
				new Color(0.31f, 0.78f, 0.47f, 1f), // ui_communityLevelComplete1
				new Color(0.2f, 0.6f, 0.34f, 1f), // ui_communityLevelComplete2
				new Color(0.61f, 0.35f, 0.71f, 1f), // ui_communityMode
				new Color(0.45f, 0.25f, 0.54f, 1f) // ui_communityModeB
			}),
			new Themes("Night", new Color[]{
				new Color(0.94f, 0.94f, 1f, 1f), // ui_panelText
				new Color(0.63f, 0.63f, 0.75f, 1f), // ui_panelText2
				new Color(0.16f, 0.16f, 0.27f, 1f), // ui_grid
				new Color(0.36f, 0.42f, 0.75f, 1f), // ui_button
				new Color(0.94f, 0.94f, 1f, 1f), // ui_icon
				new Color(0.08f, 0.08f, 0.16f, 1f), // ui_panel
				new Color(0.13f, 0.13f, 0.23f, 1f), // ui_panel2
				new Color(1f, 0.79f, 0.16f, 1f), // ui_superButton
				new Color(1f, 0.84f, 0.31f, 1f), // ui_crown
				new Color(0.36f, 0.42f, 0.75f, 1f), // ui_mode1
				new Color(0.22f, 0.29f, 0.67f, 1f), // ui_mode1B
				new Color(0.15f, 0.65f, 0.6f, 1f), // ui_mode2
				new Color(0f, 0.47f, 0.42f, 1f), // ui_mode2B
				new Color(0.94f, 0.33f, 0.31f, 1f), // ui_mode3
				new Color(0.78f, 0.16f, 0.16f, 1f), // ui_mode3B
				new Color(0.67f, 0.28f, 0.74f, 1f), // ui_mode4
				new Color(0.48f, 0.12f, 0.64f, 1f), // ui_mode4B
				new Color(0.94f, 0.94f, 1f, 1f), // ui_hud
				new Color(0.63f, 0.63f, 0.75f, 1f), // ui_hud2
				new Color(1f, 0.79f, 0.16f, 1f), // ui_accent
				new Color(1f, 0.44f, 0.26f, 1f), // ui_accent2
				new Color(1f, 0.79f, 0.16f, 1f), // g_player
				new Color(0.08f, 0.08f, 0.16f, 1f), // g_playerEye
				new Color(1f, 0.79f, 0.16f, 0.5f), // g_playerTrail
				new Color(0.94f, 0.94f, 1f, 1f), // g_band
				new Color(0.94f, 0.94f, 1f, 1f), // g_node
				new Color(0.47f, 0.53f, 0.8f, 1f), // g_wall
				new Color(0.15f, 0.65f, 0.6f, 1f), // g_bouncyWall
				new Color(0.94f, 0.33f, 0.31f, 1f), // g_smashyWall
				new Color(0.08f, 0.08f, 0.16f, 1f), // g_fog
				new Color(0.16f, 0.16f, 0.27f, 1f), // g_fog2
				new Color(1f, 0.84f, 0.31f, 1f), // g_pickup
				new Color(1f, 0.79f, 0.16f, 1f), // g_finish
				new Color(0.16f, 0.16f, 0.27f, 1f), // g_pickupCollected
				new Color(0.13f, 0.13f, 0.23f, 1f), // ui_timerBackground
				new Color(0.36f, 0.42f, 0.75f, 1f), // ui_levelComplete1
				new Color(0.22f, 0.29f, 0.67f, 1f), // ui_levelComplete2
				new Color(0.94f, 0.33f, 0.31f, 1f), // ui_hardLevelComplete1
				new Color(0.78f, 0.16f, 0.16f, 1f), // ui_hardLevelComplete2
				new Color(0.08f, 0.08f, 0.16f, 1f), // ui_levelCompleteText
				new Color(0.94f, 0.94f, 1f, 1f), // ui_communityText
				new Color(0.15f, 0.65f, 0.6f, 1f), // ui_communityLevelComplete1
				new Color(0f, 0.47f, 0.42f, 1f), // ui_communityLevelComplete2
				new Color(0.67f, 0.28f, 0.74f, 1f), // ui_communityMode
				new Color(0.48f, 0.12f, 0.64f, 1f) // ui_communityModeB
			}),
			new Themes("Candy", new Color[]{
				new Color(0.35f, 0.16f, 0.29f, 1f), // ui_panelText
				new Color(0.63f, 0.44f, 0.54f, 1f), // ui_panelText2
				new Color(1f, 0.84f, 0.91f, 1f), // ui_grid
				new Color(1f, 0.44f, 0.66f, 1f), // ui_button
				new Color(0.35f, 0.16f, 0.29f, 1f), // ui_icon
				new Color(1f, 0.94f, 0.96f, 1f), // ui_panel
				new Color(1f, 0.88f, 0.93f, 1f), // ui_panel2
				new Color(0f, 0.76f, 0.78f, 1f), // ui_superButton
				new Color(1f, 0.75f, 0f, 1f), // ui_crown
				new Color(1f, 0.44f, 0.66f, 1f), // ui_mode1
				new Color(0.88f, 0.29f, 0.54f, 1f), // ui_mode1B
				new Color(0.48f, 0.83f, 0.54f, 1f), // ui_mode2
				new Color(0.31f, 0.68f, 0.38f, 1f), // ui_mode2B
				new Color(0.56f, 0.49f, 1f, 1f), // ui_mode3
				new Color(0.42f, 0.34f, 0.88f, 1f), // ui_mode3B
				new Color(1f, 0.62f, 0.11f, 1f), // ui_mode4
				new Color(0.85f, 0.5f, 0f, 1f), // ui_mode4B
				new Color(0.35f, 0.16f, 0.29f, 1f), // ui_hud
				new Color(0.63f, 0.44f, 0.54f, 1f), // ui_hud2
				new Color(0f, 0.76f, 0.78f, 1f), // ui_accent
				new Color(1f, 0.62f, 0.11f, 1f), // ui_accent2
				new Color(0.56f, 0.49f, 1f, 1f), // g_player
				new Color(1f, 1f, 1f, 1f), // g_playerEye
				new Color(0.56f, 0.49f, 1f, 0.5f), // g_playerTrail
				new Color(0.35f, 0.16f, 0.29f, 1f), // g_band
				new Color(0.35f, 0.16f, 0.29f, 1f), // g_node
				new Color(0.75f, 0.42f, 0.59f, 1f), // g_wall
				new Color(0.48f, 0.83f, 0.54f, 1f), // g_bouncyWall
				new Color(1f, 0.23f, 0.23f, 1f), // g_smashyWall
				new Color(1f, 0.94f, 0.96f, 1f), // g_fog
				new Color(1f, 0.84f, 0.91f, 1f), // g_fog2
				new Color(1f, 0.75f, 0f, 1f), // g_pickup
				new Color(0f, 0.76f, 0.78f, 1f), // g_finish
				new Color(1f, 0.84f, 0.91f, 1f), // g_pickupCollected
				new Color(1f, 0.88f, 0.93f, 1f), // ui_timerBackground
				new Color(1f, 0.44f, 0.66f, 1f), // ui_levelComplete1
				new Color(0.88f, 0.29f, 0.54f, 1f), // ui_levelComplete2
				new Color(0.56f, 0.49f, 1f, 1f), // ui_hardLevelComplete1
				new Color(0.42f, 0.34f, 0.88f, 1f), // ui_hardLevelComplete2
				new Color(1f, 0.94f, 0.96f, 1f), // ui_levelCompleteText
				new Color(0.35f, 0.16f, 0.29f, 1f), // ui_communityText
				new Color(0.48f, 0.83f, 0.54f, 1f), // ui_communityLevelComplete1
				new Color(0.31f, 0.68f, 0.38f, 1f), // ui_communityLevelComplete2
				new Color(1f, 0.62f, 0.11f, 1f), // ui_communityMode
				new Color(0.85f, 0.5f, 0f, 1f) // ui_communityModeB
			})
		};
	}
	/// <summary>
	/// Non-generic, so foreach gets each row as object and must cast to Themes. Before Init it
	/// yields nulls.
	/// </summary>
	public IEnumerator GetEnumerator()
	{
		return _rows.GetEnumerator();
	}
	/// <summary>
	/// 3 both before and after Init.
	/// </summary>
	public int Length { get { return _rows.Length; } }

	/// <summary>
	/// Index 0 is Classic, 1 Night and 2 Candy. Other values throw.
	/// </summary>
	public Themes this [int idx]
	{
		get {return _rows[idx];}
	}
}
}
