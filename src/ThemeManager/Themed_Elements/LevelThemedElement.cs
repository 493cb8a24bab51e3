/*
 * Recolours six level materials from the current theme; because GetGraphic always succeeds, the
 * base Awake never removes this component and applies the colours once.
 */
using UnityEngine;

public class LevelThemedElement : ThemedElement {

    [SerializeField]
    private Material obstacleInnerMaterial, bouncyWallMaterial, smashyWallMaterialClean, smashyWallMaterialCracked, smashyWallMaterialVCracked, wallMaterial;

    protected override bool GetGraphic() {
        return true;
    }

    public override void RefreshTheme() {
        // Colours change only while the UIScreenManager singleton exists. The referenced materials
        // themselves are edited, so every renderer sharing them changes, and the three smashy-wall
        // materials all take the same colour.
        if (MonoSingleton<UIScreenManager>.IsInstantiated) {
            obstacleInnerMaterial.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_grid);
            bouncyWallMaterial.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_bouncyWall);
            smashyWallMaterialClean.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_smashyWall);
            smashyWallMaterialCracked.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_smashyWall);
            smashyWallMaterialVCracked.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_smashyWall);
            wallMaterial.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_wall);
        }
    }

}
