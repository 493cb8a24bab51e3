/// <summary>
/// Colours a wall can take, with NONE as the last value.
/// </summary>
public enum ColorWallColors
{
    Red,
    Green,
    Blue,
    Yellow,
    Magenta,
    White,
    Black,
    NONE
}
