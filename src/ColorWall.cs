/*
 * A wall piece that is painted one of seven colours instead of the plain safe or unsafe look. The
 * requested pieces get the target colour and the bouncy layer, and every other piece gets a random
 * different colour and the deadly layer. All instances share one static cache of materials.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorWall : SwitchingWall
{
    ColorWallColors wallColor;
    private static Dictionary<ColorWallColors, Material> WallColorsDict;
 
    public static Color WallColorToColor (ColorWallColors color)
    {
        switch (color)
        {
            case ColorWallColors.Red: return Color.red;
            case ColorWallColors.Green: return new Color (0, 0.5f, 0);
            case ColorWallColors.Blue: return Color.blue;
            case ColorWallColors.Yellow: return Color.yellow;
            case ColorWallColors.Magenta: return Color.magenta;
            case ColorWallColors.White: return Color.white;
            case ColorWallColors.Black: return Color.black;
            default: return Color.clear;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // The cache is built only by the first wall to wake. Each material is cloned from that
        // wall's shared material and tinted, so every later wall reuses the same seven materials.
        if (WallColorsDict == null)
        {
            WallColorsDict = new Dictionary<ColorWallColors, Material>();

            Material cmat;

            // Covers enum values 0 through 6, matching the range that SetColor draws random
            // colours from.
            for (int i = 0; i < 7; i++)
            {                
                cmat = new Material(mr.sharedMaterial);
                cmat.color = WallColorToColor((ColorWallColors)i);
                WallColorsDict.Add((ColorWallColors)i, cmat);
            }
        }

    }
  
    public void ClearColor()
    {
        wallColor = ColorWallColors.NONE;
    }

    public void SetColor(int wall, int piece, int pieceMax, ColorWallColors color)
    {
        // A piece counts as a target when it is on the chosen wall and either is the chosen piece
        // or has an index at or past pieceMax.
        if (wallIndex == wall && ((indexWithinWall >= pieceMax) || (indexWithinWall == piece)))
        {
            SetColor(color, true);
        }
        else
        {
            ColorWallColors c = (ColorWallColors)Random.Range(0, 7);
            if (c == color)
            {
                // Shifting by 1 to 5 and wrapping modulo 7 never lands back on the target. For
                // example, c = 2 with a shift of 5 gives 7, which wraps to 0.
                c = (ColorWallColors)((int)c + Random.Range(1, 6));
                if ((int)c >= 7)
                {
                    c -= 7;
                }
            }
            SetColor(c, false);
        }
    }

    private void SetColor (ColorWallColors color, bool safeColor)
    {
        wallColor = color;
		mr.sharedMaterial = WallColorsDict [ wallColor ];
        SetLayer(safeColor);
    }
}
